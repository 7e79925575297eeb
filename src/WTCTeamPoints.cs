/*
 * Holds the flag, name, rank, series and match tally Text references for one points table row,
 * which GeneratePointsTable fills per team.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WTCTeamPoints : MonoBehaviour
{
    public Image teanFlag;
    public Text teanName;
    public Text teanRank;

    [Header("Series Objetcs")]
    public Text seriesPlayed;
    public Text seriesWon;
    public Text seriesLost;
    public Text seriesDraw;

    [Header("Match Objetcs")]
    public Text matchesPlayed;
    public Text matchesWon;
    public Text matchesLost;
    public Text matchesDraw;
    public Text points;


}
