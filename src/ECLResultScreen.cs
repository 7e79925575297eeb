using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This class is contest leaderboard result screen
//User will  see campaign image, userRank, Campaign name , score,total Winning amount displayed when the user finsh an game.

public class ECLResultScreen : MonoBehaviour
{
    #region ECL

    bool isWinning;         //  Set when the user have winning amount
    int runScore;           //  Gets total run score
    int totalScore;         //  Gets total bestScore
    public List<int> partnerShip; //it is used to get the parnership

    int lastBest;           //To get partnership,Lastbest is the first score 
    int runs;               //It stores the total acquired run by user
    bool isWicket;          //It checks if wicket is down   
    string scoreString;     //It stores the unit text shown after the score

    #region Get Events Info

    /*variables to calculate the events*/
    int balls;              //Total Number of nalls the user faced
    int remOvers;           //Save Remaining Overs
    int ballsToComplete;    //It Saves balls to complete the over
    int totalOvers;         //Save total number of overs
    int noOfSix;            //Get total number of Sixes
    int noOfFour;           //Gets total number of fours the user hits 
    int noOfThree;          //it gets the number of Threes
    int noOfThreeAndMore;   //it gets the number of Threes and more than three
    int noOfTwo;            //it gets the number of Two
    int noOfOne;            //it gets the number of One
    int upShots;            //It gets how many time user hits +ve shot
    int downShots;          //It gets how many time user hits -ve shot
    int leftShots;          //It gets how many time user hits (-ve) shot
    int rightShots;         //It gets how many time user hits (+ve) shot
    int nobStraffingWasUsed; //it gets if user uses NON Replacable Strafing in their Batting
    int nobUsedForPowerBar; //it gets if bar is used
    int countForLoftedShot;//it count the number of lofted shot
    int countForGroundShot;//it count the number of ground shot
    int countForDefensiveShot;//it count the number of defensive shot
    string ballerWhoDismissed;// to get the name of Ball to  whom the user is getting out
    string dismissalMode;   //its get the name of the mode when user gets out
    string totalRuns;       //it gets the total number of runs user hits
    string difficulty;      //it gets the name of the difficulty user used
    string playerTeam;      //it gets name of team user have chose
    string aiTeam;          //it gets name of team Computer have chose
    string seriesLiveEvent; //it gets name of the series user is playing in
    string matchLiveEvent;  //it gets name of the match user is playing in
    string matchTime;       //it gets the total time user get to complete an match

    //#################################################################################

    bool eventFiredOnce;    //Takes an Bool used one time because event will call twice

    #endregion

    #endregion

    public static ECLResultScreen instance;    // instance stores the ECK contest result screen,and for easier access

    #region ECLDisplay
    public Image campaignImage;         //Campaign Logo
    public Text userYourScoreText;      // it shows the user score logo+textmesh Pro
    public Text contestEndsInText;      // To show Contest end in
    public Text[] nameText;             //it display th first and second user name in leaderboard area
    public Text[] scoreText;            //it show the first and second user Score in leadrboard area
    public Text[] rankText;             //it show the first and second user rank in leaderboard 
    public Text[] winningAmountText;    //it show the first and secound user Min. guaranteed amount user can get
    public GameObject[] NoRecordImage;  //it shows user winning amount to send first and second to play contest
    public GameObject noLeaderBoardData;//It will show the leaderboard data, if user see no one for leaderboard 
    public GameObject[] userDataInLeaderBoard;//It show Diamond,New,gold,Silver medal by argument
    public Image googleImage;           //To show the Google profile Rich Image
    public Text userCanWinText;         //Its shows the remainig amount user can achieve to be eligible for 10%
    public GameObject leaderboardContent;//To save the first,second medals user get in each contest
    #endregion

    /*ScriptableObject to hold Leaderboard Data*/
    [SerializeField]
    ContestInfoLeaderboardItemData LeaderboardItemData;

