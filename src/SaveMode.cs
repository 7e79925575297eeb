using UnityEngine;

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
