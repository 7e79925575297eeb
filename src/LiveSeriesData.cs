/*
 * Downloads a schedule of live series and matches as JSON, turns it into LiveEventInfo and
 * Match_local objects, and keeps the raw text in a file under persistentDataPath so a later run
 * can reload it. Start launches the getEventsData coroutine, which posts a form, hands the reply
 * to deserialiseJsonString and saves the text only when it parsed. deserialiseJsonString calls
 * parseLocalData to build allLiveEventInfo, then deleteMatchResultPrefAndSavedData to prune stored
 * keys, and that order matters because the pruning reads the keysOfAllMatches list that parsing
 * fills. The current time is serverDateTime plus timeSinceLastRequest, and it drives the
 * availability and expiry checks. Match results and saved-match keys live in PlayerPrefs, and the
 * key lists are packed into single strings by GetStringArray and SetStringArray.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using Pathfinding.Serialization.JsonFx;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections.Generic;


/// <summary>
/// One series as the rest of the code uses it, with real DateTime values. parseLocalData builds one
/// of these for each series in the server reply.
/// </summary>
[System.Serializable]
public class LiveEventInfo 
{
    public int number { get; set; }
    public string name1 { get; set; }
    public string name2 { get; set; }
    public string name3 { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int numberOfmatches { get; set; }
    public bool isSeriesAvailable { get; set; }
    public Match_local[] Matches { get; set; }
    /// <summary>
    /// parseLocalData sets this to Name1 + Name2 + Name3 joined with no separator, and the result
    /// becomes the prefix of every match key in the series.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// This constructor leaves Matches unset, so parseLocalData assigns the array right after
    /// calling it.
    /// </summary>
    public LiveEventInfo(int number, string name1, string name2, string name3, DateTime StartDate, DateTime EndDate, int numberOfmatches, string name)
    {
        this.number = number;
        this.name1 = name1;
        this.name2 = name2;
        this.name3 = name3;
        this.StartDate = StartDate;
        this.EndDate = EndDate;
        this.numberOfmatches = numberOfmatches;
        this.name = name;
    }

    /// <summary>
    /// The parameterless constructor gives a one-element array whose only slot is null.
    /// </summary>
    public LiveEventInfo()
    {
        Matches = new Match_local[1];
    }

}
/// <summary>
/// A parsed match. isAvailable and isExpired are worked out once, when the data is parsed, so they
/// stay fixed until the next parse. matchUniqueKey is the series name followed by the match Name.
/// </summary>
[Serializable]
public class Match_local
{
    public int Number { get; set; }
    public string Name { get; set; }
    public string Venue { get; set; }
    public string Team1 { get; set; }
    public string Team2 { get; set; }
    public DateTime Date { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string GameMode { get; set; }
    public bool isAvailable { get; set; }
    public bool isExpired { get; set; }
    public string matchUniqueKey { get; set; }
}


/// <summary>
/// Scene singleton that holds the live schedule. instance is set in Awake, and other components
/// reach this object through it.
/// </summary>
public class LiveSeriesData : MonoBehaviour {

    /// <summary>
    /// Raw match shape as it appears in the JSON. Its date fields are strings in one of the
    /// dateformats patterns and are converted by parseLocalData.
    /// </summary>
    [Serializable]
    public class Match
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Venue { get; set; }
        public string Team1 { get; set; }
        public string Team2 { get; set; }
        public string Date { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string GameMode { get; set; }
    }

    /// <summary>
    /// Raw series shape from the JSON. StartDate and EndDate must parse, or parseLocalData throws
    /// and the whole reply is rejected.
    /// </summary>
    [Serializable]
    public class LiveMatchesData
    {
        public int Number { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public List<Match> Match { get; set; }
    }

    /// <summary>
    /// Top-level server reply. isLiveEventFeatureActive is a string, and deserialiseJsonString
    /// enables the feature only when it is exactly "true".
    /// </summary>
    [Serializable]
    public class LiveEventsServerData
    {
        public string serverTime { get; set; }

        public string isLiveEventFeatureActive { get; set; }



        public List<LiveMatchesData> liveMatchesData { get; set; }

        public LiveEventsServerData ()
        {
            // Default used by the constructor, so the feature counts as active unless the reply
            // sets this field to some other value.
            isLiveEventFeatureActive = "true";

        }
    }


    /// <summary>
    /// Read/write cursor into the header byte array, shared by GetStringArray and SetStringArray
    /// and reset to 1 at the start of each call. Index 0 holds the type tag.
    /// </summary>
    private static int idx;
    private static byte[] byteBlock;

    /// <summary>
    /// PlayerPrefs keys for the two packed key lists: keys that have a saved match result, and keys
    /// whose saved match data is kept in RSManager.
    /// </summary>
    string savedResultKeys = "savedLiveMatchResult";
    string allSavedLiveMatches = "listOfSavedMatches";

    // key list used to store keycodes
    List<string> keysOfAllMatches = new List<string>();


    //All live series data
    public static LiveSeriesData instance;
    /// <summary>
    /// Last reply that deserialized to a non-null object. A reply that fails to parse leaves the
    /// previous one in place.
    /// </summary>
    LiveSeriesData.LiveEventsServerData lesd_instance = new LiveSeriesData.LiveEventsServerData();
    /// <summary>
    /// Server time cut down to whole minutes. It stays DateTime.MinValue until a serverTime string
    /// parses.
    /// </summary>
    public DateTime serverDateTime;
    /// <summary>
    /// Time added on top of serverDateTime. It starts at zero and grows by one minute for each
    /// addTimeSpan call.
    /// </summary>
    public TimeSpan timeSinceLastRequest = TimeSpan.FromSeconds(0);
    TimeSpan timeToBeAdded = TimeSpan.FromMinutes(1);

    public LiveEventInfo[] allLiveEventInfo;
    /// <summary>
    /// Set once a reply with at least one series parses while the feature is active. getEventsData
    /// only makes a request while this is false.
    /// </summary>
    public bool isEventsDataAvailable;

    public bool isUserPlayingLiveEventMode;

    /// <summary>
    /// Held false while a request is in flight so that a second coroutine run does not start
    /// another request.
    /// </summary>
    public bool isLastServerRequestDone = true;

    public string selectedSeriesName = " ";

    public string selectedMatchName = " ";

    public int selectedSeriesIndex;

    public int deviceOSVeersion;

    public bool isLiveEventFeatureActive = true;

    /// <summary>
    /// Cache file for the raw reply. Start creates it, and loadLocalFile and saveLocalFile use it.
    /// </summary>
    FileInfo liveData_Local_File;

    void Awake()
    {
        instance = this;
    }


	// Use this for initialization
	void Start () {
        
        // Resets the flags before the coroutine starts. getEventsData makes at most one request
        // per run, so any retry needs another StartCoroutine call.
        isLiveEventFeatureActive = true;
        isLastServerRequestDone = true;
        isEventsDataAvailable = false;
        liveData_Local_File = new System.IO.FileInfo(Application.persistentDataPath + "/Lsldf_EC.txt");
        StartCoroutine(getEventsData());
        isUserPlayingLiveEventMode = false;
        

    }

    /// <summary>
    /// ParseExact tries each pattern in turn. They all use day-month-year order with a 12-hour
    /// clock and an AM/PM designator, and the later ones also accept single-digit day, month,
    /// minute and second.
    /// </summary>
    string[] dateformats = new string[] {
                "dd-MM-yyyy h:mm:ss tt",
        "d-MM-yyyy h:mm:ss tt",
    "d-MM-yyyy h:mm:ss tt", 
        "dd-MM-yyyy h:m:s tt",
    "d-M-yyyy h:m:s tt"
    }; 

    /// <summary>
    /// Estimated current time. For example, a server time of 10:15 after three addTimeSpan calls
    /// returns 10:18.
    /// </summary>
    public DateTime getTimeSinceLastRequest()
    {
        return serverDateTime.Add(timeSinceLastRequest);
    }

    public void addTimeSpan()
    {
        timeSinceLastRequest += timeToBeAdded;
    }

    /// <summary>
    /// Updates the live UI after data changes. The countdown for the active series is refreshed
    /// only when data exists, the network is reachable, the live mode screen is showing and the
    /// data screen is hidden. Both branches handle the live button the same way: they show the
    /// earliest match, or hide the button when the feature is off.
    /// </summary>
    public void refreshAllUI()
    {
        if (LoadGameMenu.instance != null)
        {
            //Checking UI LiveEventScreen and Data Screen

            if (instance.isEventsDataAvailable && Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (LiveEventsUI.instance != null)
                {
                    if (LoadGameMenu.instance.liveModeScreen.gameObject.activeSelf && !LoadGameMenu.instance.EventDataScreen.activeSelf)
                    {
                        // Uses currentActiveSeries as an index into allLiveEventInfo, so the array
                        // must already be built.
                        LiveEventsUI.instance.updateEndsInTimeForActiveSeries(this.allLiveEventInfo[LiveEventsUI.instance.currentActiveSeries]);
                    }
                }

                if (LoadGameMenu.instance.liveModeButtonGo.activeSelf)
                {
                    if(isLiveEventFeatureActive)
                        LiveButtonData.instance.showEarliestMatch();
                    else
                        LoadGameMenu.instance.liveModeButtonGo.SetActive(false);
                }
            }
            else
            {
                if (LoadGameMenu.instance != null)
                {
                    if (LoadGameMenu.instance.liveModeButtonGo.activeSelf)
                    {
                        if(isLiveEventFeatureActive)
                            LiveButtonData.instance.showEarliestMatch();
                        else
                            LoadGameMenu.instance.liveModeButtonGo.SetActive(false);
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Time left for a match at minute precision. An upcoming match counts down to its start, and a
    /// live match counts down to its end. For an expired match the span to the end is zero or
    /// negative. For example, a current time of 10:05:40 becomes 10:05, so with a start of 10:30
    /// the result is 25 minutes.
    /// </summary>
    public TimeSpan getEndsInTimeMatch(DateTime currentTimeA, Match_local match)
    {
        TimeSpan endsInTime;

        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime matchStartTime = new DateTime(match.StartDate.Year, match.StartDate.Month, match.StartDate.Day, match.StartDate.Hour, match.StartDate.Minute, 0, 0);
        DateTime matchEndTime = new DateTime(match.EndDate.Year, match.EndDate.Month, match.EndDate.Day, match.EndDate.Hour, match.EndDate.Minute, 0, 0);


        if (!match.isExpired)
        {
            //Match is upcoming
            if(!match.isAvailable)
                endsInTime = matchStartTime - currentTime;
            else
                endsInTime = matchEndTime - currentTime;
        }
        else
        {
            endsInTime = matchEndTime - currentTime;
        }

        return endsInTime;
    }

    /// <summary>
    /// Linear search of allTeams by teamName. When a live match is being played and its GameMode is
    /// "TEST", the search runs from the end, so the last entry with that name wins. Otherwise the
    /// first one wins. A name that is not found returns 0, which is the same as the index of the
    /// first team.
    /// </summary>
    public int getIndex(string teamname)
    {
        if(LoadGameMenu.instance.isLiveMatchPlayBtnClick)
        {
            if (LiveEventsUI.instance.selectedMatch.GameMode == "TEST")
            {
                for (int i = AllTeamData.atd.allTeams.Length - 1; i >= 0; i--)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return i;
                    }
                }
                return 0;
            }
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return i;
                }
            }
            return 0;
        }
        else
        {
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Same search order as getIndex, but it returns fullName, or null when no team has that name.
    /// </summary>
    public string getFullName(string teamname)
    {
        if (LoadGameMenu.instance.isLiveMatchPlayBtnClick)
        {
            if (LiveEventsUI.instance.selectedMatch.GameMode == "TEST")
            {
                for (int i = AllTeamData.atd.allTeams.Length - 1; i >= 0; i--)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return AllTeamData.atd.allTeams[i].fullName;
                    }
                }
                return null;
            }
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return AllTeamData.atd.allTeams[i].fullName;
                }
            }
            return null;
        }
        else
        {
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return AllTeamData.atd.allTeams[i].fullName;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Waits two seconds, then asks the server only if there is no data yet, no request is running
    /// and the network is reachable. On success the reply is parsed and cached. A null body falls
    /// back to the cached file. A network or HTTP error is only logged, and the cache is not read
    /// in that case.
    /// </summary>
    public IEnumerator getEventsData()
    {
        yield return new WaitForSeconds(2);

        if (!isEventsDataAvailable && isLastServerRequestDone && Application.internetReachability != NetworkReachability.NotReachable)
        {
            
                //ServerCertificate Validation
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(TrustCertificate);

            isLastServerRequestDone = false;

            // Start time of the request, logged afterwards together with the elapsed seconds.
            float t = Time.realtimeSinceStartup;
            WWWForm form = new WWWForm();
            form.AddField("partnerName", "nordaro");
            string url = "https://liveapi.nordaro.example/1.3/Getlivematchdata";

            UnityWebRequest request = UnityWebRequest. Post(url, form);
            request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
            request.uploadHandler.contentType = "application/x-www-form-urlencoded";

            yield return request.SendWebRequest();  // Coroutine suspended and waiting for response from the server

            float t1 = Time.realtimeSinceStartup;
            Debug.Log("LIVE SEIES" + t);
            Debug.Log("LIVE SEIES " + (t1 - t));

            if (request.isNetworkError || request.isHttpError)
            {
                MyDebug._log("Live Series Data Loading error" + request.error);
            }

            else
            {
                MyDebug._log("Form upload complete! in live series data ", request.downloadHandler.text);

                if(request.downloadHandler.text!= null) {
                    // Saved only when it parsed, so the cache keeps the last readable schedule.
                    if (deserialiseJsonString(request.downloadHandler.text))
                        saveLocalFile(request.downloadHandler.text);
                }
                else
                {
                    loadLocalFile();
                }

                
            }


            // Cleared after both success and error so that a later run of the coroutine can make a
            // new request.
            isLastServerRequestDone = true;
        }


        yield return null;
    }


    /// <summary>
    /// Accepts a certificate only when SslPolicyErrors is None.
    /// </summary>
    static bool TrustCertificate(System.Object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }
    /// <summary>
    /// Returns false only when the JSON fails to deserialize or parseLocalData throws. An empty
    /// series list or a disabled feature still returns true, so getEventsData still caches that
    /// reply. While the feature is off, allLiveEventInfo and isEventsDataAvailable are left as they
    /// were.
    /// </summary>
    bool deserialiseJsonString(string jsonresponse)
    {
	LiveEventsServerData parsedData = null;
	try{
        	parsedData	= JsonReader.Deserialize<LiveEventsServerData>(jsonresponse);
	}
	catch(Exception e)
	{
	}
	if (parsedData == null)
	{
		return false;
	}
	lesd_instance = parsedData;
	
        // Exact, case-sensitive comparison, so a value such as "True" turns the feature off.
        if(lesd_instance.isLiveEventFeatureActive == "true"){
            isLiveEventFeatureActive = true;
        }
        else
        {
            isLiveEventFeatureActive = false;
        }
        
        if (lesd_instance.liveMatchesData.Count > 0)
        {
            if (isLiveEventFeatureActive)
            {
                isEventsDataAvailable = true;

                #region serverTime
                DateTime lastrequesttime;

                // If serverTime does not match any pattern, serverDateTime keeps its earlier value
                // and the flags that follow are computed against it.
                try
                {
                    lastrequesttime = DateTime.ParseExact(lesd_instance.serverTime, dateformats, System.Globalization.CultureInfo.InvariantCulture);
                    serverDateTime = new DateTime(lastrequesttime.Year, lastrequesttime.Month, lastrequesttime.Day, lastrequesttime.Hour, lastrequesttime.Minute, 0, 0);
                }
                catch (FormatException e)
                {
                }

                
                #endregion serverTime

                // A series date that fails to parse throws out of parseLocalData. The data is then
                // marked unavailable and the reply is rejected, so it is not cached.
                try
                {
                    parseLocalData();
                }
                catch (Exception)
                {
                    isEventsDataAvailable = false;
                    return false;
                }
                // Runs after parseLocalData because the pruning relies on the keys that the parse
                // just collected.
                deleteMatchResultPrefAndSavedData();
                refreshAllUI();
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the cached reply and parses it only when it is longer than 13 characters. The result
    /// of the parse is ignored.
    /// </summary>
    void loadLocalFile()
    {
        
        MyDebug._log("LOAD FROM LOCAL FILE "+ liveData_Local_File.Exists);
        if (liveData_Local_File.Exists)
        {
            StreamReader reader = System.IO.File.OpenText(Application.persistentDataPath + "/Lsldf_EC.txt");
            string localStoredObject = reader.ReadToEnd();
            reader.Close();
            if (localStoredObject.Length > 13)
            {
                MyDebug._log("LOADED FROM LOCAL FILE --> " + localStoredObject);
                deserialiseJsonString(localStoredObject);
            }
        }
        else
        {
            MyDebug._log("File does exist");
        }
    }

    /// <summary>
    /// Deletes any existing file and writes a new one, so the cache holds only the latest reply.
    /// </summary>
    void saveLocalFile(string data)
    {
        StreamWriter writer;

        if (!liveData_Local_File.Exists)
        {
           writer =  liveData_Local_File.CreateText();
        }
        else
        {
            liveData_Local_File.Delete();
            writer = liveData_Local_File.CreateText();
        }

        writer.Write(data);
        writer.Close();

    }

    
    /// <summary>
    /// Half-open window [start, end) at minute precision. For example, with a start of 10:00 and an
    /// end of 11:00, a time of 10:59 is available, while 11:00 is not available and counts as
    /// expired.
    /// </summary>
    public bool isMatchAvailable(DateTime currentTimeA, DateTime matchStartTimeA, DateTime matchEndTimeA)
    {
        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime matchStartTime = new DateTime(matchStartTimeA.Year, matchStartTimeA.Month, matchStartTimeA.Day, matchStartTimeA.Hour, matchStartTimeA.Minute, 0, 0);
        DateTime matchEndTime = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, 0, 0);


        if (currentTime >= matchStartTime && currentTime < matchEndTime)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Expired once the current minute reaches the end minute. This is the complement of the end
    /// check in isMatchAvailable.
    /// </summary>
    public bool isMatchExpired(DateTime currentTimeA, DateTime matchEndTimeA)
    {

        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime matchEndTime = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, 0, 0);

        if (currentTime >= matchEndTime)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Uses the live clock from getTimeSinceLastRequest rather than the stored isExpired flags. The
    /// result is true when every match has ended, and also when there are no matches at all.
    /// </summary>
    public bool isAllmacthesExpired()
    {
        bool result = true;
        for (int i = 0; i < allLiveEventInfo.Length; i++)
        {
            for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
            {
                //to check if all matches are expired
                if (this.isMatchExpired(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].EndDate) == false)
                {
                    result = false;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Picks one match for display. The first choice is any non-expired match whose Date is at or
    /// after currenTime. If none exists, it falls back to matches flagged isAvailable. The chosen
    /// set is ordered by StartDate, not by Date. If both searches find nothing, it returns the
    /// first match of the first series, so at least one series with one match must exist.
    /// </summary>
    public Match_local findEarliestMatchData(DateTime currenTime, LiveEventInfo[] allLiveEventInfo)
    {
        int availableMatchcount = 0;
        int availableMatchindex = 0;

        for (int i = 0; i < allLiveEventInfo.Length; i++)
        {
            for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
            {
                if (allLiveEventInfo[i].Matches[j].isExpired == false)
                {
                    if (currenTime <= allLiveEventInfo[i].Matches[j].Date)
                    {
                        availableMatchcount += 1;
                    }
                }
            }
        }
        // Values are written by index below, so the list is first filled with placeholder objects
        // up to the count. The two passes use the same test, so every placeholder gets replaced.
        List<Match_local> availableMatches = new List<Match_local>(availableMatchcount);
        for (int i = 0; i < availableMatches.Capacity; i++)
        {
            availableMatches.Add(new Match_local());
        }
        for (int i = 0; i < allLiveEventInfo.Length; i++)
        {
            for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
            {
                if (allLiveEventInfo[i].Matches[j].isExpired == false)
                {
                    if (currenTime <= allLiveEventInfo[i].Matches[j].Date)
                    {
                        availableMatches[availableMatchindex] = allLiveEventInfo[i].Matches[j];
                        availableMatchindex += 1;
                    }
                }
            }
        }

        // A capacity of zero means the first pass found no upcoming match, so the list is rebuilt
        // and sized for the matches that are live now.
        if (availableMatches.Capacity == 0)
        {
            for (int i = 0; i < allLiveEventInfo.Length; i++)
            {
                for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
                {
                    if (allLiveEventInfo[i].Matches[j].isAvailable)
                    {
                        availableMatchcount += 1;

                    }
                }
            }
            availableMatches = new List<Match_local>(availableMatchcount);
            for (int i = 0; i < availableMatches.Capacity; i++)
            {
                availableMatches.Add(new Match_local());
            }
        }

        // An index of 0 means the first pass stored nothing, so the live matches fill the slots
        // that were just created.
        if (availableMatchindex == 0)
        {
            
            for (int i = 0; i < allLiveEventInfo.Length; i++)
            {
                for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
                {
                    //to count for live matches
                    Match_local mb = allLiveEventInfo[i].Matches[j];
                    if (mb.isAvailable)
                    {
                        availableMatches[availableMatchindex] = mb;
                        availableMatchindex += 1;
                    }
                }
            }
            
        }

        //Sorting for earliest match
        availableMatches.Sort((x, y) => System.DateTime.Compare(x.StartDate, y.StartDate));
        
        // If neither pass stored a match, the list is empty and the first match of the first
        // series is returned instead.
        if (availableMatchindex == 0)
        {
            return allLiveEventInfo[0].Matches[0];
        }
        else
        {
            return availableMatches[0];
        }
    }

    /// <summary>
    /// Returns up to three non-expired matches, earliest StartDate first, going by the isExpired
    /// flags stored at parse time. For example, five such matches give the first three after
    /// sorting. If there are none, the list holds only the first match of the first series.
    /// </summary>
    public List<Match_local> findMatchData(DateTime currenTime, LiveEventInfo[] allLiveEventInfo)
    {
        List<Match_local> availableMatches = new List<Match_local>();
        List<Match_local> earliestmatches = new List<Match_local>();
        for (int i = 0; i < allLiveEventInfo.Length; i++)
        {
            for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
            {
                if (allLiveEventInfo[i].Matches[j].isExpired == false)
                {
                    availableMatches.Add(allLiveEventInfo[i].Matches[j]);
                }
            }
        }

        //Sorting for earliest match
        availableMatches.Sort((x, y) => System.DateTime.Compare(x.StartDate, y.StartDate));

        if (availableMatches.Count == 0)
        {
            earliestmatches.Add(allLiveEventInfo[0].Matches[0]);
            return earliestmatches;
        }else
        {
            for (int i = 0; i < availableMatches.Count; i++)
            {
                if(i<3)
                    earliestmatches.Add(availableMatches[i]);
            }
            return earliestmatches;
        }
    }


    /// <summary>
    /// Rebuilds allLiveEventInfo from lesd_instance. Series dates are parsed without a catch, so a
    /// bad series date throws to the caller. For each match it computes the flags with the current
    /// clock, builds the unique key, records the key, and removes saved RSManager data for matches
    /// that have already expired.
    /// </summary>
    public void parseLocalData()
    {
        allLiveEventInfo = new LiveEventInfo[lesd_instance.liveMatchesData.Count];
        for (int i = 0; i < lesd_instance.liveMatchesData.Count; i++)
        {
            // Series key made from the three name parts joined directly. For example, "A", "B" and
            // "C" give "ABC", and a match called "M1" in that series gets the key "ABCM1".
            string seriesKey = (lesd_instance.liveMatchesData[i].Name1+ lesd_instance.liveMatchesData[i].Name2+ lesd_instance.liveMatchesData[i].Name3);
            allLiveEventInfo[i] = new LiveEventInfo(lesd_instance.liveMatchesData[i].Number, lesd_instance.liveMatchesData[i].Name1, lesd_instance.liveMatchesData[i].Name2, lesd_instance.liveMatchesData[i].Name3, DateTime.ParseExact
                (lesd_instance.liveMatchesData[i].StartDate, dateformats, System.Globalization.CultureInfo.InvariantCulture), DateTime.ParseExact(lesd_instance.liveMatchesData[i].EndDate, dateformats, System.Globalization.CultureInfo.InvariantCulture), lesd_instance.liveMatchesData[i].Match.Count, seriesKey);
            allLiveEventInfo[i].Matches = new Match_local[lesd_instance.liveMatchesData[i].Match.Count];
            for (int j = 0; j < lesd_instance.liveMatchesData[i].Match.Count; j++)
            {
                allLiveEventInfo[i].Matches[j] = new Match_local();
                allLiveEventInfo[i].Matches[j].Number = lesd_instance.liveMatchesData[i].Match[j].Number;
                allLiveEventInfo[i].Matches[j].Name = lesd_instance.liveMatchesData[i].Match[j].Name;
                allLiveEventInfo[i].Matches[j].Venue = lesd_instance.liveMatchesData[i].Match[j].Venue;
                allLiveEventInfo[i].Matches[j].Team1 = lesd_instance.liveMatchesData[i].Match[j].Team1;
                allLiveEventInfo[i].Matches[j].Team2 = lesd_instance.liveMatchesData[i].Match[j].Team2;

                // If a match date fails to parse it stays DateTime.MinValue, and a MinValue StartDate
                // sorts it first. An EndDate that fails to parse takes the series' end.
                try
                {
                    allLiveEventInfo[i].Matches[j].Date = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].Date, dateformats, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException e)
                {
                }
                
                try
                {
                    allLiveEventInfo[i].Matches[j].StartDate = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].StartDate, dateformats, System.Globalization.CultureInfo.InvariantCulture);
                    
                }
                catch (FormatException e)
                {
                }
                
                try
                {
                    allLiveEventInfo[i].Matches[j].EndDate = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].EndDate, dateformats, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException e)
                {
                    allLiveEventInfo[i].Matches[j].EndDate = allLiveEventInfo[i].EndDate;
                }

                allLiveEventInfo[i].Matches[j].GameMode = lesd_instance.liveMatchesData[i].Match[j].GameMode;
                // Both flags are worked out once here, so a match that becomes live or expires
                // later keeps its old flags until the next parse.
                allLiveEventInfo[i].Matches[j].isAvailable = isMatchAvailable(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].StartDate, allLiveEventInfo[i].Matches[j].EndDate);
                allLiveEventInfo[i].Matches[j].isExpired = isMatchExpired(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].EndDate);
                allLiveEventInfo[i].Matches[j].matchUniqueKey = seriesKey + allLiveEventInfo[i].Matches[j].Name;
                keysOfAllMatches.Add(allLiveEventInfo[i].Matches[j].matchUniqueKey);
                // Saved data for a match that has ended is dropped from RSManager and from the
                // saved-matches list.
                if (allLiveEventInfo[i].Matches[j].isExpired)
                {
                    if (RSManager.ContainsKey(allLiveEventInfo[i].Matches[j].matchUniqueKey))
                    {
                        deleteMatchKeyFromPref(allLiveEventInfo[i].Matches[j].matchUniqueKey);
                    }
                }

            }
        }

    }

    /// <summary>
    /// Stores the result under the series name followed by the match name. A new key is added to
    /// the front of the result-key list, and a key already in the list is not added again. If
    /// SetStringArray refuses the list, the result itself is still stored.
    /// </summary>
    public void saveLiveGameResult(string selectedSeriesName , string selectedMatchName , string result)
    {
        string key = selectedSeriesName + selectedMatchName;
        PlayerPrefs.SetString(key, result);

        //storing match result keys
        string[] listOfmatchkeys = GetStringArray(savedResultKeys);
        if (Array.IndexOf(listOfmatchkeys, key) <= -1)
        {
            List<string> list = new List<string>();
            list.Add(key);
            for (int i = 0; i < listOfmatchkeys.Length; i++)
            { 
                list.Add(listOfmatchkeys[i]);
            }
            SetStringArray(savedResultKeys, list.ToArray());
        }
    }

    public string getLiveGameResult(string selectedSeriesName, string selectedMatchName)
    {
        string key = selectedSeriesName + selectedMatchName;
        return PlayerPrefs.GetString(key);
        
    }

    /// <summary>
    /// Type tag written into byte 0 of the header. Only String is written or accepted here.
    /// </summary>
    private enum ArrayType{Float,Int32,Bool,String,Vector2,Vector3,Quaternion,Color}
    /// <summary>
    /// Reads a list stored as Base64(header) + "|" + all strings joined. The header holds the type
    /// tag followed by one length byte per string. For example, ["ab","cde"] gives the header bytes
    /// {3,2,3}, stored as "AwID|abcde". The Base64 alphabet has no '|', so the first '|' always
    /// ends the header, even when the strings contain one. A missing key, a wrong tag or a
    /// truncated body returns an empty array.
    /// </summary>
    public static string[] GetStringArray (string key) {
        if (PlayerPrefs.HasKey(key)) {
            string savedString = PlayerPrefs.GetString(key);
            
            int delimiterIndex = savedString.IndexOf("|"[0]);

            // Base64 text for even one byte is four characters long, so a shorter header is
            // rejected. An empty list is stored as the four-character header followed by "|".
            if (delimiterIndex < 4)
                return new string[0];
            
            byte[] info = Convert.FromBase64String(savedString.Substring(0, delimiterIndex));
            
            //Make sure we are reading a string array
            if (info[0] != (int)ArrayType.String)
                return new string[0];

            if (byteBlock == null)
            {
                byteBlock = new byte[4];
            }
 
            idx = 1;
            int nStrings = info.Length-1;
            
            string[] stringArray = new string[nStrings];
            int pos = delimiterIndex+1;

            for (int i=0; i < nStrings; i++) {

                // Each length byte gives the number of characters to take from the body. pos moves
                // forward through the joined strings.
                int len = (int)info[idx++];

                if (pos+len > savedString.Length)
                    return new string[0];
                
                stringArray[i] = savedString.Substring(pos, len);
                pos += len;
            }
            

            return stringArray;
        } else {
            return new string[0];
        }
    }
    
    /// <summary>
    /// Writes the format that GetStringArray reads. It returns false and writes nothing when any
    /// string is null or longer than 255 characters, because each length must fit in one byte.
    /// </summary>
    public static bool SetStringArray (string key, string[] stringArray) {
        byte[] info = new byte[stringArray.Length+1];
        info[0] = Convert.ToByte(ArrayType.String);

        if (byteBlock == null)
        {
            byteBlock = new byte[4];
        }

        idx = 1;
        
        for (int i=0; i < stringArray.Length; i++) {
            if (stringArray[i] == null)
                return false;
            if (stringArray[i].Length > 255)
                return false;
            info[idx++] = (byte)stringArray[i].Length; 
        }
        
        try {
            string saveData = Convert.ToBase64String(info) + "|" + String.Join("", stringArray);
            PlayerPrefs.SetString(key, saveData);
        } catch  {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Prunes both stored key lists against the current schedule. A result key that is not in the
    /// schedule has its result deleted. A saved-match key that is not in the schedule loses its
    /// RSManager entry and its "_versionnumber" and "_info" prefs, when an RSManager entry exists.
    /// The kept keys are written back in their original order.
    /// </summary>
    public void deleteMatchResultPrefAndSavedData()
    {
        string[] listOfmatchkeys = GetStringArray(savedResultKeys);
        List<string> list = new List<string>();
        for (int i = 0; i < listOfmatchkeys.Length; i++)
        {
            if (keysOfAllMatches.Contains(listOfmatchkeys[i]))
                list.Add(listOfmatchkeys[i]);
            else{
                PlayerPrefs.DeleteKey(listOfmatchkeys[i]);
            }
            
        }
            SetStringArray(savedResultKeys, list.ToArray());

        string[] listOfCompMatchesKeys = GetStringArray(allSavedLiveMatches);
        List<string> list2 = new List<string>();
        for (int i = 0; i < listOfCompMatchesKeys.Length; i++)
        {
            if (keysOfAllMatches.Contains(listOfCompMatchesKeys[i]))
                list2.Add(listOfCompMatchesKeys[i]);
            else
            {
                if (RSManager.ContainsKey(listOfCompMatchesKeys[i]))
                {
                    RSManager.Remove(listOfCompMatchesKeys[i]);
                    PlayerPrefs.DeleteKey(listOfCompMatchesKeys[i] + "_versionnumber");
                    PlayerPrefs.DeleteKey(listOfCompMatchesKeys[i] + "_info");
                }
            }

        }
        SetStringArray(allSavedLiveMatches, list2.ToArray());




    }

    /// <summary>
    /// Adds the key to the front of the saved-matches list unless it is already there. This is the
    /// list that deleteMatchKeyFromPref and deleteMatchResultPrefAndSavedData prune.
    /// </summary>
    public void addKeyInSavedMatchesPref(string lastSavedMatchKey)
    {

        //storing match result keys
        string[] listOfmatchkeys = GetStringArray(allSavedLiveMatches);
        if (Array.IndexOf(listOfmatchkeys, lastSavedMatchKey) <= -1)
        {
            List<string> list = new List<string>();
            list.Add(lastSavedMatchKey);
            for (int i = 0; i < listOfmatchkeys.Length; i++)
            {
                list.Add(listOfmatchkeys[i]);
            }
            SetStringArray(allSavedLiveMatches, list.ToArray());
        }
    }

    /// <summary>
    /// Removes every copy of matchkey from the saved-matches list. It also clears that key's
    /// RSManager entry and its two companion prefs when the entry exists. The list is written back
    /// even when the key was not in it.
    /// </summary>
    public void deleteMatchKeyFromPref(string matchkey)
    {
        List<string> list = new List<string>();

        string[] listOfCompMatchesKeys = GetStringArray(allSavedLiveMatches);
        for (int i = 0; i < listOfCompMatchesKeys.Length; i++)
        {
            if (matchkey != listOfCompMatchesKeys[i])
                list.Add(listOfCompMatchesKeys[i]);
            else
            {

                if (RSManager.ContainsKey(matchkey))
                {
                    Debug.Log("RS plugin has expired match data ====" + matchkey);
                    RSManager.Remove(matchkey);
                    PlayerPrefs.DeleteKey(matchkey + "_versionnumber");
                    PlayerPrefs.DeleteKey(matchkey + "_info");
                }
            }

        }
        SetStringArray(allSavedLiveMatches, list.ToArray());
    }
}
