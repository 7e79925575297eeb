/*
 * Drives the campaign home screen. It holds a static instance used by campaign tiles and info
 * panels, the shared grey and desaturated materials, and each campaign's status keyed by campaign
 * ID. Each button handler first closes any open info panel at once, then logs an analytics event
 * and opens its target. A campaign button opens the contest screen only when its ID has a status
 * other than NONE, and shows an inactive toast for NONE. Tiles fill the status dictionary while
 * the screen is enabled, and it is emptied on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ECLCampaignScreen : MonoBehaviour
{
    public static ECLCampaignScreen instance;

    public Text userName;
    public Image userImage;

    /// <summary>
    /// Set by ECLCampaignInfo after its fade-in and cleared when it closes, so it is null when no
    /// panel holds it.
    /// </summary>
    [HideInInspector]
    public ECLCampaignInfo activeInfo;

    public Material Mat_gray;
    public Material Mat_desaturated;

    /// <summary>
    /// Maps campaign ID to its latest status. ECLCampaignStatus adds each tile's entry on its first
    /// update and overwrites it afterwards.
    /// </summary>
    public Dictionary<int, CampaignStatus> Dict_campaignStatus = new Dictionary<int, CampaignStatus>();

    void Awake()
    {
        // Tiles and info panels reach the screen through this static field, and a later Awake
        // replaces it.
        instance = this;
    }

    //----------
    // Buttons
    //----------

    public void OnClickViewHistory()					// Campaign History Button
    {
        AnalyticsEventSystem.instance.ECLHomescreen("View_History");
        // Passing true hides the panel immediately instead of fading, because the screen is
        // changing.
        this.activeInfo?.OnTap(true);
        CashLeagueTournamentHistoryHandler.instance.getECLTournamentHistoryApiCall();
    }

    public void OnClickWallet()						// Campaign Wallet Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("My_Wallet");
        // Users without a wallet PIN go to wallet setup. Only with the PIN set does the wallet API
        // call run and the current screen become WALLETSCREEN.
        if (!CashLeagueContestHandler.instance.userProfile.Result.payload.walletPinStatus)
        {
            WalletManager.instance.ShowWalletSetup();
        }
        else
        {
            WalletManager.instance.getECLWalletApiCall();
            CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
        }
    }

    public void OnClickHallOfFame()					// Hall Of Fame Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("Hall_Of_Fame");
        // A null or empty fameHistory counts as zero and triggers a fetch; otherwise the cached
        // Hall of Fame is shown directly.
        if ((CashLeagueApiHandler.instance.cashLeagueHallOfFame.Result.payload.fameHistory?.Length ?? 0) == 0) WalletManager.instance.getECLHallOfFameApiCall();
        else CLHallOfFame.instance.EnableHallOfFame();
    }

    public void OnClickCampaign6King()					// 6 King Campaign Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("6s_King");
        // With no entry for ID 2, as before the tile's first status update, a click does nothing
        // beyond closing the panel and logging analytics.
        if (Dict_campaignStatus.TryGetValue(2, out CampaignStatus campaignStatus))
        {
            Debug.Log("Clicked-------------"+ campaignStatus);

            // Any status other than NONE, including UPCOMING and PENDING, opens the contest
            // screen.
            if (campaignStatus != CampaignStatus.NONE)
            {
                ECLDashboard.instance.EnableContestScreen();
                ECLContestScreen.instance.setUpContesttitle(2, "6's KING");
            }
            else
            {
                InactiveToast();
            }
        }
    }

    static void InactiveToast()
    {
        NotificationMessage.nm.ComeAndShow("CONTEST INACTIVE. PLEASE CHECK BACK LATER.");
    }

    /// <summary>
    /// The IDs used here match ContestScoreCounter's scoring rules: 1 total runs, 2 sixes, 3 fours,
    /// 4 singles, 5 partnership.
    /// </summary>
    public void OnClickCampaign4King()					// 4 King Campaign Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("4s_Forever");
        if (Dict_campaignStatus.TryGetValue(3, out CampaignStatus campaignStatus))
        {
            Debug.Log("Clicked-------------" + campaignStatus);

            if (campaignStatus != CampaignStatus.NONE)
            {
                ECLDashboard.instance.EnableContestScreen();
                ECLContestScreen.instance.setUpContesttitle(3, "4's FOREVER");
            }
            else
            {
                InactiveToast();
            }
        }
    }

    public void OnClickCampaignBattingMaestro()					// Batting Maestro Campaign Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("Batting_Maestro");
        if (Dict_campaignStatus.TryGetValue(1, out CampaignStatus campaignStatus))
        {
            Debug.Log("Clicked-------------" + campaignStatus);

            if (campaignStatus != CampaignStatus.NONE)
            {
                ECLDashboard.instance.EnableContestScreen();
                ECLContestScreen.instance.setUpContesttitle(1, "BATTING MAESTRO");
            }
            else
            {
                InactiveToast();
            }
        }
    }

    public void OnClickCampaign1Champion()				// 1 Champion Campaign Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("1s_Champion");
        if (Dict_campaignStatus.TryGetValue(4, out CampaignStatus campaignStatus))
        {
            Debug.Log("Clicked-------------" + campaignStatus);

            if (campaignStatus != CampaignStatus.NONE)
            {
                ECLDashboard.instance.EnableContestScreen();
                ECLContestScreen.instance.setUpContesttitle(4, "1's SINGLE CHAMPION");
            }
            else
            {
                InactiveToast();
            }
        }
    }

    public void OnClickCampaignPartnership()				// Partnership Campaign Button
    {
        this.activeInfo?.OnTap(true);
        AnalyticsEventSystem.instance.ECLHomescreen("Ultimate_Partnership");
        if (Dict_campaignStatus.TryGetValue(5, out CampaignStatus campaignStatus))
        {
            Debug.Log("Clicked-------------" + campaignStatus);

            if (campaignStatus != CampaignStatus.NONE)
            {
                ECLDashboard.instance.EnableContestScreen();
                ECLContestScreen.instance.setUpContesttitle(5, "ULTIMATE PARTNERSHIP");
            }
            else
            {
                InactiveToast();
            }
        }
    }

    void OnEnable()
    {
        // Name and picture are read from the cached profile each time the screen is enabled.
        userName.text = CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName.ToString();			// To display immediately
        userImage.sprite = CashLeagueContestHandler.instance.userPic;
        CashLeagueContestHandler.instance.EnableUserRewardScreen(true);
        Debug.Log("Set username profile");
    }

    private void OnDisable()
    {
        MyDebug._log("Clearing Campaign Status Dictionary##################");
        // Emptying the dictionary on disable means the statuses are rebuilt by the tiles' updates
        // after the next enable.
        Dict_campaignStatus.Clear();
    }
}
