using UnityEngine;

/// <summary>
/// The cash league dashboard: switches between the campaign screen, a campaign's contest list,
/// a contest's info panel and the weekly and monthly contests.
/// </summary>
public class ECLDashboard : MonoBehaviour
{
    public static ECLDashboard instance;

    public GameObject CampaignScreen;
    public GameObject ContestScreen;
    public GameObject ContestInfoScreen;
    public GameObject WeeklyMonthlyScreen;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opening the dashboard enters the cash league mode (its contest matches, counter and reward
    /// pop-ups), shows the campaigns and asks the server for new contest rewards.
    /// </summary>
    void OnEnable()
    {
        if (CashLeagueContestHandler.instance == null || CLLoginManager.instance == null || !CLLoginManager.instance.isUserLoggedInCL)
        {
            return;
        }
        CashLeagueContestHandler.instance.isECLModePlaying = true;
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
        CampaignScreen.SetActive(true);
        CashLeagueContestHandler.instance.getRewardNotificationApi();
    }

    public void EnableContestScreen()
    {
        CampaignScreen.SetActive(false);
        ContestScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONTESTLISTSCREEN;
    }

    public void EnableContestInfoScreen(LiveActiveContest contest)
    {
        CampaignScreen.SetActive(false);
        ContestInfoScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONTESTINFOSCREEN;
        ECLContestInfoPanel.instance.Set(contest);
    }

    public void EnableWeeklyMonthlyScreen()
    {
        CampaignScreen.SetActive(false);
        WeeklyMonthlyScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.ECLWEEKLYMONTHLY;
        WeeklyMonthlyContestScreen.instance.isWeeklyMonthlyBtnTap = true;
        WeeklyMonthlyContestScreen.instance.CallWeeklyMonthlyAPIs();
    }

    /// <summary>
    /// Leaves the cash league for the main menu.
    /// </summary>
    public void OnBackFromCampaignScreen()
    {
        CashLeagueContestHandler.instance.isECLModePlaying = false;
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.NONE;
        LoadGameMenu.instance.showScreen(LoadGameMenu.instance.mainMenuScreen);
    }

    public void OnBackFromContestScreen()
    {
        ContestScreen.SetActive(false);
        CampaignScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
    }

    /// <summary>
    /// Back to the contest list when the info panel was opened from it, else to the campaigns.
    /// </summary>
    public void OnBackFromContestInfoScreen()
    {
        ContestInfoScreen.SetActive(false);
        if (ContestScreen.activeSelf)
        {
            CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONTESTLISTSCREEN;
        }
        else
        {
            CampaignScreen.SetActive(true);
            CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
        }
    }

    public void OnBackFromWeeklyMonthlyScreen()
    {
        WeeklyMonthlyScreen.SetActive(false);
        CampaignScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
    }
}
