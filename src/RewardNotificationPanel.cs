using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The contest reward pop-up's panel: one reward, or the list and total of several. Showing a
/// reward marks its leaderboard as viewed, which OK then reports to the server.
/// </summary>
public class RewardNotificationPanel : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Text Txt_contestName;
    public Text Txt_amount;
    public Text Txt_rank;

    public void Show(RewardInfo rewardInfo)
    {
        Show(new RewardInfo[] { rewardInfo });
    }

    public void Show(RewardInfo[] rewardInfos)
    {
        int total = 0;
        string names = "";
        foreach (RewardInfo info in rewardInfos)
        {
            total += info.winningAmount;
            names += (names == "" ? "" : "\n") + info.contestName.ToUpper();
            if (!CashLeagueContestHandler.instance.viewedLeaderboardID.Contains(info.leaderboardId))
            {
                CashLeagueContestHandler.instance.viewedLeaderboardID.Add(info.leaderboardId);
            }
        }
        RewardInfo last = rewardInfos[rewardInfos.Length - 1];
        CashLeagueContestHandler.instance.ViewedContestID = last.contestID;
        Txt_contestName.text = names;
        Txt_amount.text = "₹" + total;
        Txt_rank.text = rewardInfos.Length == 1 && last.stats != null ? "#" + last.stats.userRank : "";
        canvasGroup.Reveal(0.3f);
    }

    public void Hide()
    {
        canvasGroup.alpha = 0;
    }
}
