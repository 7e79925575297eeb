/*
 * Fills one series card from a CustomSeries and the win and loss counts passed in. The trophy
 * sprite comes from CustomTourManager.ctm, and the lock icon follows cs.isLocked. The status text
 * is picked in a fixed order: a finished series shows its result, then a locked one shows LOCKED,
 * and any other shows how many matches have been played.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One series card of the custom tour dashboard: the two teams, the series score and its state.
/// </summary>
public class CustomSeriesItem : MonoBehaviour
{
    public Text seriesNameText;
    public Text yourTeamText;
    public Text oppTeamText;
    public Text scoreText;
    public Text statusText;
    public Image trophyImage;
    public GameObject lockIcon;

    public void setTexts(string yourTeam, string oppTeam, int matchesWon, int matchesLose, CustomSeries cs)
    {
        seriesNameText.text = cs.seriesName + " SERIES";
        yourTeamText.text = yourTeam;
        oppTeamText.text = oppTeam;
        // The score uses the counts passed in, not cs's, and shows no ties: 3 won and 1 lost gives
        // "3 - 1".
        scoreText.text = matchesWon + " - " + matchesLose;
        trophyImage.sprite = CustomTourManager.ctm.getTrophyImage(cs);
        lockIcon.SetActive(cs.isLocked);
        // Finished is tested before locked, so a finished series shows its result even if it is
        // also locked.
        if (cs.isCompleted)
        {
            if (cs.isSeriestWon)
                statusText.text = "WON";
            else if (cs.isSeriestTie)
                statusText.text = "TIED";
            else
                statusText.text = "LOST";
        }
        else if (cs.isLocked)
        {
            statusText.text = "LOCKED";
        }
        else
        {
            // Played counts cs's own won, lost and tied matches: 2, 1 and 1 of 5 gives "4/5
            // PLAYED".
            statusText.text = (cs.matchesWon + cs.matchesLose + cs.matchesTie) + "/" + cs.totalMatches + " PLAYED";
        }
    }
}