    #region InfoPanel
    [Header("InfoPanel Data")]
    public GameObject infoPanelObject;      // Info Panel, by taping on information button shows the prize,contest information
    public GameObject infoRulesContent;     // it shows the Rules, rules of the Contest
    public GameObject infoRukesObject;      // it carries an object to show rules(singular) of the Contest
    public GameObject infoPrizeContent;     // it Shows the prizze pool as a scroll view to user
    public GameObject infoPrizeObject;      // Created an Prefab Object to show Rank, prizepool
    public Text campaignNameText;           // its showing the Contest name which campaign
    public Image infoPanelCampaignImage;    // its showing the Contest image (Campaign image)

    #endregion

    #region TimmerPanel
    [Header("Timer Panel")]
    public TimerUI dailyTimer;    //Texxt to show how much time user have to win contest
    public DateTime startDate;    // user see when start date is happening
    public DateTime endDate;      // user see when end date is happening

    public GameObject playAgainBtn;
    public Text campaignName;
    public Text Txt_timeCounter;

    int currentContestScore;//Stores user score of current match

    DateTime validFrom;
    #endregion
    // After Contest is over user can See the result in Result screen
    //Result screen shows user scores, Campaign image,time counter, user profile,prizepool,Contest Rules. 

    private void Awake()
    {

        instance = this;
        AssignResultScreen();


    }

    //Its displayed the Result Screen when user finished an match
    public void AssignResultScreen()
    {

        TransitionEffectManager.TEM.PlayTransitionEffect(0f);
        SendMatchEndEvents();
        Match.mmd.yourTeam.battingInnings1.overManager.reAssimilateinningData();
        Debug.Log(ECLContestScreen.instance + "hhhhhhhh");
        //in this node we have to show which campaign the user has selected
        campaignImage.sprite = ECLContestScreen.instance.campaignImage[CashLeagueContestHandler.instance.currentSelectedContest.campaignID - 1];


        //Getting date when contest is going to start,End       
        endDate = CashLeagueContestHandler.instance.currentSelectedContest.endDateTime.ToLocalTime();

        startDate = CashLeagueContestHandler.instance.currentSelectedContest.startDateTime.ToLocalTime();


        Debug.Log("startDate  " + startDate + " endDate  " + endDate + " now: " + DateTime.Now);
        // The handler everyUpdate is registered on every call, so calling AssignResultScreen a
        // second time adds a second countdown handler.
        ServerTime.instance.registerForUpdate(new UnityEngine.Events.UnityAction(everyUpdate));




        //Getting score of current match,and showing to user
        currentContestScore = calculateScore(CashLeagueContestHandler.instance.currentSelectedContest.campaignID, CashLeagueContestHandler.instance.inningData);
        userYourScoreText.text = currentContestScore + calculateScoreString(CashLeagueContestHandler.instance.currentSelectedContest.campaignID, CashLeagueContestHandler.instance.inningData);

        campaignName.text = CashLeagueContestHandler.instance.currentSelectedContest.contestName;

        //pushing contest leader board score
        PushECLScore();
    }

    /*this Contest will run on every time update and check the contest is open or closed*/
    void everyUpdate()
    {

        Debug.Log("Campaign End Date ::  " + endDate);
        // remTime is measured against the device clock, while the text below is taken from
        // dailyTimer. The two sources can disagree near the end of the contest.
        TimeSpan remTime = endDate - DateTime.Now;
        // At or after endDate the timer, the play-again button and the "ends in" label are hidden,
        // so no new entry is offered once the contest has closed.
        if (remTime.Ticks > 0)

        {
            /*Running timer in Contest Result Screen*/

            TimeSpan timeSpan = dailyTimer.GetTimeSpan;
            if (timeSpan.Days > 0)
            {

                // Units are singular only when the value is 1. For example, 1 day 5 hours reads "1
                // DAY 5 HRS", and 2 days 1 hour reads "2 DAYS 1 HR".
                Txt_timeCounter.text = timeSpan.Days + (timeSpan.Days > 1 ? " DAYS " : " DAY ") + timeSpan.Hours + (timeSpan.Hours > 1 ? " HRS " : " HR");

            }
            else if (timeSpan.Hours > 0)
            {
                Txt_timeCounter.text = timeSpan.Hours + (timeSpan.Hours > 1 ? " HRS " : " HR ") + timeSpan.Minutes + (timeSpan.Minutes > 1 ? " MINS" : " MIN");

            }
            else if (timeSpan.Minutes > 0)
            {

                Txt_timeCounter.text = timeSpan.Minutes + (timeSpan.Minutes > 1 ? " MINS " : " MIN ") + timeSpan.Seconds + " SECS";
            }
            else
            {

                Txt_timeCounter.text = timeSpan.Seconds + " SECS";
            }
            dailyTimer.refreshBreakTimeUI(remTime);
            dailyTimer.gameObject.SetActive(true);
            playAgainBtn.SetActive(true);
            contestEndsInText.gameObject.SetActive(true);

        }
        else
        {

            dailyTimer.gameObject.SetActive(false);
            playAgainBtn.SetActive(false);
            contestEndsInText.gameObject.SetActive(false);

        }
    }

