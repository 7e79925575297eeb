/*
 * Each time the dashboard is enabled it fills in the wallet's coins, the profile's stars, the
 * league name and the available energy. Its buttons open the PvP screens and record the open one
 * in currentScreen. The leaderboard and stats buttons go through
 * NoInternetHandler.NoInternetHandlerChoice, which is passed the fetch, the button's own handler
 * and backToMainMenuBtnClick. The fetches run as PvPApisHandler coroutines that store their
 * replies in leaderboardInfo, userStats and historyMatches. OnError hides the loading screen and
 * shows the server's message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PvP dashboard: coins, stars, league and energy, and the buttons to the PvP screens (play a
/// match, team, cards, store, league, leaderboard, stats and history, share and earn, energy).
/// dashBoardScreen holds those buttons; the first-time guide lights them one at a time.
/// </summary>
public class LoadPvPDashBoardScreen : MonoBehaviour
{
    public static LoadPvPDashBoardScreen inst;

    public screenName currentScreen = screenName.NONE;
    public GameObject pvpDashboardScreen;
    public Button[] dashBoardScreen;
    public GameObject noOfCoins;
    public Text noOfStars;
    public Text leagueName;
    public Text energyText;
    public GameObject matchmakingBgFtue;
    public GameObject teamCreationBgFtue;
    public GameObject storeScreen;
    public GameObject leagueScreen;

    /// <summary>
    /// NonSerialized keeps these server replies out of the scene's saved data, so they stay null
    /// until a fetch fills them.
    /// </summary>
    [System.NonSerialized]
    public LeaderboardInfo leaderboardInfo;
    [System.NonSerialized]
    public UserStats userStats;
    [System.NonSerialized]
    public HistoryMatch[] historyMatches;
    /// <summary>
    /// The number of entries the leaderboard request asks for.
    /// </summary>
    public int leaderboardLimit = 50;

    private void Awake()
    {
        inst = this;
    }

    private void OnEnable()
    {
        RefreshDashboard();
    }

    public void RefreshDashboard()
    {
        // OnEnable can run before the PvP data has loaded; in that case nothing is written and the
        // texts keep their last values.
        if (PvPManager.instance == null || PvPManager.instance.gameData == null)
            return;
        GameData gameData = PvPManager.instance.gameData;
        noOfCoins.GetComponent<Text>().text = PvPManager.instance.GetCoinsFromWallet().ToString();
        noOfStars.text = gameData.userProfile.stars.ToString();
        leagueName.text = gameData.metadata.currentLeagueName;
        energyText.text = EnergySystemHandler.instance.energySystem.availableEnergy.ToString();
    }

    public void OnPlayMatchBtn()
    {
        PvPMatchMaking.inst.OnPlayMatchBtn();
    }

    public void OnTeamCreationBtn()
    {
        TeamUIManager.instance.isBackFromBattingOrderScreen = false;
        TeamUIManager.instance._PvPMainPanel.SetActive(true);
        TeamUIManager.instance._PlayerScreen.SetActive(true);
        currentScreen = screenName.PLAYERSCREEN;
    }

    public void OnCardCollectionBtn()
    {
        currentScreen = screenName.CARDCOLLECTION;
        PvPRoleBasedhandler.instance.InitializeAllData();
    }

    public void GoToStoreScreen()
    {
        currentScreen = screenName.STORE;
        storeScreen.SetActive(true);
        PvPStore.instance.topBarStoreScreen.SetActive(true);
        PvPStore.instance.getCoinPacksInfo();
    }

    public void OnMyLeagueBtn()
    {
        currentScreen = screenName.LEAGUE;
        leagueScreen.SetActive(true);
        // The live league object's name is preferred; if it is null, the league name stored in the
        // game data is shown instead.
        leagueName.text = PvPManager.instance.ls.currentLeague != null ? PvPManager.instance.ls.currentLeague.name : PvPManager.instance.gameData.metadata.currentLeagueName;
    }

    public void OnLeaderboardBtn()
    {
        currentScreen = screenName.LEADERBOARD;
        NoInternetHandler.NoInternetHandlerChoice(LeaderboardApiCall, OnLeaderboardBtn, backToMainMenuBtnClick, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void LeaderboardApiCall()
    {
        // The loading screen is hidden on any reply, but a null info leaves the earlier
        // leaderboardInfo in place.
        StartCoroutine(PvPApisHandler.instance.getLeaderboard(leaderboardLimit, PvPManager.instance.selfProfile.userid, PvPManager.instance.selfProfile.access_token, info =>
        {
            PvpLoadingScreen.instance.Hide();
            if (info != null)
                leaderboardInfo = info;
        }, OnError));
    }

    /// <summary>
    /// The player's career stats and match history.
    /// </summary>
    public void OnStatsBtn()
    {
        NoInternetHandler.NoInternetHandlerChoice(StatsApiCall, OnStatsBtn, backToMainMenuBtnClick, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }

    void StatsApiCall()
    {
        string userId = PvPManager.instance.selfProfile.userid;
        string token = PvPManager.instance.selfProfile.access_token;
        StartCoroutine(PvPApisHandler.instance.getUserStats(userId, token, stats =>
        {
            if (stats == null)
                return;
            userStats = stats;
            // The history is requested only after the stats have arrived, with the same user id
            // and token.
            StartCoroutine(PvPApisHandler.instance.getHistoryMatches(userId, token, history =>
            {
                PvpLoadingScreen.instance.Hide();
                if (history != null)
                    historyMatches = history;
            }, OnError));
        }, OnError));
    }

    public void OnShareEarnBtn()
    {
        currentScreen = screenName.REFERRAL;
        PvPReferralBonusScreen.instance.ShowReferralScreen();
    }

    public void OnAddEnergyBtn()
    {
        EnergySystemHandler.instance.checkInternet();
    }

    void OnError(pvpError error)
    {
        // Only a reply flagged as an error hides the loading screen and shows error.errorMsg, with
        // an empty action and an empty title.
        if (error.isError)
        {
            PvpLoadingScreen.instance.Hide();
            NoInternetHandler.ErrorHandler(() => { }, "", error.errorMsg);
        }
    }

    /// <summary>
    /// Leaves PvP for the main menu.
    /// </summary>
    public void backToMainMenuBtnClick()
    {
        PvpLoadingScreen.instance.Hide();
        currentScreen = screenName.NONE;
        // The dashboard is only deactivated, not destroyed; its fields and last texts stay as they
        // were for the next OnEnable.
        PvPManager.instance.isUserPlayingPvPMode = false;
        pvpDashboardScreen.SetActive(false);
    }
}
