/*
 * Fills one hall-of-fame row's rank, name and prize texts from a leaderboard entry, from the
 * user's own stats, or with an N/A placeholder, then colours the row so the current user stands
 * out.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CashLeagueFameUserRank : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI Txt_rank;
    [SerializeField] private TextMeshProUGUI Txt_name;
    [SerializeField] private TextMeshProUGUI Txt_prize;
    [SerializeField] private Image IMG_bg;
    [SerializeField] private Image IMG_rupee;

    public void Set(HallOfFame hallOfFame, int rank = -1, bool topThree = false)
    {
        // A rank of -1 leaves the rank text as it is; the medal slots are always passed -1.
        if (rank != -1)
        {
            Txt_rank.text = "#" + rank;
        }
        Txt_name.text = hallOfFame.googleplayProfileName;

        // Int32.Parse throws if the balance is not an integer string. Values above 999 are shown
        // in thousands with two decimals, e.g. 1500 becomes 1.50K, while 999 stays as it is.
        int prize = Int32.Parse(hallOfFame.walletAllTimeBalance);
        if (prize > 999)
        {
            Txt_prize.text = (prize / 1000f).ToString("n2") + "K";
        }
        else
        {
            Txt_prize.text = hallOfFame.walletAllTimeBalance;
        }
        // The current user is recognised by a profile name equal to the logged-in user's profile
        // name.
        UpdateColors(hallOfFame.googleplayProfileName.Equals(CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName), rank, topThree);
    }

    public void Set(UserStatsHOF userStats)
    {
        Txt_rank.text = userStats.rank == 0 ? " - " : "#" + userStats.rank;
        Txt_name.text = userStats.name;
        Txt_prize.text = userStats.walletAllTimeBalance;
        UpdateColors(true, userStats.rank);
    }

    private void UpdateColors(bool self, int rank, bool topThree = false)
    {
        // Medal slots never get the highlight, and a rank of -1 also leaves the rank text, rupee
        // icon and background colours untouched.
        if (self && !topThree)
        {
            Txt_name.color = MyMath.GetColorFromString("b42f2f");
            Txt_prize.color = MyMath.GetColorFromString("b42f2f");
            if (rank != -1)
            {
                Txt_rank.color = MyMath.GetColorFromString("b42f2f");
                IMG_rupee.color = MyMath.GetColorFromString("b42f2f");
                IMG_bg.color = MyMath.GetColorFromString("FBE599");
            }
        }
        else
        {
            Txt_name.color = MyMath.GetColorFromString("303030");
            Txt_prize.color = MyMath.GetColorFromString("303030");
            if (rank != -1)
            {
                Txt_rank.color = MyMath.GetColorFromString("303030");
                IMG_rupee.color = MyMath.GetColorFromString("303030");
                IMG_bg.color = MyMath.GetColorFromString("F5F5F5");
            }
        }
    }

    internal void Set()
    {
        Txt_name.text = "N/A";
        Txt_prize.text = "";
    }
}
