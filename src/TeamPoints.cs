/*
 * Groups the Text and Image references that make up one standings row; it holds no logic, so other
 * code must fill them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamPoints : MonoBehaviour
{
    public Text teamRank;
    public Image TeamFlag;
    public Text teamName;
    public Text matchesPlayed;
    public Text matchesWon;
    public Text matchesLost;
    public Text matchesTied;
    public Text teamPoints;
    public Text netRunRate;
}
