using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main menu. It keeps one screen visible (currentlyVisible) and moves between the menu's
/// screens, and it carries the quick match being set up: the team list, the chosen overs,
/// difficulty and mode (overNo_, diffMode_, gameMode_), then starts the match scene.
/// </summary>
public class LoadGameMenu : MonoBehaviour
{
    public static LoadGameMenu instance;

    // The quick match's choices, set by the game setting screen.
    public static int overNo_;
    public static int diffMode_;
    public static int gameMode_;

    public string[] diffModes = { "EASY", "MEDIUM", "HARD" };
    /// <summary>
    /// Index of the chosen over count in the mode's allowedOvers.
    /// </summary>
    public int oversi;
    public int overLimitOfBowler;

    /// <summary>
    /// The teams offered on the team selection screen.
    /// </summary>
    public Team[] teamDataArray;
    public bool teamSelectionLoadedFromMenu;

    public GameObject btnSound;
    public MenuAnimation ma;

    [Header("Screens")]
    public GameObject mainMenuScreen;
    public GameObject teamSelectionScreen;
    public GameObject playerCustomisationScreen;
    public GameObject gameSettingScreen;
    public GameObject tournamentModeScreen;
    public GameObject customTourScreen;
    public GameObject wtcScreen;
    public GameObject liveModeScreen;
    public GameObject splLiveModeScreen;
    public GameObject EventDataScreen;
    public GameObject pvpDashBoardScreen;
    public GameObject eclDashboardScreen;
    public GameObject storeScreen;
    public GameObject buyCoinsScreen;
    public GameObject buyInventoryScreen;

    /// <summary>
    /// The tournament cards (each holding a Tournament), in the order of the tournament config.
    /// </summary>
    public GameObject[] tournamentItems;

    /// <summary>
    /// The screen on show and its name.
    /// </summary>
    public GameObject currentlyVisible;
    public string currentScreen;
    /// <summary>
    /// Where the back button of team selection leads ("MainMenu" or "CustomTourDashboard").
    /// </summary>
    public string backFromScreen = "MainMenu";

    [Header("Main menu buttons")]
    public GameObject liveModeButtonGo;
    public GameObject splLiveModeButtonGo;
    public GameObject mpStoreButton;
    public bool isLiveMatchPlayBtnClick;
    public bool showingPTM_popup;
    public string showingPTM_popup_from;

    [Header("Cash league button")]
    public GameObject IMG_EclLock;
    public GameObject IMG_MembersOnlyTag;
    public Text eclErrorText;
    public GameObject contestInfoParent;
    public GameObject liveContestParent;
    public Text liveContestText;
    public GameObject upcomingContestParent;
    public Text upcomingContestText;

