/*
 * Keeps the one custom tour and lifetime series tallies, saving both as a single JSON string under
 * one PlayerPrefs key. Awake publishes the static ctm, loads saved data and builds the default
 * series configs. A tour is made by setupTeamInTour followed by setupSeriesSettings.
 * calculateResult then records each match, closes a series on its last match, unlocks the next
 * series that has matches and marks the tour completed. Each of these changes ends in
 * saveCustomTour, which copies customTour into the static ctd before serializing. The reset paths
 * store a null tour, delete any saved in-progress match and return to the menu.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CustomTourManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the object survives scene loads through DontDestroyOnLoad.
    /// </summary>
    public static CustomTourManager ctm;

    /// <summary>
    /// Overwritten in Awake by getDefaultSeriesConfig, so inspector values are replaced. Its order
    /// (ODI, T20, Test) fixes the order of customTour.customSeries.
    /// </summary>
    public CustomSeriesConfig[] defaultCustomSeriesConfig;
    public CustomTour customTour = new CustomTour();
    public CustomSeries selectedSeries;
    /// <summary>
    /// Static wrapper holding lifetime tallies plus the current tour. It is what gets serialized,
    /// so its totals survive tour resets.
    /// </summary>
    public static CustomToursData ctd;

    public Sprite odiTrophy, testTrophy,t20Trophy;

    FileInfo seriesData;
    public bool isUserPlayingCustomTour;

    string key = "customtourdata";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        ctm = this;
        // Loading comes first, so a saved tour is in place before any other call.
        loadSavedTourData();
        this.defaultCustomSeriesConfig = getDefaultSeriesConfig();
    }
    public static CustomSeriesConfig[] getDefaultSeriesConfig()
    {

        CustomSeriesConfig[] defaultCustomSeriesConfigs = new CustomSeriesConfig[3];
        // matchLimit lists the match counts a player can choose: 3 to 11 for ODI and T20, and 1 to
        // 5 for Test. The last argument is orderIndex, which the dashboard uses to find the
        // preceding series.
        defaultCustomSeriesConfigs[0] = new CustomSeriesConfig(new int[5] { 3, 5, 7, 9, 11 }, 0, "OneDayCT",0);
        defaultCustomSeriesConfigs[1] = new CustomSeriesConfig(new int[5] { 3, 5, 7, 9, 11 }, 0, "T2oCT",1);
        defaultCustomSeriesConfigs[2] = new CustomSeriesConfig(new int[5] { 1, 2, 3, 4, 5 }, 0, "TestMatchCT",2);
        return defaultCustomSeriesConfigs;

    }
    void loadSavedTourData()
    {
        // On first run ctd gets its own new CustomTour while this.customTour keeps the field
        // initializer's instance. The next save replaces ctd.customTour with this.customTour.
        if (!PlayerPrefs.HasKey(key))
        {
            MyDebug._log("Custom Series data does not exist ");
            ctd = new CustomToursData();
            ctd.customTour = new CustomTour();
            return;
        }
        else
        {
            string s;
            s = PlayerPrefs.GetString(key);
            try
            {
                MyDebug._log("deserialise info" + s);
                // When parsing fails ctd starts over with zero totals, as on first run, so
                // saveCustomTour can still write.
                ctd = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomToursData>(s);
                // Null after a save that followed a reset, because the reset paths store a null
                // tour.
                this.customTour = ctd.customTour;
                if (ctd.customTour != null)
                {
                    MyDebug._log("ctd.customTour==NOTNULL");
                }
                else {
                    MyDebug._log("ctd.customTour==NULL");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Getting exception in json ----" + e.Message);
                if (ctd == null)
                {
                    ctd = new CustomToursData();
                    ctd.customTour = new CustomTour();
                }
            }
        }

    }
    /// <summary>
    /// Serializes the whole wrapper, totals included, after copying the current tour into it.
    /// Failures are only logged, so PlayerPrefs keeps the previous value.
    /// </summary>
    public void saveCustomTour()
    {
        try
        {
            ctd.customTour = customTour;
            string s = Newtonsoft.Json.JsonConvert.SerializeObject(ctd);
            MyDebug._log(" :: save customize tour :: ", s);
            PlayerPrefs.SetString(key, s);
        }
        catch (System.Exception)
        {
            Debug.LogError("Some error in saving tour data ");
        }
    }
    /// <summary>
    /// Replaces the tour with one holding only the two team short names. Series come from
    /// setupSeriesSettings, and nothing is saved here.
    /// </summary>
    public void setupTeamInTour(string yourTeam, string oppoTeam)
    {
        this.customTour = new CustomTour();
        this.customTour.oppTeam = oppoTeam;
        this.customTour.yourTeam = yourTeam;
        this.customTour.isCompleted = false;
    }
    /// <summary>
    /// Each index selects an entry of that series' matchLimit, and a negative index means the
    /// series is not played. For example, odiIndex 1, t20Index -1 and testIndex 0 give ODI 5
    /// matches, T20 0 and Test 1; only ODI, the first series with matches, is unlocked. Passing
    /// valid as false does nothing.
    /// </summary>
    public void setupSeriesSettings(int odiIndex, int t20Index, int testIndex, bool valid)
    {
        if (valid)
        {
            customTour.customSeries = new CustomSeries[3];
            bool isFirstMatchAssigned = false;
            int _totalMatches = 0;
            int i;
            for (i = 0; i < this.customTour.customSeries.Length; i++)
            {
                CustomSeriesConfig cs = this.defaultCustomSeriesConfig[i];
                GameMode gm = GameMode.oneDayCT;
                string seriesName = "";
                // Reset on every pass, so a config matching no branch gets no matches.
                _totalMatches = -1;
                int _matchSettingsIndex = 0;
                if (cs.gameMode == "OneDayCT")
                {
                    _totalMatches = odiIndex;
                    if (_totalMatches >= 0)
                    {
                        _matchSettingsIndex = odiIndex;
                    }
                    gm = GameMode.oneDayCT;
                    seriesName = "ODI";
                }
                else if (cs.gameMode == "T2oCT")
                {
                    _totalMatches = t20Index;
                    if (_totalMatches >= 0)
                    {
                        _matchSettingsIndex = t20Index;
                       
                    }
                    seriesName = "T20";
                    gm = GameMode.t20CT;
                }
                else if (cs.gameMode == "TestMatchCT")
                {
                    _totalMatches = testIndex;
                    if (_totalMatches >= 0)
                    {
                        _matchSettingsIndex = testIndex;
                       
                    }
                    seriesName = "TEST";
                    gm = GameMode.testMatchCT;
                }
                // Constructed with zero matches; the real count comes from matchLimit just below
                // when the index is not negative.
                customTour.customSeries[i] = new CustomSeries(gm, Mode.CHASETARGET, 0, cs,seriesName);
                CustomSeries custSeries = customTour.customSeries[i];
                if (_totalMatches > -1)
                {
                    // The index must lie within matchLimit, which means 0 to 4 for the default
                    // configs.
                    custSeries.totalMatches = cs.matchLimit[_matchSettingsIndex];
                    for (int k = 0; k < custSeries.totalMatches; k++)
                    {
                        custSeries.seriesMatches.Add(new SeriesMatch());
                    }
                }
                // Only the first series in array order that has matches starts unlocked; every
                // other series, including empty ones, is locked.
                if (custSeries.totalMatches > 0 && !isFirstMatchAssigned)
                {
                    custSeries.isLocked = false;
                    isFirstMatchAssigned = true;
                }
                else
                {
                    custSeries.isLocked = true;
                }

                custSeries.config = cs;
                // Difficulty and mode come from the GameMode defaults, replacing the constructor's
                // "EASY" and the CHASETARGET passed above.
                custSeries.difficulty = custSeries.gameMode.difficulty;
                custSeries.mode = custSeries.gameMode.allowedModes[custSeries.gameMode.defaultModeIndex];
                // Only the first match of a series starts unlocked. For a zero-match series this
                // loop does not run, and the constructor's values stand.
                for (int j = 0; j < custSeries.seriesMatches.Count; j++)
                {
                    if (j == 0)
                        custSeries.seriesMatches[j].isLocked = false;
                    else
                        custSeries.seriesMatches[j].isLocked = true;

                    custSeries.seriesMatches[j].isCompleted = false;
                    custSeries.seriesMatches[j].result = "";
                    custSeries.matchSetupCompleted = false;
                    custSeries.currentMatchIndex = 0;
                    custSeries.matchesWon = 0;
                    custSeries.matchesTie = 0;

                }
                customTour.customSeries[i] = custSeries;
                // This id identifies the tour in both the start and end analytics events.
                customTour.tourId = MyMath.getUniqueKey();
            }

            saveCustomTour();
            // The start event reads Match.mmd.yourTeam and opponentTeam full names, so those must
            // already be set.
            calculateAndSendTourStartEvent();
        }
    }

    /// <summary>
    /// Plays the click sound and asks for confirmation only while the series is unfinished; for a
    /// completed series nothing else happens.
    /// </summary>
    public void deleteSeriesData(CustomSeries cs)
    {
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
        if (!cs.isCompleted)
        {
            ModalPanel.Instance().Choice("Do you really want to forfeit and concede remaining matches?", () => YesPressed(cs), () => NoPressed(), "YES", "NO");
        }
    }
    /// <summary>
    /// Forfeits by recording every unfinished match as a loss through calculateResult, in order.
    /// Each call saves, and the final one closes the series, which can unlock the next series or
    /// complete the tour. For example, with 5 matches and 2 wins, matches 2 to 4 become losses,
    /// giving 2 won and 3 lost, so the series is lost.
    /// </summary>
    void YesPressed(CustomSeries cs)
    {
        AdSystem.instance.atAdSpot("AbandonedSeries_CT", "", null);
        for (int i = 0; i < cs.seriesMatches.Count; i++)
        {
            if (!cs.seriesMatches[i].isCompleted)
            {
                cs.currentMatchIndex = i;
                cs.isAbandoned = true;
                calculateResult(cs, false, false);
            }
        }
        // Removes any in-progress custom-tour match saved in RSManager, along with its two
        // companion PlayerPrefs keys.
        string customtourKey = SaveMode.CustomTourMatchUniqueKey;
        if (RSManager.ContainsKey(customtourKey))
        {
            MyDebug._log("Delete saved match in reset series ");
            RSManager.Remove(customtourKey);
            PlayerPrefs.DeleteKey(customtourKey + "_versionnumber");
            PlayerPrefs.DeleteKey(customtourKey + "_info");
        }
        CustomTourUI.instance.backFromMatchSelection();
    }
    void NoPressed()
    {

    }
    /// <summary>
    /// Reports each series' match count as text. Any config that is neither T20 nor Test counts as
    /// ODI, and a slot with no series stays "".
    /// </summary>
    public void calculateAndSendTourStartEvent()
    {
       
        string TDCustom_Tour_Start_ODIMatchCount = "";
        string TDCustom_Tour_Start_T20MatchCount = "";
        string TDCustom_Tour_Start_TestMatchCount = "";
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            CustomSeries cs = this.customTour.customSeries[i];
            if (cs.config.gameMode == "T2oCT")
            {
                TDCustom_Tour_Start_T20MatchCount = cs.totalMatches+"";
            }
            else if (cs.config.gameMode == "TestMatchCT")
            {
                TDCustom_Tour_Start_TestMatchCount = cs.totalMatches+"";
                
            }
            else
            {
                TDCustom_Tour_Start_ODIMatchCount = cs.totalMatches+"";
               
            }

        }
        AnalyticsEventSystem.instance.TDCustom_Tour_Start(this.customTour.tourId, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, TDCustom_Tour_Start_ODIMatchCount, TDCustom_Tour_Start_T20MatchCount, TDCustom_Tour_Start_TestMatchCount );
    }
    /// <summary>
    /// The count fields carry matchesWon, not totals. A completed series reports Won, Tie or Lost.
    /// An unfinished series reports Locked if it was never unlocked, and Abandoned otherwise.
    /// </summary>
    public void calculateAndSendTourEndEvent()
    {
        string TDCustom_Tour_End_ODIMatchCount = "";
        string TDCustom_Tour_End_T20MatchCount = "";
        string TDCustom_Tour_End_TestMatchCount = "";
        string TDCustom_Tour_End_T20Result="";
        string TDCustom_Tour_End_TestResult = "";
        string TDCustom_Tour_End_ODIResult = "";
        string TDCustom_Tour_End_ODIAbandoned = "";
        string TDCustom_Tour_End_T20Abandoned = "";
        string TDCustom_Tour_End_TestAbandoned = "";
        string TDCustom_Tour_End_TourAbandoned = "";
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            CustomSeries cs = this.customTour.customSeries[i];
            if (cs.config.gameMode == "T2oCT")
            {
                if (cs.isAbandoned)
                    TDCustom_Tour_End_T20Abandoned = "Yes";
                else
                    TDCustom_Tour_End_T20Abandoned = "No";
                TDCustom_Tour_End_T20MatchCount = cs.matchesWon+"";
                if (cs.isCompleted)
                {
                    // A tied series leaves isSeriestWon false, so the tie check is reached.
                    if (cs.isSeriestWon)
                        TDCustom_Tour_End_T20Result = "Won";
                    else if (cs.isSeriestTie)
                        TDCustom_Tour_End_T20Result = "Tie";
                    else
                        TDCustom_Tour_End_T20Result = "Lost";
                }
                else if (cs.isLocked)
                {
                    TDCustom_Tour_End_T20Result = "Locked";
                }
                else
                {
                    TDCustom_Tour_End_T20Result = "Abandoned";
                }
            }
            else if (cs.config.gameMode == "TestMatchCT")
            {
                if (cs.isAbandoned)
                    TDCustom_Tour_End_TestAbandoned = "Yes";
                else
                    TDCustom_Tour_End_TestAbandoned = "No";
                TDCustom_Tour_End_TestMatchCount = cs.matchesWon+"";
                if (cs.isCompleted)
                {
                    if (cs.isSeriestWon)
                        TDCustom_Tour_End_TestResult = "Won";
                    else if (cs.isSeriestTie)
                        TDCustom_Tour_End_TestResult = "Tie";
                    else
                        TDCustom_Tour_End_TestResult = "Lost";
                }
                else if (cs.isLocked)
                {
                    TDCustom_Tour_End_TestResult = "Locked";
                }
                else
                {
                    TDCustom_Tour_End_TestResult = "Abandoned";
                }

            }
            else
            {
                if (cs.isAbandoned)
                    TDCustom_Tour_End_ODIAbandoned = "Yes";
                else
                    TDCustom_Tour_End_ODIAbandoned = "No";
                
                if (cs.isCompleted)
                {
                    if (cs.isSeriestWon)
                        TDCustom_Tour_End_ODIResult = "Won";
                    else if (cs.isSeriestTie)
                        TDCustom_Tour_End_ODIResult = "Tie";
                    else
                        TDCustom_Tour_End_ODIResult = "Lost";
                }
                else if (cs.isLocked)
                {
                    TDCustom_Tour_End_ODIResult = "Locked";
                }
                else
                {
                    TDCustom_Tour_End_ODIResult = "Abandoned";
                }
                TDCustom_Tour_End_ODIMatchCount = cs.matchesWon+""; 
               
            }
        }
        
           
        if (this.customTour.isAbandoned)
            TDCustom_Tour_End_TourAbandoned = "Yes";
        else
            TDCustom_Tour_End_TourAbandoned = "No";
        AnalyticsEventSystem.instance.TDCustom_Tour_End(this.customTour.tourId, TDCustom_Tour_End_ODIMatchCount, TDCustom_Tour_End_T20MatchCount, TDCustom_Tour_End_TestMatchCount, TDCustom_Tour_End_ODIResult, TDCustom_Tour_End_T20Result, TDCustom_Tour_End_TestResult, TDCustom_Tour_End_ODIAbandoned, TDCustom_Tour_End_T20Abandoned, TDCustom_Tour_End_TestAbandoned,TDCustom_Tour_End_TourAbandoned);
    }
    public void deleteCompleteTour()
    {
        MyDebug._log("DELETE COMPLETE TOUR");
        ModalPanel.Instance().Choice("Do you really want to reset tour data?", () => YesResetTourPressed(), () => NoResetTourPressed(), "YES", "NO");
    }
    void YesResetTourPressed()
    {
        AdSystem.instance.atAdSpot("ResetTour_CT", "", null);
        // A completed tour already sent its end event from calculateResult, so the event is sent
        // here only for a tour left unfinished.
        if (!this.customTour.isCompleted)
        {
            this.customTour.isAbandoned = true;
            calculateAndSendTourEndEvent();
        }
        

        // The tour is cleared in both places and then saved, so the stored JSON keeps the lifetime
        // totals but no tour.
        customTour.customSeries = null;
        this.customTour = null;
        ctd.customTour = customTour;
        selectedSeries = null;
        string customtourKey = SaveMode.CustomTourMatchUniqueKey;
        if (RSManager.ContainsKey(customtourKey))
        {
            MyDebug._log("Delete saved match in reset tour ");
            RSManager.Remove(customtourKey);
            PlayerPrefs.DeleteKey(customtourKey + "_versionnumber");
            PlayerPrefs.DeleteKey(customtourKey + "_info");

        }
        saveCustomTour();
        LoadGameMenu.instance.backFromScreen = "CustomTourDashboard";
        LoadGameMenu.instance.teamSelectionLoadedFromMenu = false;
        if (TeamSelectionScreen.instance != null)
        {
            // Resets both team pickers to their first entry for the next tour.
            TeamSelectionScreen.instance.ssvYourTeam.selectedPanID = 0;
            TeamSelectionScreen.instance.ssvOpponentTeam.selectedPanID = 0;
        }

        LoadGameMenu.instance.customTourButton(false);

    }

    void NoResetTourPressed()
    {

    }
    /// <summary>
    /// Same reset as YesResetTourPressed, but with no confirmation, no ad spot and no end event.
    /// </summary>
    public void startNewTourWithoutPopup()
    {
        customTour.customSeries = null;
        this.customTour = null;
        ctd.customTour = customTour;
        selectedSeries = null;
        string customtourKey = SaveMode.CustomTourMatchUniqueKey;
        if (RSManager.ContainsKey(customtourKey))
        {
            MyDebug._log("Delete saved match in reset tour ");
            RSManager.Remove(customtourKey);
            PlayerPrefs.DeleteKey(customtourKey + "_versionnumber");
            PlayerPrefs.DeleteKey(customtourKey + "_info");

        }
        saveCustomTour();
        LoadGameMenu.instance.backFromScreen = "CustomTourDashboard";
        LoadGameMenu.instance.teamSelectionLoadedFromMenu = false;
        if (TeamSelectionScreen.instance != null)
        {
            TeamSelectionScreen.instance.ssvYourTeam.selectedPanID = 0;
            TeamSelectionScreen.instance.ssvOpponentTeam.selectedPanID = 0;
        }

        LoadGameMenu.instance.customTourButton(false);
       

    }
    #region DATA_MANAGEMENT
    /// <summary>
    /// Unlocks every series whose config gameMode equals gm; it does not save.
    /// </summary>
    public void unlockSeries(string gm)
    {
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            if (this.customTour.customSeries[i].config.gameMode == gm)
            {
                this.customTour.customSeries[i].isLocked = false;
                MyDebug._log("customTour.customSeries[k].config.gameMode", this.customTour.customSeries[i].config.gameMode);

            }

        }
      
    }
    /// <summary>
    /// Targets the series with the same config gameMode as cs. The index must be within its
    /// seriesMatches, and that series' currentMatchIndex moves to it.
    /// </summary>
    public void updateMatchStatus(CustomSeries cs, int index,bool isActive, bool isCompleted,bool isLocked)
    {
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            if (this.customTour.customSeries[i].config.gameMode == cs.config.gameMode)
            {
                customTour.customSeries[i].seriesMatches[index].isActive = isActive;
                this.customTour.customSeries[i].seriesMatches[index].isCompleted = isCompleted;
                this.customTour.customSeries[i].seriesMatches[index].isLocked = isLocked;
                this.customTour.customSeries[i].currentMatchIndex = index;
            }
        }
        this.saveCustomTour();
    }
    /// <summary>
    /// The passed series itself replaces the stored one, so later edits to cs affect the saved
    /// tour.
    /// </summary>
    public void setupMatchSettings(CustomSeries cs)
    {
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            if (this.customTour.customSeries[i].config.gameMode == cs.config.gameMode)
            {
                cs.matchSetupCompleted = true;
                this.customTour.customSeries[i] = cs;
            }
        }
        this.saveCustomTour();
    }
    /// <summary>
    /// Stores cs into its slot, marks its current match done and adds one to tie, win or loss. A
    /// tie takes priority over a win, and two false flags mean a loss. On the last match the series
    /// is judged on wins against losses only. For example, W, T, L gives 1 to 1, so the series is
    /// tied.
    /// </summary>
    public void calculateResult(CustomSeries cs,bool isMatchTie, bool isMatchWin)
    {
     
            for (int i = 0; i < this.customTour.customSeries.Length; i++)
            {
                if (this.customTour.customSeries[i].config.gameMode == cs.config.gameMode)
                {
                    this.customTour.customSeries[i] = cs;
                    this.customTour.customSeries[i].seriesMatches[cs.currentMatchIndex].isCompleted = true;
                    string _result = "";
                    if (isMatchTie)
                    {
                        _result = "tie";
                        this.customTour.customSeries[i].matchesTie = this.customTour.customSeries[i].matchesTie + 1;
                    }
                    else if (isMatchWin)
                    {
                        _result = "won";
                        this.customTour.customSeries[i].matchesWon = this.customTour.customSeries[i].matchesWon + 1;
                    }
                    else
                    {
                        _result = "lose";
                        this.customTour.customSeries[i].matchesLose = this.customTour.customSeries[i].matchesLose + 1;
                    }
                    this.customTour.customSeries[i].seriesMatches[cs.currentMatchIndex].result = _result;


                    if (isSeriesLastMatch(this.customTour.customSeries[i]))
                    {
                        this.customTour.customSeries[i].isCompleted = true;
                        if (this.customTour.customSeries[i].matchesWon == this.customTour.customSeries[i].matchesLose)
                            this.customTour.customSeries[i].isSeriestTie = true;
                        else if (this.customTour.customSeries[i].matchesWon > this.customTour.customSeries[i].matchesLose)
                            this.customTour.customSeries[i].isSeriestWon = true;
                        else
                            this.customTour.customSeries[i].isSeriestWon = false;

                        // Adds the series outcome to the lifetime tallies in ctd, which survive
                        // tour resets.
                        if (this.customTour.customSeries[i].config.gameMode == "OneDayCT")
                        {
                            if (this.customTour.customSeries[i].isSeriestWon)
                                ctd.totalWinOneDaySeries += 1;
                            else if (this.customTour.customSeries[i].isSeriestTie)
                                ctd.totalTieOneDayISeries += 1;
                            else
                                ctd.totalLoseOneDayISeries += 1;
                        }
                        else if (this.customTour.customSeries[i].config.gameMode == "T2oCT")
                        {
                            if (this.customTour.customSeries[i].isSeriestWon)
                                ctd.totalWinT20Series += 1;
                            else if (this.customTour.customSeries[i].isSeriestTie)
                                ctd.totalTieT20Series += 1;
                            else
                                ctd.totalLoseT20Series += 1;
                        }
                        else if (this.customTour.customSeries[i].config.gameMode == "TestMatchCT")
                        {
                            if (this.customTour.customSeries[i].isSeriestWon)
                                ctd.totalWinTestSeries += 1;
                            else if (this.customTour.customSeries[i].isSeriestTie)
                                ctd.totalTieTestSeries += 1;
                            else
                                ctd.totalLoseTestSeries += 1;
                        }



                        // Looks for the first later series with matches and unlocks it. A series
                        // that is last in the array has nothing after it.
                        if (i < this.customTour.customSeries.Length-1)
                        {
                            int _gmIndex = 0;
                            for (int k = 0; k < this.customTour.customSeries.Length; k++)
                            {
                                if (this.customTour.customSeries[k].totalMatches > 0)
                                {
                                    if (this.customTour.customSeries[i].config.gameMode != this.customTour.customSeries[k].config.gameMode && k > i)
                                    {
                                        _gmIndex = k;
                                        break;
                                    }

                                }
                            }
                            // 0 works as "none found", because any found k is greater than i,
                            // which is at least 0.
                            if (_gmIndex != 0)
                            {
                                if (_gmIndex < this.customTour.customSeries.Length)
                                {
                                    unlockSeries(this.customTour.customSeries[_gmIndex].config.gameMode);
                                }
                            }
                        }
                        MyDebug._log("IS TOUR COMPLETED " + isTourCompleted());
                        // Completing the tour also sends the end event, which is why
                        // YesResetTourPressed skips it for completed tours.
                        if (isTourCompleted())
                        {
                        this.customTour.isCompleted = true;
                        calculateAndSendTourEndEvent();
                       
                    }
                    }
                    else
                    {
                        // When it is not the last match, the next match unlocks; currentMatchIndex
                        // + 1 is below totalMatches here.
                        this.customTour.customSeries[i].seriesMatches[cs.currentMatchIndex + 1].isLocked = false;
                    }

                }
            }
       
        // Saves once after the loop, even when no series matched cs.
        this.saveCustomTour();
    }
    /// <summary>
    /// The last match is the one at totalMatches - 1; for example, 5 matches end at index 4.
    /// </summary>
    public bool isSeriesLastMatch(CustomSeries cs)
    {
        bool isLastMatch = false;
        if (cs.currentMatchIndex == cs.totalMatches - 1)
        {
            isLastMatch = true;
        }
        return isLastMatch;
    }
    /// <summary>
    /// Complete when the number of series with matches equals the number of completed series. For
    /// example, with ODI and Test played and T20 empty, both counts must reach 2.
    /// </summary>
    public bool isTourCompleted()
    {
        bool isTourComplete = false;
        int _seriesCount = 0, _seriesCount2 = 0;
        for (int i = 0; i < this.customTour.customSeries.Length; i++)
        {
            if (this.customTour.customSeries[i].seriesMatches.Count>0)
            {
                _seriesCount += 1;

            }
            if (this.customTour.customSeries[i].isCompleted)
            {
                _seriesCount2 += 1;
            }
        }
        if (_seriesCount == _seriesCount2)
        {
            isTourComplete = true;
        }

        return isTourComplete;
    }
    #endregion DATA_MANAGEMENT

    /// <summary>
    /// Falls back to the ODI trophy when no game mode name matches.
    /// </summary>
    public Sprite getTrophyImage(CustomSeries cs)
    {
        Sprite s = this.odiTrophy;
        if (cs.gameMode.name== GameMode.t20CT.name)
        {
            s = t20Trophy;
        }
        else if (cs.gameMode.name == GameMode.testMatchCT.name)
        {
            s = testTrophy;
        }
        else if (cs.gameMode.name == GameMode.oneDayCT.name)
        {
            s = odiTrophy;
        }
        return s;
    }
   
}
/// <summary>
/// Fixed settings for one series type, matched to series by the gameMode string. orderIndex gives
/// its place in the tour.
/// </summary>
[System.Serializable]
public class CustomSeriesConfig
{
    public int[] matchLimit;
    public int defautlMatchesIndex;
    public string gameMode;
    public int orderIndex;
  
    public CustomSeriesConfig(int[] matchLimit, int defautlMatchesIndex, string gameMode,int orderIndex)
    {
        this.orderIndex = orderIndex;
        this.matchLimit = matchLimit;
        this.defautlMatchesIndex = defautlMatchesIndex;
        this.gameMode = gameMode;
    }
}
/// <summary>
/// State of one match in a series. New matches start unlocked, and setupSeriesSettings locks all
/// but the first.
/// </summary>
[System.Serializable]
public class SeriesMatch
{
    //custom tour
    public bool isCompleted, isLocked,isActive;
    public string result;
    public SeriesMatch()
    {
        isCompleted = false;
        isLocked = false;
        isActive = false;
        result = "";
       
    }
}
/// <summary>
/// One series of a tour, with per-match state in seriesMatches. isSeriestWon and isSeriestTie are
/// set only when its last match is recorded.
/// </summary>
[System.Serializable]
public class CustomSeries
{

    // Custom tour
    public bool matchSetupCompleted;
    public int currentMatchIndex;
    public int totalMatches;
    public int matchesWon;
    public int matchesTie;
    public int matchesLose;

    public string difficulty;
    public Mode mode;
    public GameMode gameMode;
    public int oversInMatch;
    public bool isLocked;
    public bool isCompleted;
    public string result;
    public CustomSeriesConfig config;
    public List<SeriesMatch> seriesMatches;
    public string seriesName;
    public bool isSeriestWon, isSeriestTie;
   
    public StadiumName selectedStadiumName;
    public PitchType stadiumPitchCondition;
    public MatchTime stadiumMatchCondition;


    public bool isAbandoned;
    public CustomSeries(GameMode gameMode, Mode mode, int totalMatches, CustomSeriesConfig config, string seriesName)
    {
        matchSetupCompleted = false;
        currentMatchIndex = 0;
        this.totalMatches = totalMatches;
        matchesWon = 0;
        matchesTie = 0;
        difficulty = "EASY";

        this.gameMode = gameMode;
        this.mode = mode;
        this.isLocked = true;
        this.isCompleted = false;
        this.result = "";
        this.config = config;
        // totalMatches sets only the list's capacity; the list stays empty until matches are
        // added.
        this.seriesMatches = new List<SeriesMatch>(totalMatches);
        this.seriesName = seriesName;
        isSeriestWon = false;
        isSeriestTie = false;
        matchesLose = 0;
        this.isAbandoned = false;
    }
}
/// <summary>
/// Saved inside CustomToursData; team fields hold short names resolved through AllTeamData.
/// </summary>
[System.Serializable]
public class CustomTour
{
    public string tourName;
    public string yourTeam;
    public string oppTeam;

    public string tourId;
    public bool isCompleted;
    public bool isAbandoned;
    public CustomSeries[] customSeries;
}
/// <summary>
/// Root object written to PlayerPrefs. Its tallies grow in calculateResult each time a series ends.
/// </summary>
[System.Serializable]
public class CustomToursData
{
    public int totalWinOneDaySeries;
    public int totalLoseOneDayISeries;
    public int totalTieOneDayISeries;
    public int totalWinT20Series;
    public int totalLoseT20Series;
    public int totalTieT20Series;
    public int totalWinTestSeries;
    public int totalLoseTestSeries;
    public int totalTieTestSeries;
    public int totalPlayedTours;
    
    public CustomTour customTour;
}
