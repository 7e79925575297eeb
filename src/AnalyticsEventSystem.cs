/*
 * Turns the game's analytics calls into named events whose values are all strings, for the
 * publisher SDK's event log. Each public method builds a string dictionary with Values from
 * alternating keys and values, or with AddAttributes from whole objects, and passes it with a name
 * from AnalyticsEventNames to LogEvent. One instance is kept across scenes. The string fields hold
 * no logic here; AdSystem.rewardUser reads vidoePlace through instance.
 */
using System.Collections.Generic;
using UnityEngine;
using BeltarixUnityWrapper;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's analytics events. Each method names its event from AnalyticsEventNames and hands the values on to the publisher
/// SDK's event log. The ad fields are set by the screens before an ad is asked for, and tell which place a rewarded ad serves.
/// </summary>
public class AnalyticsEventSystem : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the copy that is kept; AdSystem reads vidoePlace through it.
    /// </summary>
    public static AnalyticsEventSystem instance;

    public enum loadedOrClicked { Loaded, Clicked }

    /// <summary>
    /// AdSystem.rewardUser switches on this value to pick the reward, e.g. RV_SaveWicket; a value
    /// it does not list earns nothing.
    /// </summary>
    public string vidoePlace;
    public string adLocation;
    public string adType;
    public string interstitialAdSpotLocation;

    /// <summary>
    /// The first instance is kept across scene loads; a later copy destroys its own GameObject and
    /// returns before it can replace instance.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The one place that hands an event to the SDK, so every method below passes through it.
    /// </summary>
    void LogEvent(string eventName, Dictionary<string, string> values)
    {
        NAZARASDK.Analytics.TDLogEvent(eventName, values);
    }

    /// <summary>
    /// Reads alternating keys and values: each key must be a string, each value becomes its
    /// ToString text and null becomes an empty string. Values("a", 1, "b", null, "c") gives a=1 and
    /// an empty b; the unpaired trailing key is dropped, and a repeated key keeps its last value.
    /// </summary>
    static Dictionary<string, string> Values(params object[] keysAndValues)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            d[(string)keysAndValues[i]] = keysAndValues[i + 1] == null ? "" : keysAndValues[i + 1].ToString();
        return d;
    }

    // The public fields and properties of an event's attribute object, added to its values.
    static void AddAttributes(Dictionary<string, string> d, object attributes)
    {
        if (attributes == null) return;
        // JObject.FromObject serializes the object's public members, so the object must turn into
        // a JSON object; null values become empty strings, nested objects their JSON text, and a
        // name already present is overwritten.
        foreach (var p in JObject.FromObject(attributes).Properties())
            d[p.Name] = p.Value.Type == JTokenType.Null ? "" : p.Value.ToString();
    }

    public void TDFirst_EC_screen_Open()
    {
        LogEvent(AnalyticsEventNames.First_EPIC_screen_Open, Values());
    }

    public void TDStart_session()
    {
        LogEvent(AnalyticsEventNames.Start_session, Values());
    }

    public void TDEnd_Session(string screen, string adImpact, bool advanceBattingControls)
    {
        // Bools go through ToString, so advance_batting_controls is sent as True or False.
        LogEvent(AnalyticsEventNames.End_Session, Values("screen", screen, "ad_impact", adImpact, "advance_batting_controls", advanceBattingControls));
    }

    public void TDStore_Screen(string action, string item)
    {
        LogEvent(AnalyticsEventNames.Store_Screen, Values("action", action, "item", item));
    }

    public void TDHomescreen(string action)
    {
        LogEvent(AnalyticsEventNames.Home_Screen, Values("action", action));
    }

    public void TDCustom_Tour_Start(string tourId, string yourTeam, string opponentTeam, string odiMatchCount, string t20MatchCount, string testMatchCount)
    {
        LogEvent(AnalyticsEventNames.Custom_Tour_Start, Values("tour_id", tourId, "your_team", yourTeam, "opponent_team", opponentTeam,
            "odi_matches", odiMatchCount, "t20_matches", t20MatchCount, "test_matches", testMatchCount));
    }

    public void TDCustom_Tour_End(string tourId, string odiMatchCount, string t20MatchCount, string testMatchCount, string odiResult, string t20Result,
        string testResult, string odiAbandoned, string t20Abandoned, string testAbandoned, string tourAbandoned)
    {
        LogEvent(AnalyticsEventNames.Custom_Tour_End, Values("tour_id", tourId, "odi_won", odiMatchCount, "t20_won", t20MatchCount, "test_won", testMatchCount,
            "odi_result", odiResult, "t20_result", t20Result, "test_result", testResult,
            "odi_abandoned", odiAbandoned, "t20_abandoned", t20Abandoned, "test_abandoned", testAbandoned, "tour_abandoned", tourAbandoned));
    }

    public void Test_Match_start(string overs, string difficulty, string yourTeam, string opponentTeam, string matchKey)
    {
        LogEvent(AnalyticsEventNames.Test_Match_start, Values("overs", overs, "difficulty", difficulty, "your_team", yourTeam,
            "opponent_team", opponentTeam, "match_key", matchKey));
    }

    /// <summary>
    /// The attribute objects are added in this order after game_mode; a null one adds nothing, and
    /// a later one that has a name already present, even game_mode, overwrites it.
    /// </summary>
    public void MatchStart(string gameMode, ECLMatchEventAttributes eclAttributes, object modeAttributes = null, object matchAttributes = null)
    {
        var d = Values("game_mode", gameMode);
        AddAttributes(d, eclAttributes);
        AddAttributes(d, modeAttributes);
        AddAttributes(d, matchAttributes);
        LogEvent(AnalyticsEventNames.Match_start, d);
    }

    /// <summary>
    /// Same merge as MatchStart without a leading game_mode, so the match-end object's values can
    /// be overwritten by the mode and match attributes that follow.
    /// </summary>
    public void TDMatch_End(MatchEndEvent matchEnd, object modeAttributes, object matchAttributes)
    {
        var d = Values();
        AddAttributes(d, matchEnd);
        AddAttributes(d, modeAttributes);
        AddAttributes(d, matchAttributes);
        LogEvent(AnalyticsEventNames.Match_End, d);
    }

    public void PauseEvent(string action, string matchKey)
    {
        LogEvent(AnalyticsEventNames.Pause, Values("action", action, "match_key", matchKey));
    }

    public void FieldingEvent(string arrangement, string noOfChanges, string action, string matchKey)
    {
        LogEvent(AnalyticsEventNames.Fielding, Values("arrangement", arrangement, "changes", noOfChanges, "action", action, "match_key", matchKey));
    }

    /// <summary>
    /// The object arguments are sent as their ToString text, empty when null, so coins may be
    /// passed as a number or a string.
    /// </summary>
    public void PvPEpicCareer_Homescreen(string action, object coins, object stars, object energy, bool installByReferral, bool ftue)
    {
        LogEvent(AnalyticsEventNames.EpicCareer_Homescreen, Values("action", action, "coins", coins, "stars", stars, "energy", energy,
            "install_by_referral", installByReferral, "ftue", ftue));
    }

    public void PvPEpicCareer_TeamCreation(bool teamChanged, bool captainChanged, bool battingOrderChanged, bool bowlingOrderChanged, bool dataSaved,
        int goldCards, int silverCards)
    {
        LogEvent(AnalyticsEventNames.EpicCareer_TeamCreation, Values("team_changed", teamChanged, "captain_changed", captainChanged,
            "batting_order_changed", battingOrderChanged, "bowling_order_changed", bowlingOrderChanged, "saved", dataSaved,
            "gold_cards", goldCards, "silver_cards", silverCards));
    }

    public void PvPEpicCareer_Store(string item, string card, string packName, object coins)
    {
        LogEvent(AnalyticsEventNames.EpicCareer_Store, Values("item", item, "card", card, "pack", packName, "coins", coins));
    }

    public void PvPEpicCareer_CardUpgrade(object coins, object stars, object energy, object cardType, object level, object role)
    {
        LogEvent(AnalyticsEventNames.EpicCareer_CardUpgrade, Values("coins", coins, "stars", stars, "energy", energy,
            "card_type", cardType, "level", level, "role", role));
    }

    /// <summary>
    /// One line per ad offer: the kind of ad, the place asking for it and whether one was there ("yes"/"no").
    /// </summary>
    public void AdsEvent(string adKind, string location, string available)
    {
        LogEvent(AnalyticsEventNames.Ads_Event, Values("ad_type", adKind, "location", location, "available", available));
    }

    public void Google_play_services(string action)
    {
        LogEvent(AnalyticsEventNames.Google_play_services, Values("action", action));
    }

    public void TD_Tutorial(string action)
    {
        LogEvent(AnalyticsEventNames.Tutorial, Values("action", action));
    }

    public void ECLHomescreen(string action)
    {
        LogEvent(AnalyticsEventNames.ECL_Homescreen, Values("action", action));
    }

    public void SocialSharing(string medium, string sharePoint)
    {
        LogEvent(AnalyticsEventNames.Social_Sharing, Values("medium", medium, "share_point", sharePoint));
    }

    public void FailureDetection(string api, string errorTag)
    {
        LogEvent(AnalyticsEventNames.Failure_Detection, Values("api", api, "error", errorTag));
    }

    public void ECLLockUsage(string action)
    {
        LogEvent(AnalyticsEventNames.ECL_Lock_Usage, Values("action", action));
    }
}
