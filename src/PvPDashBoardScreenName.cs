/*
 * String constants name the dashboard screens; each value is the screen's words joined by
 * underscores, e.g. "Play_Match", and the class holds nothing else.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PvPDashBoardScreenName
{
    public const string LOADED_SCREEN = "Loaded";
    public const string PLAYMATCH_SCREEN = "Play_Match";
    public const string TEAMCREATION_SCREEN = "Team_Creation";
    public const string CARDCOLLECTION_SCREEN = "Card_Collection";
    public const string STORE_SCREEN = "Store";
    public const string MYLEAGUE_SCREEN = "My_League";
    public const string LEADERBOARD_SCREEN = "Leaderboard";
    public const string SHAREEARN_SCREEN = "Share_Earn";
    public const string ADDENERGY_SCREEN = "Add_Energy";
}
