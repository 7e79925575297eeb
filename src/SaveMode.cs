using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Saving a match part-way and taking it up again. The match is kept in RSManager under
/// currentMatchKey, with the game's version under key + "_versionnumber" and a short summary under
/// key + "_info" (batting side, other side, runs, wickets, overs or target, "first" or "second"
/// innings, stadium) that the resume question shows.
/// </summary>
public class SaveMode : MonoBehaviour
{
    public static SaveMode instance;

    /// <summary>
    /// The key of the match being played; a mode sets its own before the match starts.
    /// </summary>
    public static string currentMatchKey = "QuickMatchUniqueKey";

    /// <summary>
    /// Every custom tour match is saved under this one key.
    /// </summary>
    public static string CustomTourMatchUniqueKey = "CustomTourMatchUniqueKey";

    public static string QuickMatchUniqueKey = "QuickMatchUniqueKey";
    public static string TournamentMatchUniqueKey = "TournamentMatchUniqueKey";
    public static string WTCMatchUniqueKey = "WTCMatchUniqueKey";

    public const char infoSeparator = '|';

    /// <summary>
    /// True while the match being played was taken up from a save.
    /// </summary>
    public bool isUserPlayingSaveMode;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A mode's entry (quick match, tournament, custom tour, WTC, live, special live, a multiplayer fixture): its match is
    /// saved under key, and every mode's flag is cleared for the entry to set its own.
    /// </summary>
    public static void enterMode(string key)
    {
        currentMatchKey = key;
        if (CustomTourManager.ctm != null) CustomTourManager.ctm.isUserPlayingCustomTour = false;
        if (TournamentManager.instance != null) TournamentManager.instance.isTournamentModeActive = false;
        if (WTCManager.instance != null) WTCManager.instance.isUserPlayingWTCMode = false;
        if (LiveSeriesData.instance != null) LiveSeriesData.instance.isUserPlayingLiveEventMode = false;
        if (SplLiveSeriesData.instance != null) SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;
        if (Match.mmd != null) Match.mmd.isMultiplayerMatch = false;
    }

    /// <summary>
    /// Offers the match saved under currentMatchKey for resume, as the custom tour's match card
    /// does: yes opens it, no forgets it and runs startNew. A save of another version of the game
    /// can't be resumed; startNew also runs at once when nothing is saved.
    /// </summary>
    public void offerResume(UnityAction startNew)
    {
        ModalPanel mp = ModalPanel.Instance();
        if (!RSManager.ContainsKey(currentMatchKey))
        {
            startNew();
            return;
        }
        if (mp.modalPanelObject.activeSelf)
        {
            return;
        }
        mp.modalPanelObject.SetActive(true);
        UnityAction giveUp = delegate () { clearSavedMatch(); Match.mmd.isNightMode = false; startNew(); };
        if (PlayerPrefs.GetString(currentMatchKey + "_versionnumber", "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
        {
            mp.Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", giveUp, delegate () { mp.ClosePanel(); });
            return;
        }
        string msg = "Would you like to continue with unfinished game?";
        if (PlayerPrefs.HasKey(currentMatchKey + "_info"))
        {
            string[] info = getSavedMatchData(currentMatchKey + "_info");
            Match.mmd.stadiumName.name = info[6];
            msg = "You have an unfinished game!\n" + info[0] + " v " + info[1] + " : " + info[0] + " " + info[2] + "/" + info[3]
                + (info[5] == "first" ? " (" + info[4] + ")" : " (TRG :" + info[4] + ")") + "\nWould you like to continue?";
        }
        mp.Choice(msg, delegate ()
        {
            isUserPlayingSaveMode = true;
            AdSystem.instance.atAdSpot("ResumeSavedGame");
            ScreenManager.sm.LoadGameScene("GameSceneG");
        }, giveUp, delegate () { mp.ClosePanel(); });
    }

    public string[] getSavedMatchData(string infoKey)
    {
        return PlayerPrefs.GetString(infoKey).Split(infoSeparator);
    }

    /// <summary>
    /// Saves the match as it stands under currentMatchKey, with its version and summary.
    /// </summary>
    public void saveMatch()
    {
        Match m = Match.mmd;
        RSManager.Serialize(m, currentMatchKey);
        PlayerPrefs.SetString(currentMatchKey + "_versionnumber", Application.version);
        Innings inn = m.currentInnings;
        OverManagement om = inn.overManager;
        bool first = inn.inningIndex == 0;
        string oversOrTarget = first ? (om.TotalBallsBowled / 6) + "." + (om.TotalBallsBowled % 6) : m.target.ToString();
        string stadium = m.stadiumName != null ? m.stadiumName.name : "";
        PlayerPrefs.SetString(currentMatchKey + "_info", string.Join(infoSeparator.ToString(), new string[] {
            inn.battingTeam.teamName, inn.bowlingTeam.teamName, om.totalRuns.ToString(), inn.wicketsFallen.ToString(), oversOrTarget, first ? "first" : "second", stadium }));
        MyDebug._savemodeLog("Saved match " + currentMatchKey);
    }

    /// <summary>
    /// Writes the saved match back into Match.mmd; false when nothing is saved under the key.
    /// </summary>
    public bool loadSavedMatch()
    {
        if (!RSManager.ContainsKey(currentMatchKey))
            return false;
        RSManager.Deserialize(currentMatchKey, Match.mmd);
        // Flags are not saved: the sides take theirs from the team data again.
        foreach (Team t in new Team[] { Match.mmd.yourTeam, Match.mmd.opponentTeam })
        {
            Team known = t != null && AllTeamData.atd != null ? AllTeamData.atd.getTeamFromShortName(t.teamName) : null;
            if (known != null)
            {
                t.flag = known.flag;
                t.flagSmall = known.flagSmall;
            }
        }
        MyDebug._savemodeLog("Loaded saved match " + currentMatchKey);
        return true;
    }

    /// <summary>
    /// Forgets the saved match of currentMatchKey (a match that ended or was given up).
    /// </summary>
    public void clearSavedMatch()
    {
        RSManager.Remove(currentMatchKey);
        PlayerPrefs.DeleteKey(currentMatchKey + "_versionnumber");
        PlayerPrefs.DeleteKey(currentMatchKey + "_info");
    }
}
