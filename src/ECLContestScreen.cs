using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One campaign's contest list: its live contests first, then the upcoming, the result-pending and
/// the declared ones, in the order the contest handler sorted them.
/// </summary>
public class ECLContestScreen : MonoBehaviour
{
    public static ECLContestScreen instance;

    /// <summary>
    /// Campaign logos by campaign ID - 1.
    /// </summary>
    public Sprite[] campaignImage;
    public Text Txt_title;
    public Image Img_campaign;
    public GameObject noContestText;

    public int campaignID;
    public List<LiveActiveContest> contests = new List<LiveActiveContest>();

    void Awake()
    {
        instance = this;
    }

    public void setUpContesttitle(int campaignID, string title)
    {
        this.campaignID = campaignID;
        Txt_title.text = title;
        if (campaignID > 0 && campaignID <= campaignImage.Length)
        {
            Img_campaign.sprite = campaignImage[campaignID - 1];
        }
        contests.Clear();
        AddContests(CashLeagueContestHandler.instance.liveContestList);
        AddContests(CashLeagueContestHandler.instance.upComingContestList);
        AddContests(CashLeagueContestHandler.instance.expiredResultPendingContestList);
        AddContests(CashLeagueContestHandler.instance.expiredResultDeclaredContestList);
        noContestText.SetActive(contests.Count == 0);
        foreach (LiveActiveContest contest in contests)
        {
            MyDebug._log("Contest " + contest.contestID + " " + contest.contestName + " " + contest.status);
        }
    }

    void AddContests(List<LiveActiveContest> list)
    {
        foreach (LiveActiveContest contest in list)
        {
            if (contest.campaignID == campaignID)
            {
                contests.Add(contest);
            }
        }
    }

    /// <summary>
    /// A contest row's tap: opens the contest's info panel.
    /// </summary>
    public void OnClickContest(int index)
    {
        ECLDashboard.instance.EnableContestInfoScreen(contests[index]);
    }
}