    //THis is where we get the users profile pic
    public void AssignUserRankProfile()
    {
        // Each row i of leaderboardUserData drives slot i of nameText, rankText, scoreText,
        // NoRecordImage and userDataInLeaderBoard. These arrays must be at least as long as the
        // payload or the loop throws.
        for (int i = 0; i < CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData.Length; i++)
        {

            if (CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].name != "")
            {
                Debug.Log(CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].name);
                if (CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].name == CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileName)
                {
                    Debug.Log(CashLeagueContestHandler.instance);
                    Debug.Log(CashLeagueContestHandler.instance.userPic);
                    if (CashLeagueContestHandler.instance.userPic != null)
                    {

                        googleImage.gameObject.SetActive(true);
                        googleImage.sprite = CashLeagueContestHandler.instance.userPic;
                    }
                    else
                    {
                        googleImage.gameObject.SetActive(false);
                    }



                }

                // A rank of 0 together with a score of 0 is treated as "no record". Only slot 1
                // still shows the name and a zero score in that case, while other slots are
                // hidden.
                if (CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].rank == 0 && CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].score == 0)
                {

                    if (i == 1)
                    {
                        userDataInLeaderBoard[i].SetActive(true);
                        nameText[i].text = CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].name.ToUpper();
                        // The rank is blanked here, and winningAmountText is left as it was, so it
                        // may still show a value from an earlier update.
                        rankText[i].text = "";
                        NoRecordImage[i].SetActive(true);
                        scoreText[i].text = CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].score.ToString();
                    }
                    else
                    {
                        userDataInLeaderBoard[i].SetActive(false);
                        NoRecordImage[i].SetActive(true);
                    }


                }
                else
                {
                    userDataInLeaderBoard[i].SetActive(true);
                    userDataInLeaderBoard[i].SetActive(true);
                    NoRecordImage[i].SetActive(false);
                    nameText[i].text = CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].name.ToUpper();
                    rankText[i].text = "#" + CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].rank.ToString();
                    scoreText[i].text = CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].score.ToString();
                    winningAmountText[i].text = CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[i].winningAmount.ToString();



                }

            }
            else
            {
                userDataInLeaderBoard[i].SetActive(false);
                NoRecordImage[i].SetActive(true);
            }
        }


        // Index 1 is read only when the payload has at least two rows. Slot 1
        // is the row whose winning amount decides userCanWinText.
        if (CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData.Length > 1 && CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[1] != null)
        {
            if (setUserProfileData(CashLeagueApiHandler.instance.cashLeagueScorePost.Result.payload.leaderboardUserData[1].winningAmount))
            {

                userCanWinText.enabled = true;
            }
            else
            {

                userCanWinText.enabled = false;


            }
        }



    }
   // This section will update of check if we have given winning amoung to user
    bool setUserProfileData(int amount)
    {
        // Only a strictly positive amount counts as winning; 0 or a negative amount clears
        // isWinning.
        if (amount > 0)
        {

            isWinning = true;


        }
        else
        {
            isWinning = false;

        }

        return isWinning;
    }

    //OPEN INFORMATION PANEL
    public void infoBttnOnClick()
    {
        infoPanelCampaignImage.sprite = ECLContestScreen.instance.campaignImage[CashLeagueContestHandler.instance.currentSelectedContest.campaignID - 1];
        campaignNameText.text = CampaignName.GetName(CashLeagueContestHandler.instance.currentSelectedContest.campaignID);
        infoPanelObject.SetActive(true);
        // The prize list is rebuilt from winningsPerRank every time the panel opens.
        prizePoolData(CashLeagueContestHandler.instance.currentSelectedContest.winningsPerRank);
    }

    //CLOSE INFOPANEL
    public void infoCloseBttnOnClick()
    {
        infoPanelObject.SetActive(false);
    }


    public void prizePoolData(string[] poolPrizeData)
    {
        // Old rows are removed first so that reopening the panel does not duplicate prize tiers.
        // Destroy is deferred to the end of the frame, so the child count stays stable during the
        // loop.
        DestroyOldPrizeELements();
        for (int i = 0; i < poolPrizeData.Length; i++)
        {
            generatePrizePoolScrollView(poolPrizeData[i]);
        }
    }

    //Destroy old Element from store
    private void DestroyOldPrizeELements()
    {
        for (int i = 0; i < infoPrizeContent.transform.childCount; i++)
        {
            Destroy(infoPrizeContent.transform.GetChild(i).gameObject);
        }
    }
    public void generatePrizePoolScrollView(string rankPrizeString)
    {
        var listItem = Instantiate(infoPrizeObject, infoPrizeContent.transform).gameObject;
        listItem.GetComponent<InfoPrizePoolItem>().rankText.text = getRank(rankPrizeString).ToUpper();
        // Each tier string is split on ':' into rank and prize. For example, "1-3:500" gives rank
        // "1-3" and prize "₹500". A string with no ':' leaves the prize as just "₹".
        listItem.GetComponent<InfoPrizePoolItem>().prizeText.text = "₹" + getPrize(rankPrizeString);
        listItem.SetActive(true);
    }

    string getRank(string rankString)
    {
        var parse = rankString.Split(':');
        // Split always returns at least one element, so this branch always returns parse[0], which
        // is the whole string when it contains no ':'.
        if (parse.Length > 0)

            return parse[0];
        return "";
    }

    string getPrize(string prizeString)
    {
        var parse = prizeString.Split(':');
        if (parse.Length > 1)

            return parse[1];
        return "";
    }

    private void initData(CashLeagueScorePost lbData)
    {
        DestroyOldELements();
        // The stored user stats are refreshed before the empty-list check, so they are still
        // updated when the leaderboard itself is empty.
        UpdateUserStatsForCurrentSelectedContest(lbData);
        if (lbData.Result.payload.leaderboardData.Length == 0)
        {
            noLeaderBoardData.SetActive(true);
            return;
        }

        for (int i = 0; i < lbData.Result.payload.leaderboardData.Length; i++)
        {

            // int.Parse throws on a rank string that is not numeric, which stops the remaining
            // rows from being drawn.
            var rank = int.Parse(lbData.Result.payload.leaderboardData[i].rank);
            generateScrollView(rank, lbData.Result.payload.leaderboardData[i].name, lbData.Result.payload.leaderboardData[i].score);
        }
    }

    private static void UpdateUserStatsForCurrentSelectedContest(CashLeagueScorePost lbData)
    {
        if (lbData.Result.payload.leaderboardUserData?.Length > 1)
        {
            // The check guarantees the two rows this needs. .Value throws if row 1 is null.
            CashLeagueContestHandler.instance.currentSelectedContest.userStats.userRank = (lbData.Result.payload.leaderboardUserData[1]?.rank).Value;
            CashLeagueContestHandler.instance.currentSelectedContest.userStats.userBestScore = (lbData.Result.payload.leaderboardUserData[1]?.score).Value;
        }
    }

    private void DestroyOldELements()
    {
        for (int i = 0; i < leaderboardContent.transform.childCount; i++)
        {
            Destroy(leaderboardContent.transform.GetChild(i).gameObject);
        }
    }

    public void generateScrollView(int rank, string name, int score)
    {
        // Rows are appended in the order the server returns them; nothing here sorts them.
        var listItem = Instantiate(LeaderboardItemData, leaderboardContent.transform);
        listItem.Set(rank, name, score);
    }


    //#################################API CALL TO  BALL############################
    #region ECL API BALL

    public void PushECLScore()
    {

        // The overs are captured before reAssimilateinningData runs again, so the posted inning
        // data matches the overs that were just stored.
        CashLeagueContestHandler.instance.InningOvers = Match.mmd.yourTeam.battingInnings1.overManager.overs;
        Match.mmd.yourTeam.battingInnings1.overManager.reAssimilateinningData();
        if (CashLeagueContestHandler.instance.currentSelectedContest != null)
        {
            Debug.LogError("ECLresult screen Score post API call");
            getECLScorePOstApiCall();
        }

    }

    public void getECLScorePOstApiCall()
    {

        // The three callbacks are, in order: post now, retry the same check, or skip to the next
        // screen. The retry path calls this method again recursively.
        NoInternetHandler.NoInternetHandlerChoice(() =>
        {
            StartCoroutine(scorePostApi());

        }, () =>
        {
            getECLScorePOstApiCall();

        }, () =>
        {
            MatchSummary.ms.nextButton();

        }, WebRequestConstants.no_internet_heading, WebRequestConstants.no_internet_message, true, false);
    }

    public void ECLScorePostApiCall()
    {
        StartCoroutine(scorePostApi());
    }
    /*CALLBACK AFTER Euory posting api call  done
    This will initiate the leaderboard*/
    public IEnumerator scorePostApi()
    {
        Debug.LogError("scorePostApi()=======");

        // The literal "10" is passed through unchanged to the score post call.
        StartCoroutine(CashLeagueApiHandler.instance.CashLeagueScorePost(CashLeagueContestHandler.instance.currentSelectedContest.campaignName, CashLeagueContestHandler.instance.currentSelectedContest.contestName, CashLeagueContestHandler.instance.currentSelectedContest.campaignID, CashLeagueContestHandler.instance.currentSelectedContest.contestID, CashLeagueContestHandler.instance.inningData, CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID, CashLeagueContestHandler.instance.currentSelectedContest.leaderboardID, "10", CashLeagueContestHandler.instance.userProfile.Result.payload.userID, CashLeagueContestHandler.instance.userProfile.Result.payload.access_token, (callback) =>
         {
             if (callback != null)
             {

                 PvpLoadingScreen.instance.Hide();

                 CashLeagueApiHandler.instance.cashLeagueScorePost = callback;
                 // The response is stored on the API handler before initData and
                 // AssignUserRankProfile run, because AssignUserRankProfile reads it from there.
                 initData(CashLeagueApiHandler.instance.cashLeagueScorePost);
                 AssignUserRankProfile();

                 // A milestone is offered for a score above 0.
                 if (currentContestScore > 0)
                 {
                     CheckShare(callback.Result.payload.leaderboardUserData);
                 }

                 //notification for leaderboard updated
                 NotificationMessage.nm.ComeAndShow("LEADERBOARD UPDATED");
                 Debug.Log("Current contest score " + currentContestScore);
                 if (currentContestScore > 0)
                 {
                     AppRatingHandler.instance.ShowRatePopup();
                 }
             }
             else
             {
                 NoInternetHandler.NoResponseHandler(getECLScorePOstApiCall, () =>
                 {

                     PvpLoadingScreen.instance.Hide();

                 }, "NETWORK ERROR", "Unable to update your score in leaderboard.\nPlease try again.");

             }

         },
        (isError) =>
        {
            Debug.LogError("isError " + isError.errorMsg);
            if (isError.isError)
            {
                // Error code 291 is ignored, with no message and no loading-screen hide. Codes 400
                // and 481 only show a notice, and every other code offers a retry.
                if (isError.errorCode != 291)
                {
                    switch (isError.errorCode)
                    {
                        case 400:
                        case 481:
                            {
                                NotificationMessage.nm.ComeAndShow("UNABLE TO UPDATE LEADERBOARD");
                                PvpLoadingScreen.instance.Hide();
                                break;
                            }
                        default:
                            {
                                NoInternetHandler.NoResponseHandler(getECLScorePOstApiCall, () =>
                                {


                                    PvpLoadingScreen.instance.Hide();

                                }, "NETWORK ERROR", "Unable to update your score in leaderboard.\nPlease try again.");

                                // The loading screen is hidden right away and again when the retry
                                // dialog closes, so it never stays over the dialog.
                                PvpLoadingScreen.instance.Hide();
                                break;
                            }

                    }
                }

            }



        }));
        yield return 0;
    }

    //Shows the share popup when the user reaches a share point in this contest
    private void CheckShare(LeaderboardUserData[] leaderboardUserData)
    {
        if (leaderboardUserData != null && leaderboardUserData.Length > 0)
        {
            // Both share flags store a contest ID, so a flag only counts when it matches the
            // current contest. The default of -1 means "not set".
            bool isFirstScore = PlayerPrefs.GetInt(SharePoint.FIRST_SCORE.ToString(), -1) == CashLeagueContestHandler.instance.currentSelectedContest.contestID;
            bool isHighScore = PlayerPrefs.GetInt(SharePoint.HIGHSCORE.ToString(), -1) == CashLeagueContestHandler.instance.currentSelectedContest.contestID;
            // Row 1 is read as the player's own entry. Ranks 1 to 3 qualify, and 0 means unranked.
            bool isTop3 = leaderboardUserData[1].rank < 4 && leaderboardUserData[1].rank > 0;

            Debug.LogError(SharePoint.FIRST_SCORE.ToString() + "  :: " + PlayerPrefs.GetInt(SharePoint.FIRST_SCORE.ToString(), -1));
            Debug.LogError(SharePoint.HIGHSCORE.ToString() + "  :: " + PlayerPrefs.GetInt(SharePoint.HIGHSCORE.ToString(), -1));

            // When more than one milestone is met, the priority is first score, then top 3, then
            // high score, and only one popup is shown.
            if (isFirstScore)
            {
                ECLShare.instance.Show(SharePoint.FIRST_SCORE);
            }
            else if (isTop3)
            {
                ECLShare.instance.Show(SharePoint.TOP_3);
            }
            else if (isHighScore)
            {
                ECLShare.instance.Show(SharePoint.HIGHSCORE);
            }
        }

        // Both flags are cleared whether or not a popup was shown, so each milestone is offered at
        // most once per score post.
        if (PlayerPrefs.HasKey(SharePoint.FIRST_SCORE.ToString()))
        {
            PlayerPrefs.DeleteKey(SharePoint.FIRST_SCORE.ToString());
        }
        if (PlayerPrefs.HasKey(SharePoint.HIGHSCORE.ToString()))
        {
            PlayerPrefs.DeleteKey(SharePoint.HIGHSCORE.ToString());
        }
    }

    #endregion


    // This section will calculate Score of the Contest from where user get the rewards
    public int calculateScore(int campaignid, List<CashLeagueInningData> inningData)
    {
        // Campaign IDs 1 to 5 each select a scoring rule. Any other ID leaves runScore at its
        // previous value.
        switch (campaignid)
        {
            case 1:
                runScore = getTotalBestScore(inningData);

                break;
            case 2:
                runScore = getBest6Score(inningData);

                break;
            case 3:
                runScore = getBest4Score(inningData);
                break;
            case 4:
                runScore = getBest1Score(inningData);
                break;
            case 5:
                runScore = getBestPartnerShipScore(inningData);
                break;
        }
        return runScore;
    }

    // This section is an inside function of calculate Score, where we calculate the over all score of user did
    int getTotalBestScore(List<CashLeagueInningData> inningData)
    {
        totalScore = 0;
        for (int i = 0; i < inningData.Count; i++)
        {
            totalScore += inningData[i].runScore;
        }

        return totalScore;
    }

    // This section is an inside function of Calculate Score, where we calculate the USER HIT ball of Six and till edge Boundary 
    int getBest6Score(List<CashLeagueInningData> inningData)
    {
        totalScore = 0;
        for (int i = 0; i < inningData.Count; i++)
        {
            // A six counts only if it cleared the boundary on the full, meaning it reached the
            // boundary without bouncing.
            if (inningData[i].runScore == 6 && !inningData[i].hasBounced && inningData[i].reachedBoundary)
            {
                totalScore++;
            }



        }

        Debug.LogError("totalScore - getBest6Score  " + totalScore);
        return totalScore;
    }

    // This section is an inside function of Calculate Score, where we calculate the USER HIT ball of Four and till edge Boundary 

    int getBest4Score(List<CashLeagueInningData> inningData)
    {
        totalScore = 0;
        for (int i = 0; i < inningData.Count; i++)
        {
            // A four counts only if it bounced before reaching the boundary.
            if (inningData[i].runScore == 4 && inningData[i].hasBounced && inningData[i].reachedBoundary)
            {
                totalScore++;
            }
        }

        return totalScore;
    }

    // This section is an inside function of Calculate Score, where we calculate the USER HIT ball of Single(1) and not till edge Boundary 

    int getBest1Score(List<CashLeagueInningData> inningData)
    {
        totalScore = 0;

        for (int i = 0; i < inningData.Count; i++)
        {
            // A single counts only if it bounced and did not reach the boundary.
            if (inningData[i].runScore == 1 && inningData[i].hasBounced && !inningData[i].reachedBoundary)
            {
                totalScore++;
            }
        }

        return totalScore;
    }

    // This section is an inside function of Calculate Score, where we calculate the USER HIT ball between Wicket Down
    int getBestPartnerShipScore(List<CashLeagueInningData> inningData)
    {
        partnerShip.Clear();
        // With no wicket the whole innings is one partnership.
        if (!isWicketDown(inningData))
        {
            totalScore = getTotalBestScore(inningData);
            //Calculate Total Score without wicket down
        }
        else
        {
            for (int i = 0; i < inningData.Count; i++)
            {
                if (inningData[i].isWicket || (i == inningData.Count - 1))
                {
                    // The cumulative score is recorded at each wicket and at the final delivery.
                    // For example, wickets at 20 and 45 with an end of 60 give the list [20, 45,
                    // 60].
                    partnerShip.Add(inningData[i].scoreTillThisDelivery);
                }
            }
            totalScore = getPartnerShip(partnerShip);
        }

        return totalScore;
    }

    //This function to find out the partnership between balls
    int getPartnerShip(List<int> partnership)
    {


        // The best of the runs between consecutive wickets, the first counted from 0. For example,
        // [20, 45, 60] gives partnerships 20, 25 and 15, so runs = 25.
        runs = 0;
        for (int i = 0; i < partnership.Count; i++)
        {
            int partnershipRuns = partnership[i] - (i == 0 ? 0 : partnership[i - 1]);
            if (partnershipRuns > runs)
            {
                runs = partnershipRuns;
            }
        }
        Debug.LogError("runs " + runs);
        return runs;
    }

    // This function to check, When the wicket is down.
    bool isWicketDown(List<CashLeagueInningData> inningData)
    {
        for (int i = 0; i < inningData.Count; i++)
        {
            if (inningData[i].isWicket)
            {
                // isWicket is a field that is never reset here, so once it is true, later calls
                // return true even for innings without a wicket.
                isWicket = true;
                return isWicket;
            }
            else if (i == inningData.Count && !isWicket)
            {
                isWicket = false;
                return isWicket;
            }
        }

        return isWicket;
    }

    //This function to Add String to Total score for showing, like Runs, Six , Singles
    public string calculateScoreString(int campaignid, List<CashLeagueInningData> inningData)
    {
        switch (campaignid)
        {
            case 1:
                runScore = getTotalBestScore(inningData);
                scoreString = (runScore == 1 || runScore == 0) ? " RUN" : " RUNS";
                break;
            case 2:
                runScore = getBest6Score(inningData);
                Debug.LogError("runScore - getBest6Score  " + runScore);
                scoreString = (runScore == 1 || runScore == 0) ? " SIX" : " SIXES";
                break;
            case 3:
                runScore = getBest4Score(inningData);
                scoreString = (runScore == 1 || runScore == 0) ? " FOUR" : " FOURS";
                break;
            case 4:
                runScore = getBest1Score(inningData);
                scoreString = (runScore == 1 || runScore == 0) ? " SINGLE" : " SINGLES";
                break;
            case 5:
                runScore = getBestPartnerShipScore(inningData);
                scoreString = (runScore == 1 || runScore == 0) ? " RUN" : " RUNS";
                break;
        }
        return scoreString;
    }

    //#################################call event for change ############################
    #region EventsCalculateForECL


    void calculateForEvents()
    {

        var firstInningsOvers = Match.mmd.yourTeam.battingInnings1.overManager;
        totalOvers = Match.mmd.noOfOvers;
        balls = firstInningsOvers.TotalBallsBowled;
        remOvers = Match.mmd.noOfOvers - firstInningsOvers.overs.Count;
        ballsToComplete = firstInningsOvers.TotalBallsBowled;
        noOfSix = firstInningsOvers.Sixes;
        noOfFour = firstInningsOvers.Fours;
        noOfThree = firstInningsOvers.Triples;
        noOfThreeAndMore = firstInningsOvers.TriplesAndMore;
        upShots = firstInningsOvers.Up_Shots;
        downShots = firstInningsOvers.Down_Shots;
        leftShots = firstInningsOvers.Left_Shots;
        rightShots = firstInningsOvers.Right_Shots;
        noOfTwo = firstInningsOvers.Doubles;
        noOfOne = firstInningsOvers.Singles;
        nobStraffingWasUsed = firstInningsOvers.NOB_strafeingWasUsed;
        // This value accumulates across calls instead of being replaced, but it only runs once
        // because of eventFiredOnce.
        nobUsedForPowerBar = firstInningsOvers.NOB_usedForPowerBar + nobUsedForPowerBar;
        countForDefensiveShot = firstInningsOvers.countForDefensiveShots;
        countForGroundShot = firstInningsOvers.countForGroundShots;
        countForLoftedShot = firstInningsOvers.countForLoftedShots;
        ballerWhoDismissed = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.fullName;
        dismissalMode = ((int)BallInformationHolder.ballInfo.ballchar.outType == 0) ? "NOT_OUT" : BallInformationHolder.ballInfo.ballchar.outType.ToString();
        totalRuns = firstInningsOvers.totalRuns.ToString();
        difficulty = Match.mmd.gameMode.difficultyD.text;
        seriesLiveEvent = LiveSeriesData.instance.selectedSeriesName;
        matchLiveEvent = LiveSeriesData.instance.selectedMatchName;
        matchTime = ((System.DateTime.Now - GameManager.gm.matchTime).TotalSeconds).ToString();
        playerTeam = Match.mmd.yourTeam.fullName;
        aiTeam = Match.mmd.opponentTeam.fullName;
    }

    void SendMatchEndEvents()
    {
        // The match-end analytics event can be triggered twice, and this flag ensures it is sent
        // only once per instance.
        if (!eventFiredOnce)
        {
            eventFiredOnce = true;
            calculateForEvents();
            AnalyticsEventSystem.instance.TDMatch_End(new MatchEndEvent("", totalRuns, difficulty, ballsToComplete.ToString(), noOfFour.ToString(), noOfSix.ToString(), noOfThree.ToString(), noOfTwo.ToString(), noOfOne.ToString(), upShots.ToString(), downShots.ToString(), leftShots.ToString(), rightShots.ToString(), playerTeam, aiTeam, totalOvers.ToString(), Prefences.p.hasAdvanceBattingControls(), GameModeEventsTags.ECL.ToString(), Match.mmd.matchUniqueKey), null, null);
        }
    }

    #endregion
}
