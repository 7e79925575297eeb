/*
 * Renders one past contest in the history list: its name, a rank coloured by podium place, the
 * time since it ended, the prize texts, and a campaign image or icon. Set also rebuilds a
 * LiveActiveContest from the history fields and keeps it, so onClickViewResult can open the
 * contest info screen for that contest. Set must therefore run before the view-result button is
 * used.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static CLConstants.ECLPlayer;

public class CashLeagueTournamentHistoryDetail : MonoBehaviour
{
    [SerializeField] private Image Img_campaign;
    [SerializeField] private CampaignIcon campaignIcon;
    [SerializeField] private TextMeshProUGUI Txt_contestName;
    [SerializeField] private TextMeshProUGUI Txt_endTime;
    [SerializeField] private TextMeshProUGUI Txt_rank;
    [SerializeField] private Text Txt_yourPrize;
    [SerializeField] private Text Txt_prizrPool;

    private ContestHistory contestHistory;
    private LiveActiveContest contest;

    private const string GOLD = "E8BE3A";
    private const string SILVER = "9B9B9B";
    private const string BRONZE = "785830";
    private const string BLACK = "444444";


    public void Set(ContestHistory _contestHistory)
    {
        contestHistory = _contestHistory;
        // Converted to local time so that the month and year on the icon and the elapsed time
        // follow the device clock.
        DateTime _contestStartTime = contestHistory.startDateTime.ToLocalTime();
        DateTime _contestEndTime = contestHistory.endDateTime.ToLocalTime();

        Txt_contestName.text = contestHistory.contestName;
        Txt_rank.text = "#" + contestHistory.rank;
        if (contestHistory.rank == 1)
        {
            Txt_rank.color = MyMath.GetColorFromString(GOLD);
        }
        else if (contestHistory.rank == 2)
        {
            Txt_rank.color = MyMath.GetColorFromString(SILVER);
        }

        else if (contestHistory.rank == 3)
        {
            Txt_rank.color = MyMath.GetColorFromString(BRONZE);
        }
        else
        {
            Txt_rank.color = MyMath.GetColorFromString(BLACK);
        }
        // GetTime ends with a space, giving text such as "ENDED: 2 D 5 H AGO".
        Txt_endTime.text = "ENDED: " + GetTime(_contestEndTime) + "AGO";
        Txt_yourPrize.text = "₹" + contestHistory.userWinnings;
        Txt_prizrPool.text = "₹" + contestHistory.totalWinnings;

        if (contestHistory.campaignID == (int)CLEventType.Weekly_Sundays)
        {
            // Weekly Sunday contests show the first three letters of the invariant-culture month
            // name, e.g. "Mar", together with the start year. Independence-week contests show only
            // the year, and other campaigns use a sprite from the contest handler.
            string _month = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(_contestStartTime.Month);
            campaignIcon.gameObject.SetActive(true);
            campaignIcon.Set(_month.Substring(0, 3), _contestStartTime.Year.ToString());
            Img_campaign.gameObject.SetActive(false);
        }
        else if (contestHistory.campaignID == (int)CLEventType.ECLIndependenceWeek) {
        campaignIcon.gameObject.SetActive(true);
            campaignIcon.Set("", _contestStartTime.Year.ToString());
            Img_campaign.gameObject.SetActive(false);
        }
        else
        {
            Img_campaign.sprite = CashLeagueContestHandler.instance.CampaignSprites(contestHistory.campaignID);
        }

        gameObject.SetActive(true);

        // Fields that the history record does not hold are filled with fixed literals, including
        // the status "Declared".
        contest = new LiveActiveContest(contestHistory.campaignID, CampaignName.GetName(contestHistory.campaignID), "", "", contestHistory.contestID, contestHistory.contestName, 
            contestHistory.leaderboardID, 999, 0, "Declared", contestHistory.startDateTime, contestHistory.endDateTime, contestHistory.totalWinnings, "cash", 
            "1", new LiveActiveContest.ContestInfo(), contestHistory.winningsPerRank, 
            new LiveActiveContest.ContestRules(contestHistory.yourTeam, contestHistory.oppoTeam), new LiveActiveContest.UserStats(contestHistory.rank, 0), false);

    }

    private string GetTime(DateTime dateTime)
    {
        // Difference in days, hours, minutes and seconds.
        TimeSpan ts = DateTime.Now.Subtract(dateTime);

        // Shows the largest non-zero unit together with the next smaller one, e.g. 1 day 3 hours
        // 20 minutes gives "1 D 3 H ". A time in the future gives a negative span, so it falls
        // through to the seconds branch.
        if (ts.Days > 0)
        {
            return $"{ts.Days} D {ts.Hours} H ";
        }

        else if (ts.Hours > 0)
        {
            return $"{ts.Hours} H {ts.Minutes} MIN ";
        }

        else if (ts.Minutes > 0)
        {
            return $"{ts.Minutes} MIN {ts.Seconds}  SEC ";
        }
        else
        {
            return $"{ts.Seconds} SEC ";
        }
    }
    public void onClickViewResult()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONTESTINFOSCREEN;
        ECLDashboard.instance.EnableContestInfoScreen(contest);
    }
}
