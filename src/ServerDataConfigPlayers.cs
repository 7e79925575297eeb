/*
 * Loads the bundled player JSON once and turns it into typed player records for the rest of the
 * game. A single persistent instance waits, frame by frame, until SplashSceneScript reports
 * obbIsAvailable. It then copies the "Player_data_demo" text asset into playerResources and calls
 * getRequest, which parses it at once through GetResponseCallback. The static TransactionComplete
 * flag marks that parse as done and stops later parses. ServerDataConfigTeams polls that flag
 * before starting game initialisation and may later write storageBuilder to persistentDataPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class ServerDataConfigPlayers : MonoBehaviour
{

    /// <summary>
    /// Stored JSON version, read from PlayerPrefs "JsonVersion" in Awake and 0 when absent;
    /// ServerDataConfigTeams writes it back after loading.
    /// </summary>
    public static int _curVersion;

    /// <summary>
    /// Nested date value inside each player record, kept as the two strings the JSON carries.
    /// </summary>
    public class Dob
    {
        public string __type { get; set; }
        public string iso { get; set; }
    }

    /// <summary>
    /// One player record; JsonFx fills these properties by matching JSON keys to their names, so
    /// the names must stay spelled as the keys are.
    /// </summary>
    public class Result
    {
        public string ModelDefinationPrefabName { get; set; }
        public int abilitybatting { get; set; }
        public int abilitybowling { get; set; }
        public int abilityfielding { get; set; }
        public int abilitybowlertype { get; set; }
        public bool abilityisspinbowler { get; set; }
        public bool abilityisfastbolwer { get; set; }
        public bool abilityissfastbowler { get; set; }
        public int abilityrunning { get; set; }
        public int abilitywicketkeeping { get; set; }
        public int age { get; set; }
        public float battingaverage { get; set; }
        public float bowlingaverage { get; set; }
        public int centuries { get; set; }
        public string createdAt { get; set; }
        public ServerDataConfigPlayers.Dob dob { get; set; }
        public int dobday { get; set; }
        public int dobmonth { get; set; }
        public int dobyear { get; set; }
        public int fifties { get; set; }
        public int fivewickethall { get; set; }
        public string fullname { get; set; }
        public bool isrighthanded { get; set; }
        public bool isrighthandedbowler { get; set; }
        public string keyname { get; set; }
        public string objectId { get; set; }
        public int runsscored { get; set; }
        public string shortname { get; set; }
        public string updatedAt { get; set; }
        public int version { get; set; }
        public int battingAccuracy { get; set; }
        public int bowlingAccuracy { get; set; }
        public string bowlingStyle { get; set; }
        public float ballVelMax { get; set; }
        public float ballVelMin { get; set; }
        public float maxTurn { get; set; }
        public float minTurn { get; set; }
        public bool isinmultiplayer { get; set; }
        public string role { get; set; }
        public string country { get; set; }
        public string battingStrength { get; set; }
        public string bowlingStrength { get; set; }
        public string fieldingStrength { get; set; }
        public string battingWeakness { get; set; }
        public string bowlingWeakness { get; set; }
        public string fieldingWeakness { get; set; }
        public int battingSkill { get; set; }
        public int bowlingSkill { get; set; }
        public int fieldingSkill { get; set; }
        public int battingForm { get; set; }
        public int bowlingForm { get; set; }
        public int fieldingForm { get; set; }
        public float sr { get; set; }
        public string hair { get; set; }
        public string beard { get; set; }
        public string eyebrows { get; set; }
        public string face { get; set; }
        public string eyes { get; set; }
        public string body { get; set; }
        public string tshirt { get; set; }
        public string lower { get; set; }
        public string cap { get; set; }
        public string sunglasses { get; set; }
        public string helmet { get; set; }
        public string legpads { get; set; }
    }

    public class RootObject
    {
        /// <summary>
        /// Static, so every RootObject, robj_pal included, shares one results list.
        /// </summary>
        public static List<Result> results { get; set; }
    }
    public bool requestSent;
    /// <summary>
    /// Set once the first parse finishes; deserialiseFormString checks it, so any later string is
    /// ignored.
    /// </summary>
    public static bool TransactionComplete;
    public RootObject robj_pal = new RootObject();
    public float requestTime;
    TextAsset bindataPlayer;
    public static ServerDataConfigPlayers instance;
    public static StringBuilder playerResources;
    public static StringBuilder storageBuilder;
    public static StringBuilder playerPersistentData;
    /// <summary>
    /// Full path of the player cache file; assigned in every Awake, including a duplicate's, before
    /// the singleton check.
    /// </summary>
    public static string persistentDataPath;
    void Awake()
    {
        persistentDataPath = Application.persistentDataPath + "/Player_data_demo.txt";
        // Keeps one instance across scenes: a second copy removes itself and its GameObject and
        // returns before starting its own load.
        if (instance != null)
        {
            if (instance != this)
            {
                Destroy(this);
                DestroyImmediate(this.gameObject);
                return;
            }
        }
        else
        {
            DontDestroyOnLoad(this);
            instance = this;

            _curVersion = PlayerPrefs.GetInt("JsonVersion", 0);
            
            StartCoroutine(AwakeCoRoutine());

        }

    }
    
    public IEnumerator AwakeCoRoutine()
    {
        // Polls once per frame with no timeout, so loading never starts if the splash script never
        // reports obbIsAvailable.
        while (true)
        {
            if (SplashSceneScript.instance != null)
            {
                if (SplashSceneScript.instance.obbIsAvailable)
                {
                    break;
                }
            }
            yield return 0;
        }

        yield return null;
        // If the asset is missing, Resources.Load returns null and the ToString call below throws,
        // ending the coroutine before getRequest.
        bindataPlayer = Resources.Load("Player_data_demo", typeof(TextAsset)) as TextAsset;
        playerResources = new StringBuilder();
        // Preallocates the buffer so appending the whole asset text does not grow it step by step.
        playerResources.Capacity = 85000;
        playerResources.Append(bindataPlayer.ToString());

        // Starts empty here; ServerDataConfigTeams may write its contents to persistentDataPath
        // once loading completes.
        storageBuilder = new StringBuilder();
        storageBuilder.Capacity = 85000;
        requestTime = 0;

        getRequest();

    }

    void OnDestroy()
    {
    }

    public void getRequest()
    {

        // Sets requestSent, then runs the callback directly with a null result, so parsing
        // finishes within this call.
        requestSent = true;

        GetResponseCallback(null);
    }

    private void GetResponseCallback(IAsyncResult asynchronousResult)
    {
        // Ignores its argument and parses the text asset copy held in playerResources.
        deserialiseFormString(playerResources.ToString());

    }

    public void deserialiseFormString(string s)
    {

        // Guard so the JSON is parsed at most once: a second call after the first parse leaves
        // robj_pal unchanged.
        if (!TransactionComplete)
        {
            robj_pal = JsonReader.Deserialize<RootObject> (s);
            TransactionComplete = true;
        }

    }

    public void Update()
    {

    }

}
