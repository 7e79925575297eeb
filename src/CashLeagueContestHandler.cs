/*
 * Holds the serializable shapes of the league's login, pin-check, locking-status and access-code
 * responses, plus an error record, and a MonoBehaviour singleton that drives the cash league mode.
 * On Start it fires the locking-status and campaign requests as coroutines on
 * CashLeagueApiHandler.instance; a campaign response becomes LiveActiveContest objects, which are
 * split by status into live, upcoming, result-pending and result-declared lists, plus weekly and
 * monthly lists, and then sorted. The reward calls fetch the user's reward payload, push balances
 * into WalletManager and may open the reward popup; the update call saves the server's last-viewed
 * contest ID in PlayerPrefs under a per-user key. Most calls read userProfile.Result.payload, so
 * the login profile must be loaded before them. The back-key handler closes whichever popup or
 * screen is on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Login response envelope: a success flag, an error code and message, and the profile payload when
/// the login succeeded.
/// </summary>
[System.Serializable]
public class LoginECLData
{
    public bool success;
    public int errorCode;
    public string errorMsg;
    public LoginECLProfileData payload;
}
[System.Serializable]
public class LoginECLProfileData
{
    public string userID;
    public string googleplayProfileID;
    public string googleplayProfileName;
    public string googleplayProfileEmail;
    public bool walletPinStatus;
    public string pinrecoveryEmail;
    public int walletCurrentBalance;
    public int walletAllTimeBalance;
    public int ticketsAllTimeBalance;
    public int ticketsCurrentBalance;
    public int totalReferralWinningCash;
    public string access_token;
    public string referCode;
    public bool isLockingEnabled;
}
[System.Serializable]
public class UserDataForLogin
{
    public string googleplayProfileID;
    public string googleplayProfileName;
    public string googleplayProfileEmail;
    public string googleResponseData;
}
[System.Serializable]
public class CashLeagueCheckPin
{
    public CashLeagueCheckPinResponse Result;
}
[System.Serializable]
public class CashLeagueCheckPinResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public bool pinValidationStatus;
}
public class LockingStatusResult
{
    public LockingStatusData Result;
}
public class LockingStatusData
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public LockingSystemPayload payload;
}
public class LockingSystemPayload
{
    public bool isLockingEnabled;
}
public class AccessCodeResult
{
    public AccessCodeData Result;
}
public class AccessCodeData
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public AccessCodePayload payload;
}
public class AccessCodePayload
{
    public string eclAccessCode;
}
public class SuccesCodeResponse
{
    public int code;
    public string heading;
    public string message;
    /// <summary>
    /// The parameters run (code, message, heading), not in field order, so callers must pass the
    /// message before the heading.
    /// </summary>
    public SuccesCodeResponse(int code, string message, string heading){
        this.code = code;
        this.heading = heading;
        this.message = message;
    }
}
public class ECLError
{
    // Error codes the handlers switch on: 471 no contest history, 1001 network or server error.
    public const long ECLError471 = 471;
    public const long NumberError1001 = 1001;
    public bool isError;
    public string errorMsg;
    public long errorCode;
    public string messageHeading;
    /// <summary>
    /// This constructor leaves messageHeading null, so an alert built from its heading shows no
    /// heading text.
    /// </summary>
    public ECLError(bool isError,string errorMsg,long code){
        this.isError = isError;
        this.errorMsg = errorMsg;
        this.errorCode = code;
    }     
    /// <summary>
    /// Use this constructor where the error will reach an alert, since the 1001 handlers below read
    /// messageHeading.
    /// </summary>
    public ECLError(bool isError,string errorMsg,long code,string heading){
        this.isError = isError;
        this.errorMsg = errorMsg;
        this.errorCode = code;
        this.messageHeading = heading;
    }  
}
/// <summary>
/// Singleton that owns the contest lists built from campaign data and routes the reward,
/// leaderboard and back-key flows for the league screens.
/// </summary>
public class CashLeagueContestHandler : MonoBehaviour
{
    [HeaderAttribute("Active Contets List")]
    public List<LiveActiveContest> liveContestList = new List<LiveActiveContest>();
    [HeaderAttribute("Upcoming contest List")]
    public List<LiveActiveContest> upComingContestList = new List<LiveActiveContest>();
    /// <summary>
    /// Sorted newest end time first; the declared list below keeps the order the server sent.
    /// </summary>
    public List<LiveActiveContest> expiredResultPendingContestList = new List<LiveActiveContest>();
    public List<LiveActiveContest> expiredResultDeclaredContestList = new List<LiveActiveContest>();
    [HeaderAttribute("Weekly Contets List")]
    public List<LiveActiveContest> liveWeeklyContestList = new List<LiveActiveContest>();
    [HeaderAttribute("Monthly Contets List")]
    public List<LiveActiveContest> liveMonthlyContestList = new List<LiveActiveContest>();
    /// <summary>
    /// Assigned in Awake, so when several instances exist the last one to wake is the one other
    /// code reaches.
    /// </summary>
    public static CashLeagueContestHandler instance;
    /// <summary>
    /// Passed to EnableUserRewardScreen after each reward fetch, so the reward popup can only open
    /// while this is true.
    /// </summary>
    public bool isECLModePlaying;
    public CashLeagueLogin userProfile;

    public UserDataForLogin userLoginProfile;
    [HeaderAttribute("Current selected contest List")]
    public LiveActiveContest currentSelectedContest;
    public List<int> activeCampaignId;
    public List<string> activeCampaignName;
    public List<CashLeagueInningData> inningData;
    public string inningDataString;

    public List<Over> InningOvers;
    public Sprite userPic;
    /// <summary>
    /// Orders contests by start time, earliest first, e.g. 09:00 before 11:00; pass it to
    /// List.Sort.
    /// </summary>
    public Comparison<LiveActiveContest> comparison = new Comparison<LiveActiveContest>(delegate (LiveActiveContest x, LiveActiveContest y)
    {
        return x.startDateTime.CompareTo(y.startDateTime);
    });
    internal string currentLeaderboardID = "";
    /// <summary>
    /// Sent with the update-reward call to tell the server which leaderboards were opened.
    /// </summary>
    public List<string> viewedLeaderboardID;
    [HeaderAttribute("UserReward Panel")]
    public UserRewardList userReward = new UserRewardList();

    [Space]
    public ECLScreenNames currentScreen;
    /// <summary>
    /// Each in-progress flag is set true before its request and cleared in both callbacks, so other
    /// code can poll it.
    /// </summary>
    public bool isLockingApiInProgress;
    /// <summary>
    /// Set only by a locking response with a non-null payload and never reset here.
    /// </summary>
    public bool hasLockingInformation;
    public bool isCampaignApiInProgress;

    private void Awake()
    {
       // Mode starts off on every load; other code sets it when the league is entered.
       instance = this;
       isECLModePlaying = false;
    }

    private void Start()
    {
        // Both startup requests pass false, so they run without a loading screen, error alerts or
        // navigation.
        SendLockingSystemApiCall(false);
        ECLCampaignApiCall(false);
    }
    public int LastContestViewedID
    {
        // The key gets the user ID appended, so each user keeps a separate value, and -1 is
        // returned when nothing is saved.
        get { return PlayerPrefs.GetInt("UserLastViewedID" + userProfile.Result.payload.userID, -1); }
        set { PlayerPrefs.SetInt("UserLastViewedID" + userProfile.Result.payload.userID, value); }
    }

    /// <summary>
    /// Shows a loading screen only for a button tap. On success it stores the lock flag in the
    /// static CLLoginManager.isLockingEnabled and, for a tap, moves on to sign-in.
    /// </summary>
    public void SendLockingSystemApiCall(bool calledFromButtonTap){
        if(calledFromButtonTap){
            ECLLoadingScreen.instance.Show();
        }
        isLockingApiInProgress = true;
        StartCoroutine(CashLeagueApiHandler.instance.getLockingStatus(delegate (LockingSystemPayload Lockingpayload)
        {
            isLockingApiInProgress = false;
            if(Lockingpayload != null){
                hasLockingInformation = true;
                CLLoginManager.isLockingEnabled = Lockingpayload.isLockingEnabled;
                if(calledFromButtonTap){
                    ECLLoadingScreen.instance.Hide();
                    CLLoginManager.instance.EClandGoogleSignIn();
                }
                // The button lock is refreshed only when the main menu exists, so a response that
                // arrives while the menu is not loaded changes only the stored flag.
                if(LoadGameMenu.instance != null){
                    CLLoginManager.instance.setECLButtonLock();
                }
            }
        }, delegate (ECLError ErrorCallback)
        {
            isLockingApiInProgress = false;
            // Failures from the startup call are silent apart from clearing the flag; only a
            // button tap leads to any error handling.
            if ((ErrorCallback != null && ErrorCallback.isError) && calledFromButtonTap)
            {
                MyDebug._log("Error in Locking API  " + ErrorCallback.errorMsg + " error code " + ErrorCallback.errorCode);
                if(calledFromButtonTap){
                    ECLLoadingScreen.instance.Hide();
                }
                // Only code 1001 raises an alert; any other error code is just logged.
                switch (ErrorCallback.errorCode)
                {
                    case ECLError.NumberError1001:
                    ModalPanel.Instance().Alert(ErrorCallback.messageHeading, ErrorCallback.errorMsg, () => { }, "OK");
                        break;
                }
            }
        }));
    }

    /// <summary>
    /// Checks once a second and sends the referral code a single time once PvPManager reports
    /// isBranchSDKReady, then ends; it keeps waiting as long as that flag stays false.
    /// </summary>
    public IEnumerator UpdateECLReferral_Coroutine()
    {
        while (true)
        {
            if (PvPManager.instance.isBranchSDKReady)
            {
                PvPManager.instance.updateECLReferral(userProfile.Result.payload.referCode);
                yield break;
            }
            yield return new WaitForRealSeconds(1);
        }
    }
    /// <summary>
    /// CashLeague Campaign Api call
    /// </summary>

    public void ECLCampaignApiCall(bool goToDashboard)
    {
        MyDebug._log("<color=magenta>ECL campaign api is called  </color>" + goToDashboard.ToString());
        CampaignApi(goToDashboard);
    }
    public CampaignInfoText CampaignInfo;
    public void CampaignApi(bool goToDashboard)
    {
        // If campaign data is already held and the caller wants the dashboard, it navigates
        // straight away with no request.
        if(CLLoginManager.hasCampaignData & goToDashboard){
            ECLLoadingScreen.instance.Hide();
            MyDebug._logError("Go to ECL dashboard Please !!!!!");
            LoadGameMenu.instance.gotoECLDashboard();
            return;
        }
        isCampaignApiInProgress = true;
        MyDebug._logError("campaignApi()=======");
        StartCoroutine(CashLeagueApiHandler.instance.campaignCashLeague(delegate (CashLeagueCampaignResult callback)
        {
            isCampaignApiInProgress = false;
            // Only the first successful response is applied because it sets hasCampaignData; later
            // responses are dropped, though the in-progress flag is still cleared.
            if (callback != null && !CLLoginManager.hasCampaignData)
            {
                CLLoginManager.hasCampaignData = true;
                // The raw response is kept on the API handler, and RefreshCampaignLists rebuilds
                // the lists from it later.
                CashLeagueApiHandler.instance.cashLeagueCampaign = callback;
                CampaignInfo = callback.Result.payload.allCampaignsData.campaignInfoText;
                SetUpCampaigns(callback.Result?.payload?.allCampaignsData);
                // The league button is refreshed only when the main menu is loaded.
                if (LoadGameMenu.instance != null){
                    CLLoginManager.instance.SetECLButton();
                }
                if (goToDashboard)
                {
                  ECLLoadingScreen.instance.Hide();
                   MyDebug._logError("Go to ECL dashboard Please !!!!!");
                    LoadGameMenu.instance.gotoECLDashboard();
                }
                else{
                    MyDebug._logError("Campaign fetched successfully , But dont go to dashboard please !!!!!");
                }
            }

        }, delegate (ECLError isError)
        {
            MyDebug._log("Error in Campaign API  " + isError.errorMsg + " error code " + isError.errorCode);
            // A callback with isError false is ignored; for real errors the loading screen closes,
            // and only a dashboard request shows the retry alert.
            if (!isError.isError) return;
            ECLLoadingScreen.instance?.Hide();
            if (goToDashboard)
            {
                ModalPanel.Instance().Alert(WebRequestConstants.network_or_server_retry_heading, WebRequestConstants.network_or_server_retry_msg, () => { }, "OK");
            }
        }));
    }

    public void getRewardNotificationApi(){
        // Runs the reward call through the connectivity check and passes itself as the retry
        // action, so the user can try again.
        NoInternetHandler.NoInternetHandlerChoice(ContestRewardNotifiedApiCall, getRewardNotificationApi, () => { }, WebRequestConstants.no_internet_heading, WebRequestConstants.no_internet_message, true, false);
    }

    /// <summary>
    /// User Contest Reward Popup Api call   
    /// </summary>
    public async void ContestRewardNotifiedApiCall()
    {
        await Task.Delay(TimeSpan.FromSeconds(0.5));
        MyDebug._logError("userResultApi()======="+LastContestViewedID);
        StartCoroutine(CashLeagueApiHandler.instance.UserContestRewardPopUp( userProfile.Result.payload.googleplayProfileID,  userProfile.Result.payload.userID, LastContestViewedID, userProfile.Result.payload.access_token, delegate (UserContestRewardRoot callback)
        {
            if (callback != null)
            {
                CashLeagueApiHandler.instance.userContestRewardRespone = callback;
                userReward = CashLeagueApiHandler.instance.userContestRewardRespone.Result.payload;
                // On the refresh-button path the balances are compared first. For example, a held
                // balance of 500 against a payload of 500 shows "NO NEW UPDATES." and writes
                // nothing, while 500 against 650 writes the new balances.
                if(WalletManager.instance.isTapOnRefreshButton){
                    if(WalletManager.instance.GetCurrentBalance() == userReward.walletCurrentBalance ){
                       NotificationMessage.nm.ComeAndShow("NO NEW UPDATES.");
                    }
                    else
                    {
                        NotificationMessage.nm.ComeAndShow("WALLET HAS BEEN UPDATED.");
                        WalletManager.instance.setWalletBalances(userReward.walletAllTimeBalance, userReward.walletCurrentBalance, userReward.totalReferralWinningCash);
                    }
                    // The dashboard is redrawn and the refresh flag cleared on both branches, so
                    // the next refresh tap starts fresh.
                    WalletManager.instance.UpdateWalletdashboardUI(false);
                    WalletManager.instance.isTapOnRefreshButton = false;
                    PvpLoadingScreen.instance.Hide();
                }
                else{
                    // Outside a refresh tap the server balances are written without comparison or
                    // message.
                    WalletManager.instance.setWalletBalances(userReward.walletAllTimeBalance, userReward.walletCurrentBalance, userReward.totalReferralWinningCash);
                }
                EnableUserRewardScreen(isECLModePlaying);
            }

        }, delegate (ECLError isError)
        {
            MyDebug._log("isError: " + isError.errorMsg);
            // Error code 280 is ignored, and other errors are surfaced only when the refresh
            // button started the call; otherwise they just log.
            if(isError.isError && isError.errorCode != 280){
                if(WalletManager.instance.isTapOnRefreshButton){
                    switch (isError.errorCode)
                    {
                        case ECLError.NumberError1001:
                            PvpLoadingScreen.instance.Hide();
                            ModalPanel.Instance().Alert(isError.messageHeading, isError.errorMsg, () => { WalletManager.instance.isTapOnRefreshButton = false;},"OK");
                            break;

                        default:
                             // The retry prompt reruns getRewardNotificationApi, which includes
                             // the connectivity check, and the loading screen is hidden right away
                             // as well.
                             NoInternetHandler.NoResponseHandler(getRewardNotificationApi, () =>
                            {
                                 PvpLoadingScreen.instance.Hide();
                                WalletManager.instance.isTapOnRefreshButton = false;
                            }, WebRequestConstants.network_or_server_retry_heading, WebRequestConstants.network_or_server_retry_msg);
                            PvpLoadingScreen.instance.Hide();
                            break;
                    }
                }
            }

        }));
    }
    public int ViewedContestID
    {
        // Per-user contest ID that suppresses the reward popup; its default is -1 when nothing is
        // saved for the user.
        get { return PlayerPrefs.GetInt("ViewedContestID" + userProfile.Result.payload.userID, -1); }
        set { PlayerPrefs.SetInt("ViewedContestID" + userProfile.Result.payload.userID, value); }
    }
    /// <summary>
    /// Opens the reward popup only on the dashboard, the wallet screen or transaction history. It
    /// stays closed when a modal is open or when the newest reward's contest matches
    /// ViewedContestID. Example: rewardInfo holds three entries, the last with contestID 42; with
    /// ViewedContestID 42 nothing opens, with 41 all three are shown.
    /// </summary>
    public void EnableUserRewardScreen(bool showPopUP)
    {
        if(showPopUP){
            if(currentScreen == ECLScreenNames.DASHBOARD || currentScreen == ECLScreenNames.WALLETSCREEN || WalletManager.instance.isTapOnTransactionHistoryScreen)
            {
                // An empty rewardInfo skips the ID check, so it still reaches Show unless a modal
                // is open.
                if((userReward.rewardInfo.Length != 0 && ViewedContestID == userReward.rewardInfo[userReward.rewardInfo.Length-1].contestID) || ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    return; 
                }
                else
                {
                    MyDebug._log("userReward.rewardInfo.Length::::" + userReward.rewardInfo.Length);
                    ContestRewardNotification.instance.Show(userReward.rewardInfo);
                }
            }
        }
    }

    public void UpdateRewardNotificationApi(){
        // Same connectivity wrapper as getRewardNotificationApi, but with the third flag false.
        NoInternetHandler.NoInternetHandlerChoice(UpdateUserRewardNotificationApiCall, UpdateRewardNotificationApi, () => { }, WebRequestConstants.no_internet_heading, WebRequestConstants.no_internet_message, false, false);
    }

    /// <summary>
    /// After a half-second wait, reports the viewed leaderboards and the current last-viewed
    /// contest ID. On success the server's lastContestViewedId is stored through
    /// LastContestViewedID, which writes it to PlayerPrefs.
    /// </summary>
    public async void UpdateUserRewardNotificationApiCall()
    {
        await Task.Delay(TimeSpan.FromSeconds(0.5));
        MyDebug._logError("Update userResultApi()=======");
        StartCoroutine(CashLeagueApiHandler.instance.UpdateUserContestReward(userProfile.Result.payload.googleplayProfileID, userProfile.Result.payload.userID, viewedLeaderboardID, LastContestViewedID, userProfile.Result.payload.access_token, delegate (UpdateUserContestRewardRoot callback)
        {
            if (callback != null)
            {
                PvpLoadingScreen.instance.Hide();
                MyDebug._log("bbbbbbbbbbbbbbbbbb" + userProfile.Result.payload.userID);
                CashLeagueApiHandler.instance.updateUserContestReward = callback;
                LastContestViewedID = callback.Result.payload.lastContestViewedId;
                MyDebug._log("bbbbbbbbbbbbbbbbbb" + PlayerPrefs.GetString("UserLastViewedContest" + userProfile.Result.payload.userID));
            }

        }, delegate (ECLError isError)
        {
            MyDebug._log("isError: " + isError.errorMsg);
            // Code 270 is ignored. Unlike the reward fetch, errors here are shown whether or not a
            // refresh was tapped.
            if(isError.isError && isError.errorCode != 270){
                switch (isError.errorCode)
                {
                    case ECLError.NumberError1001:
                        PvpLoadingScreen.instance.Hide();
                        ModalPanel.Instance().Alert(isError.messageHeading, isError.errorMsg, () => { }, "OK");
                        break;

                    default:
                        // The retry prompt reruns UpdateRewardNotificationApi, which includes the
                        // connectivity check.
                        NoInternetHandler.NoResponseHandler(UpdateRewardNotificationApi, () =>
                        {
                            PvpLoadingScreen.instance.Hide();
                        }, WebRequestConstants.network_or_server_retry_heading, WebRequestConstants.network_or_server_retry_msg);
                        PvpLoadingScreen.instance.Hide();
                        break;
                }
            }

        }));
    }

    /// <summary>
    /// Rebuilds every list from scratch; ClearLists runs first so repeated calls such as
    /// RefreshCampaignLists don't duplicate contests. The four status groups go through AddToList,
    /// which places each contest by the status it reports. Any group that is null is skipped.
    /// </summary>
    private void SetUpCampaigns(CashLeagueCampaignData allCampaignData)
    {
        ClearLists();
        MyDebug._log("Setting up Caimpaigns");
        if (allCampaignData.ActiveCampaigns != null)
        {
            foreach (Data data in allCampaignData.ActiveCampaigns)
            {
                LiveActiveContest contest = GetContest(data);
                AddToList(contest, contest.GetStatus());
            }
        }
        MyDebug._log("ActiveCampaigns Caimpaigns Setuped+++++++++++");
        if (allCampaignData.upcomingCampaigns != null)
        {
            foreach (Data data in allCampaignData.upcomingCampaigns)
            {
                LiveActiveContest contest = GetContest(data);
                AddToList(contest, contest.GetStatus());
            }
        }
        MyDebug._log("upcomingCampaigns Caimpaigns Setuped+++++++++++");
        if (allCampaignData.pendingResultCampaigns != null)
        {
            foreach (Data data in allCampaignData.pendingResultCampaigns)
            {
                LiveActiveContest contest = GetContest(data);
                AddToList(contest, contest.GetStatus());
            }
        }
        MyDebug._log("pendingResultCampaigns Caimpaigns Setuped+++++++++++");
        if (allCampaignData.declaredResultCampaigns != null)
        {
            foreach (Data data in allCampaignData.declaredResultCampaigns)
            {
                LiveActiveContest contest = GetContest(data);
                AddToList(contest, contest.GetStatus());
            }
        }
        MyDebug._log("declaredResultCampaigns Caimpaigns Setuped+++++++++++");
        if (allCampaignData.weekelyCampaigns != null)
        {
            foreach (Data data in allCampaignData.weekelyCampaigns)
            {
                // Weekly and monthly contests bypass AddToList, so their campaign IDs are recorded
                // here instead, each ID once.
                liveWeeklyContestList.Add(GetContest(data));
                if (!activeCampaignId.Contains(data.campaignID))
                {
                    activeCampaignId.Add(data.campaignID);
                }
            }
        }
        MyDebug._log("weekelyCampaigns Caimpaigns Setuped+++++++++++");
        if (allCampaignData.monthlyCampaigns != null)
        {
            foreach (Data data in allCampaignData.monthlyCampaigns)
            {
                liveMonthlyContestList.Add(GetContest(data));
                if (!activeCampaignId.Contains(data.campaignID))
                {
                    activeCampaignId.Add(data.campaignID);
                }
            }
        }
        // Sorting runs only after all groups are added, so the order does not depend on the order
        // of the groups.
        SortLists();
        ECLLoadingScreen.instance?.Hide();
        MyDebug._log("All Caimpaigns Setuped+++++++++++");
    }

    /// <summary>
    /// Drops contests whose contestID is in the given array from the live, upcoming and pending
    /// lists. Declared, weekly and monthly lists are left as they are. Example: [7, 9] removes
    /// contests 7 and 9 wherever they occur in those three lists; a null or empty array does
    /// nothing.
    /// </summary>
    internal void UpdateCampaigns(int[] endedContestId)
    {
        if (endedContestId != null && endedContestId.Length != 0)
        {
            List<int> endedContentIDList = MyMath.arrayToList(endedContestId);
            liveContestList.RemoveAll(contest => endedContentIDList.Contains(contest.contestID));
            upComingContestList.RemoveAll(contest => endedContentIDList.Contains(contest.contestID));
            MyDebug._log("EXPIRE::: " + expiredResultPendingContestList?.Count);
            if (expiredResultPendingContestList != null && expiredResultPendingContestList.Count > 0)
                expiredResultPendingContestList.RemoveAll(contest => endedContentIDList.Contains(contest.contestID));
            endedContentIDList.Clear();
        }
    }

    /// <summary>
    /// Matches the status string exactly and case-sensitively; a contest with any other status is
    /// added to no list. Only active contests record their campaign ID.
    /// </summary>
    private void AddToList(LiveActiveContest contest, string status)
    {
        if (status == "Active")
        {
            if (!activeCampaignId.Contains(contest.campaignID))
            {
                activeCampaignId.Add(contest.campaignID);
            }
            contest.status = "Active";
            liveContestList.Add(contest);
            return;
        }

        if (status == "Upcoming")
        {
            contest.status = "Upcoming";
            upComingContestList.Add(contest);
            return;
        }

        if (status == "Pending")
        {
            contest.status = "Pending";
            expiredResultPendingContestList.Add(contest);
            return;
        }

        if (status == "Declared")
        {
            contest.status = "Declared";
            expiredResultDeclaredContestList.Add(contest);
            return;
        }
    }

    internal void RefreshCampaignLists()
    {
        // Rebuilds without a network request, so a campaign response must already be cached on the
        // API handler.
        SetUpCampaigns(CashLeagueApiHandler.instance.cashLeagueCampaign.Result.payload.allCampaignsData);
    }

    private void ClearLists()
    {
        liveContestList.Clear();
        upComingContestList.Clear();
        expiredResultPendingContestList.Clear();
        expiredResultDeclaredContestList.Clear();
        liveWeeklyContestList.Clear();
        liveMonthlyContestList.Clear();
        // activeCampaignId is cleared too, so it reflects only the most recent build.
        activeCampaignId.Clear();
    }

    /// <summary>
    /// Live contests go soonest-ending first, upcoming ones soonest-starting first, and pending
    /// ones most recently ended first. Declared, weekly and monthly lists keep the server's order.
    /// </summary>
    private void SortLists(){
        liveContestList.Sort(delegate (LiveActiveContest x, LiveActiveContest y)
        {
            return x.endDateTime.CompareTo(y.endDateTime);
        });
        upComingContestList.Sort(delegate (LiveActiveContest x, LiveActiveContest y)
        {
            return x.startDateTime.CompareTo(y.startDateTime);
        });
        expiredResultPendingContestList.Sort(delegate (LiveActiveContest x, LiveActiveContest y)
        {
            return y.endDateTime.CompareTo(x.endDateTime);
        });
    }

    /// <summary>
    /// Copies the campaign record field by field; the last argument says whether the contest's time
    /// window contains the current time.
    /// </summary>
    private LiveActiveContest GetContest(Data data){
        return new LiveActiveContest(data.campaignID,data.campaignName,data.campaignMode,
            data.campaignRules,data.contestID,data.contestName,data.leaderboardID,data.maxParticipants,
            data.entryFee,data.status,data.startDateTime,data.endDateTime,data.totalWinnings,data.rewardType,
            data.feeTypeID,data.contestInfo,data.winningsPerRank,data.contestRules,data.userStats,
            isCampaignActive(data.startDateTime, data.endDateTime));
    }

    /// <summary>
    /// Both bounds are converted to local time and checked against DateTime.Now with both ends
    /// included. Example: window 10:00 to 12:00, now 12:00 gives true, now 12:01 gives false.
    /// ToLocalTime treats a value of unspecified kind as UTC.
    /// </summary>
    private bool isCampaignActive(DateTime validFrom, DateTime validTo)
    {
        DateTime startTime = validFrom.ToLocalTime();
        DateTime endTime = validTo.ToLocalTime();
        currentServerTime = LiveSeriesData.instance.getTimeSinceLastRequest();
        if (currentServerTime.Equals("01-01-0001 00:00:00"))
        {
            print("---------------------");
            currentServerTime = LiveSeriesData.instance.getTimeSinceLastRequest();
        }
        DateTime currentTime = DateTime.Now;
        MyDebug._log("serverTime " + currentTime);
        MyDebug._log("serverTime validT" + (currentTime <= endTime).ToString());
        MyDebug._log("serverTime validT" + (currentTime <= endTime).ToString());
        if (currentTime <= endTime && currentTime >= startTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool isUpComingCampaign(string validFrom, string validTo)
    {
        // Parses the start with the invariant culture and returns true only when it lies after the
        // device's current time; the end value plays no part.
        DateTime startTime = DateTime.Parse(validFrom, System.Globalization.CultureInfo.InvariantCulture).ToLocalTime();
        currentServerTime = LiveSeriesData.instance.getTimeSinceLastRequest();

        if (DateTime.Now < startTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    DateTime currentServerTime;

    [SerializeField]
    private Sprite[] campaignSprites;
    public void getLeaderBoard(){
        LeaderboardApi();
    }

    public void ECLLeaderboardApiCall(){

        // Passes itself as the retry action and the PvP dashboard's back-to-main-menu handler as
        // the other choice.
        NoInternetHandler.NoInternetHandlerChoice(getLeaderBoard, ECLLeaderboardApiCall, LoadPvPDashBoardScreen.inst.backToMainMenuBtnClick, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!", true, false);
    }
    /// <summary>
    /// CashLeague Leaderboard Api call
    /// </summary>
    public async void LeaderboardApi()
    {
        await Task.Delay(TimeSpan.FromSeconds(0d));
        StartCoroutine(CashLeagueApiHandler.instance.CashLeagueLeaderboard(currentSelectedContest.contestName,currentSelectedContest.contestID, "10", userProfile.Result.payload.googleplayProfileID, currentSelectedContest.leaderboardID, userProfile.Result.payload.userID, userProfile.Result.payload.access_token, delegate (CashLeagueLeaderboard callback)
        {
            if (callback != null)
            {
                PvpLoadingScreen.instance.Hide();
                CashLeagueApiHandler.instance.cashLeagueLeaderboard = callback;
            }
        }, delegate (ECLError isError)
        {
            // A callback with isError false is ignored, and the loading screen stays as it is.
            if (!isError.isError) return;
            PvpLoadingScreen.instance.Hide();
            NoInternetHandler.NoResponseHandler(ECLLeaderboardApiCall, () =>
            {
                PvpLoadingScreen.instance.Hide();
            }, WebRequestConstants.network_or_server_retry_heading, WebRequestConstants.network_or_server_retry_msg);
        }));
    }

    /// <summary>
    /// Back presses are ignored while either loading screen shows. Otherwise the first match is
    /// closed: an open modal, then the share popup, then the reward notification, then the screen
    /// named by currentScreen. Screens not listed do nothing.
    /// </summary>
    public void DeviceBackKeyHandling(){
        if(PvpLoadingScreen.IsVisible() || ECLLoadingScreen.IsVisible()){
            return;
        }
        MyDebug._log("Cashleague device Back key ===");
        if (ModalPanel.Instance().modalPanelObject.activeSelf)
        {
            MyDebug._logError("OnPhoneBackClick-- MODAL PANEL");
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            // The no and cancel listeners both run before the panel closes, so whichever one a
            // given alert wired up gets its callback.
            ModalPanel.Instance().noButton.onClick.Invoke();
            ModalPanel.Instance().cancelButton.onClick.Invoke();
            ModalPanel.Instance().ClosePanel();
        }
        else if(ECLShare.instance.IsPopupActive == true){
            MyDebug._logError("OnPhoneBackClick-- SHARE POPUP");
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            ECLShare.instance.Hide(true);
        }
        else if(ContestRewardNotification.IsActive == true){
            MyDebug._logError("OnPhoneBackClick-- REWARD NOTIFICATION");
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            ContestRewardNotification.instance.OnClickOK();
        }
        else if (currentScreen == ECLScreenNames.DASHBOARD)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.DASHBOARD);
            ECLDashboard.instance.OnBackFromCampaignScreen();
        }
        else if (currentScreen == ECLScreenNames.SETUPPINPOPUP)
        {
            WalletManager.instance.CloseWalletSetup();
        }
        else if (currentScreen == ECLScreenNames.CONTESTLISTSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.CONTESTLISTSCREEN);
            ECLDashboard.instance.OnBackFromContestScreen();
        }
        else if (currentScreen == ECLScreenNames.CONTESTINFOSCREEN)
        {
            ECLDashboard.instance.OnBackFromContestInfoScreen();
        }
        else if (currentScreen == ECLScreenNames.CONTESTHISTORYSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.CONTESTHISTORYSCREEN);
            CashLeagueTournamentHistoryHandler.instance.DisableTournamentHistory();
        }
        else if (currentScreen == ECLScreenNames.HALLOFFAMESCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.HALLOFFAMESCREEN);
            CLHallOfFame.instance.DisableHallOfFame();
        }
        else if (currentScreen == ECLScreenNames.WALLETSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.WALLETSCREEN);
            WalletManager.instance.CloseWallet();
        }
        else if (currentScreen == ECLScreenNames.WALLETPINPOPUP)
        {
            WalletManager.instance.CloseLoginScreen();
        }
        else if (currentScreen == ECLScreenNames.RECOVERPINPOPUP)
        {
            WalletManager.instance.ClosePinRecoveyScreen();
        }
        else if (currentScreen == ECLScreenNames.WALLETHISTORYSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.WALLETHISTORYSCREEN);
            WalletManager.instance.CloseTransactionHistory();
        }
        else if (currentScreen == ECLScreenNames.TRANSACTIONDETAILSCREEN || currentScreen == ECLScreenNames.TRANSACTIONDETAILSAFTERPAYMENT)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.TRANSACTIONDETAILSCREEN);
            WalletManager.instance.HideTransactionDetails();
            WalletManager.instance.HideTournamentDetails();
        }
        else if (currentScreen == ECLScreenNames.TRANSACTIONCHARGESPOPUP)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.TRANSACTIONCHARGESPOPUP);
            WalletManager.instance.HideTransactionInfoPanel();
        }
        else if (currentScreen == ECLScreenNames.CONFIRMACOUNTNUMBERPOPUP)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.CONFIRMACOUNTNUMBERPOPUP);
            WalletManager.instance.CancelConfirmation();
        }
        else if (currentScreen == ECLScreenNames.TRANSACTIONDASHBOARDSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.TRANSACTIONDASHBOARDSCREEN);
            if(!ModalPanel.Instance().modalPanelObject.activeSelf){
                WalletManager.instance.HideTransactionDetails();
            }
        }
        else if (currentScreen == ECLScreenNames.SHAREEARNSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.SHAREEARNSCREEN);
            WalletManager.instance.hideReferralPanel();
        }
        else if (currentScreen == ECLScreenNames.SHAREHISTORYSCREEN)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.SHAREHISTORYSCREEN);
            WalletManager.instance.backFromReferralTransactionScreen();
        }
        else if (currentScreen == ECLScreenNames.ECLWEEKLYMONTHLY)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.ECLWEEKLYMONTHLY);
            ECLDashboard.instance.OnBackFromWeeklyMonthlyScreen();
        }
        else if (currentScreen == ECLScreenNames.FAQPOPUP)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.FAQPOPUP);
            WeeklyMonthlyContestScreen.instance.onCLickCloseBttn();
        }
        else if (currentScreen == ECLScreenNames.POINTLISTPOPUP)
        {
            MyDebug._logError("OnPhoneBackClick--", ECLScreenNames.POINTLISTPOPUP);
            WeeklyMonthlyContestScreen.instance.onPointListCloseBttnClick();
        }
    }

    public Sprite CampaignSprites(int campaignID)
    {
        // Campaign IDs start at 1, so ID 1 maps to element 0; an ID of 0 or above the array length
        // throws IndexOutOfRangeException.
        return campaignSprites[campaignID-1];
    }
}
