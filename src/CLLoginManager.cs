/*
 * Gates entry to the ECL contest mode from the main menu behind Google Play sign-in, an
 * access-code lock panel and a server login call. A tap on the ECL button (EClandGoogleSignIn) or
 * the Google Play sign-in callback (OnGooglePlaySuccessfulLogin) leads into one of two paths:
 * LockingIsDisableORRegistered logs in or opens the campaign and dashboard, and IfLockingEnable
 * fetches locking information or shows the lock panel. Per-user state is kept in PlayerPrefs under
 * keys built from the Google Play profile ID: a registered flag, a fetched access code and the
 * chosen social action. One shared lock-image flag is also kept there, and setECLButtonLock
 * redraws the menu lock icon from it. The login callback sets isUserLoggedInCL, marks the user
 * registered on code 201, and then continues to the campaign API or the dashboard, while error
 * codes lead to a popup or an alert.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Text;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.Serialization;
using Newtonsoft.Json;

/// <summary>
/// A singleton MonoBehaviour: Awake stores the latest instance in the static instance field, and
/// the class itself reads that field in setECLButtonLock.
/// </summary>
public class CLLoginManager : MonoBehaviour {

	/// <summary>
	/// When false, the menu lock icon is hidden. Once hasLockingInformation is known, every user
	/// then skips the lock panel and goes straight to the login path.
	/// </summary>
	public static bool isLockingEnabled = true;
	
	public GameObject lockPanel;
	
	public static CLLoginManager instance;

	[FormerlySerializedAs("accessCode")]
	public TMP_InputField Txt_accessCode;
	public TMP_Text errorMessage;
	public TMP_Text txtPopupErrorMessage, txtPopupErrorHeading;
	public GameObject ErrorPopup, SuccessPopup;

	/// <summary>
	/// Read so that a tap does not start a second login (case 2.3), and so that a sign-in callback
	/// does not send a silent login. The login success callback clears it.
	/// </summary>
	public bool isLoginAPICallInProgress = false;
	/// <summary>
	/// Set when the user taps the ECL button while online. It tells OnGooglePlaySuccessfulLogin to
	/// carry on with the tap flow instead of only doing background calls. It is cleared on close,
	/// home, sign-in failure, logout, error alerts and every campaign call.
	/// </summary>
	public bool hasUserTappedECLBtn = false;

	/// <summary>
	/// Becomes true only when a login callback returns a non-null profile. Awake and OnLogout reset
	/// it.
	/// </summary>
	public bool isUserLoggedInCL = false;
	public static bool hasCampaignData = false;
	public GameObject btnRetry, btnHome, btnLoginAgain;

	/// <summary>
	/// Records whether the user did anything in the lock panel, so that closing it sends the
	/// "Closed" analytics event only when nothing was done.
	/// </summary>
	bool hasAnyActionTaken = false;
	string accessCode;
	#region Access Code
	/// <summary>
	/// OnApplicationFocus sets backInFocus and t when the app regains focus while the lock panel is
	/// open. updateCodeStatus waits on backInFocus and measures its delays from t.
	/// </summary>
	bool backInFocus;
	float t;
	//Start - End Message
	public TMPro.TextMeshProUGUI Txt_notification;
	public UnityEngine.UI.Button Btn_JoinECL,Btn_AlreadyJoined, Btn_fbShare, Btn_close;
	public GameObject Icn_loading;
	public UnityEngine.UI.Image IMG_tick;
	#endregion
	/// <summary>
	/// The flags are reset here so a freshly loaded scene starts logged out of ECL, whatever an
	/// earlier instance held.
	/// </summary>
	void Awake(){
		instance = this;
		isUserLoggedInCL = false;
		hasAnyActionTaken = false;
	}

	void Start () {

		// The lock panel starts hidden. It is opened only from IfLockingEnable or OnClickRetry.
		lockPanel.Hide();

        if (Application.internetReachability == NetworkReachability.NotReachable) {
			SetECLButtonWhenNoInternet ();
		} else {
			SetECLButton ();
		}
            // The lock icon is synced after the button text, whichever reachability branch ran.
            setECLButtonLock();
	}

    /// <summary>
    /// The icon is hidden when locking is disabled. It is also hidden when the cached lock flag is
    /// not "true", or when the user is both registered locally and logged in to ECL. Example: on a
    /// fresh install the lockImgStatus key is missing, so getLockStatus returns true and the icon
    /// stays visible until the user is registered and logged in.
    /// </summary>
    public void setECLButtonLock() {
        MyDebug._log("set ecl lock button==="+getLockStatus().ToString());
        if(!isLockingEnabled) {
            MyDebug._log("isLockingEnabled while showing menu button  ??" + isLockingEnabled.ToString());

            LoadGameMenu.instance.IMG_EclLock.gameObject.Hide();
            LoadGameMenu.instance.IMG_MembersOnlyTag.gameObject.Hide();
        }
        else
        {
            MyDebug._log("Locking Enabled ");
            // Short-circuit: when getLockStatus is false, the userProfile chain is never
            // evaluated. This registration check uses the ID from userProfile, whereas the tap
            // paths use userLoginProfile.
            if (!getLockStatus() || (IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID) && isUserLoggedInCL)) {

                MyDebug._log("is locking enabled while showing menu button ?? " + isLockingEnabled.ToString());
                MyDebug._log("is user already registered ??" + instance.IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID).ToString());

                LoadGameMenu.instance.IMG_EclLock.gameObject.Hide();
                LoadGameMenu.instance.IMG_MembersOnlyTag.gameObject.Hide();
            }
            else {
                LoadGameMenu.instance.IMG_EclLock.gameObject.Show();
                LoadGameMenu.instance.IMG_MembersOnlyTag.gameObject.Show();
            }
        }
        

    }

	/// <summary>
	/// Fills the menu button summary from the live and upcoming contest counts. Example: live 3 and
	/// upcoming 0 hides the error text, shows the contest info with "LIVE NOW ... 3" and hides the
	/// upcoming row. Live 0 and upcoming 2 hides the live row and shows "UPCOMING ... 2". If both
	/// are zero, only "NEW CONTESTS EVERYDAY!" is shown.
	/// </summary>
	public void SetECLButton()
    {
        if (hasCampaignData)
        {
            if (CashLeagueContestHandler.instance.liveContestList.Count == 0 && CashLeagueContestHandler.instance.upComingContestList.Count == 0)
            {
                MyDebug._log("Shwing campaign data on button Case -1 ");
                LoadGameMenu.instance.eclErrorText.gameObject.SetActive(true);
                LoadGameMenu.instance.contestInfoParent.SetActive(false);
                LoadGameMenu.instance.eclErrorText.text = "NEW CONTESTS EVERYDAY!";
            }
            else
            {
                if (CashLeagueContestHandler.instance.liveContestList.Count == 0){
                    MyDebug._log("Shwing campaign data on button Case -2");
                    LoadGameMenu.instance.liveContestParent.SetActive(false);
                }
                else {
                    MyDebug._log("Shwing campaign data on button Case -3");
                    LoadGameMenu.instance.eclErrorText.gameObject.SetActive(false);
                    LoadGameMenu.instance.contestInfoParent.SetActive(true);
                    LoadGameMenu.instance.liveContestParent.SetActive(true);
                    LoadGameMenu.instance.liveContestText.text = "LIVE NOW\t            " + CashLeagueContestHandler.instance.liveContestList.Count;
                }
                
                if (CashLeagueContestHandler.instance.upComingContestList.Count == 0){
                    MyDebug._log("Shwing campaign data on button Case -4 ");
                    LoadGameMenu.instance.upcomingContestParent.SetActive(false);
                }
                else
                {
                    MyDebug._log("Shwing campaign data on button Case -5 ");
                    LoadGameMenu.instance.eclErrorText.gameObject.SetActive(false);

                    LoadGameMenu.instance.contestInfoParent.SetActive(true);
                    LoadGameMenu.instance.upcomingContestParent.SetActive(true);
                    LoadGameMenu.instance.upcomingContestText.text = "UPCOMING\t        " + CashLeagueContestHandler.instance.upComingContestList.Count;
                }
            }
        }
        else
        {
            // The connection message appears only when no campaign request is pending. While the
            // campaign call is running, the button is left as it is.
            if (!hasCampaignData && !CashLeagueContestHandler.instance.isCampaignApiInProgress)
            {
                SetECLButtonWhenNoInternet();
            }
        }
	}
    /// <summary>
    /// The button is overwritten only when no campaign data exists, so contest counts already shown
    /// stay on screen while offline.
    /// </summary>
    public void SetECLButtonWhenNoInternet()
    {
        if (!hasCampaignData)
        {
            LoadGameMenu.instance.eclErrorText.gameObject.SetActive(true);
            LoadGameMenu.instance.contestInfoParent.SetActive(false);
            LoadGameMenu.instance.eclErrorText.text = "<size=13>COULD NOT CONNECT TO THE SERVERS\nPLEASE CHECK YOUR INTERNET SETTINGS\nAND TRY AGAIN</size>";
        }
    }
    public void EClandGoogleSignIn()
    {

        // The analytics event is sent before the reachability check, so offline taps are counted
        // too.
        AnalyticsEventSystem.instance.TDHomescreen(GameModeEventsTags.ECL.ToString());
        
		
        if (Application.internetReachability !=NetworkReachability.NotReachable) {
            MyDebug._log("user profile data when taps on button" + JsonConvert.SerializeObject(CashLeagueContestHandler.instance.userProfile));
            MyDebug._log("is login APi call in Progress ??  " + isLoginAPICallInProgress);
            // This must be set before m_SignIn, because the sign-in success callback reads it to
            // take the tap branch (case 2).
            hasUserTappedECLBtn = true;
            if (!PlayServicesScript.instance.IsGooglePlayLoggedIn())
            {
             	PlayServicesScript.instance.m_SignIn();
            }
          
            else
            {
                MyDebug._log("Tapped on ECL button , google play is loggedin ",CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);
                // An empty profile ID is refilled from Social.localUser before the registration
                // lookup, because every per-user PlayerPrefs key is built from this ID.
                if(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID == "") {
					UpdateProfileData();
					Debug.LogError("GP ERROR");
				}
                // Registered users skip the lock panel. So does any user once the fetched locking
                // information says locking is off.
                if (IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID) || (!isLockingEnabled &&CashLeagueContestHandler.instance.hasLockingInformation)) {
					LockingIsDisableORRegistered();
                } else {
					IfLockingEnable(); 
                }
	        }
            
		} else {
			NoInternetHandler.NoInternetHandlerToast ("INTERNET IS NOT AVAILABLE");
		}
	}

    /// <summary>
    /// There are four cases. Logged in without campaign data calls the campaign API as a menu tap.
    /// Logged in with campaign data opens the dashboard. Not logged in while a login is pending
    /// shows a wait toast. Otherwise a visible (non-silent) login is sent.
    /// </summary>
    void LockingIsDisableORRegistered()
    {
		MyDebug._log("UserIsAlreadyRegistered ECL BUTTON TAPPED , CASE - 2");
        if (isUserLoggedInCL) // Already user Logged In - check for campaign API
        {
            if (!hasCampaignData)//Case-2.1
			{
				MyDebug._log("UserIsAlreadyRegistered ECL BUTTON TAPPED , CASE - 2.1");
                ApiCallCampaign(true);
            }
            else if (hasCampaignData)// Case 2.2
            {
				MyDebug._log("UserIsAlreadyRegistered ECL BUTTON TAPPED , CASE - 2.2 ");
                LoadGameMenu.instance.gotoECLDashboard();
                
            }
        }
        else
        {
            if (isLoginAPICallInProgress) // Case 2.3
            {
				MyDebug._log("UserIsAlreadyRegistered ECL BUTTON TAPPED , CASE - 2.3 ");
				NotificationMessage.nm.ComeAndShow("CONNECTING TO ECL SERVER. PLEASE WAIT.");
            }
            else // Case 2.4
            {
				MyDebug._log("UserIsAlreadyRegistered ECL BUTTON TAPPED , CASE - 2.4 ");
                SendLoginAPICall(false);
            }
        }
    }
    /// <summary>
    /// This handles the three states of locking information. If the request is running, a toast is
    /// shown. If it was never fetched, it is requested and passed the tap flag. If it is fetched,
    /// an unregistered user under enabled locking sees the lock panel, and with locking off the
    /// login path is followed.
    /// </summary>
    void IfLockingEnable()
    {
		MyDebug._log("UserIsNotRegistered ECL BUTTON TAPPED , CASE - 1");
		if (CashLeagueContestHandler.instance.isLockingApiInProgress) // Contest Handler is calling is API
        {
			MyDebug._log("ECL UserIsNotRegistered , CASE - 1.1 ");

            NotificationMessage.nm.ComeAndShow("PROCESSING. PLEASE WAIT.");

        } else if(!CashLeagueContestHandler.instance.hasLockingInformation) {
            
            CashLeagueContestHandler.instance.SendLockingSystemApiCall(hasUserTappedECLBtn);

        }
        else // Contest Handler Has locking information
        {
            if (CashLeagueContestHandler.instance.hasLockingInformation)
            {
				MyDebug._log("ECL UserIsNotRegistered, CASE - 1.2 ");
                if (isLockingEnabled && !IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID))
                {
					MyDebug._log("ECL UserIsNotRegistered , CASE - 1.3 ");

					hasAnyActionTaken = false;
					// SocialAction is -1 until the user has opened a social page for this profile.
					// A stored code is pre-filled. Otherwise the code is fetched and
					// updateCodeStatus runs without waiting for focus.
					if (SocialAction > -1)
                    {
                        // "def" is the default that AccessCode returns when no code has been
                        // stored for this profile.
                        if (AccessCode != "def") {
							Txt_accessCode.text = AccessCode;
							Btn_AlreadyJoined.interactable = false;
							Txt_notification.text = "<color=#FBEC47><size=18>You have got an access code</size></color>\nGo ahead and 'Join ecl'";
							IMG_tick.gameObject.Show();
							Btn_fbShare.gameObject.Show();
							Icn_loading.Hide();
                        }
                        else
                        {	
							GetAccessCode();
                            StartCoroutine(updateCodeStatus(false));
						}
					}
                    else
                    {
                        Txt_notification.text = "<color=#FBEC47><size=18>don't have access code  ?</size></color>\nTap the button below and get it now";
						IMG_tick.gameObject.Hide();
						Btn_fbShare.gameObject.Show();
						Icn_loading.Hide();
					}
					// The panel opens in each of the three sub-branches above once the
					// notification text is set.
					lockPanel.Show();

                }
                else if (!isLockingEnabled)
                {
                    LockingIsDisableORRegistered();
                }
            }
        }
    }

	/// <summary>
	/// The order matters. The code request and the status coroutine start before the browser opens.
	/// The coroutine then waits until OnApplicationFocus reports that the user has come back to the
	/// app.
	/// </summary>
	public void OnOpenSocialPage(int socialId){
		GetAccessCode();
		SocialAction = socialId;
		StartCoroutine(updateCodeStatus(true));
        AnalyticsEventSystem.instance.ECLLockUsage(SocialMediums.GetMediumName(socialId));
		hasAnyActionTaken = true;
		Application.OpenURL(SocialMediums.GetMediumURL(socialId));
	}

    /// <summary>
    /// A per-profile integer stored under "&lt;profile ID&gt;_ecl_socialAction". It returns -1 when
    /// unset.
    /// </summary>
    int SocialAction
	{
		get { return PlayerPrefs.GetInt(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID + "_ecl_socialAction", -1); }
		set { PlayerPrefs.SetInt(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID + "_ecl_socialAction", value); }
	}

	/// <summary>
	/// With openURL true, this waits for backInFocus, disables the buttons, and waits until 3 s
	/// after t. It then shows "Receiving Code", waits 3 s more, fills the stored code, waits 2 s
	/// and submits it. Example: returning to the app at Time.time 10 leads to receiving at about
	/// 13, applying at about 16 and submitting at about 18. With openURL false, the first wait
	/// counts from whatever t last held.
	/// </summary>
	IEnumerator updateCodeStatus(bool openURL){
		Txt_notification.text = "<color=#FBEC47><size=18>Please Wait...</size></color>\nChecking Status";
		Btn_fbShare.gameObject.Hide();
		Icn_loading.Show();
		while(openURL){
			if(backInFocus){
				break;
			}
			yield return null;
		}
		Btn_fbShare.interactable = false;
		Btn_AlreadyJoined.interactable = false;
		Btn_close.interactable = false;
		while(Time.time - t < 3){
			yield return null;
			NoInternetHandler.isInternetActive();
		}
		Txt_notification.text = "<color=#FBEC47><size=18>Please Wait...</size></color>\nReceiving Code";
		t = Time.time;
		while(Time.time - t < 3){
			NoInternetHandler.isInternetActive();
			yield return null;
		}
		// An empty stored code ends the coroutine here, before CodeApplied and OnClickUnlock run.
		if(AccessCode == ""){yield break;}
		Txt_accessCode.text = AccessCode;
		Txt_notification.text = "<color=#FBEC47><size=18>Please Wait...</size></color>\nApplying Code Now";
		Btn_JoinECL.interactable = false;
		Btn_AlreadyJoined.interactable = false;
		t = Time.time;
		while(Time.time - t < 2){
			yield return null;
		}
		// The buttons are re-enabled before the submit, because OnClickUnlock may return early
		// with an error message and leave the panel open.
		CodeApplied();
		OnClickUnlock();
		yield return null;
	}

	/// <summary>
	/// Undoes the disabling done in updateCodeStatus and hides the loading icon.
	/// </summary>
	void CodeApplied(){
		Icn_loading.Hide();
		Btn_fbShare.interactable = true;
		Btn_AlreadyJoined.interactable = true;
		Btn_close.interactable = true;
	}

	/// <summary>
	/// Codes shorter than 5 characters are rejected. For example, "AB12" shows INVALID ACCESS CODE,
	/// while "AB123" is sent.
	/// </summary>
	public void OnClickUnlock()
	{
		if (Txt_accessCode.text == "" || Txt_accessCode.text.Length < 5)
		{
			errorMessage.text = "INVALID ACCESS CODE";
			return;
		}

		MyDebug._log("accessCode.text"+Txt_accessCode.text);
		errorMessage.text = "";
		lockPanel.Hide();
        AnalyticsEventSystem.instance.ECLLockUsage("Unlock");
		hasAnyActionTaken = true;
        // SendLoginAPICall reads Txt_accessCode.text when it starts the coroutine, so the field
        // must be cleared only after this call.
        SendLoginAPICall(false);
		Txt_accessCode.text = "";
    }

	/// <summary>
	/// Clearing the tap flag means a later Google Play sign-in callback takes only the background
	/// route.
	/// </summary>
	public void OnCloseLockPanel()
	{
		if(!hasAnyActionTaken){
			AnalyticsEventSystem.instance.ECLLockUsage("Closed");
		}
		lockPanel.Hide();
		hasUserTappedECLBtn = false;
		Txt_accessCode.text = "";
	}
	/// <summary>
	/// Reopens the lock panel from the error popup with an empty field and a fresh action flag.
	/// </summary>
	public void OnClickRetry()
	{
        AnalyticsEventSystem.instance.ECLLockUsage("Error_Retry");

        Txt_accessCode.text = "";
		hasAnyActionTaken = false;
		lockPanel.Show ();
		ErrorPopup.Hide ();
    }

	/// <summary>
	/// The back key is ignored while the loading screen or the code loading icon is visible, so a
	/// running login or code flow is not cut off. Otherwise it closes the panel and then runs the
	/// home handler, which also logs "Error_Home".
	/// </summary>
	public void backKeyHandling(){
		if (!ECLLoadingScreen.IsVisible() && !Icn_loading.activeSelf) {
			OnCloseLockPanel ();
			OnClickHome ();
		}
	}
     
	public void OnClickHome()
	{
		AnalyticsEventSystem.instance.ECLLockUsage("Error_Home");
		hasUserTappedECLBtn = false;
		Txt_accessCode.text = "";
		lockPanel.Hide ();
		ErrorPopup.Hide ();
	}

	/// <summary>
	/// The field is cleared before SendLoginAPICall, so this login is sent with an empty access
	/// code. It relies on the profile fields alone.
	/// </summary>
	public void OnClickAlreadyUnlocked(){
		hasAnyActionTaken = true;
		AnalyticsEventSystem.instance.ECLLockUsage("Returning");
		Txt_accessCode.text = "";
		errorMessage.text = "";
		lockPanel.Hide();
		ErrorPopup.Hide ();
		SendLoginAPICall(false);
	}
	
	/// <summary>
	/// Shows the loading screen and tells the contest handler whether the request came from a menu
	/// tap. The tap flag is then cleared, because the tap has been handled.
	/// </summary>
	public void ApiCallCampaign(bool tappedOnMenuButton) {
		SuccessPopup.Hide();
		ECLLoadingScreen.instance.Show();
		CashLeagueContestHandler.instance.ECLCampaignApiCall(tappedOnMenuButton);
		hasUserTappedECLBtn = false;
    }

	#region GOOGLE PLAY SIGN IN CAll BACK
	/// <summary>
	/// Copies the Social.localUser identity and the stored OAuth data into the login profile. The
	/// cast throws InvalidCastException if the local user is not a PlayGamesLocalUser.
	/// </summary>
	void UpdateProfileData() {
		CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID = Social.localUser.id;
		CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileName = Social.localUser.userName;
		CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileEmail = ((PlayGamesLocalUser)Social.localUser).Email;
		CashLeagueContestHandler.instance.userLoginProfile.googleResponseData = PlayServicesScript.instance.oAuth;
    }
  
    /// <summary>
    /// This has two routes. Without a tap, it runs background work: a silent login for registered
    /// users or when locking is off, an access-code prefetch, and the campaign and locking calls if
    /// neither is done or pending. After a tap, it routes the same way as EClandGoogleSignIn.
    /// </summary>
    public void OnGooglePlaySuccessfulLogin ()
	{

		MyDebug._log("OnGooglePlaySuccessfulLogin callback ");
		MyDebug._log("Social NAme" + Social.localUser.userName);
		MyDebug._log("Social id" + Social.localUser.id);
		MyDebug._log ("CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID==="+CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);
		MyDebug._log("CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileName===="+ CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileName);
		UpdateProfileData();
		if (!hasUserTappedECLBtn) {

			// A silent login (true) keeps the loading screen hidden and suppresses every error
			// popup and alert.
			if (IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID) && !isUserLoggedInCL && !isLoginAPICallInProgress) {
				MyDebug._log ("OnGooglePlaySuccessfulLogin , case 1");
				SendLoginAPICall (true);
			} else if (CashLeagueContestHandler.instance.hasLockingInformation && !isLockingEnabled) {
				SendLoginAPICall (true);
			}

			// A social page was opened earlier, but no code is stored yet for this profile, so one
			// is fetched in the background.
			if(!isUserLoggedInCL && SocialAction > -1 && AccessCode == "def") {
				GetAccessCode();
			}
			
			if (!hasCampaignData && !CashLeagueContestHandler.instance.isCampaignApiInProgress) {
				MyDebug._log ("OnGooglePlaySuccessfulLogin , Call campaign api ");
				ApiCallCampaign (false);
			}
			if (!CashLeagueContestHandler.instance.hasLockingInformation && !CashLeagueContestHandler.instance.isLockingApiInProgress) {
				MyDebug._log ("OnGooglePlaySuccessfulLogin , Call locking api ");
				CashLeagueContestHandler.instance.SendLockingSystemApiCall (false);
			}

		} else {
			MyDebug._log ("OnGooglePlaySuccessfulLogin , case 2");

			if (IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID) || (!isLockingEnabled && CashLeagueContestHandler.instance.hasLockingInformation)) {
				MyDebug._log ("OnGooglePlaySuccessfulLogin , case 2.1");
				LockingIsDisableORRegistered ();
			} else {
				MyDebug._log ("OnGooglePlaySuccessfulLogin , case 2.2");
				IfLockingEnable ();
			}
            
		}
	}
    #endregion


    public void NoInternetHandling ()
	{
		SetECLButtonWhenNoInternet ();
	}


    /// <summary>
    /// Clears the user and login IDs, the OAuth data, both leaderboards and the current leaderboard
    /// ID. It flags the wallet API call and resets both login flags.
    /// </summary>
    public void OnLogout()
    {

		MyDebug._log("OnLogout called , Current user is =="+CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);

		CashLeagueContestHandler.instance.userProfile.Result.payload.userID = "";
		CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID = "";
		CashLeagueContestHandler.instance.userLoginProfile.googleResponseData = "";
		
		CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.weeklyLeaderboard.Result.payload.leaderboardData.Clear ();
		CashLeagueApiHandler.instance.weeklyMonthlyLeaderBoard.monthlyLeaderboard.Result.payload.leaderboardData.Clear ();
		CashLeagueContestHandler.instance.currentLeaderboardID = "";
		WalletManager.instance.isWalletApiCall = true;
		hasUserTappedECLBtn = false;
		isUserLoggedInCL = false;

		// updateLock(true) stores "true" only while isLockingEnabled, so the icon follows the
		// locking setting.
		updateLock (true);
    }

    /// <summary>
    /// A failed Google Play sign-in drops the tap, so a later successful sign-in takes the
    /// background route.
    /// </summary>
    public void OnFailedLogin()
    {
        MyDebug._log("<color=magenta> Failed to logged into GPG CL LOGIN MANAGER  </color>");

        ECLLoadingScreen.instance.Hide();
        hasUserTappedECLBtn = false;
    }

    #region Login File API Implements
    /// <summary>
    /// isSilentCall false shows the loading screen and allows error UI, and true runs quietly. The
    /// request carries the current access-code field text together with the stored profile ID,
    /// name, email and OAuth data.
    /// </summary>
    void SendLoginAPICall(bool isSilentCall)
    {
        if (!isSilentCall)
        {

            ECLLoadingScreen.instance.Show();
        }
        MyDebug._log("<color=magenta> calling Login API call , need to show login ?? </color>" + isSilentCall);
        StartCoroutine(CashLeagueApiHandler.instance.loginCashLeague(Txt_accessCode.text, CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID, CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileName, CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileEmail, CashLeagueContestHandler.instance.userLoginProfile.googleResponseData,
            (CashLeagueLogin callBack,SuccesCodeResponse successCodeResponse) =>
            {
                // Cleared before any branch, so a null profile or a failure does not leave later
                // taps blocked.
                isLoginAPICallInProgress = false;
				ECLLoadingScreen.instance.Hide ();
                if (callBack != null)
                {
                    isUserLoggedInCL = true;

					CashLeagueContestHandler.instance.userProfile = callBack;
                    isLoginAPICallInProgress = false;
                    WalletManager.instance.isWalletApiCall = false;

					ECLLoadingScreen.instance.Hide ();

					if (WeeklyMonthlyContestScreen.instance != null) {
						WeeklyMonthlyContestScreen.instance.CallWeeklyMonthlyAPIs ();
						WeeklyMonthlyContestScreen.instance.pointPoolData ();
					}

                    // The Branch SDK is initialised only on the first successful login where it is
                    // not ready yet.
                    if (!PvPManager.instance.isBranchSDKReady) {
						PvPManager.instance.initBranchSDK ();
					}
					// Update referral through ECl , as user is Logged in
					if (CashLeagueContestHandler.instance.userProfile.Result.payload.referCode != "")
						StartCoroutine (CashLeagueContestHandler.instance.UpdateECLReferral_Coroutine ());
                }

                // Code 201 means a new registration and 200 a login. Any other code gets no
                // routing here.
                if (successCodeResponse != null)
                {
                    switch (successCodeResponse.code)
                    {
                        case 201:
						MyDebug._log (" Registered successfully ");
						SetUserAsRegistered (CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);

						// With locking enabled, only the success popup is shown, and the campaign
						// or dashboard is not opened from here.
						if(isLockingEnabled)
							SuccessPopup.Show();
						else  if (IfSilentLoginAndHasNotCampaignData (isSilentCall))
						{
							MyDebug._log("Login Callback , Success Response Case - 2.2  ");
							ApiCallCampaign (false);
						}
						else if (IfTappedOnButtonAndHasNotCampaignData (isSilentCall))
						{
							MyDebug._log("Login Callback , Success Response Case - 2.3  ");
							ApiCallCampaign (true);
						}
						else if (IfTappedOnButtonAndHasCampaignData (isSilentCall))
						{
							MyDebug._log("Login Callback , Success Response Case - 2.3  ");
							LoadGameMenu.instance.gotoECLDashboard ();
						}
                    break;
                        
                        case 200:
                            updateLock(false);
							// Example: on a fresh install the "registerd<id>" key is missing, so a
							// 200 reply marks the user and calls the campaign API with the current
							// tap flag, skipping the later checks.
							if (IfLoggedInButRegisterPlayerPrefIsEmpty())
							{
								MyDebug._log("Login Callback , Success Response Case - 2.1  ");
								SetUserAsRegistered (CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);
								ApiCallCampaign (hasUserTappedECLBtn);
							}
							else if (IfSilentLoginAndHasNotCampaignData (isSilentCall))
							{
								MyDebug._log("Login Callback , Success Response Case - 2.2  ");
								ApiCallCampaign (false);
							}
							else if (IfTappedOnButtonAndHasNotCampaignData (isSilentCall))
							{
								MyDebug._log("Login Callback , Success Response Case - 2.3  ");
								ApiCallCampaign (true);
							}
							else if (IfTappedOnButtonAndHasCampaignData (isSilentCall))
							{
								MyDebug._log("Login Callback , Success Response Case - 2.3  ");
								LoadGameMenu.instance.gotoECLDashboard ();
							}

                        break;


                    }

                }
            },
            (ECLError errorCallback) =>
            {
                MyDebug._log("isError: " + errorCallback.errorMsg + "error code" + errorCallback.errorCode);
                // Silent calls never show error UI, because every branch below is behind this
                // check.
                if (errorCallback.isError && !isSilentCall)
                {
                    switch(errorCallback.errorCode) {

                        // These four codes are access-code results, and each is shown in the lock
                        // error popup.
                        case 404:
                        case 405:
                        case 407:
                        case 408:
                            showErrorPopup(errorCallback.errorCode);
                            break;

                        // Network failures go to the generic alert using the error's own heading
                        // and message.
                        case ECLError.NumberError1001:// Web Request Error Error
                            RetryOrRedirectToMenuOnFailedResponse(isSilentCall, 1002, errorCallback.messageHeading, errorCallback.errorMsg);
                            break;


                        case 1002:
                            // Cloudfare ECL server down - need to handle it seprately ,and only show it in case tapped on button and cloudfare server 404 not found
                            if (errorCallback.isError && !isSilentCall) {
                                RetryOrRedirectToMenuOnFailedResponse(isSilentCall,1002,errorCallback.messageHeading, errorCallback.errorMsg);
                            }
                            
                            break;

						// Any other code shows the fixed server-error heading and message.
						default:
							RetryOrRedirectToMenuOnFailedResponse(isSilentCall, 1001,WebRequestConstants.server_error_heading, WebRequestConstants.server_error_msg);						
                            break;

                    }

                }
               
            }));
    }

    /// <summary>
    /// All three buttons are shown first, and then each code hides some. 404 keeps only Login
    /// Again. 405, 407 and 408 hide Login Again and keep Retry and Home. Each code also sends its
    /// own analytics label.
    /// </summary>
    void showErrorPopup(long code) {
        MyDebug._log("SHOW ERROR POPUP +++" + code);
        btnRetry.Show();
        btnHome.Show();
        btnLoginAgain.Show();

        switch (code) {
            case 405:
				AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Duplicate");
                ErrorPopup.Show();
                btnLoginAgain.Hide();
                btnRetry.Show();
                btnHome.Show();
                txtPopupErrorMessage.text = WebRequestConstants.NotMember_code_message;
                txtPopupErrorHeading.text = WebRequestConstants.NotMember_code_heading;
                break;
            case 404:

				AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Returning");
                ErrorPopup.Show();
                btnRetry.Hide();
                btnHome.Hide();
                txtPopupErrorMessage.text = WebRequestConstants.returning_code_message;
                txtPopupErrorHeading.text = WebRequestConstants.returning_code_heading;
                break;

            case 407:
				AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Duplicate");
                ErrorPopup.Show();
                btnLoginAgain.Hide();
                btnRetry.Show();
                btnHome.Show();
                txtPopupErrorMessage.text = WebRequestConstants.used_code_message;
                txtPopupErrorHeading.text = WebRequestConstants.used_code_heading;
                break;

            case 408:

				AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Invalid");
                ErrorPopup.Show();
                btnLoginAgain.Hide();
                btnRetry.Show();
                btnHome.Show();
                txtPopupErrorMessage.text = WebRequestConstants.invalid_code_message;
                txtPopupErrorHeading.text = WebRequestConstants.invalid_code_heading;
                break;


        }
    }

    /// <summary>
    /// Analytics are sent only for a registered user under enabled locking, on a non-silent call
    /// with a non-zero code. NumberError1001 picks the network label and any other code the server
    /// label. The alert is non-silent only, and the tap flag is always cleared.
    /// </summary>
    void RetryOrRedirectToMenuOnFailedResponse(bool calledFromSilentApi, long errorCode,string error_heading, string error_msg)
    {
        MyDebug._log("RetryOrRedirectToMenuOnFailedResponse");

        if (errorCode != 0 && IsUserAlreadyRegistered(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID) && isLockingEnabled && !calledFromSilentApi)
        {
            if (errorCode == ECLError.NumberError1001)
                AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Network");
            else
				AnalyticsEventSystem.instance.ECLLockUsage("Error_Alert_Server");

        }

        if (!calledFromSilentApi)
        {
            MyDebug._log("Login Call , user has tapped on ecl button");
            ModalPanel.Instance().Alert(error_heading, error_msg, () =>
			{
			}, "OK");
        }
        else
        {
            MyDebug._log("Login Call , ECL mode playing bool is true ");
        }
        hasUserTappedECLBtn = false;
    }
    #endregion

    #region Editing Call Back Methods
    public void OnEndEditing()
    {
        MyDebug._log("Editing END ");
    }

    // Or if you want to check that someone is actively using the control
    public void OnvalueChanged()
    {
        MyDebug._log("OnvalueChanged ");
        // The placeholder is switched off here and in OnSelect only. OnDeselect leaves it as it
        // is.
        Txt_accessCode.placeholder.enabled = false;
    }

    // Or if you want to check that someone has begun to edit the text field
    public void OnSelect()
    {
        MyDebug._log("OnSelect ");
        Txt_accessCode.placeholder.enabled = false;
    }

    // Or if you want to check when someone has finished editing
    public void OnDeselect()
    {
        MyDebug._log("OnDeselect ");
	}
    #endregion
	/// <summary>
	/// Returns false regardless of any state.
	/// </summary>
	public bool NeedToShowLocking(){
		return false;
	}

	/// <summary>
	/// The flag is stored as a string in one shared key, not per user, and the icon is redrawn
	/// straight away. Example: updateLock(true) with locking disabled stores "false".
	/// </summary>
	void updateLock(bool lockStatus){
		string isLock = ((lockStatus && isLockingEnabled)?"true":"false");
		PlayerPrefs.SetString ("lockImgStatus", isLock);
		setECLButtonLock ();
	}
	/// <summary>
	/// A missing key defaults to "true", so the icon shows as locked until updateLock stores
	/// otherwise.
	/// </summary>
	bool getLockStatus(){
		if (PlayerPrefs.GetString("lockImgStatus", "true") == "true")
			return true;
		return false;
	}

	/// <summary>
	/// Only the exact stored string "true" counts as registered. The key keeps its spelling as it
	/// stands, because a renamed key would not find values already saved.
	/// </summary>
	public bool IsUserAlreadyRegistered(string gpId)
	{
		if (PlayerPrefs.GetString("registerd" + gpId, "false") == "true")
			return true;
		else  
			return false;
	}

	/// <summary>
	/// Registration also unlocks the icon, since updateLock(false) always stores "false".
	/// </summary>
	public void SetUserAsRegistered(string gpId)
	{
		PlayerPrefs.SetString("registerd" + gpId, "true");
        updateLock(false);
    }

    /// <summary>
    /// Removes the current profile's registered flag and the shared lock flag. The next
    /// getLockStatus then returns true.
    /// </summary>
    public void ClearCacheForRegisteration()
    {
       PlayerPrefs.DeleteKey("registerd" + CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID); //storing data
       PlayerPrefs.DeleteKey("lockImgStatus");
    }

	/// <summary>
	/// True when the current profile has no registered flag, even though the server has just
	/// answered the login.
	/// </summary>
	bool IfLoggedInButRegisterPlayerPrefIsEmpty ()
	{
		return !IsUserAlreadyRegistered (CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID);
	}

	/// <summary>
	/// This matches only background logins. Tapped logins are handled by the two checks below,
	/// which also need isUserLoggedInCL.
	/// </summary>
	bool IfSilentLoginAndHasNotCampaignData (bool isSilentCall)
	{
		return isSilentCall && !hasCampaignData;
	}

	bool IfTappedOnButtonAndHasNotCampaignData (bool isSilentCall)
	{
		return !isSilentCall && !(hasCampaignData) && (isUserLoggedInCL);
	}

	bool IfTappedOnButtonAndHasCampaignData (bool isSilentCall)
	{
		return !isSilentCall && (hasCampaignData) && (isUserLoggedInCL);
	}
	#region Access Code Handling
	/// <summary>
	/// Runs asynchronously. A non-null payload overwrites the stored code, and failures are only
	/// logged, so AccessCode keeps its previous value ("def" if it was never set).
	/// </summary>
	public void GetAccessCode(){
		StartCoroutine(CashLeagueApiHandler.instance.getAccessCode(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID, (AccessCodePayload callback) => {
			if(callback != null){
				AccessCode = callback.eclAccessCode;
			}
		}, (ECLError errCallback) => {
			if(errCallback.isError){
				MyDebug._log(errCallback.errorMsg);
			}
		}));
	}
	/// <summary>
	/// A per-profile string stored under "&lt;profile ID&gt;_ecl_accessCode". It returns "def" when
	/// unset, which IfLockingEnable and OnGooglePlaySuccessfulLogin test for.
	/// </summary>
	public string AccessCode{
		get { return PlayerPrefs.GetString(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID+"_ecl_accessCode", "def"); }
		set { PlayerPrefs.SetString(CashLeagueContestHandler.instance.userLoginProfile.googleplayProfileID+"_ecl_accessCode", value); }
	}
	/// <summary>
	/// This acts only while the lock panel is open. Resetting t makes the first 3-second wait in
	/// updateCodeStatus count from the moment the user returns.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		if(focus && lockPanel.activeSelf){
			t = Time.time;
			backInFocus = true;
		}
	}
    #endregion
}
