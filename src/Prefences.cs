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
    public const int NormalBattingControls = 0;
    public const int AdvanceBattingControls = 1;
    public const int DefenseLoftButtonBattingControls = 2;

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
    public void setSound(bool on) { setFlag("Sound", on); }

    /// <summary>
    /// Commentary is in English or in Hindi; English unless Hindi was chosen.
    /// </summary>
    public bool IsEnglishActive() { return getFlag("CommentryEnglish", true); }
    public bool IsHindiActive() { return !IsEnglishActive(); }
    public void setCommentry(bool english) { setFlag("CommentryEnglish", english); }

    public bool IsRecordingActive() { return getFlag("Recording", true); }
    public void setRecording(bool on) { setFlag("Recording", on); }

    public bool IsReplayActive() { return getFlag("Replay", true); }
    public void setReplay(bool on) { setFlag("Replay", on); }

    public bool getIsShadowHighQuality() { return getFlag("ShadowHighQuality", false); }
    public void setIsShadowHighQuality(bool high) { setFlag("ShadowHighQuality", high); }

    public int getBattingControls() { return PlayerPrefs.GetInt("BattingControls", NormalBattingControls); }
    public void setBattingControls(int controls)
    {
        PlayerPrefs.SetInt("BattingControls", controls);
        PlayerPrefs.Save();
    }
    public bool hasNormalBattingControls() { return getBattingControls() == NormalBattingControls; }
    public bool hasAdvanceBattingControls() { return getBattingControls() == AdvanceBattingControls; }
    public bool hasDefenseLoftButtonBattingControls() { return getBattingControls() == DefenseLoftButtonBattingControls; }
}
