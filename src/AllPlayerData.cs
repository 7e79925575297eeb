/*
 * Builds the game's player roster from the server player results, turning each result into a
 * PlayerInfo that carries abilities, career stats and per-part model look settings, keyed by
 * keyname in the static allPlayerInfos. Initialize must run after
 * ServerDataConfigPlayers.RootObject is filled. It fills allPlayerInfos once, then on every call
 * rebuilds the instance array, the PvP dictionary and array made from getCopy results, and the
 * multiplayer-only subset. Awake keeps one persistent instance in apd, and AllTeamData later reads
 * allPlayerInfos to assemble teams.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AllPlayerData : MonoBehaviour {

    public static AllPlayerData apd;

    public PlayerInfo[] allplayerInfo;
    public Dictionary<string, PlayerInfo> allPlayerInfosInstance = new Dictionary<string, PlayerInfo>(600);

    public PlayerInfo[] allMPPlayerInfo;

    /// <summary>
    /// Static, so its contents outlive any single instance; Add throws on a repeated keyname.
    /// </summary>
    public static Dictionary<string, PlayerInfo> allPlayerInfos = new Dictionary<string, PlayerInfo>(600);

    /// <summary>
    /// Reassigned on every Initialize call to a new dictionary of getCopy results, so its values
    /// are not the same entries held in allPlayerInfos.
    /// </summary>
    public static Dictionary<string, PlayerInfo> pvpAllPlayerInfos = new Dictionary<string, PlayerInfo>(600);
    public PlayerInfo[] pvpAllPlayerInfo;

    /// <summary>
    /// When true, Initialize skips the server results, and the arrays are built from whatever
    /// allPlayerInfos already holds.
    /// </summary>
    public bool loadTestingPlayers;

    public static string keyname;
    public static string shortname;
    public static string fullname;
    public static string ModelDefinationPrefabName;
    public static string age;
    public static string dobday;
    public static string dobmonth;
    public static string dobyear;
    public static string isrighthanded;

    public static string abilityrunning;
    public static string abilitybatting;
    public static string abilitybowling;
    public static string abilitywicketkeeping;
    public static string abilityfielding;
    public static string abilityisfastbolwer;
    public static string abilityisspinbowler;

    public static string centuries;
    public static string fifties;
    public static string battingaverage;
    public static string runsscored;
    public static string fivewickethall;
    public static string bowlingaverage;

    /// <summary>
    /// Guards the loading loop so a second Initialize call does not Add existing keynames again,
    /// which would throw.
    /// </summary>
    private bool initialisedOnce;

    /// <summary>
    /// The first instance becomes apd and survives scene loads; a later duplicate destroys only
    /// this component, not its GameObject.
    /// </summary>
    public void Awake() {
        if (apd == null) {
            apd = this;
            DontDestroyOnLoad(this);

        } else if (apd != this) {
            Destroy(this);

        }
    }

    public void Initialize() {

        // Constructed before PlayerPitching.SetRandom is passed into each PlayerAbility below; the
        // instance itself is not kept.
        new PlayerPitching();

        if (!loadTestingPlayers && (!initialisedOnce)) {

            for (int i = 0; i < ServerDataConfigPlayers.RootObject.results.Count; i++) {
                ServerDataConfigPlayers.Result result = ServerDataConfigPlayers.RootObject.results[i];
                // Turn values are divided by 5, so a maxTurn of 10 becomes 2; ball speeds are
                // multiplied by 1/3.6, so a ballVelMax of 144 becomes 40.
                allPlayerInfos.Add(result.keyname, new PlayerInfo(result.keyname, result.shortname, result.fullname, result.ModelDefinationPrefabName, result.age, result.dobday, result.dobmonth, result.dobyear, result.isrighthanded, result.isrighthandedbowler, new PlayerAbility(result.abilityrunning, result.abilitybatting, result.abilitybowling, result.abilitywicketkeeping, result.abilityfielding, result.abilityisspinbowler, result.abilityisfastbolwer, result.abilityissfastbowler
                    , (float)(result.minTurn / 5f), (float)(result.maxTurn / 5f), result.ballVelMin * 0.2777778f, result.ballVelMax * 0.2777778f
                    , PlayerPitching.SetRandom
                , 0.6f, 1f
                , 0.1f
                )
                            , new PlayerCareerStats(result.centuries, result.fifties, result.battingaverage, result.runsscored, result.fivewickethall, result.bowlingaverage)
                            , result.isinmultiplayer, result.role, result.country, result.battingStrength, result.bowlingStrength, result.fieldingStrength, result.battingWeakness, result.bowlingWeakness, result.fieldingWeakness, result.battingSkill, result.bowlingSkill, result.fieldingSkill, result.battingForm, result.bowlingForm, result.fieldingForm, result.sr, result.battingAccuracy, result.bowlingAccuracy, result.bowlingStyle
                            , GetModelConfigDictionary(result)));
            }
            initialisedOnce = true;
        }
        // Logs the count of server results, which can differ from allPlayerInfos.Count when
        // testing players are loaded.
        MyDebug._log("Initilise Plaeyr Data = ", ServerDataConfigPlayers.RootObject.results.Count );
        // Array order follows the dictionary's enumeration order, not the order of the server
        // results.
        this.allplayerInfo = new PlayerInfo[allPlayerInfos.Count];
        allPlayerInfos.Values.CopyTo(this.allplayerInfo, 0);

        // Must come after allplayerInfo is set, because getCopyAllPlayerInfo iterates that array.
        pvpAllPlayerInfos = getCopyAllPlayerInfo();
        pvpAllPlayerInfo = new PlayerInfo[pvpAllPlayerInfos.Count];
        pvpAllPlayerInfos.Values.CopyTo(pvpAllPlayerInfo, 0);
        var tempList = new List<PlayerInfo>(50);
        // Collects only players flagged for multiplayer; the capacity of 50 is only a starting
        // size, and the list grows as needed.
        foreach (var item in allplayerInfo) {
            if (item.isinmultiplayer) {
                tempList.Add(item);
            }
        }
        allMPPlayerInfo = tempList.ToArray();
    }


    /// <summary>
    /// Parts are added in a fixed order, and a NullReferenceException ends the sequence early. For
    /// example, a failure on the beard part leaves only Hair and Face in the dictionary, and the
    /// error is logged instead of rethrown.
    /// </summary>
    private Dictionary<string, ModelLookConfig> GetModelConfigDictionary(ServerDataConfigPlayers.Result result) {
        var modelLookDictionary = new Dictionary<string, ModelLookConfig>();
        try {
            modelLookDictionary.Add(ModelKeyNames.Hair, result.hair.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Face, result.face.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Beard, result.beard.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Eyebrows, result.eyebrows.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Eyes, result.eyes.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Body, result.body.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Tshirt, result.tshirt.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Lower, result.lower.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Cap, result.cap.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Sunglasses, result.sunglasses.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Helmet, result.helmet.Convert2ModelLookConfig());
            modelLookDictionary.Add(ModelKeyNames.Legpads, result.legpads.Convert2ModelLookConfig());
        }
        catch (NullReferenceException) {
            Debug.LogError("LOOK CONFIG DATA NOT FOUND FOR " + result.fullname);
        }

        return modelLookDictionary;
    }

    /// <summary>
    /// Keys each copy by PlayerInfo.keyName; a repeated keyName in allplayerInfo would make Add
    /// throw.
    /// </summary>
    private Dictionary<string, PlayerInfo> getCopyAllPlayerInfo() {
        Dictionary<string, PlayerInfo> realTankInfoDictionary = new Dictionary<string, PlayerInfo>(600);
        foreach (var i in allplayerInfo) {
            realTankInfoDictionary.Add(i.keyName, i.getCopy());
        }
        return realTankInfoDictionary;
    }
}