    /// <summary>
    /// What the stadium screen runs once a stadium is chosen.
    /// </summary>
    public UnityAction stadiumSelectedAction;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        teamSelectionScreen.SetActive(false);
        playerCustomisationScreen.SetActive(false);
        gameSettingScreen.SetActive(false);
        tournamentModeScreen.SetActive(false);
        customTourScreen.SetActive(false);
        wtcScreen.SetActive(false);
        showScreen(mainMenuScreen);
        MyDebug._log("LoadGameMenu: main menu with ", AllTeamData.atd.allTeams.Length, " teams");
    }

    void playButtonSound()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Hides the screen on show and shows this one.
    /// </summary>
    public void showScreen(GameObject screen)
    {
        if (currentlyVisible != null && currentlyVisible != screen)
        {
            currentlyVisible.SetActive(false);
        }
        currentlyVisible = screen;
        currentScreen = screen.name;
        screen.SetActive(true);
    }

    #region QUICK MATCH

    /// <summary>
    /// Starts setting up a quick match: the quick mode's teams are offered for selection.
    /// </summary>
    public void quickMatchButton()
    {
        playButtonSound();
        // A quick match left part-way is offered for resume first.
        SaveMode.enterMode(SaveMode.QuickMatchUniqueKey);
        SaveMode.instance.offerResume(delegate ()
        {
            Match.mmd.gameMode = GameMode.quick;
            teamDataArray = AllTeamData.atd.odiModeTeams;
            teamSelectionLoadedFromMenu = true;
            backFromScreen = "MainMenu";
            loadTeamSelection();
        });
    }

    public void loadTeamSelection()
    {
        showScreen(teamSelectionScreen);
        TeamSelectionScreen.instance.show(teamDataArray);
        ma.showPlayers();
    }

    /// <summary>
    /// Both sides are chosen: the squads are shown, and the match starts from the end of the set-up.
    /// </summary>
    public void loadSquadScreen()
    {
        playButtonSound();
        ma.hidePlayers();
        showScreen(playerCustomisationScreen);
        PlayerCustomization.pc.showSquadScreen(false, false, startQuickMatch, false);
    }

    /// <summary>
    /// Shows the overs, difficulty and mode choices of the match's mode.
    /// </summary>
    public void loadGameSetting()
    {
        showScreen(gameSettingScreen);
        GameSettingScreen.instance.generateView();
    }

    /// <summary>
    /// Back to the game settings as they were left.
    /// </summary>
    public void backToGameSetting()
    {
        showScreen(gameSettingScreen);
    }

    /// <summary>
    /// The game settings are done: the stadium is chosen next.
    /// </summary>
    public void gameSettingNext()
    {
        playButtonSound();
        gameSettingScreen.SetActive(false);
        loadStadiumSelectScreen(startQuickMatch);
    }

    /// <summary>
    /// Opens your side's strategy (batting and bowling order, field plans) from the game settings.
    /// </summary>
    public void loadTeamStrategyScreen()
    {
        playButtonSound();
        gameSettingScreen.SetActive(false);
        InstantiateTeamStrategyScreen.instance.InstantiatePrefab();
        currentlyVisible = TeamStrategyScreen.instance.gameObject;
        currentScreen = currentlyVisible.name;
        TeamStrategyScreen.instance.show(Match.mmd.yourTeam, backToGameSetting);
    }

    public void loadStadiumSelectScreen(UnityAction onStadiumSelected)
    {
        stadiumSelectedAction = onStadiumSelected;
        InstantiateStadiumSelection.instance.InstantiatePrefab();
        currentlyVisible = StadiumSelectionScreen.instance.gameObject;
        currentScreen = currentlyVisible.name;
    }

    /// <summary>
    /// Back from the squads to team selection (or to the custom tour's team selection).
    /// </summary>
    public void backToTeamSel()
    {
        playButtonSound();
        playerCustomisationScreen.SetActive(false);
        if (backFromScreen == "CustomTourDashboard")
        {
            showScreen(customTourScreen);
            CustomTourUI.instance.showScreen(CustomTourUI.instance.teamSelectionScreen);
            ma.showPlayers();
            return;
        }
        loadTeamSelection();
    }

    /// <summary>
    /// Copies the quick match's choices into the match and opens the match scene.
    /// </summary>
    public void startQuickMatch()
    {
        Match.mmd.noOfOvers = overNo_;
        Match.mmd.overLimitPerBowler = overLimitOfBowler;
        Match.mmd.difficulty = diffModes[diffMode_];
        Match.mmd.gameMode.difficulty = Match.mmd.difficulty;
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(Match.mmd.difficulty, Match.mmd.gameMode.allowedDifficulties);
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[oversi];
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        Match.mmd.isMultiplayerMatch = false;
        Match.mmd.matchUniqueKey = MyMath.getUniqueKey();
        SaveMode.instance.isUserPlayingSaveMode = false;
        playButtonSound();
        Match.mmd.CommentrySwictchable();
        MyDebug._log("Quick match: ", Match.mmd.yourTeam.teamName, " v ", Match.mmd.opponentTeam.teamName, ", ", Match.mmd.noOfOvers, " overs, ",
            Match.mmd.difficulty, ", ", Match.mmd.gameMode.mode, ", ", Match.mmd.stadiumName.name);
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            AnalyticsEventSystem.instance.Test_Match_start(Match.mmd.noOfOvers.ToString(), Match.mmd.difficulty, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.matchUniqueKey);
        }
        AnalyticsEventSystem.instance.MatchStart(GameModeEventsTags.Quick.ToString(), null, null, null);
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    #endregion

    #region OTHER MODES

    /// <summary>
    /// Opens the tournaments: the list is read again from its config and each card from its saved
    /// progress, so a purchase or a finished match shows at once.
    /// </summary>
    public void TournamentModeButton()
    {
        playButtonSound();
        SaveMode.enterMode(SaveMode.TournamentMatchUniqueKey);
        TournamentManager.instance.isTournamentModeActive = true;
        showScreen(tournamentModeScreen);
        TournamentManager.instance.Initialise();
        TournamentScrollView.instance.InitializeNewItem(tournamentItems);
    }

    public void BackFromTournamentMode()
    {
        playButtonSound();
        TournamentManager.instance.isTournamentModeActive = false;
        ma.hidePlayers();
        showScreen(mainMenuScreen);
    }

    /// <summary>
    /// Opens the custom tour, resuming a tour in progress.
    /// </summary>
    public void customTourButton(bool calledFromGameScene)
    {
        playButtonSound();
        SaveMode.enterMode(SaveMode.CustomTourMatchUniqueKey);
        CustomTourManager.ctm.isUserPlayingCustomTour = true;
        teamDataArray = AllTeamData.atd.testModeTeams;
        showScreen(customTourScreen);
        CustomTourUI.instance.loadTourMode(calledFromGameScene);
        // No tour to go on with: a new one starts from its team selection.
        if (CustomTourUI.instance.currentlyVisibleScreen == null)
        {
            backFromScreen = "CustomTourDashboard";
            teamSelectionLoadedFromMenu = false;
            CustomTourUI.instance.showScreen(CustomTourUI.instance.teamSelectionScreen);
            TeamSelectionScreen.instance.show(teamDataArray);
            ma.showPlayers();
        }
    }

    public void backFromCustomTour(bool fromSeries)
    {
        customTourScreen.SetActive(false);
        if (fromSeries)
        {
            ma.hidePlayers();
        }
        showScreen(mainMenuScreen);
    }

    /// <summary>
    /// Opens the Test championship: a saved one goes on, else a new one starts for this team.
    /// </summary>
    public void wtcButton(string userTeamName)
    {
        playButtonSound();
        showScreen(wtcScreen);
        WTCScreensHandler.instance.OpenWTC(userTeamName);
    }

    public void liveModeButton()
    {
        playButtonSound();
        showScreen(liveModeScreen);
    }

    public void splLiveModeButton()
    {
        playButtonSound();
        showScreen(splLiveModeScreen);
    }

    public void gotoECLDashboard()
    {
        showScreen(eclDashboardScreen);
    }

    public void showPvPDashBoardScreen()
    {
        showScreen(pvpDashBoardScreen);
    }

    public void loadBuyCoinsScreen()
    {
        playButtonSound();
        showScreen(buyCoinsScreen);
    }

    public void loadBuyInventoryScreen()
    {
        playButtonSound();
        showScreen(buyInventoryScreen);
    }

    /// <summary>
    /// Back to the main menu from a screen opened on top of it.
    /// </summary>
    public void getMenuBack()
    {
        playButtonSound();
        showScreen(mainMenuScreen);
    }

    public void gameExit()
    {
        Application.Quit();
    }

    #endregion
}
