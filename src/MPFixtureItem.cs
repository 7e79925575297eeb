using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fixture row of a tournament: the player's team against the other team's strategy played by the AI, with both scores
/// (runs and overs) and the result once the match is played.
/// </summary>
public class MPFixtureItem : MonoBehaviour
{
    public MpMatch matchData;

    [Header("Texts")]
    public Text srNumberText;
    public Text userTeamText;
    public Text aiTeamText;
    public Text userScoreText;
    public Text aiScoreText;
    public Text resultText;

    [Header("Images")]
    public Image userTeamLogo;
    public Image aiTeamLogo;

    public void setData(int index, MpTournament tournament, MpMatch match, string userTeamName, string aiTeamName, Sprite userLogo, Sprite aiLogo)
    {
        matchData = match;
        srNumberText.text = index.ToString();
        userTeamText.text = userTeamName.ToUpper();
        aiTeamText.text = aiTeamName.ToUpper();
        userTeamLogo.sprite = userLogo;
        aiTeamLogo.sprite = aiLogo;
        if (match.result == "notplayed")
        {
            userScoreText.text = "-";
            aiScoreText.text = "-";
            resultText.text = tournament.HasTournamentFnished() ? "EXPIRED" : "NOT PLAYED";
        }
        else
        {
            userScoreText.text = match.user_runs_scored + " (" + overs(match.user_balls_delivered) + ")";
            aiScoreText.text = match.ai_runs_scored + " (" + overs(match.ai_balls_delivered) + ")";
            resultText.text = match.result == "win" ? userTeamName.ToUpper() + " WON" : match.result == "lose" ? aiTeamName.ToUpper() + " WON" : "TIED";
        }
    }

    /// <summary>
    /// Balls as overs: 14 balls are "2.2".
    /// </summary>
    private string overs(int balls)
    {
        return (balls / 6) + "." + (balls % 6);
    }
}
