using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weekly and monthly tab on the cash league dashboard: each contest's name and the player's
/// rank and score on its cached leaderboard.
/// </summary>
public class WeeklyMonthlyDashboardTabHandler : MonoBehaviour
{
    public static WeeklyMonthlyDashboardTabHandler instance;

    public Text Txt_weeklyContest;
    public Text Txt_weeklyRank;
    public Text Txt_monthlyContest;
    public Text Txt_monthlyRank;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// hasLeaderboardData is true once a leaderboard reply has been cached; before that the
    /// ranks show a dash.
    /// </summary>
    public void GenerateTabData(bool hasLeaderboardData)
    {
        SetTab(Txt_weeklyContest, Txt_weeklyRank, CashLeagueContestHandler.instance.liveWeeklyContestList,
            CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard, hasLeaderboardData);
        SetTab(Txt_monthlyContest, Txt_monthlyRank, CashLeagueContestHandler.instance.liveMonthlyContestList,
            CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard, hasLeaderboardData);
    }

    static void SetTab(Text contestText, Text rankText, System.Collections.Generic.List<LiveActiveContest> contests, CashLeagueLeaderboard leaderboard, bool hasLeaderboardData)
    {
        if (contests.Count == 0)
        {
            contestText.text = "INACTIVE";
            rankText.text = " - ";
            return;
        }
        contestText.text = contests[0].contestName.ToUpper();
        var userRows = leaderboard?.Result?.payload?.leaderboardUserData;
        if (hasLeaderboardData && userRows != null && userRows.Count > 1 && userRows[1] != null && userRows[1].rank > 0)
        {
            rankText.text = "#" + userRows[1].rank + "  " + userRows[1].score;
        }
        else
        {
            rankText.text = " - ";
        }
    }
}
