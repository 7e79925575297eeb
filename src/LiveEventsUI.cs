using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The live events screen: one series of the server's schedule at a time, its matches shown live,
/// upcoming (with the time to their start) or expired against the server's clock, and the live
/// ones open to play.
/// </summary>
public class LiveEventsUI : MonoBehaviour
{
    public static LiveEventsUI instance;

    public int currentActiveSeries;
    public Match_local selectedMatch;

    public Text seriesNameText;
    public Text matchListText;
    public Text endsInText;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        if (LiveSeriesData.instance != null && LiveSeriesData.instance.isEventsDataAvailable)
        {
            showSeries(currentActiveSeries);
        }
    }

    public void showSeries(int index)
    {
        LiveEventInfo[] all = LiveSeriesData.instance.allLiveEventInfo;
        if (all == null || all.Length == 0)
            return;
        currentActiveSeries = Mathf.Clamp(index, 0, all.Length - 1);
        LiveSeriesData.instance.selectedSeriesIndex = currentActiveSeries;
        seriesNameText.text = all[currentActiveSeries].name1 + " " + all[currentActiveSeries].name2 + " " + all[currentActiveSeries].name3;
        updateEndsInTimeForActiveSeries(all[currentActiveSeries]);
    }

    public void nextSeries()
    {
        showSeries(currentActiveSeries + 1);
    }

    public void previousSeries()
    {
        showSeries(currentActiveSeries - 1);
    }

    /// <summary>
    /// Judges every match of the series again against the server's time and shows each one's state.
    /// </summary>
    public void updateEndsInTimeForActiveSeries(LiveEventInfo info)
    {
        LiveSeriesData lsd = LiveSeriesData.instance;
        DateTime now = lsd.getTimeSinceLastRequest();
        StringBuilder list = new StringBuilder();
        bool anyLive = false;
        for (int j = 0; j < info.Matches.Length; j++)
        {
            Match_local m = info.Matches[j];
            m.isAvailable = lsd.isMatchAvailable(now, m.StartDate, m.EndDate);
            m.isExpired = lsd.isMatchExpired(now, m.EndDate);
            list.Append((j + 1) + ". " + m.Team1 + " v " + m.Team2 + " (" + m.GameMode + ") " + statusOf(m.isExpired, m.isAvailable, lsd.getEndsInTimeMatch(now, m)) + "\n");
            anyLive |= m.isAvailable;
        }
        info.isSeriesAvailable = anyLive;
        matchListText.text = list.ToString();
        Match_local earliest = lsd.findEarliestMatchData(now, new LiveEventInfo[] { info });
        endsInText.text = earliest.isExpired ? "SERIES ENDED" : (earliest.isAvailable ? "ENDS IN " : "STARTS IN ") + format(lsd.getEndsInTimeMatch(now, earliest));
    }

    /// <summary>
    /// A match's state in the list: expired, live with the time to its end, or upcoming with the
    /// time to its start (timeLeft, from getEndsInTimeMatch). The special live events screen lists
    /// its matches the same way.
    /// </summary>
    public static string statusOf(bool isExpired, bool isAvailable, TimeSpan timeLeft)
    {
        if (isExpired)
            return "EXPIRED";
        if (isAvailable)
            return "LIVE - ENDS IN " + format(timeLeft);
        return "STARTS IN " + format(timeLeft);
    }

    public static string format(TimeSpan t)
    {
        return (int)t.TotalHours + "h " + t.Minutes.ToString("00") + "m";
    }

    public void selectMatch(int index)
    {
        selectedMatch = LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries].Matches[index];
        LiveSeriesData.instance.selectedMatchName = selectedMatch.Name;
    }

    /// <summary>
    /// Plays the selected match while it is live; an upcoming or expired one is refused.
    /// </summary>
    public void playSelectedMatch()
    {
        LiveSeriesData lsd = LiveSeriesData.instance;
        DateTime now = lsd.getTimeSinceLastRequest();
        if (selectedMatch == null || !lsd.isMatchAvailable(now, selectedMatch.StartDate, selectedMatch.EndDate))
        {
            string why = selectedMatch != null && lsd.isMatchExpired(now, selectedMatch.EndDate) ? "This match has expired." : "This match is not live yet.";
            ModalPanel.Instance().Alert("LIVE EVENT", why, delegate () { ModalPanel.Instance().ClosePanel(); }, "OK");
            return;
        }
        LiveEventInfo info = lsd.allLiveEventInfo[currentActiveSeries];
        LoadGameMenu.instance.isLiveMatchPlayBtnClick = true;
        SaveMode.enterMode(selectedMatch.matchUniqueKey);
        lsd.isUserPlayingLiveEventMode = true;
        lsd.selectedSeriesName = info.name;
        lsd.selectedMatchName = selectedMatch.Name;
        playLiveMatch(lsd.getIndex(selectedMatch.Team1), lsd.getIndex(selectedMatch.Team2), selectedMatch.GameMode, selectedMatch.matchUniqueKey, lsd.addKeyInSavedMatchesPref);
    }

    /// <summary>
    /// Sets up a live match between the teams at these indexes of AllTeamData in its format
    /// ("TEST", "ODI" or else T20), keeps its key among the saved matches with addKeyInSavedMatchesPref
    /// and opens the squad screen on the way to the game. The special live events screen plays its
    /// matches through this too.
    /// </summary>
    public static void playLiveMatch(int yourTeamIndex, int opponentTeamIndex, string gameMode, string matchUniqueKey, Action<string> addKeyInSavedMatchesPref)
    {
        Match.mmd.yourTeam = AllTeamData.atd.allTeams[yourTeamIndex];
        Match.mmd.opponentTeam = AllTeamData.atd.allTeams[opponentTeamIndex];
        Match.mmd.gameMode = gameMode == "TEST" ? GameMode.testMatchCT : (gameMode == "ODI" ? GameMode.oneDayCT : GameMode.t20CT);
        // A live match is played in its format's own length.
        Match.mmd.noOfOvers = Match.mmd.gameMode.allowedOvers[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(Match.mmd.difficulty, Match.mmd.gameMode.allowedDifficulties);
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.isMultiplayerMatch = false;
        Match.mmd.matchUniqueKey = matchUniqueKey;
        SaveMode.currentMatchKey = matchUniqueKey;
        addKeyInSavedMatchesPref(matchUniqueKey);
        LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive(true);
        PlayerCustomization.pc.showSquadScreen(false, false, delegate () { ScreenManager.sm.LoadGameScene("GameSceneG"); }, false);
    }
}
