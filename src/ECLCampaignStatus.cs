/*
 * Shows one campaign tile's state and records it in the campaign screen's status dictionary. While
 * enabled it re-checks every 60 seconds, first after 0.2 seconds. Each check resets the tile's
 * look, then looks for live, upcoming and result-pending contests with its CampaignId in that
 * order, and takes the first match. Live and upcoming show a countdown widget set to the contest's
 * local end or start time. No match greys the tile with the screen's shared materials. OnClickInfo
 * opens this tile's info panel with campaign text from the contest handler.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ECLCampaignStatus : MonoBehaviour
{
    public int CampaignId;
    public GameObject blackImage;
    public Button campaignBttn;
    public bool isCampaignActive = false;
    public ECLCampaignInfo infoPanel;

    [SerializeField]
    private Image Img_BG, Img_logo;

    [Space]
    [SerializeField]
    private CampaignStatusUtility statusLive, statusUpcoming;

    CampaignStatus campaignStatus = CampaignStatus.NONE;

    /// <summary>
    /// False until this tile has added its dictionary entry, and reset on each enable so the first
    /// update after that uses Add.
    /// </summary>
    bool statusUpdateFlag = false;

    public void OnClickInfo()
    {
        // Any open panel starts fading out, and clears activeInfo only if it still holds it when
        // its fade ends.
        ECLCampaignScreen.instance.activeInfo?.OnTap();
        infoPanel?.gameObject.SetActive(true);

        AnalyticsEventSystem.instance.ECLHomescreen(CampaignName.GetCampaignInfoEventName(CampaignId));

        // Regex.Unescape turns escape sequences such as \n in the info text into real characters.
        infoPanel.Set(CampaignName.GetName(CampaignId), Regex.Unescape(GetInfo(CampaignId)));
        infoPanel.Reveal();
    }

    private string GetInfo(int campaignId)
    {
        switch (campaignId)
        {
            case 1:
                return CashLeagueContestHandler.instance.CampaignInfo.BATTINGMAESTRO;

            case 2:
                return CashLeagueContestHandler.instance.CampaignInfo.SUPERSIX;

            case 3:
                return CashLeagueContestHandler.instance.CampaignInfo.SUPERFOUR;

            case 4:
                return CashLeagueContestHandler.instance.CampaignInfo.SUPERSINGLE;

            case 5:
                return CashLeagueContestHandler.instance.CampaignInfo.ULTIMATEPARTNERSHIP;

            default:
                return "KEEP CHECKING TO FIND OUT";
        }
    }

    void OnEnable()
    {
        statusUpdateFlag = false;
        // InvokeRepeating calls by method name, so renaming updateCampaignActiveStatus means
        // changing this string and the one in CancelInvoke.
        InvokeRepeating("updateCampaignActiveStatus", 0.2f, 60);
    }

    void OnDisable()
    {
        CancelInvoke("updateCampaignActiveStatus");
    }

    public void updateCampaignActiveStatus()
    {
        // Every update starts from the default look, so a tile that moves from NONE to LIVE loses
        // the grey materials.
        campaignBttn.interactable = true;
        blackImage.Hide();
        Img_logo.material = null;
        Img_BG.material = null;
        statusLive.gameObject.Hide();
        statusUpcoming.gameObject.Hide();

        // A live contest wins over an upcoming one, and an upcoming one wins over one pending
        // results.
        if (GetActiveContestsTime(out DateTime dateTime))
        {
            ActiveContestStatus(dateTime);
        }
        else if (GetUpcomingContestsTime(out dateTime))
        {
            UpcomingContestsStatus(dateTime);
        }
        else if (HavePendingContests)
        {
            ResultPendingContestStatus();
        }
        else
        {
            NoContestActive();
        }

        //----------------------
        // Global Status Store
        //----------------------

        if (!statusUpdateFlag)
        {
            // Add throws if the dictionary already holds this ID, for example when two tiles share
            // a CampaignId.
            ECLCampaignScreen.instance.Dict_campaignStatus.Add(CampaignId, campaignStatus);
            statusUpdateFlag = true;
        }
        else if (ECLCampaignScreen.instance.Dict_campaignStatus.ContainsKey(CampaignId))
        {
            // After the first add, the entry is only updated while it exists, so after the screen
            // clears the dictionary this tile re-adds it only after its own next enable.
            ECLCampaignScreen.instance.Dict_campaignStatus[CampaignId] = campaignStatus;
        }
    }

    private void ActiveContestStatus(DateTime dateTime)
    {
        statusLive.gameObject.Show();
        statusLive.Init(dateTime);
        campaignStatus = CampaignStatus.LIVE;
    }

    private void UpcomingContestsStatus(DateTime dateTime)
    {
        statusUpcoming.gameObject.Show();
        statusUpcoming.Init(dateTime);
        campaignStatus = CampaignStatus.UPCOMING;
    }

    private void ResultPendingContestStatus()
    {
        // PENDING shows no countdown and keeps the default look.
        campaignStatus = CampaignStatus.PENDING;
    }

    private void NoContestActive()
    {
        Img_BG.material = ECLCampaignScreen.instance.Mat_gray;
        Img_logo.material = ECLCampaignScreen.instance.Mat_desaturated;        
        campaignStatus = CampaignStatus.NONE;
    }

    private bool GetActiveContestsTime(out DateTime dateTime)
    {
        foreach (LiveActiveContest contest in CashLeagueContestHandler.instance.liveContestList)
        {
            if (contest.campaignID == CampaignId)
            {
                // The first matching contest in list order is used; the end time is converted to
                // local time for the countdown.
                dateTime = contest.endDateTime.ToLocalTime();
                return true;
            }
        }

        // On a miss the out value only satisfies the out rule, and callers don't use it when the
        // result is false.
        dateTime = DateTime.Now;
        return false;
    }

    private bool GetUpcomingContestsTime(out DateTime dateTime)
    {
        foreach (LiveActiveContest contest in CashLeagueContestHandler.instance.upComingContestList)
        {
            if (contest.campaignID == CampaignId)
            {
                dateTime = contest.startDateTime.ToLocalTime();
                return true;
            }
        }
        dateTime = DateTime.Now;
        return false;
    }

    private bool HavePendingContests
    {
        get
        {
            foreach (LiveActiveContest contest in CashLeagueContestHandler.instance.expiredResultPendingContestList)
            {
                if (contest.campaignID == CampaignId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
