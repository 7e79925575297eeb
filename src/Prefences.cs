using UnityEngine;

/// <summary>
/// The player's settings and first-time flags, kept in PlayerPrefs: sound, commentary language,
/// recording and replays, shadow quality, batting controls, and the first-time-user (FTUE) flag.
/// </summary>
public class Prefences : MonoBehaviour
{
    public static Prefences p;

    /// <summary>
    /// The three batting control schemes, as kept under "BattingControls".
    /// </summary>
    const int NormalBattingControls = 0;
    const int AdvanceBattingControls = 1;
    const int DefenseLoftButtonBattingControls = 2;

    /// <summary>
    /// Set while the batting or bowling tutorial is being played (for this run only).
    /// </summary>
    public bool IsBattingTutorial;
    public bool IsBowlingTutorial;

    void Awake()
    {
        if (p != null && p != this)
        {
            Destroy(this);
            return;
        }
        p = this;
        DontDestroyOnLoad(this);
    }

    static bool getFlag(string key, bool defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue ? "True" : "False") == "True";
    }

    static void setFlag(string key, bool value)
    {
        PlayerPrefs.SetString(key, value ? "True" : "False");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A new install starts in first-time mode; the tutorial clears it.
    /// </summary>
    public bool IsFTUE
    {
        get { return getFlag("IsFTUE", true); }
        set { setFlag("IsFTUE", value); }
    }

    public bool IsSoundActive() { return getFlag("Sound", true); }

    /// <summary>
    /// Commentary is in English or in Hindi; English unless Hindi was chosen.
    /// </summary>
    public bool IsEnglishActive() { return getFlag("CommentryEnglish", true); }
    public bool IsHindiActive() { return !IsEnglishActive(); }
    public void setCommentry(bool english) { setFlag("CommentryEnglish", english); }

    public bool IsRecordingActive() { return getFlag("Recording", true); }

    public bool IsReplayActive() { return getFlag("Replay", true); }

    public bool getIsShadowHighQuality() { return getFlag("ShadowHighQuality", false); }

    static int battingControls() { return PlayerPrefs.GetInt("BattingControls", NormalBattingControls); }
    public bool hasNormalBattingControls() { return battingControls() == NormalBattingControls; }
    public bool hasAdvanceBattingControls() { return battingControls() == AdvanceBattingControls; }
    public bool hasDefenseLoftButtonBattingControls() { return battingControls() == DefenseLoftButtonBattingControls; }
}
