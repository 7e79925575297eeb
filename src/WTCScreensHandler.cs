using UnityEngine;

/// <summary>
/// Moves between the championship's screens: the series list with its table, a series' format
/// settings and its matches.
/// </summary>
public class WTCScreensHandler : MonoBehaviour
{
    public static WTCScreensHandler instance;

    public GameObject SeriesSelectionScreen;
    public GameObject seriesFormatSettingScreen;
    public GameObject matchSelectionScreen;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the championship: a saved one goes on, else a new one starts for the user's team.
    /// </summary>
    public void OpenWTC(string userTeamName)
    {
        SaveMode.enterMode(SaveMode.WTCMatchUniqueKey);
        WTCManager.instance.isUserPlayingWTCMode = true;
        if (!WTCManager.instance.hasSaveData || WTCManager.instance.wtcTour.wtcSeries.Count == 0)
        {
            WTCManager.instance.startNewTour(userTeamName);
        }
        GoToSeriesSelectionScreen();
    }

    public void GoToSeriesSelectionScreen()
    {
        seriesFormatSettingScreen.SetActive(false);
        matchSelectionScreen.SetActive(false);
        SeriesSelectionScreen.SetActive(true);
        WTCSeriesSelectionUI.instance.GenerateSeriesList();
        WTCSeriesSelectionUI.instance.GeneratePointsTable();
    }

    public void GoToSeriesFormatSettingScreen()
    {
        SeriesSelectionScreen.SetActive(false);
        matchSelectionScreen.SetActive(false);
        seriesFormatSettingScreen.SetActive(true);
        Match.mmd.gameMode = GameMode.testMatchCT;
        WTCSeriesFormatSettings.instance.Show();
    }

    public void GoToMatchSelectionScreen()
    {
        SeriesSelectionScreen.SetActive(false);
        seriesFormatSettingScreen.SetActive(false);
        matchSelectionScreen.SetActive(true);
    }

    /// <summary>
    /// Plays the selected series' current match: the squad screen opens, then the stadium and the
    /// match (PlayerCustomization marks the match active on the way).
    /// </summary>
    public void PlayCurrentMatch()
    {
        WTCSeries s = WTCManager.instance.wtcTour.selectedSeries;
        if (s == null || s.isCompleted)
            return;
        string opponent = s.teamA.teamName == WTCManager.instance.wtcTour.userTeamName ? s.teamB.teamName : s.teamA.teamName;
        Match.mmd.yourTeam = WTCManager.instance.userTeam;
        Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(opponent);
        Match.mmd.gameMode = GameMode.testMatchCT;
        Match.mmd.noOfOvers = s.oversInMatch;
        Match.mmd.difficulty = s.difficulty;
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(Match.mmd.difficulty, Match.mmd.gameMode.allowedDifficulties);
        Match.mmd.gameMode.mode = Mode.TEST;
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.isMultiplayerMatch = false;
        s.isActive = true;
        WTCManager.instance.saveWtcTour(true);
        LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive(true);
        PlayerCustomization.pc.showSquadScreen(false, false, delegate () { ScreenManager.sm.LoadGameScene("GameSceneG"); }, false);
    }
}
