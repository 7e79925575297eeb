/*
 * Loads the bundled team JSON and, once both team and player data are parsed, runs the game's data
 * initialisation in a fixed order. A single persistent instance waits for SplashSceneScript's
 * obbIsAvailable, copies the "File" text asset into teamDataResources and parses it through
 * getRequest, setting canInitialise. Update waits until canInitialise,
 * ServerDataConfigPlayers.TransactionComplete and requestSent all hold. It then runs the
 * initialisers once, fires onCreateCaptainsMd, sets serverDataLoadingComplete and disables its own
 * GameObject. A timer in Update retries the parse once, 20 to 30 seconds after the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class ServerDataConfigTeams : MonoBehaviour
{
    /// <summary>
    /// One team record, filled by JsonFx from JSON keys of the same names.
    /// </summary>
    [System.Serializable]
    public class Result
    {
        public string archrivals;
        public string createdAt;
        public string name;
        public string objectId;
        public List<string> players;
        public List<string> bowlingOrder;
        public string shortname;
        public string updatedAt;
        public int version;
        public int rank;
        public int wins;
        public int losses;
        public int matches;
        public int captain;
    }

    [System.Serializable]
    public class RootObject
    {
        /// <summary>
        /// Static, so every RootObject, robj included, shares the same team list.
        /// </summary>
        public static List<Result> results;
    }

    public RootObject robj = new RootObject();

    public string strJson;
    public bool requestSent;

    public float requestTime;
    TextAsset bindataTeam;
    string read;
    public static Action<string> callback;
    public static ServerDataConfigTeams instance;
    public static StringBuilder teamDataResources;
    public static StringBuilder storageBuilder;
    public static StringBuilder teamPersistentData;
    public static string persistentDataPathTeam;
    /// <summary>
    /// Set true only after every initialiser in Update has run.
    /// </summary>
    public static bool serverDataLoadingComplete;
    /// <summary>
    /// True once team JSON is parsed; reset to false when initialisation starts so that block runs
    /// once.
    /// </summary>
    bool canInitialise;
    void Awake()
    {
        persistentDataPathTeam = Application.persistentDataPath + "/File.txt";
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
            
            StartCoroutine(AwakeCoRoutine());

        }

    }

    /// <summary>
    /// Start runs before this object's first Update, so the captain handler is subscribed before
    /// Update invokes the event without a null check.
    /// </summary>
    void Start()
    {
        setupCaptainsMD();
    }



    public event CreateCaptionsMD onCreateCaptainsMd;
    void setupCaptainsMD()
    {
        onCreateCaptainsMd += AllModelDefinations.amd.createAllCaptainsMD;
    }
    public delegate void CreateCaptionsMD();

    public IEnumerator AwakeCoRoutine()
    {
        while (true)
        {
            if (SplashSceneScript.instance != null)
            {
                if (SplashSceneScript.instance.obbIsAvailable)
                {
                    Debug.Log("ServerDatConfigTeams Obb Available");
                    break;
                }
            }
            yield return 0;
        }

        yield return null;

        bindataTeam = Resources.Load("File", typeof(TextAsset)) as TextAsset;
        teamDataResources = new StringBuilder();
        teamDataResources.Capacity = 50000;
        Debug.Log("DATA FROM RESOURCE FOLDER TEAM4");
        teamDataResources.Append(bindataTeam.ToString());

        storageBuilder = new StringBuilder();

        storageBuilder.Capacity = 50000;

        Debug.Log("DATA FROM RESOURCE FOLDER TEAM5");
        requestTime = 0;

        getRequest();

    }

    void Update()
    {
        // Needs both this object's team parse and the player loader's parse; initialisation starts
        // on the first Update where all three conditions hold.
        if (canInitialise && ServerDataConfigPlayers.TransactionComplete && requestSent)
        {
            // Cleared first so the sequence below cannot run again on a later frame.
            canInitialise = false;
            AllPlayerData.apd.Initialize();
            AllTeamData.atd.Initilise();
            onCreateCaptainsMd();
            CustomizePlayerData.cpd.fetchAndUpdateCustomPlayers();
            PlayerPrefCountry.instance.checkTimeZone();
            Debug.Log("serverDataLoadingComplete = true");
            serverDataLoadingComplete = true;
            // Deactivating the GameObject stops further Update calls, which also ends the retry
            // timer below.
            gameObject.SetActive(false);

            PlayerPrefs.SetInt("JsonVersion", ServerDataConfigPlayers._curVersion);

            // Files are written only when read holds more than 50 characters, and each is
            // overwritten whether or not it exists.
            if (read != null)
            {
                if (read.Length > 50)
                {

                    if (!File.Exists(persistentDataPathTeam))
                    {
                        File.WriteAllText(persistentDataPathTeam, ServerDataConfigTeams.storageBuilder.ToString());
                    }
                    else if (File.Exists(persistentDataPathTeam))
                    {
                        File.WriteAllText(persistentDataPathTeam, ServerDataConfigTeams.storageBuilder.ToString());
                    }

                    if (!File.Exists(ServerDataConfigPlayers.persistentDataPath))
                    {
                        File.WriteAllText(ServerDataConfigPlayers.persistentDataPath, ServerDataConfigPlayers.storageBuilder.ToString());
                    }
                    else if (File.Exists(ServerDataConfigPlayers.persistentDataPath))
                    {
                        File.WriteAllText(ServerDataConfigPlayers.persistentDataPath, ServerDataConfigPlayers.storageBuilder.ToString());
                    }
                }
            }


        }

        if (requestSent)
        {
            // Example: frames push requestTime from 19.98 to 20.01, the parse is retried, and
            // setting it to 40 keeps it out of the 20–30 window for good. A single frame gap from
            // below 20 to above 30 skips the retry.
            requestTime += Time.deltaTime;
            if (requestTime > 20 && requestTime < 30)
            {
                // The retry goes through deserializeFromString, so it changes nothing while
                // canInitialise is already true.
                deserializeFromString(teamDataResources.ToString());
                requestTime = 40;
            }
        }

    }

    public void getRequest()
    {
        requestSent = true;
        // Runs the callback synchronously with a null result, so the team parse finishes inside
        // getRequest.
        GetResponseCallback(null);
    }

    private void GetResponseCallback(IAsyncResult asynchronousResult)
    {
        deserializeFromString(teamDataResources.ToString());
    }

    public void deserializeFromString(string str)
    {
        // Parses only while canInitialise is false, so a second string is ignored until
        // initialisation clears the flag.
        if (!canInitialise)
        {
            robj = JsonReader.Deserialize<RootObject>(str);
            canInitialise = true;
        }
    }
}
