/*
 * Fills one leaderboard row from a Leaderboard record. The serial number, upper-cased team name
 * and logo are always shown. The reward and match statistics are either written out or replaced by
 * dashes, depending on a flag from the caller. The record is kept on the component so it stays
 * reachable after the row is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPLeaderBoardItem : MonoBehaviour
{
    public Leaderboard leaderboardData;
    [Header("Texts")]
    public Text srNumberText;
    public Text rewardText;

    public Text nameText;
    public Text playedText;
    public Text winText;
    public Text loseText;
    public Text tieText;
    public Text nrrText;
    public Text poinstText;

    [Header("Images")]
    public Image teamLogo;

    public void setData(int index, Leaderboard leaderboardData, int winningAmount, string teamName, Sprite logo, bool noShow)
    {
        // When noShow is true, winningAmount and the record's figures are not displayed, but the
        // record is still stored in leaderboardData.
        if (!noShow)
        {
            this.leaderboardData = leaderboardData;

            srNumberText.text = index.ToString();
            rewardText.text = winningAmount.ToString();
            playedText.text = leaderboardData.played.ToString();
            winText.text = leaderboardData.win.ToString();
            loseText.text = leaderboardData.lose.ToString();
            tieText.text = leaderboardData.tie.ToString();
            // NRR is formatted with two decimals, so 0.4567 shows as 0.46.
            nrrText.text = leaderboardData.nrr.ToString("F2");
            poinstText.text = leaderboardData.points.ToString();
            nameText.text = teamName.ToUpper();
            teamLogo.sprite = logo;
        }
        else
        {
            this.leaderboardData = leaderboardData;

            srNumberText.text = index.ToString();
            rewardText.text = "-";
            playedText.text = "-";
            winText.text = "-";
            loseText.text = "-";
            tieText.text = "-";
            nrrText.text = "-";
            poinstText.text = "-";
            nameText.text = teamName.ToUpper();
            teamLogo.sprite = logo;
        }
    }
}
