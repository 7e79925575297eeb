/*
 * Handles Google Play Games sign-in, sign-out and cloud saves, and turns sign-in results into PvP
 * login state. Awake and Start subscribe handlers to OnLogin, OnLogout and OnFailedLogin, so each
 * sign-in outcome from m_SignIn reaches the PvP handlers first and then CLLoginManager. A
 * successful sign-in with an ID token copies the user's details into PvPManager, opens the saved
 * game named after the user id and loads the profile picture. Saved games go through
 * OpenSavedGame, whose isSaving flag tells OnSavedGameOpened whether to read cloud data or commit
 * the local PlayerPrefs string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;
using System.IO;
using System.Text;

public class PlayServicesScript : MonoBehaviour
{

    public delegate void GPGCallbackDelegate();
    /// <summary>
    /// Handlers added in Awake run before those added in Start, since a multicast delegate calls
    /// its handlers in subscription order.
    /// </summary>
    public event GPGCallbackDelegate OnLogin;
    public event GPGCallbackDelegate OnLogout;
    public event GPGCallbackDelegate OnFailedLogin;
    /// <summary>
    /// This class attaches no handler to OnNoInternet; Start raises it when sign-in is needed but
    /// the device is offline.
    /// </summary>
    public event GPGCallbackDelegate OnNoInternet;

    /// <summary>
    /// Filled by FetchGlobalLeaderboard with the player's all-time public score.
    /// </summary>
    public long scoreInGoogle = 0;
    public string leaderboardID = "YOUR_LEADERBOARD_ID";

    public String android_id;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static PlayServicesScript instance;

    public Image userPic;
    public Image oppoPic;
    public string userID;
    public Sprite userProfilePic;

    /// <summary>
    /// Set once a sign-in returns a non-empty ID token, which oAuth then holds.
    /// </summary>
    public bool OAuthAvailable;
    public string oAuth;
    public Text token;
    public bool isLoggedInEditor;

    void Awake()
    {
        instance = this;
        // The PvP handlers are attached here so they run before the CLLoginManager forwarders
        // attached in Start.
        OnLogin += OnLoginPvP;
        OnLogout += OnLogoutPvP;
        OnFailedLogin += OnFailedLoginPvP;

    }

    /// <summary>
    /// These three forwarders relay the login events to CLLoginManager and are subscribed in Start,
    /// after the PvP handlers.
    /// </summary>
    void OnGooglePlaySuccessfulLogin()
    {
        CLLoginManager.instance.OnGooglePlaySuccessfulLogin();

    }
    void OnLogoutECLCallback()
    {
        CLLoginManager.instance.OnLogout();
    }

    void OnFailedLoginECLCallback()
    {
        CLLoginManager.instance.OnFailedLogin();
    }
    /// <summary>
    /// Runs as a coroutine: it subscribes the forwarders, waits 0.2 seconds, then reads the device
    /// id and activates Play Games before any sign-in attempt.
    /// </summary>
    IEnumerator Start()
    {
        OnLogin += OnGooglePlaySuccessfulLogin;
        OnLogout += OnLogoutECLCallback;
        OnFailedLogin += OnFailedLoginECLCallback;

        yield return new WaitForSeconds(0.2F);

        // Reads the Android secure settings id through JNI by passing the current activity's
        // ContentResolver to Settings.Secure.getString.
        AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); ;
        AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
        android_id = clsSecure.CallStatic<string>("getString", objResolver, "android_id");
        MyDebug._log("android_id (device id) is :: " + android_id);

        // Saved games must be enabled for OpenSavedGame to work, and RequestIdToken is what lets
        // GetIdToken return the token m_SignIn checks.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .RequestIdToken()
                .AddOauthScope("profile")
                .AddOauthScope("email")
                .Build();
        // InitializeInstance comes before Activate so this configuration applies to the platform
        // that Social.Active then uses.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Signs in at start when the user is not authenticated, or when PvP lacks a Google id or
        // stored token or has a pending match update.
        if (!IsGooglePlayLoggedIn() || IsSignInNeededPvP())
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                m_SignIn();
            }
            else
            {
                // Raises OnNoInternet instead of attempting authentication while offline.
                OnNoInternet();
            }
        }
    }

    /// <summary>
    /// User-facing sign-in: it checks reachability first and shows a notification instead of
    /// calling m_SignIn while offline.
    /// </summary>
    public void SignIn()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            m_SignIn();
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(string.Format("INTERNET IS NOT AVAILABLE"));
        }


    }
    /// <summary>
    /// Signs out of Play Games, then raises OnLogout so OnLogoutPvP clears PvP state and
    /// CLLoginManager is notified.
    /// </summary>
    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        OnLogout();

    }
    /// <summary>
    /// Reports whether Social.localUser is authenticated and logs the result.
    /// </summary>
    public bool IsGooglePlayLoggedIn()
    {
        int loggedMethod = 0;

        MyDebug._logError("<color=magenta> IS google play logged in </color>" + Social.localUser.authenticated);

        return loggedMethod != 0 || Social.localUser.authenticated;


    }
    /// <summary>
    /// Starts authentication; every result arrives in the callback, which first refreshes the
    /// PlayServicesPanel so the UI updates on both success and failure.
    /// </summary>
    public void m_SignIn()
    {
        MyDebug._log("<color=magenta> Sign In to GPG </color>");
        try
        {

            Social.localUser.Authenticate((bool success) =>
            {
                if (PlayServicesPanel.instance != null)
                {
                    PlayServicesPanel.instance.refreshUI();
                }
                if (success)
                {
                    MyDebug._log("Social NAme" + Social.localUser.userName);
                    MyDebug._log("Social id" + Social.localUser.id);
                    MyDebug._log("<color=magenta> Playgames Logged in Successfully </color>");

                    // Sends the first-sign-in analytics event at most once per user id.
                    signInEvent();

                    userID = Social.localUser.id;

                    // Keeps the id in PlayerPrefs under lastUserID.
                    PlayerPrefs.SetString("lastUserID", userID);

                    // The cast relies on the active platform being PlayGamesPlatform; the token is
                    // available because the configuration requested an ID token.
                    oAuth = ((PlayGamesLocalUser)Social.localUser).GetIdToken();
                    MyDebug._log("token requested");

                    // Sign-in counts as complete only with a token, because OnLoginPvP hands it to
                    // PvPManager as googleResponseData.
                    if (!string.IsNullOrEmpty(oAuth))
                    {
                        OAuthAvailable = true;
                        // Opens the saved game named after the user id in read mode; SaveRead then
                        // decides whether cloud or local progress wins.
                        OpenSavedGame(Social.localUser.id,false);

                            StartCoroutine(getUserProfilePic());

                        MyDebug._log("GPG LOGGED IN SUCCESSFULLY ");
                        // Raised last, so handlers see userID, oAuth and OAuthAvailable already
                        // set.
                        OnLogin();
                    }
                    else
                    {

                        MyDebug._logError("<color=magenta> Auth Token is empty </color>");

                        // The message appears only when the user started PvP or tapped the ECL
                        // button, so an automatic attempt from Start fails quietly unless one of
                        // these flags is set.
                        if (PvPManager.instance.isUserPlayingPvPMode || CLLoginManager.instance.hasUserTappedECLBtn)
                        {
                            NotificationMessage.nm.ComeAndShow(string.Format("UNABLE TO LOGIN"));
                        }
                        // OnFailedLogin runs OnFailedLoginPvP, which hides the loading screen and
                        // clears the PvP flags.
                        OnFailedLogin();

                    }


                }
                else
                {
                    MyDebug._log("<color=magenta> Sign In failed , not Authenticate </color>");
                    if (PvPManager.instance.isUserPlayingPvPMode || CLLoginManager.instance.hasUserTappedECLBtn)
                    {
                        NotificationMessage.nm.ComeAndShow(string.Format("UNABLE TO LOGIN"));
                    }
                    OnFailedLogin();
                }

            });
        }
        catch (Exception e)
        {
            Debug.LogError("EXCEPTION IN Google Play Logiing ");
        }
    }

    /// <summary>
    /// Loads one public all-time score centred on the player and stores the player's own score in
    /// scoreInGoogle.
    /// </summary>
    void FetchGlobalLeaderboard()
    {
        PlayGamesPlatform.Instance.LoadScores(leaderboardID, LeaderboardStart.PlayerCentered, 1,
                                                                                                 LeaderboardCollection.Public,
       LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
       {

           if (data != null)
           {
               scoreInGoogle = (int)data.PlayerScore.value;

           }
           else
           {
               MyDebug._log(" Error in LeaderboardScoreData :: " + " " + data.Status);
           }

       });

    }

    /// <summary>
    /// Polls once per frame until Play Games supplies the avatar texture, then builds two sprites
    /// from it with a bottom-left pivot, one for CashLeagueContestHandler and one for PvPManager.
    /// </summary>
    IEnumerator getUserProfilePic()
    {
        Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
        // Has no time limit: the coroutine ends only once an image appears or the coroutine is
        // stopped with this object.
        while (Social.localUser.image == null)
        {
            MyDebug._log("Image Not Found");
            yield return null;
        }
        MyDebug._log("Image Found" + tex.width + "::::::" + tex.height);
        tex = Social.localUser.image;
        CashLeagueContestHandler.instance.userPic = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        PvPManager.instance.userProfilePic = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2());

        MyDebug._log("Image Found1");
    }
    /// <summary>
    /// The key defaults to 1, so the first call for a user id sends the event and stores 0, and
    /// later calls for that id send nothing. For user id abc the key is SignInCompletedabc.
    /// </summary>
    void signInEvent()
    {
        if (PlayerPrefs.GetInt("SignInCompleted" + Social.localUser.id, 1) == 1)
        {
            AnalyticsEventSystem.instance.Google_play_services("SignInCompleted");
            PlayerPrefs.SetInt("SignInCompleted" + Social.localUser.id, 0);
        }
    }

    #region PvP

    /// <summary>
    /// True when PvP has no stored Google id, has no stored login response, or has a pending match
    /// update; Start uses it to force sign-in even when already authenticated.
    /// </summary>
    bool IsSignInNeededPvP()
    {
        return
PvPManager.instance.gameData.userProfile.googleId == "" ||
PvPManager.instance.GetMatchUpdatePending ||
PvPManager.instance.userProfileForLogin.googleResponseData == "";
    }
    /// <summary>
    /// Copies the signed-in Google identity and ID token into the PvP login profile, marks it
    /// registered, and clears the device and Facebook ids.
    /// </summary>
    void OnLoginPvP()
    {
        PvPManager.instance.userProfileForLogin.googleResponseData = oAuth;
        PvPManager.instance.userProfileForLogin.name = Social.localUser.userName;
        PvPManager.instance.userProfileForLogin.userType = "registered";
        PvPManager.instance.userProfileForLogin.googleId = Social.localUser.id;
        PvPManager.instance.userProfileForLogin.deviceId = "";
        PvPManager.instance.userProfileForLogin.facebookId = "";

        // isDataRetrieving blocks a second login request while one is in flight; it is set before
        // the request starts.
        if (!PvPManager.instance.isDataRetrieving)
        {
            PvPManager.instance.isDataRetrieving = true;
            // In PvP mode the API login runs behind the loading screen; otherwise
            // PvPManager.loginOrRegister runs as a coroutine on this object.
            if (PvPManager.instance.isUserPlayingPvPMode)
            {
                PvpLoadingScreen.instance.Show();
                ApiCallPvPLogin();
            }
            else
            {
                StartCoroutine(PvPManager.instance.loginOrRegister());
            }

        }
    }

    /// <summary>
    /// Runs on any failed sign-in, so a stale isDataRetrieving cannot block the next attempt and
    /// the PvP flow is left.
    /// </summary>
    void OnFailedLoginPvP()
    {
        MyDebug._log("PVP Login Failed , GPG failed---");
        PvpLoadingScreen.instance.Hide();
        PvPManager.instance.isDataRetrieving = false;
        PvPManager.instance.isUserPlayingPvPMode = false;

    }

    /// <summary>
    /// Entry point into PvP: it signs in or logs in to the PvP API when needed, and otherwise opens
    /// the PvP dashboard.
    /// </summary>
    public void PvpAndGoogleSignIn()
    {
        // Raising OnFailedLogin first clears isDataRetrieving and isUserPlayingPvPMode and hides
        // the loading screen, so the checks below start from a clean state; through the Start
        // subscription, CLLoginManager.OnFailedLogin is called as well.
        OnFailedLogin();

        MyDebug._log("Show Loading Screen PvpAndGoogleSignIn()::::::::::::::::::::::::::::::::::::::::::::::::::" + PvPManager.instance.isDataRetrieving);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            PvPManager.instance.isUserPlayingPvPMode = true;
            AdSystem.instance.atAdSpot("_Career");

            // Asks the energy system to check the connection once the next refill time has passed.
            if (EnergySystemHandler.instance.localNextRefillAt < EnergySystemHandler.instance.getCurrentTime())
            {
                EnergySystemHandler.instance.checkInternet();
            }

           

           

            // Same condition as IsSignInNeededPvP; if a request is already in flight, the flow
            // falls through to the dashboard.
            if (PvPManager.instance.gameData.userProfile.googleId == "" || PvPManager.instance.GetMatchUpdatePending || PvPManager.instance.userProfileForLogin.googleResponseData == "")
            {

                if (!PvPManager.instance.isDataRetrieving)
                {


                    // With no authenticated user or no stored token, a choice dialog is shown: the
                    // first two actions retry SignIn, and the third marks the profile as guest and
                    // hides the loading screen.
                    if (!IsGooglePlayLoggedIn() || PvPManager.instance.userProfileForLogin.googleResponseData == "")
                    {
                        MyDebug._log("User not logged in, Login now");
                        NoInternetHandler.NoInternetHandlerChoice(

                               () => {
                                   SignIn();
                               }
                              , () => {
                                  SignIn();
                              }, () => {
                                  PvPManager.instance.userProfileForLogin.userType = "guest";
                                  PvpLoadingScreen.instance.Hide();

                              }, "", "Unable to connect with google play.", true,false);
                        
                        // Returns without opening the dashboard and leaves the outcome to the
                        // sign-in events.
                        return;
                    }
                    else
                    {   // user have logged in
                        MyDebug._log("User already login by google");
                        // Already authenticated with a token, so only the PvP API login is needed.
                        ApiCallPvPLogin();
                        return;
                    }


                }
                
            }
            
            // An empty card collection with no request in flight triggers CardCollectionCaching
            // first; both branches open the dashboard.
            if (PvPManager.instance.cardCollection.cards.Count == 0 && !PvPManager.instance.isDataRetrieving)
            {
                MyDebug._logError("NOT ENTER INTO IT");
                PvPManager.instance.CardCollectionCaching();
                LoadGameMenu.instance.showPvPDashBoardScreen();
            }
            else
            {

                LoadGameMenu.instance.showPvPDashBoardScreen();
            }


        }
        else
        {
            NoInternetHandler.NoInternetHandlerToast("INTERNET IS NOT AVAILABLE");
        }
    }



    /// <summary>
    /// Clearing googleId makes IsSignInNeededPvP true again, and emptying cards and leagues keeps
    /// the previous account's data out of the next session.
    /// </summary>
    void OnLogoutPvP()
    {
        PvPManager.instance.gameData.userProfile.googleId = "";
        PvPManager.instance.isDataRetrieving = false;
        PvPManager.instance.isUserPlayingPvPMode = false;
        PvPManager.instance.cardCollection.cards.Clear();
        PvPManager.instance.ls.allleagues.Clear();
    }



    /// <summary>
    /// Runs the same PvP login as OnLoginPvP, but fills the profile with fixed literal values
    /// instead of Social.localUser, so no Google sign-in is needed.
    /// </summary>
    void LoginPvPInEditor()
    {
        if (PvPManager.instance.gameData.userProfile.googleId == "" || PvPManager.instance.GetMatchUpdatePending || PvPManager.instance.userProfileForLogin.googleResponseData == "")
        {

            if (!PvPManager.instance.isDataRetrieving)
            {

                PvPManager.instance.userProfileForLogin.googleResponseData = "kjsgvsdggguivlivsjkvjvkvbkljvbdvsslsa";
                PvPManager.instance.userProfileForLogin.name = "MadGamer";
                PvPManager.instance.userProfileForLogin.userType = "registered";
                PvPManager.instance.userProfileForLogin.googleId = "0216550";

                PvPManager.instance.userProfileForLogin.deviceId = "";
                PvPManager.instance.userProfileForLogin.facebookId = "";




                PvPManager.instance.isDataRetrieving = true;
                if (PvPManager.instance.isUserPlayingPvPMode)
                {
                    PvpLoadingScreen.instance.Show();
                    ApiCallPvPLogin();
                }
                else
                {
                    StartCoroutine(PvPManager.instance.loginOrRegister());
                }

            }
        }
    }
    /// <summary>
    /// Wraps PvpLoginApiCall in NoInternetHandlerChoice. The second action is this method itself,
    /// so a retry goes through the same dialog, and the third abandons PvP and clears the flags.
    /// </summary>
    void ApiCallPvPLogin()
    {
        NoInternetHandler.NoInternetHandlerChoice(
       PvPManager.instance.PvpLoginApiCall
      , ApiCallPvPLogin, () => {
          PvPManager.instance.isDataRetrieving = false;
          PvpLoadingScreen.instance.Hide();
          PvPManager.instance.isUserPlayingPvPMode = false;

      }, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE. ENABLE INTERNET AND RETRY!");
    }


    #endregion

    #region  SAVED DATA
    /// <summary>
    /// Opens the saved game named filename only when the user is authenticated and otherwise does
    /// nothing; conflicting versions are resolved by keeping the one with the longest playtime.
    /// </summary>
    public void OpenSavedGame(string filename,bool saving)
    {
        if (Social.localUser.authenticated)
        {
            // isSaving is shared with OnSavedGameOpened, so a second open started before the first
            // callback also changes how the first result is handled.
            isSaving = saving;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
                           ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
        }
    }
    bool isSaving;
    /// <summary>
    /// A failed open is ignored, with no retry or notice.
    /// </summary>
    public void OnSavedGameOpened(SavedGameRequestStatus reqStatus, ISavedGameMetadata gameData)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                // Uploads the PlayerPrefs string under WTCManager.key as ASCII bytes; characters
                // outside ASCII become question marks.
                byte[] dataToSave = Encoding.ASCII.GetBytes(GetSaveString());
               
                // An empty metadata update leaves the description, image and playtime unchanged.
                SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(gameData, updatedMetadata, dataToSave,
                                                                           SaveUpdate);
            }
            else
            {
                // Records the request time so SaveRead can measure how long the read took.
                requestSendTime = DateTime.Now;
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(gameData, SaveRead);
            }
        }

    }

    System.DateTime requestSendTime, requestCompleteTime;
    System.TimeSpan timeDelay;

    /// <summary>
    /// A failed commit sets hasNonSavedData to true, marking tour progress as not yet saved in the
    /// cloud.
    /// </summary>
    void SaveUpdate(SavedGameRequestStatus reqStatus, ISavedGameMetadata gameData)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            WTCManager.instance.wtcTour.hasNonSavedData = false;
        }
        else
        {
            WTCManager.instance.wtcTour.hasNonSavedData = true;
        }
    }

    /// <summary>
    /// Chooses between cloud and local progress. When WTCManager.CheckProgressToReadOrWrite returns
    /// true, the saved game is reopened in save mode and local data is uploaded; otherwise the
    /// cloud string replaces the local copy and the tour data is reloaded. Empty cloud data and
    /// failed reads change nothing.
    /// </summary>
    void SaveRead(SavedGameRequestStatus reqStatus, byte[] data)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            string result = Encoding.ASCII.GetString(data);

            requestCompleteTime = DateTime.Now;
            timeDelay = requestCompleteTime - requestSendTime;


            if (WTCManager.instance != null)
            {
                if (result != "")
                {
                    if (WTCManager.instance.CheckProgressToReadOrWrite(result))  //true means to write
                    {
                        // Reopening runs OnSavedGameOpened again, this time committing
                        // GetSaveString.
                        OpenSavedGame(Social.localUser.id, true);
                    }
                    else
                    {
                        if (result != "")
                        {
                            // Overwrites the local save before loadSavedTourData is called.
                            PlayerPrefs.SetString(WTCManager.key, result);
                        }
                      
                       WTCManager.instance.loadSavedTourData();
                    }
                }
               

            }
            else
            {
                MyDebug._log("instance is null");
            }
        }
    }

    /// <summary>
    /// Returns the local tour save that OnSavedGameOpened uploads.
    /// </summary>
    string GetSaveString()
    {
        return PlayerPrefs.GetString(WTCManager.key);
    }

    #endregion
}
