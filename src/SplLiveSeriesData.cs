/*
 * Downloads a special live events schedule as JSON, turns it into in-memory series and match
 * objects, and keeps saved match data in player preferences in step with that schedule. The
 * getEventsData coroutine posts a form, and on success deserialiseJsonString parses the reply,
 * sets the feature flag and reads the server time. It then calls parseLocalData to build
 * allSplLiveEventInfo and keysOfAllMatches, prunes saved results and saved match entries whose
 * keys are not in the schedule, and refreshes the menu UI. The current time is estimated as the
 * server time plus an offset that addTimeSpan grows one minute per call, and availability checks
 * compare times cut to the whole minute. The serializable classes at the end mirror the JSON reply
 * and its converted local form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding.Serialization.JsonFx;

public class SplLiveSeriesData : MonoBehaviour
{
    /// <summary>
    /// LiveSeriesData key for the string array listing the PlayerPrefs keys that hold saved match
    /// results; saveLiveGameResult adds to it and deleteMatchResultPrefAndSavedData prunes it.
    /// </summary>
    private string savedResultKeys = "savedSplMatchResult";
    /// <summary>
    /// LiveSeriesData key for the string array of match keys that have data in RSManager;
    /// addKeyInSavedMatchesPref adds to it, while deleteMatchKeyFromPref and the pruning pass
    /// remove from it.
    /// </summary>
    private string allSavedLiveMatches = "listOfSavedSplMatches";
    /// <summary>
    /// Each matchUniqueKey built by parseLocalData; deleteMatchResultPrefAndSavedData keeps a saved
    /// entry only if its key is in this list.
    /// </summary>
    private List<string> keysOfAllMatches = new List<string>();

    public static SplLiveSeriesData instance;
    /// <summary>
    /// Last parsed server reply; replaced only when deserialisation gives a non-null object, so a
    /// bad reply keeps the previous one.
    /// </summary>
    private SplLiveEventsServerData splesd_instance = new SplLiveEventsServerData();

    /// <summary>
    /// Server time with seconds dropped; the base that getTimeSinceLastRequest adds the offset to.
    /// </summary>
    public DateTime serverDateTime;
    public TimeSpan timeSinceLastRequest = TimeSpan.FromSeconds(0);
    TimeSpan timeToBeAdded = TimeSpan.FromMinutes(1);
    /// <summary>
    /// Guard against overlapping requests: getEventsData clears it before sending and sets it again
    /// once the reply or error is in.
    /// </summary>
    public bool isLastServerRequestDone = true;

    /// <summary>
    /// One entry per series in reply order; refreshAllUI indexes it with
    /// SplLiveSeriesUI.currentActiveSeries, so that index must stay below the series count.
    /// </summary>
    public SplLiveEventInfo[] allSplLiveEventInfo;

    /// <summary>
    /// Day-month-year formats with a 12-hour clock and AM/PM designator, tried in turn by
    /// ParseExact with the invariant culture; the later entries also accept one-digit day, month,
    /// minute or second.
    /// </summary>
    string[] dateformats = { "dd-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "dd-MM-yyyy h:m:s tt", "d-M-yyyy h:m:s tt" };
    
    /// <summary>
    /// True only after a reply with the feature active, at least one series, a parseable server
    /// time and series data that parsed; while true, getEventsData sends no new request.
    /// </summary>
    public bool isSplEventsDataAvailable;
    public bool isUserPlayingSplLiveMode;
    public bool isSplLiveEventFeatureActive;

    public string selectedSeriesName = " "; // contains the name of the selected series
    public string selectedMatchName = " "; // contains the name of the selected match

    private enum ArrayType
    {
        Float,
        Int32,
        Bool,
        String,
        Vector2,
        Vector3,
        Quaternion,
        Color
    }

    /// <summary>
    /// Unity runs Awake before any Start, so other components can reach the instance from their own
    /// Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Defaults until a reply arrives: the feature counts as active, no data is loaded and no
        // request is pending.
        isSplLiveEventFeatureActive = true;
        isLastServerRequestDone = true;
        isSplEventsDataAvailable = false;
        isUserPlayingSplLiveMode = false;
    }

    /// <summary>
    /// Estimated current time; for example a server time of 10:15 after three addTimeSpan calls
    /// gives 10:18.
    /// </summary>
    public DateTime getTimeSinceLastRequest()
    {
        
        return serverDateTime.Add(timeSinceLastRequest);
    }
    /// <summary>
    /// Each call adds exactly one minute, so the estimated clock moves only as often as this is
    /// called.
    /// </summary>
    public void addTimeSpan()
    {
        timeSinceLastRequest = timeSinceLastRequest + timeToBeAdded;
    }


    /// <summary>
    /// Acts only when the load menu exists. With data and network it updates the countdown of the
    /// current series, first showing child 1, hiding child 2 and calling refreshUI(0) if child 1
    /// was hidden. Without data or network it shows child 2 and hides child 1 when child 1 is
    /// showing. Both paths hide the mode button if the feature is off.
    /// </summary>
    public void refreshAllUI()
    {
        if (LoadGameMenu.instance != null)
        {
            GameObject offlineImage = LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(1).gameObject;
            GameObject onlineImage = LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(2).gameObject;
            
            // Needs both loaded data and reachability, so losing the network takes the else branch
            // even when a schedule is loaded.
            if (isSplEventsDataAvailable && Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (SplLiveSeriesUI.instance != null)
                {
                    if (LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(1).gameObject.activeSelf)
                    {
                        SplLiveSeriesUI.instance.updateEndsInTimeForActiveSeries(allSplLiveEventInfo[SplLiveSeriesUI.instance.currentActiveSeries]);
                    }
                    else
                    {
                        offlineImage.SetActive(true);
                        onlineImage.SetActive(false);
                        SplLiveSeriesUI.instance.refreshUI(0);
                        SplLiveSeriesUI.instance.updateEndsInTimeForActiveSeries(allSplLiveEventInfo[SplLiveSeriesUI.instance.currentActiveSeries]);
                    }
                }

                if (LoadGameMenu.instance.splLiveModeButtonGo.activeSelf == true && (isSplLiveEventFeatureActive == false))
                {
                    LoadGameMenu.instance.splLiveModeButtonGo.SetActive(false);
                }
            }
            else
            {
                if (LoadGameMenu.instance != null)
                {
                    if ((SplLiveSeriesUI.instance != null) && LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(1).gameObject.activeSelf)
                    {
                        offlineImage.SetActive(false);
                        onlineImage.SetActive(true);
                    }

                    if (LoadGameMenu.instance.splLiveModeButtonGo.activeSelf == true && (isSplLiveEventFeatureActive == false))
                    {
                        LoadGameMenu.instance.splLiveModeButtonGo.SetActive(false);
                    }
                }

            }
        }
    }
    /// <summary>
    /// Cuts all three times to the minute, then returns the time until start for an upcoming match
    /// or until end otherwise. Example: now 10:05:40, start 10:30:10 gives 10:05 and 10:30, so 25
    /// minutes. The result is negative once the chosen time has passed.
    /// </summary>
    public TimeSpan getEndsInTimeMatch(DateTime currentTimeA, SplMatch_local match)
    {
        TimeSpan getTimeLeftInMatchExpire;


        DateTime correctedCurrentTimeA = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime correctedMatchStartTimeA = new DateTime(match.StartDate.Year, match.StartDate.Month, match.StartDate.Day, match.StartDate.Hour, match.StartDate.Minute, 0, 0);
        DateTime correctedMatchEndTimeA = new DateTime(match.EndDate.Year, match.EndDate.Month, match.EndDate.Day, match.EndDate.Hour, match.EndDate.Minute, 0, 0);

        // Upcoming means neither expired nor available, which isMatchAvailable and isMatchExpired
        // give before the start minute.
        if (!match.isExpired && !match.isAvailable) // if match is not expried but match is not yet available
        {
            getTimeLeftInMatchExpire = correctedMatchStartTimeA - correctedCurrentTimeA;
        }
        else // else if match is either availble or expired
        {
            getTimeLeftInMatchExpire = correctedMatchEndTimeA - correctedCurrentTimeA;
        }
        return getTimeLeftInMatchExpire;
    }
    /// <summary>
    /// Linear search by short team name in AllTeamData, relying on
    /// SplLiveSeriesUI.instance.selectedMatch being set. TEST mode scans from the last entry
    /// backwards, so a later duplicate name wins; other modes return the first match.
    /// </summary>
    public int getIndex(string teamname)
    {
        if (SplLiveSeriesUI.instance.selectedMatch.GameMode == "TEST") //for test matches we have separate logic since we need to find index in the local team data
        {
            for (int i = AllTeamData.atd.allTeams.Length; i-- > 0;)//make it reverse ,since we need the team index of home team only,not international
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return i;
                }
            }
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
        }
            // Fallback when no team matches, which callers cannot tell apart from a real match at
            // index 0.
            return 0;
    }
    /// <summary>
    /// Same search as getIndex but returns the team's fullName, or null when the name is not found.
    /// </summary>
    public string getFullName(string teamname)
    {
        if (SplLiveSeriesUI.instance.selectedMatch.GameMode == "TEST") //for test matches we have separate logic since we need to find index in the local team data
        {
            for (int i = AllTeamData.atd.allTeams.Length; i-- > 0;) //make it reverse ,since we need the team index of home team only,not international
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return AllTeamData.atd.allTeams[i].fullName;
                }
            }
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
        }

        return null;
    }

    //grab json data from server

    public IEnumerator getEventsData()
    {
        if (!isSplEventsDataAvailable)
        {
            if (isLastServerRequestDone && Application.internetReachability != NetworkReachability.NotReachable)
            {

                // Cleared before yielding so a second call made while this request waits skips the
                // send.
                isLastServerRequestDone = false;
                WWWForm form = new WWWForm();
                form.AddField("partnerName", "nordaro");
                UnityWebRequest request = UnityWebRequest.Post("https://liveapi.nordaro.com/1.0/Specialliveevent", form);
                // Form fields are sent URL-encoded, matching the content type set on the upload
                // handler.
                request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
                request.uploadHandler.contentType = "application/x-www-form-urlencoded";

                // Suspends the coroutine until the request completes or fails.
                yield return request.Send();

                // A failure is only logged; the data flag stays false, so a later call can retry.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.Log(request.error);
                }
                else
                {
                    Debug.Log("Form upload complete!" + request.downloadHandler.text);
                    if (request.downloadHandler.text != null)
                    {
                        deserialiseJsonString(request.downloadHandler.text);
                    }
                }
                // Reset after both outcomes so the next call may send again.
                isLastServerRequestDone = true;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Parses the reply, sets the feature flag from it and, when series are present, loads the
    /// server time and the schedule, then prunes saved data and refreshes the UI. A failure at any
    /// parse step leaves isSplEventsDataAvailable false and returns early.
    /// </summary>
    private void deserialiseJsonString(string jsonresponse)
    {
        SplLiveEventsServerData parsedData = null;
        // Malformed JSON is swallowed; parsedData stays null and the method returns with earlier
        // state unchanged.
        try
        {
            parsedData = JsonReader.Deserialize<SplLiveEventsServerData>(jsonresponse);
        }
        catch (Exception)
        {
            
        }
        if (parsedData == null)
        {
            return;
        }
        splesd_instance = parsedData;
        // Only the exact string "true" enables the feature; any other value, or a missing one,
        // disables it.
        if (splesd_instance.isSpecialLiveEventFeatureActive == "true")
        {
            isSplLiveEventFeatureActive = true;
        }
        else
        {
            isSplLiveEventFeatureActive = false;
        }

        // An empty or missing series list, or an inactive feature, leaves the data unavailable and
        // skips pruning and the UI refresh.
        if (splesd_instance.specialLiveMatchesData != null && splesd_instance.specialLiveMatchesData.Count > 0 && isSplLiveEventFeatureActive)
        {
            // Set before parsing, so each failing step below has to reset it.
            isSplEventsDataAvailable = true;
            try
            {
                DateTime serverTimeDT = DateTime.ParseExact(splesd_instance.serverTime,
                    dateformats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None);
                // Seconds are dropped so minute-level comparisons against match times line up.
                serverDateTime = new DateTime(serverTimeDT.Year, serverTimeDT.Month, serverTimeDT.Day, serverTimeDT.Hour, serverTimeDT.Minute, 0, 0);
            }
            catch (Exception)
            {
                isSplEventsDataAvailable = false;
                return;
                
            }
            try
            {
                // Throws on a bad series date or a missing match list; returning here also skips
                // pruning, so saved data is not checked against a half-built schedule.
                parseLocalData();
            }
            catch (Exception)
            {
                isSplEventsDataAvailable = false;
                return;
            }
            // Has to follow parseLocalData, because pruning keeps only keys that parseLocalData
            // put into keysOfAllMatches.
            deleteMatchResultPrefAndSavedData();
            refreshAllUI();
        }

    }

    /// <summary>
    /// Half-open window at minute precision: the start minute counts, the end minute does not. With
    /// start 10:00 and end 11:00, 10:00:30 is available and 11:00:05 is not.
    /// </summary>
    public bool isMatchAvailable(DateTime currentTimeA, DateTime matchStartTimeA, DateTime matchEndTimeA) {


        DateTime correctedCurrentTimeA = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime correctedMatchStartTimeA = new DateTime(matchStartTimeA.Year, matchStartTimeA.Month, matchStartTimeA.Day, matchStartTimeA.Hour, matchStartTimeA.Minute, 0, 0);
        DateTime correctedMatchEndTimeA = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, 0, 0);

        if (correctedCurrentTimeA >= correctedMatchStartTimeA && correctedCurrentTimeA < correctedMatchEndTimeA) return true;
        else return false;
    }
    /// <summary>
    /// Expired from the end minute on, so at that minute a match is expired and no longer
    /// available; the two states never overlap.
    /// </summary>
    public bool isMatchExpired(DateTime currentTimeA, DateTime matchEndTimeA)
    {
        DateTime correctedCurrentTimeA = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, 0, 0);
        DateTime correctedMatchEndTimeA = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, 0, 0);
        if (correctedCurrentTimeA >= correctedMatchEndTimeA) return true;
        else return false;
    }
    /// <summary>
    /// True when every match of every series has ended by the estimated clock, and also when there
    /// are no series; allSplLiveEventInfo must not be null.
    /// </summary>
    public bool isAllmacthesExpired()
    {
        bool isAllmacthesExpiredLocal = true;
        for (int j = 0; j < allSplLiveEventInfo.Length; j++)
        {
            for (int i = 0; i < allSplLiveEventInfo[j].Matches.Length; i++)
            {
                // Recomputed from the current estimate rather than the stored isExpired flags,
                // which reflect the time of parsing.
                if (!isMatchExpired(getTimeSinceLastRequest(), allSplLiveEventInfo[j].Matches[i].EndDate))
                {
                    isAllmacthesExpiredLocal = false;
                }
            }
        }
        return isAllmacthesExpiredLocal;
    }
    
    /// <summary>
    /// Works on the array passed in, which hides the field of the same name. It first gathers
    /// matches not marked expired whose Date is at or after currenTime. If none qualify, it gathers
    /// matches marked available instead. It sorts by StartDate and returns the earliest; with no
    /// candidates at all it returns the first match of the first series.
    /// </summary>
    public SplMatch_local findEarliestMatchData(DateTime currenTime, SplLiveEventInfo[] allSplLiveEventInfo) 
    {
        int availableNum = 0,i2 = 0;
        for (int j = 0; j < allSplLiveEventInfo.Length; j++)
        {

            for (int i = 0; i < allSplLiveEventInfo[j].Matches.Length; i++)
            {
                if (!allSplLiveEventInfo[j].Matches[i].isExpired && currenTime <= allSplLiveEventInfo[j].Matches[i].Date)
                {
                    availableNum++;
                }
            }
        }
        // Pre-filled with placeholder objects so the indexed assignments below have slots; the
        // capacity equals the count from the first pass.
        List<SplMatch_local> availableMatches = new List<SplMatch_local>(availableNum);
        for (int i = 0; i < availableMatches.Capacity; i++)
        {
            availableMatches.Add(new SplMatch_local());
        }
        for (int j = 0; j < allSplLiveEventInfo.Length; j++)
        {
            for (int i = 0; i < allSplLiveEventInfo[j].Matches.Length; i++)
            {
                if (!allSplLiveEventInfo[j].Matches[i].isExpired && currenTime <= allSplLiveEventInfo[j].Matches[i].Date)
                {
                    availableMatches[i2] = allSplLiveEventInfo[j].Matches[i];
                    i2++;
                }
            }
        }
        // Capacity is zero only when the first pass found no candidate, so the list is rebuilt
        // with room for the available matches.
        if (availableMatches.Capacity == 0) //this case is true when all the matches in the json data are older than the current date
        {

            for (int j = 0; j < allSplLiveEventInfo.Length; j++)
            {
                for (int i = 0; i < allSplLiveEventInfo[j].Matches.Length; i++)
                {
                    if (allSplLiveEventInfo[j].Matches[i].isAvailable)
                    {
                        availableNum++;
                    }
                }
            }
            availableMatches = new List<SplMatch_local>(availableNum);
            for (int i = 0; i < availableMatches.Capacity; i++)
            {
                availableMatches.Add(new SplMatch_local());
            }

        }
        // i2 still zero means nothing was stored yet, so the list is filled from the available
        // matches.
        if (i2 == 0)
        {
            for (int j = 0; j < allSplLiveEventInfo.Length; j++)
            {
                for (int i = 0; i < allSplLiveEventInfo[j].Matches.Length; i++)
                {
                    SplMatch_local availablematch = allSplLiveEventInfo[j].Matches[i];
                    if (availablematch.isAvailable) //check if match is available
                    {
                        availableMatches[i2] = availablematch;
                        i2++;
                    }
                }
            }
        }

        //sort matches according to match startTime
        availableMatches.Sort(delegate (SplMatch_local x, SplMatch_local y) 
            {
                // DateTime.Compare gives ascending StartDate order, so index 0 holds the earliest
                // start; List.Sort is unstable, so equal starts keep no set order.
                return DateTime.Compare(x.StartDate, y.StartDate);
            });
        // No match qualified under either rule.
        if (i2 == 0)
        {
            return allSplLiveEventInfo[0].Matches[0];
        }
        return availableMatches[0];
    }
    
    //fill up the instance allSplLiveEventInfo with json data
    public void parseLocalData()
    {
        // Rebuilds the whole schedule from splesd_instance. It must run after serverDateTime is
        // set, since each match's flags use getTimeSinceLastRequest. Series dates are parsed
        // without a catch, so a bad one throws to the caller.
        allSplLiveEventInfo = new SplLiveEventInfo[splesd_instance.specialLiveMatchesData.Count];
        for(int j = 0; j < splesd_instance.specialLiveMatchesData.Count; j++)
        {
            // The three names are joined with no separator; the result becomes the series name and
            // the prefix of each matchUniqueKey.
            string matchSeriesIdentifier = (splesd_instance.specialLiveMatchesData[j].Name1 + splesd_instance.specialLiveMatchesData[j].Name2 + splesd_instance.specialLiveMatchesData[j].Name3);
            allSplLiveEventInfo[j] = new SplLiveEventInfo(splesd_instance.specialLiveMatchesData[j].Number,
                splesd_instance.specialLiveMatchesData[j].Name1,
                splesd_instance.specialLiveMatchesData[j].Name2,
                splesd_instance.specialLiveMatchesData[j].Name3,
                DateTime.ParseExact(splesd_instance.specialLiveMatchesData[j].StartDate,
                dateformats,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None),
                DateTime.ParseExact(splesd_instance.specialLiveMatchesData[j].EndDate,
                dateformats,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None),
                splesd_instance.specialLiveMatchesData[j].liveMatch.Count,
                matchSeriesIdentifier);
            // Sized from the series' liveMatch list; a null list throws here and aborts the parse.
            allSplLiveEventInfo[j].Matches = new SplMatch_local[splesd_instance.specialLiveMatchesData[j].liveMatch.Count];
            for (int i = 0; i < splesd_instance.specialLiveMatchesData[j].liveMatch.Count; i++)
            {
                allSplLiveEventInfo[j].Matches[i] = new SplMatch_local();
                allSplLiveEventInfo[j].Matches[i].Number = splesd_instance.specialLiveMatchesData[j].liveMatch[i].Number;
                allSplLiveEventInfo[j].Matches[i].Name = splesd_instance.specialLiveMatchesData[j].liveMatch[i].Name;
                allSplLiveEventInfo[j].Matches[i].Venue = splesd_instance.specialLiveMatchesData[j].liveMatch[i].Venue;
                allSplLiveEventInfo[j].Matches[i].Team1 = splesd_instance.specialLiveMatchesData[j].liveMatch[i].Team1;
                allSplLiveEventInfo[j].Matches[i].Team2 = splesd_instance.specialLiveMatchesData[j].liveMatch[i].Team2;

                // A bad match Date leaves the default DateTime.MinValue, which fails the
                // currenTime <= Date test in findEarliestMatchData.
                try
                {
                    allSplLiveEventInfo[j].Matches[i].Date = DateTime.ParseExact(splesd_instance.specialLiveMatchesData[j].liveMatch[i].Date,
                    dateformats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None);
                }
                catch (FormatException)
                {
                    
                }
                // A bad StartDate stays at DateTime.MinValue, so isMatchAvailable treats the start
                // as already passed.
                try
                {
                    allSplLiveEventInfo[j].Matches[i].StartDate = DateTime.ParseExact(splesd_instance.specialLiveMatchesData[j].liveMatch[i].StartDate,
                    dateformats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None);
                }
                catch (FormatException)
                {
                    
                }
                // A bad EndDate falls back to the series end date.
                try
                {
                    allSplLiveEventInfo[j].Matches[i].EndDate = DateTime.ParseExact(splesd_instance.specialLiveMatchesData[j].liveMatch[i].EndDate,
                    dateformats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None);
                }
                catch (FormatException)
                {
                    allSplLiveEventInfo[j].Matches[i].EndDate = allSplLiveEventInfo[j].EndDate;
                    
                }
                allSplLiveEventInfo[j].Matches[i].GameMode = splesd_instance.specialLiveMatchesData[j].liveMatch[i].GameMode;
                // Both flags are worked out once here from the estimated clock and do not change
                // by themselves as time passes.
                allSplLiveEventInfo[j].Matches[i].isAvailable = isMatchAvailable(getTimeSinceLastRequest(), allSplLiveEventInfo[j].Matches[i].StartDate, allSplLiveEventInfo[j].Matches[i].EndDate);
                allSplLiveEventInfo[j].Matches[i].isExpired = isMatchExpired(getTimeSinceLastRequest(), allSplLiveEventInfo[j].Matches[i].EndDate);
                // Series identifier plus match name; used as the key in RSManager, in the saved
                // lists and in keysOfAllMatches.
                allSplLiveEventInfo[j].Matches[i].matchUniqueKey = matchSeriesIdentifier + allSplLiveEventInfo[j].Matches[i].Name;
                keysOfAllMatches.Add(allSplLiveEventInfo[j].Matches[i].matchUniqueKey);
                // For an expired match with RSManager data, deleteMatchKeyFromPref drops its key
                // from the saved list and, if the key was listed, clears its data.
                if (allSplLiveEventInfo[j].Matches[i].isExpired)
                {
                    if (RSManager.ContainsKey(allSplLiveEventInfo[j].Matches[i].matchUniqueKey))
                    {
                        deleteMatchKeyFromPref(allSplLiveEventInfo[j].Matches[i].matchUniqueKey);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stores the result under series name plus match name and adds that key to the front of the
    /// result list if absent. The pruning pass keeps only keys found in keysOfAllMatches, so the
    /// key survives the next reply only if it equals a matchUniqueKey.
    /// </summary>
    public void saveLiveGameResult(string selectedSeriesName, string selectedMatchName, string result)
    {
        string keyname = selectedSeriesName + selectedMatchName;
        PlayerPrefs.SetString(keyname, result);
        
        string[] allsavedresults = LiveSeriesData.GetStringArray(savedResultKeys);
        int exists = Array.IndexOf(allsavedresults, keyname);

            if (exists <= -1)
            {
                // New key first, then the existing keys in their old order.
                List<string> listofsavedresult = new List<string>();
                listofsavedresult.Add(keyname);
                for (int i = 0; i < allsavedresults.Length; i++)
                {
                    listofsavedresult.Add(allsavedresults[i]);
                }
            LiveSeriesData.SetStringArray(savedResultKeys, listofsavedresult.ToArray());
           }
    }
    /// <summary>
    /// PlayerPrefs.GetString gives an empty string when nothing was saved under the key.
    /// </summary>
    public string getLiveGameResult(string selectedSeriesName, string selectedMatchName)
    {
        string keyname = selectedSeriesName + selectedMatchName;
        string getresult = "";
        getresult = PlayerPrefs.GetString(keyname);
        return getresult;
    }
    /// <summary>
    /// Two passes against keysOfAllMatches: result keys not in the schedule lose their PlayerPrefs
    /// entry, and saved match keys not in the schedule lose their RSManager data. Each list is then
    /// rewritten with only the kept keys.
    /// </summary>
    public void deleteMatchResultPrefAndSavedData()
    {
        string[] allsavedresults = LiveSeriesData.GetStringArray(savedResultKeys);
        List<string> filteravailablesavedresults = new List<string>();
        // deleting saved expired matches results

        for (int i = 0; i < allsavedresults.Length; i++)
        {
            if (keysOfAllMatches.Contains(allsavedresults[i]))
            {
                filteravailablesavedresults.Add(allsavedresults[i]);
            }
            else
            {
                PlayerPrefs.DeleteKey(allsavedresults[i]);
            }
        }
        LiveSeriesData.SetStringArray(savedResultKeys, filteravailablesavedresults.ToArray());
        string[] AllSavedLiveMatches = LiveSeriesData.GetStringArray(allSavedLiveMatches);
        List<string> filteravailableSavedLiveMatches = new List<string>();
        for (int i = 0; i < AllSavedLiveMatches.Length; i++)
        {
            if (keysOfAllMatches.Contains(AllSavedLiveMatches[i]))
            {
                filteravailableSavedLiveMatches.Add(AllSavedLiveMatches[i]);
            }
            else
            {
                // Removes the RSManager entry together with its two companion prefs named
                // key_versionnumber and key_info.
                if (RSManager.ContainsKey(AllSavedLiveMatches[i]))
                {
                    RSManager.Remove(AllSavedLiveMatches[i]);
                    PlayerPrefs.DeleteKey(AllSavedLiveMatches[i] + "_" +  "versionnumber");
                    PlayerPrefs.DeleteKey(AllSavedLiveMatches[i] + "_" + "info");
                }
            }
        }
        LiveSeriesData.SetStringArray(allSavedLiveMatches, filteravailableSavedLiveMatches.ToArray());
    }
    /// <summary>
    /// Adds the key to the front of the saved match list only when it is not already listed,
    /// keeping the list free of duplicates.
    /// </summary>
    public void addKeyInSavedMatchesPref(string lastSavedMatchKey)
    {
        string[] AllSavedLiveMatches = LiveSeriesData.GetStringArray(allSavedLiveMatches);
        int notExistInSavedLiveMatchKey = Array.IndexOf(AllSavedLiveMatches, lastSavedMatchKey);
        if (notExistInSavedLiveMatchKey <= -1)
        {
            List<string> listofsavedmatchkeys = new List<string>();
            listofsavedmatchkeys.Add(lastSavedMatchKey);
            for (int i = 0; i < AllSavedLiveMatches.Length; i++)
            {
                listofsavedmatchkeys.Add(AllSavedLiveMatches[i]);
            }
            LiveSeriesData.SetStringArray(allSavedLiveMatches, listofsavedmatchkeys.ToArray());
        }
    }
    /// <summary>
    /// Rewrites the saved match list without matchkey. RSManager data and the two companion prefs
    /// are removed only when the key was in the list and RSManager holds it.
    /// </summary>
    public void deleteMatchKeyFromPref(string matchkey)
    {
        List<string> listofsavedmatchkeys = new List<string>();
        string[] AllSavedLiveMatches = LiveSeriesData.GetStringArray(allSavedLiveMatches);
        for (int i = 0; i < AllSavedLiveMatches.Length; i++)
        {
            if (matchkey != AllSavedLiveMatches[i])
            {
                listofsavedmatchkeys.Add(AllSavedLiveMatches[i]);
            }
            else
            {
                if (RSManager.ContainsKey(matchkey))
                {
                    Debug.Log("RS plugin has expired match data ====" + matchkey);
                    RSManager.Remove(matchkey);
                    PlayerPrefs.DeleteKey(matchkey + "_" + "versionnumber");
                    PlayerPrefs.DeleteKey(matchkey + "_" + "info");
                }
            }
        }
        LiveSeriesData.SetStringArray(allSavedLiveMatches, listofsavedmatchkeys.ToArray());
    }
}
/// <summary>
/// One match as sent in the JSON; its date fields stay strings until parseLocalData parses them.
/// </summary>
[Serializable]
public class LiveMatch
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
/// One series as sent in the JSON, holding its matches in liveMatch.
/// </summary>
[Serializable]
public class SpecialLiveMatchesData
{
    public int Number { get; set; }
    public string Name1 { get; set; }
    public string Name2 { get; set; }
    public string Name3 { get; set; }
    public string StartDate { get; set; }
    public string EndDate { get; set; }

    public List<LiveMatch> liveMatch { get; set; }

    public SpecialLiveMatchesData()
    {
    }
}
/// <summary>
/// Top-level reply; the feature flag arrives as a string and deserialiseJsonString compares it with
/// "true".
/// </summary>
[Serializable]
public class SplLiveEventsServerData
{
    public string serverTime { get; set; }
    public string isSpecialLiveEventFeatureActive { get; set; }
    public List<SpecialLiveMatchesData> specialLiveMatchesData { get; set; }

    public SplLiveEventsServerData()
    {

    }
}
/// <summary>
/// Converted series; name holds the joined three-part identifier built in parseLocalData.
/// </summary>
[Serializable]
public class SplLiveEventInfo
{
    public int number { get; set; }
    // general info about the match
    public string name1 { get; set; }
    public string name2 { get; set; }
    public string name3 { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int numberOfmatches { get; set; }
    public bool isSeriesAvailable { get; set; }
    public SplMatch_local[] Matches { get; set; }
    public string name { get; set; }
    /// <summary>
    /// Leaves Matches null; parseLocalData assigns the array right after constructing.
    /// </summary>
    public SplLiveEventInfo(int number, string name1, string name2, string name3, DateTime StartDate, DateTime EndDate, int numberOfmatches, string name)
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
    /// Gives a one-slot Matches array whose only element is null.
    /// </summary>
    public SplLiveEventInfo()
    {
        Matches = new SplMatch_local[1];
    }
}

/// <summary>
/// Converted match with parsed dates, the availability and expiry flags from parse time, and the
/// key used for saved data.
/// </summary>
[Serializable]
public class SplMatch_local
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
