/*
 * Drives the weekly and monthly contest screen: a one-minute repeating poll fetches each
 * leaderboard into CashLeagueApiHandler's shared cache only while that cache is empty, and a
 * successful response then redraws the weekly tab from it. Tab switches read the first live
 * contest of each list in CashLeagueContestHandler to fill rows, the prize breakup and a countdown
 * end time. The countdown runs through everyUpdate, which is subscribed to ServerTime and swapped
 * out on each tab switch. Prize and point rows come from colon-separated strings, split into a
 * label and a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

public class WeeklyMonthlyContestScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last screen to awake is the one held here.
    /// </summary>
    public static WeeklyMonthlyContestScreen instance;

    [Header("LeaderBoard content objetcs")]
    public GameObject weeklyLeaderboardContentObject;
    public GameObject monthlyLeaderboardContentObject;
    public GameObject leaderboardObjectItem;

    [Header("Prize pool Objects")]
    public GameObject prizeContentObject;
    public GameObject prizeObjectItem;
    public Text poolPrizeTitleText;
    public Text poolTotalPrizeText;

    [Header("Point Aggregation Objects")]
    public GameObject pointContentObject;
    public GameObject pointObjectItem;


    [Space]
    public GameObject infoPanel;
    public GameObject pointInfoPanel;
    public Text endInTimeText;
    public Sprite[] shieldSprite;

    public GameObject weeklyActiveObject;
    public GameObject weeklydeActiveObject;
    public GameObject monthlyActiveObject;
    public GameObject monthlydeActiveObject;

    [Header("No Leaderboard Data Objects")]
    public Text weeklyNoLeaderboardobject;
    public Text monthlyNoLeaderboardobject;

    [Header("Leaderboard UserData Objects")]
    public weeklyMonthlyLeaderboardItem userWeeklyLeaderboardObject;
    public weeklyMonthlyLeaderboardItem userMonthlyLeaderboardObject;

    [Space]
    [Header("Leaderboard Data")]
    public ContestInfoLeaderboardItemData leaderboardItemData;
    /// <summary>
    /// Rows for the player's own weekly and monthly standing, filled by initData from
    /// leaderboardUserData, or from the profile name when that list is short.
    /// </summary>
    public ContestInfoLeaderboardItemData userWeeklyLeaderboardData;

    public ContestInfoLeaderboardItemData userMonthlyLeaderboardData;
    public int currentWeeklyMonthlyContestID;
    /// <summary>
    /// Contest ID of the first live contest of whichever tab was opened last; set only when that
    /// tab's list is non-empty.
    /// </summary>
    public int selectContestId;

    /// <summary>
    /// When true and no login call is running, ECLLeaderboardApiCall shows the loading screen; a
    /// successful response sets it back to false.
    /// </summary>
    public bool isWeeklyMonthlyBtnTap;




    /// <summary>
    /// Set true after a non-null leaderboard response; nothing in this class clears it.
    /// </summary>
    public bool hasData;
    /// <summary>
    /// End of the selected tab's first live contest in local time, compared against DateTime.Now in
    /// everyUpdate.
    /// </summary>
    public DateTime validTo;
    [Header("Timer")]
    public TimerUI dailyTimer;


    /// <summary>
    /// Registers the static instance and starts with both info popups hidden, before Start builds
    /// any content.
    /// </summary>
    private void Awake()
    {
        instance = this;
        infoPanel.SetActive(false);
        pointInfoPanel.SetActive(false);


    }
    // Start is called before the first frame update
    void Start()
    {
        // Point rows are built once from the cached campaign's aggregation points; the poll does
        // not rebuild them.
        pointPoolData();

        // Emptying both cached leaderboards makes the first poll take the fetch branch for each
        // contest type instead of drawing old rows.
        CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard.Result.payload.leaderboardData.Clear();
        CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard.Result.payload.leaderboardData.Clear();
        // Polls every 60 seconds starting one second in; Unity looks the method up by name, so
        // renaming CallWeeklyMonthlyAPIs stops the poll without a compile error.
        InvokeRepeating("CallWeeklyMonthlyAPIs", 1f, 60f);
    }
    /// <summary>
    /// Per tab, fetches only when the cache is empty; a weekly cache that already holds rows is
    /// just redrawn, and a filled monthly cache is left alone. Being logged out or having no live
    /// contest shows the inactive message instead. Example: after Start's clear, the first tick
    /// fetches both; once the weekly response has rows, later ticks call OnWeeklyBttnClick, whose
    /// initData skips filling while rows exist.
    /// </summary>
    public void CallWeeklyMonthlyAPIs()

    {
        Debug.Log("<color=magenta>============CallWeeklyMonthlyAPIs===============</color>");
        if (CashLeagueContestHandler.instance.liveWeeklyContestList.Count != 0 && CLLoginManager.instance.isUserLoggedInCL)
        {
            print("========Weekly========");
            if (CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard.Result.payload.leaderboardData.Count == 0)
                ECLLeaderboardApiCall(CashLeagueContestHandler.instance.liveWeeklyContestList[0].leaderboardID, CashLeagueContestHandler.instance.liveWeeklyContestList[0].contestID, CashLeagueContestHandler.instance.liveWeeklyContestList[0].contestName, true);
            else
                OnWeeklyBttnClick();

        }
        else
        {
            // The label's parent is the no-data panel; activating it is what makes the text
            // visible.
            weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
            weeklyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";
        }
        if (CashLeagueContestHandler.instance.liveMonthlyContestList.Count != 0 && CLLoginManager.instance.isUserLoggedInCL)
        {
            print("========Monthly========");
            if (CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard.Result.payload.leaderboardData.Count == 0)
                ECLLeaderboardApiCall(CashLeagueContestHandler.instance.liveMonthlyContestList[0].leaderboardID, CashLeagueContestHandler.instance.liveMonthlyContestList[0].contestID, CashLeagueContestHandler.instance.liveMonthlyContestList[0].contestName, false);

        }
        else
        {
            monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
            monthlyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";

        }
        // Tab data is regenerated with false on every tick; a successful response calls it again
        // with true.
        WeeklyMonthlyDashboardTabHandler.instance.GenerateTabData(false);
    }

    /// <summary>
    /// Each popup button sets currentScreen on the contest handler together with the panel it shows
    /// or hides; closing sets it back to ECLWEEKLYMONTHLY.
    /// </summary>
    public void onCLickCloseBttn()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.ECLWEEKLYMONTHLY;
        infoPanel.SetActive(false);
    }
    public void onFAQBttnCLick()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.FAQPOPUP;
        infoPanel.SetActive(true);
    }
    public void onPointListBttnClick()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.POINTLISTPOPUP;
        pointInfoPanel.SetActive(true);
    }
    public void onPointListCloseBttnClick()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.ECLWEEKLYMONTHLY;
        pointInfoPanel.SetActive(false);

    }
    /// <summary>
    /// Shows the weekly tab and, when a live weekly contest exists, redraws it from the cached
    /// weekly leaderboard, its prize strings and its end time. It also runs after every successful
    /// fetch, weekly or monthly, so a monthly response leaves the screen on the weekly tab.
    /// </summary>
    public void OnWeeklyBttnClick()
    {
        print("On weekly button click ==="+ CashLeagueContestHandler.instance.liveWeeklyContestList.Count);
        // Content objects sit two levels under their scroll views, so the grandparent is what gets
        // shown or hidden.
        weeklyLeaderboardContentObject.transform.parent.parent.gameObject.SetActive(true);
        monthlyLeaderboardContentObject.transform.parent.parent.gameObject.SetActive(false);
        if (CashLeagueContestHandler.instance.liveWeeklyContestList.Count != 0)
        {
            // Drops the previous countdown subscription before a new one is added below with this
            // tab's end time.
            deregister(); 
            selectContestId = CashLeagueContestHandler.instance.liveWeeklyContestList[0].contestID;
            initData(CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard, true);
            generatePoolPrize(CashLeagueContestHandler.instance.liveWeeklyContestList[0].winningsPerRank);

            // Converted to local time because everyUpdate subtracts DateTime.Now.
            validTo = CashLeagueContestHandler.instance.liveWeeklyContestList[0].endDateTime.ToLocalTime();
            ServerTime.instance.registerForUpdate(everyUpdate);

            poolPrizeTitleText.text = "WEEKLY PRIZE BREAKUP";
            poolTotalPrizeText.text = "\u20b9" + CashLeagueContestHandler.instance.liveWeeklyContestList[0].totalWinnings.ToString();
        }
        else
        {
            poolPrizeTitleText.text = "WEEKLY PRIZE BREAKUP";
            // With no live contest, old prize rows are cleared and the countdown text is set to
            // zero days and hours.
            DestroyOldELements();
            poolTotalPrizeText.text = "";
            endInTimeText.text = string.Format("{0} DAY: {1} HRS", 0, 0);
            weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
            weeklyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";
        }
        // Each active/deactive pair is one tab button's look; weekly is highlighted and monthly
        // dimmed.
        weeklyActiveObject.SetActive(true);
        weeklydeActiveObject.SetActive(false);
        monthlyActiveObject.SetActive(false);
        monthlydeActiveObject.SetActive(true);
    }
    /// <summary>
    /// Mirrors OnWeeklyBttnClick for the first live monthly contest and the cached monthly
    /// leaderboard.
    /// </summary>
    public void OnMonthlyBttnClick()
    {
        weeklyLeaderboardContentObject.transform.parent.parent.gameObject.SetActive(false);
        monthlyLeaderboardContentObject.transform.parent.parent.gameObject.SetActive(true);
       

        print("On weekly button click ===== " + CashLeagueContestHandler.instance.liveMonthlyContestList.Count);
        if (CashLeagueContestHandler.instance.liveMonthlyContestList.Count != 0)
        {
            deregister();
            selectContestId = CashLeagueContestHandler.instance.liveMonthlyContestList[0].contestID;
            initData(CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard, false);
            generatePoolPrize(CashLeagueContestHandler.instance.liveMonthlyContestList[0].winningsPerRank);
            validTo = CashLeagueContestHandler.instance.liveMonthlyContestList[0].endDateTime.ToLocalTime();
            ServerTime.instance.registerForUpdate(everyUpdate);


            poolPrizeTitleText.text = "MONTHLY PRIZE BREAKUP";
            poolTotalPrizeText.text = "\u20b9" + CashLeagueContestHandler.instance.liveMonthlyContestList[0].totalWinnings.ToString();
        }
        else
        {
            poolPrizeTitleText.text = "MONTHLY PRIZE BREAKUP";
            poolTotalPrizeText.text = "";
            DestroyOldELements();
            endInTimeText.text = string.Format("{0} DAY : {1} HRS", 0, 0);
            monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
            monthlyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";
        }

        weeklyActiveObject.SetActive(false);
        weeklydeActiveObject.SetActive(true);
        monthlyActiveObject.SetActive(true);
        monthlydeActiveObject.SetActive(false);
    }
    /// <summary>
    /// Shows the loading screen only for a button-driven fetch while no login call is running,
    /// otherwise hides it, then clears weekly rows and starts the request coroutine.
    /// </summary>
    public void ECLLeaderboardApiCall(string leaderboardID, int contestId, string contestName, bool isWeeklyLeaderboard)
    {
        if ((isWeeklyMonthlyBtnTap) && !CLLoginManager.instance.isLoginAPICallInProgress)
            ECLLoadingScreen.instance.Show();
        else
            ECLLoadingScreen.instance.Hide();
        // Only the weekly content is emptied, even for a monthly fetch; this lets initData rebuild
        // weekly rows, since it skips filling while any remain.
        DestroyOldLeaderboardELements();
        Debug.LogError("load ECLLeaderboardApiCall::::::::::::::" + leaderboardID);
        StartCoroutine(leaderboardApi(leaderboardID, contestId, contestName, isWeeklyLeaderboard));
    }
    /// <summary>
    /// Starts the API coroutine with the logged-in profile's IDs and token, then yields once and
    /// ends; the success and error delegates are invoked from CashLeagueLeaderboard, not from this
    /// coroutine.
    /// </summary>
    public IEnumerator leaderboardApi(string leaderboardID, int contestId, string contestName, bool isWeeklyLeaderboard)
    {
        StartCoroutine(CashLeagueApiHandler.instance.CashLeagueLeaderboard(contestName, contestId, "10", CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID, leaderboardID, CashLeagueContestHandler.instance.userProfile.Result.payload.userID, CashLeagueContestHandler.instance.userProfile.Result.payload.access_token, delegate (CashLeagueLeaderboard callback)
        {

            if (callback != null)
            {
                if (isWeeklyLeaderboard)
                {
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard = new CashLeagueLeaderboard();
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard.Result.payload.leaderboardData = new List<LeaderboardDataItem>();
                    // The freshly created leaderboard is replaced by callback, so the cache ends
                    // up holding the response object itself.
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard = callback;
                    print("::::::::::::callback.weeklyLeaderboard" + callback.Result.payload.leaderboardData.Count);
                    print("CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard" + CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard.Result.payload.leaderboardData.Count);
                }
                else
                {
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard = new CashLeagueLeaderboard();
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard.Result.payload.leaderboardData = new List<LeaderboardDataItem>();
                    CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard = callback;
                    print(":::::::::::::callback.weeklyLeaderboard" + callback.Result.payload.leaderboardData.Count);
                    print("CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard" + CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard.Result.payload.leaderboardData.Count);
                }
                hasData = true;
                // A non-null response redraws the weekly tab whichever leaderboard was fetched.
                OnWeeklyBttnClick();
                print("<color=green>=============================</color>");
                print("<color=green><Setup data on button /color>");

                if (WeeklyMonthlyDashboardTabHandler.instance != null)
                {
                    WeeklyMonthlyDashboardTabHandler.instance.GenerateTabData(true);
                }
                // Reset so later timer-driven fetches run without the loading screen.
                isWeeklyMonthlyBtnTap = false;
                ECLLoadingScreen.instance.Hide();
            }
            else
            {
                // A null response marks both tabs inactive, not just the one requested.
                weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                weeklyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";

                monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                monthlyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";

            }
        }, delegate (ECLError isError)
        {
            // Only real errors are handled; a callback with isError false does nothing.
            if (!isError.isError) return;
            ECLLoadingScreen.instance.Hide();
            // Error code 295 gets the same inactive message as the logged-out or no-contest case;
            // any other code gets a fetch-failure message.
            if (isError.errorCode == 295)
            {
                if (isWeeklyLeaderboard)
                {
                    print("No Weekly Data========");
                    weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                    weeklyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";

                }
                else
                {
                    print("No Monthly Data=========");
                    monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                    monthlyNoLeaderboardobject.text = "This contest is currently inactive.\nPlease Check back later.";
                }


            }
            else
            {
                // For weekly only the text changes and the no-data panel keeps its visibility,
                // while the monthly branch also shows its panel.
                if (isWeeklyLeaderboard)
                    weeklyNoLeaderboardobject.text = "Could fetch data, \nPlease Check back later.";
                else
                {
                    monthlyNoLeaderboardobject.text = "Could fetch data, \nPlease Check back later.";
                    monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                }

            }
            Debug.LogError("isError Leaderboard " + isError.errorMsg);
        }));
        // Yields once so the method is a valid coroutine; it does not wait for the inner request.
        yield return 0;
    }
    /// <summary>
    /// Fills one tab from a leaderboard: the player's row, then one row per entry. Rows are built
    /// only when the tab's content is empty, so repeated redraws from the poll or tab switches
    /// leave existing rows untouched and just hide the no-data panel. An empty leaderboard shows
    /// the invitation message instead.
    /// </summary>
    async void initData(CashLeagueLeaderboard lbData,bool isWeeklyLB)
    {
        await Task.Delay(TimeSpan.FromSeconds(0));
        if (lbData.Result.payload.leaderboardData.Count > 0)
        {
            if (isWeeklyLB)
            {
                // Any existing child means rows are already drawn; returning here keeps the poll
                // from adding duplicates.
                if (weeklyLeaderboardContentObject.transform.childCount != 0)
                {
                    weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(false);
                    print("weeklyLeaderboardContentObject Data populated===============");
                    return;
                }
                else
                    weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                if (monthlyLeaderboardContentObject.transform.childCount != 0)
                {
                    monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(false);
                    print("monthlyLeaderboardContentObject Data populated===============");
                    return;
                }else
                    monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(false);
            }

            // Reads element 1, so the list needs at least two entries. With fewer, the
            // player is shown with rank 0 and score 0 under their profile name.
            if (lbData.Result.payload.leaderboardUserData.Count > 1)
            {
                if (isWeeklyLB)
                {
                    userWeeklyLeaderboardData.gameObject.SetActive(true);
                    userWeeklyLeaderboardData.Set(lbData.Result.payload.leaderboardUserData[1].rank,
                   lbData.Result.payload.leaderboardUserData[1].name, lbData.Result.payload.leaderboardUserData[1].score);
                }
                else
                {
                    userMonthlyLeaderboardData.gameObject.SetActive(true);
                    userMonthlyLeaderboardData.Set(lbData.Result.payload.leaderboardUserData[1].rank,
                  lbData.Result.payload.leaderboardUserData[1].name, lbData.Result.payload.leaderboardUserData[1].score);
                }
            }
            else
            {
                if (isWeeklyLB)
                {
                    userWeeklyLeaderboardData.gameObject.SetActive(true);
                    userWeeklyLeaderboardData.Set(0,
                  CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName, 0);
                }
                else
                {
                    userMonthlyLeaderboardData.gameObject.SetActive(true);
                    userMonthlyLeaderboardData.Set(0,
                  CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName, 0);
                }
            }
            for (int i = 0; i < lbData.Result.payload.leaderboardData.Count; ++i)
            {
                // Ranks arrive as strings; int.Parse throws on a non-numeric value, which ends the
                // loop with the remaining rows unbuilt.
                var rank = int.Parse(lbData.Result.payload.leaderboardData[i].rank);
                GenerateViewForLeaderboard(rank, lbData.Result.payload.leaderboardData[i].name, lbData.Result.payload.leaderboardData[i].score, isWeeklyLB);

            }
        }
        else
        {
            if (isWeeklyLB)
            {
                print("No Weekly Data");
                weeklyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                weeklyNoLeaderboardobject.text = "Be the first one to make an\nentry by playing any Contest.";

            }
            else
            {
                print("No Monthly Data");
                monthlyNoLeaderboardobject.transform.parent.gameObject.SetActive(true);
                monthlyNoLeaderboardobject.text = "Be the first one to make an\nentry by playing any Contest.";
            }

        }
    }
    /// <summary>
    /// Replaces the prize rows with one row per "rank:prize" string; prizePoolData does the same
    /// thing publicly.
    /// </summary>
    void generatePoolPrize(string[] rankPrize)
    {
        DestroyOldELements();
        for (int i = 0; i < rankPrize.Length; i++)
        {
            generatePrizePoolScrollView(rankPrize[i]);
        }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so children keep their indices during the loop
    /// and each GetChild(i) reaches a different child.
    /// </summary>
    void DestroyOldLeaderboardELements()
    {

        for (int i = 0; i < weeklyLeaderboardContentObject.transform.childCount; i++)
        {
            Destroy(weeklyLeaderboardContentObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Clones the row prefab under the weekly or monthly content and sets rank, name and score;
    /// rows are appended in call order, so they appear in the order the response lists them.
    /// </summary>
    public void GenerateViewForLeaderboard(int rank, string name, int score, bool isWeeklyLB)
    {
        ContestInfoLeaderboardItemData item;
        if (isWeeklyLB)
        {
            item = Instantiate(leaderboardItemData, weeklyLeaderboardContentObject.transform);
        }
        else
        {
            item = Instantiate(leaderboardItemData, monthlyLeaderboardContentObject.transform);
        }
        item.Set(rank, name, score);
    }


    public void prizePoolData(string[] poolPrizeData)
    {

        DestroyOldELements();

        for (int i = 0; i < poolPrizeData.Length; i++)
        {
            generatePrizePoolScrollView(poolPrizeData[i]);
        }
    }

    /// <summary>
    /// Clears only the prize list; it runs before each rebuild and when a tab has no live contest.
    /// </summary>
    void DestroyOldELements()
    {
        for (int i = 0; i < prizeContentObject.transform.childCount; i++)
        {
            Destroy(prizeContentObject.transform.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// Example: "1-3:500" gives rank text "1-3" and prize text of the rupee sign followed by "500";
    /// ToUpper only changes letters in the rank label.
    /// </summary>
    public void generatePrizePoolScrollView(string rankPrizeString)
    {
        GameObject x = Instantiate(prizeObjectItem, prizeContentObject.transform);
        x.SetActive(true);
        x.GetComponent<ECLPrizePoolItem>().rankText.text = getRank(rankPrizeString).ToUpper() ?? "";
        x.GetComponent<ECLPrizePoolItem>().prizeAmountText.text = "\u20b9" + getPrize(rankPrizeString);
    }

    /// <summary>
    /// Split always returns at least one element, so the first part is returned either way; input
    /// without a colon comes back whole.
    /// </summary>
    private string getRank(string rankString)
    {
        var tempStr = rankString.Split(':');
        if (tempStr.Length > 0)
            return tempStr[0];
        return tempStr[0];
    }

    /// <summary>
    /// Returns the text after the first colon and ignores any later parts; a string with no colon
    /// makes index 1 throw IndexOutOfRangeException.
    /// </summary>
    private string getPrize(string prizeString)
    {
        var tempStr = prizeString.Split(':');
        if (tempStr.Length > 0)
            return tempStr[1];
        return tempStr[1];
    }

    /// <summary>
    /// Rebuilds the point list from the cached campaign's aggregation strings, each split as
    /// "event:points".
    /// </summary>
    public void pointPoolData()
    {
        DestroyPointOldELements();

        for (int i = 0; i < CashLeagueApiHandler.instance.cashLeagueCampaign.Result.payload.allCampaignsData.aggregationPoint.Count; i++)
        {
            generatePointScrollView(CashLeagueApiHandler.instance.cashLeagueCampaign.Result.payload.allCampaignsData.aggregationPoint[i]);
        }
    }
    /// <summary>
    /// Same deferred-destroy loop as DestroyOldELements, applied to the point list.
    /// </summary>
    void DestroyPointOldELements()
    {
        for (int i = 0; i < pointContentObject.transform.childCount; i++)
        {
            Destroy(pointContentObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Example: "Win:10" gives event text "Win" and point text "10".
    /// </summary>
    public void generatePointScrollView(string pointData)
    {
        GameObject x = Instantiate(pointObjectItem, pointContentObject.transform);
        x.SetActive(true);
        x.GetComponent<ECLPointListDataItem>().eventText.text = getEventName(pointData);
        x.GetComponent<ECLPointListDataItem>().pointText.text = getPoint(pointData);
    }

    private string getEventName(string rankString)
    {
        var tempStr = rankString.Split(':');
        if (tempStr.Length > 0)
            return tempStr[0];
        return tempStr[0];
    }

    private string getPoint(string prizeString)
    {
        var tempStr = prizeString.Split(':');
        if (tempStr.Length > 0)
            return tempStr[1];
        return tempStr[1];
    }
    /// <summary>
    /// Called back through ServerTime; rewrites the "RESETS IN" label from the time left until
    /// validTo, using the two largest units, and passes the span, even when negative, to
    /// dailyTimer.
    /// </summary>
    public void everyUpdate()
    {
        TimeSpan timeSpan = validTo.Subtract(DateTime.Now);
        // Once the end time passes, the label keeps its last text while dailyTimer still
        // refreshes.
        if (timeSpan.Ticks > 0)
        {
            object timeSpan2 = dailyTimer.GetTimeSpan;

            // Units are singular only for exactly 1: 2 days 5 hours gives "2 DAYS 5 HRS", and 1
            // day 0 hours gives "1 DAY 0 HR".
            if (timeSpan.Days > 0)
                endInTimeText.text = "<color=white><size=16>RESETS IN: </size></color><color=red>" + timeSpan.Days + (timeSpan.Days > 1 ? " DAYS " : " DAY ") + timeSpan.Hours + (timeSpan.Hours > 1 ? " HRS " : " HR") + "</color>";
            else if (timeSpan.Hours > 0)
                endInTimeText.text = "<color=white><size=16>RESETS IN: </size></color><color=red>" + timeSpan.Hours + (timeSpan.Hours > 1 ? " HRS " : " HR ") + timeSpan.Minutes + (timeSpan.Minutes > 1 ? " MINS" : " MIN") + "</color>";
            else if (timeSpan.Minutes > 0)
                endInTimeText.text = "<color=white><size=16>RESETS IN: </size></color><color=red>" + timeSpan.Minutes + (timeSpan.Minutes > 1 ? " MINS " : " MIN ") + timeSpan.Seconds + " SECS" + "</color>";
            else
                endInTimeText.text = "<color=white><size=16>RESETS IN: </size></color><color=red>" + timeSpan.Seconds + " SECS" + "</color>";
        }
        dailyTimer.refreshBreakTimeUI(timeSpan);
        dailyTimer.gameObject.SetActive(true);
    }
    /// <summary>
    /// Removes everyUpdate from ServerTime; called before each new registration in the tab
    /// handlers.
    /// </summary>
    void deregister()
    {
        ServerTime.instance.deRegisterForUpdate(everyUpdate);
    }
}
