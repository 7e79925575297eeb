/*
 * Unity component, kept across scenes, that connects the game to an Android SDK through one shared
 * activity context. Start fetches the activity and starts SDK init, and onApiInit then sets up ad
 * mediation and reads server config into sv and getNumbers. GetCampaigns or UpdateCampaigns lead
 * to getCampaign, which parses current campaigns into DataConfig entries or requests upcoming
 * ones. The upcoming list is handled in onResponseGetUpcomingCampaigns, which sorts it, keeps the
 * two earliest and schedules a local notification. Ads, permissions, scores and winner checks are
 * thin calls into the SDK, each given a fresh observer object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BeltarixUnityWrapper;
using BeltarixUnityWrapper.NSDKMoPub;
using Pathfinding.Serialization.JsonFx;
using System.Linq;
using System.Globalization;

using SimpleJSON;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;



using System.Security.Cryptography;

using NeocortexData;


public class ZZNSDK : MonoBehaviour
{
	/// <summary>
	/// The Android current activity, set in Start. Every SDK call below passes it, so any call made
	/// before Start runs passes null.
	/// </summary>
	public static AndroidJavaObject context;
	
	public bool hasDetailsSubmitted;
	/// <summary>
	/// Awake overwrites this without a duplicate check, so if two instances exist the later Awake
	/// is the one referenced.
	/// </summary>
	public static ZZNSDK instance;
    /// <summary>
    /// Assigned only in Start, when the isNSDK path is taken and KillerSwitch.makeNCFunctional is
    /// set.
    /// </summary>
    public static Neocortex _mInstance;
    public static string TAG = "NazUnity"; 
	public static string levelToLoad = null;
	
	/// <summary>
	/// getCampaign does nothing but log unless this is true.
	/// </summary>
	private bool isRewardOn = true;
	public CampaignRootObject campaignObjectData = new CampaignRootObject();
	
	public CampaignRootObject upcomingCampaignObjectData = new CampaignRootObject();
	
	/// <summary>
	/// Passed as the game id when RewardMerchandise is initialised in GetCampaigns.
	/// </summary>
	public static string RM_GAME_ID = "15";
	public string activeLeaderBoardId = "";

	/// <summary>
	/// Values that onApiInit reads from the SDK's app config, with a fallback when init fails.
	/// </summary>
	public class ServerVariables{
		public int energyToBeAwardedWatchVideo;
	}
		
		
	public static bool showAdsFlag = false;
	
	
	/// <summary>
	/// Replaced as a whole by deserialiseDataFormString with one entry per campaign, in response
	/// order.
	/// </summary>
	public DataConfig[] dataConfig;
	/// <summary>
	/// Holds the last entry whose status is "Active". It is never cleared here, so after a response
	/// with no active campaign it keeps the old one while activeCampaignAvailable is false.
	/// </summary>
	public DataConfig activeCampaignDataConfig;
	/// <summary>
	/// The earliest upcoming campaign by validfrom. It is null after a "Try again later" response.
	/// </summary>
	public DataConfig upcomingCampaignDataConfig;
	/// <summary>
	/// The second-earliest upcoming campaign. It is null when fewer than two come back.
	/// </summary>
	public DataConfig upcomingCampaignDataConfig2;
	
	public bool activeCampaignAvailable;
	
	
	/// <summary>
	/// Overwritten for every campaign in the parse loop, so it ends up holding the gift details of
	/// the last campaign in the response.
	/// </summary>
	public DataConfig.GiftDetails giftDetails = new DataConfig.GiftDetails();
	public DataConfig.GiftDetails giftDetails2 = new DataConfig.GiftDetails();
	/// <summary>
	/// Filled by GetUpcomingReward from the upcoming campaign's gift details string.
	/// </summary>
	public DataConfig.GiftDetails upCominggiftDetails = new DataConfig.GiftDetails();
	public DataConfig.GiftDetails upCominggiftDetails2 = new DataConfig.GiftDetails();
	
	
	/// <summary>
	/// Ad frequency values from the game config. isSuccess tells readers whether they were loaded.
	/// </summary>
	public GetNumbersOfOverAndWickets getNumbers = new GetNumbersOfOverAndWickets();
	
	public ServerVariables sv = new ServerVariables();
	private int sdkVersion = 25;
	public string readStorage = "android.permission.READ_EXTERNAL_STORAGE";


    private string[] permissions = {
        "android.permission.RECORD_AUDIO",
        "android.permission.WRITE_EXTERNAL_STORAGE",
        "android.permission.ACCESS_COARSE_LOCATION",
        "android.permission.ACCESS_FINE_LOCATION"
            };
    /// <summary>
    /// The permission that shouldShowRequestPermissionPopup queries.
    /// </summary>
    public string storagePermission = "android.permission.WRITE_EXTERNAL_STORAGE";

    /// <summary>
    /// Set by onAskPermission and not cleared in this class.
    /// </summary>
    public bool onAskAllPermissionBool;
    public bool onAskStoragePermissionBool;
		

    private void Awake()
    {
		Debug.Log("===== NSDK Awake");
        // Keeps this object across scene loads, so instance and context outlive the scene that
        // created them.
        DontDestroyOnLoad(this);
        instance = this;
    }
    
	// Use this for initialization
	public void Start () {
		MyDebug._aLog("===== NSDK Start");
        // Gets the running Android activity through UnityPlayer.currentActivity. All later SDK
        // calls need it, so it must come first.
        AndroidJavaClass class_uplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        context = class_uplayer.GetStatic<AndroidJavaObject>("currentActivity");
        
        // Init is handed a new observer object, and its outcome is not read here.
        NAZARASDK.Api.apiInit(new InitApiObserver());
        
        if(Adscalls.instance.isNSDK){
		
			Debug.Log("PERMISSION ON ASK PERMISSION 1");
			
			// With the switch on, Start stores the other instance and returns before the
			// screen-open analytics event is logged.
			if (KillerSwitch.makeNCFunctional)
			{
				_mInstance = Neocortex.getInstance();
				return;
			}
			
			AnalyticsEventSystem.instance.TDFirst_EC_screen_Open();
		}
	}
	
	
	public bool isNSDKActive;
	
	/**
	 * Api Observer methods
	 */
	public void onApiInit(bool success , string message)
    {
		// isNSDKActive mirrors the init result, and other code can check it later.
		isNSDKActive = success;
        Debug.Log("=====" + " NSDK onApiInit " + success + " "+ message );
		
		
		
        // Mediation is set up whether or not init succeeded. Only the provider path depends on
        // isNSDK.
        if (Adscalls.instance.isNSDK)
        {
            NAZARASDK.Mediation.init(context, new VideoCallback(), new InterstitialCallback());
        }
        else
        {
            NAZARASDK.initializeNSDK(context);
        }
        if (success){
        	// Reads energy_from_video from the app config JSON. For example, a config with
        	// "energy_from_video":3 gives 3; a failed init falls back to 1.
        	JSONNode apiInitData = JSON.Parse(NAZARASDK.AppConfig.getAppConfigString());
	  		Debug.Log("NAZARASDK.AppConfig.getAppConfigString()" + NAZARASDK.AppConfig.getAppConfigString());
	  		sv.energyToBeAwardedWatchVideo = apiInitData ["energy_from_video"].AsInt;
	  		
        }
        else{
        	sv.energyToBeAwardedWatchVideo = 1;
        }
        
        
        
        
        if(success){
        	getNumbers.isSuccess = true;
        	// Reads ad_after_over and ad_after_wicket from the game config. On failure these keep
        	// their earlier values and only isSuccess is set to false.
        	JSONNode GameNumberData = JSON.Parse(NAZARASDK.AppConfig.getGameConfig());
	  		getNumbers.ad_after_over = GameNumberData ["ad_after_over"].AsInt;
	  		getNumbers.ad_after_wicket = GameNumberData ["ad_after_wicket"].AsInt;
        }
        else{
        	getNumbers.isSuccess = false;
        	Debug.Log("False h::::", this);
        	
        	Debug.Log("Number Of Overs::::" + OverManagement.getOvers );
        }
        
        
        
        if(success == true){
						string fcmToken = "";
			fcmToken = FirebaseNSDK.getFCMTokenId();
		}
		
    }

    public void GetCampaigns() {
        // getCampaign runs right after init is called, without waiting for
        // CampaignAvailabilityObserver to report.
        NAZARASDK.RewardMerchandise.init(context, RM_GAME_ID, true, true,new CampaignAvailabilityObserver());
	    getCampaign();
    }

	public void run() {

		 // The observer is kept in a field, so the latest request's observer stays referenced
		 // after run returns.
		 AskPermissionObserverFromRun = new AskPermissionObserver();

        NAZARASDK.Util.askPermission(context, AskPermissionObserverFromRun);
    }
    
    
    public void askPermissionIndividual(string permission) {

		 // Same as run, but the SDK is asked for just the given permission.
		 AskPermissionObserverFromRun = new AskPermissionObserver();

        NAZARASDK.Util.askPermission(context, AskPermissionObserverFromRun,permission);
    }
        
	public void gotoDeviceSettings() {
		NAZARASDK.Util.openAppSetting(context);
		
		// Flags the splash scene, when one exists, that the user was sent to the app settings
		// screen.
		if(SplashSceneScript.instance != null){
			SplashSceneScript.instance.redirectToSettings = true;
		}
	}
    

	public bool shouldShowRequestPermissionPopup(string permission) {

        return NAZARASDK.Util.shouldShowRequestPermissionRationale(context, storagePermission);
    }
    
   public void onAskPermission(bool success)
   {
	   MyDebug._aLog("PERMISSION ON ASK PERMISSION 2" + success.ToString());
	   // Init is run again whatever the permission result, so the init steps can run a second
	   // time.
	   onAskAllPermissionBool = true;
    	NAZARASDK.Api.apiInit(new InitApiObserver());
   }

    void OnDestroy()
    {
    }

    public void UpdateCampaigns() {
        getCampaign();
    }

    void getCampaign() {

		
		 MyDebug._aLog("Get campaign called onappInit");
		if (isRewardOn)
        {
			
			
			Debug.Log("NSDK:: isReward On :::   " + isRewardOn.ToString());
			// isCampaignsAvailable returns false, so this takes the upcoming-campaigns branch.
			if (isCampaignsAvailable())
            {
                String campaignResponse = getCampaignsResponse();
                deserialiseDataFormString(campaignResponse);
                Debug.Log("NSDK :: onApiInit(bool , string ) campaignResponse is >>   " + campaignResponse);
            }
            else
            {
                // The upcoming list is parsed in onResponseGetUpcomingCampaigns from the string
                // passed to it.
                NAZARASDK.RewardMerchandise.getUpcomingCampaigns(new UpcomingCampaignsObserver());
            }
        }
        else
        {
            Debug.Log("NSDK :: onApiInit(bool , string )   " + isRewardOn.ToString());
        }
    }
    
    public void onResponseGetUpcomingCampaigns(String response) {
        deserialiseUpcomingChallengeDataFormString(response);
    }

	public void testButton(){
		
		string cmp = getCampaignsResponse();
		Debug.LogError("getCampaignsResponse()   "+ getCampaignsResponse());
		Debug.LogError("campaignResponse   "+ cmp);
		Debug.LogError("getCampaignsResponse()  ToJson "+ JsonUtility.ToJson(getCampaignsResponse()));
		Debug.LogError("campaignResponse  ToJson "+ JsonUtility.ToJson(cmp));
	
	}
	
	
	
	/// <summary>
	/// Returns true whether or not an ad was ready or shown. Callers can check IsReady first.
	/// </summary>
	public bool ShowInterstitial() {
        NAZARASDK.Mediation.showAd();
        return true;
    }

    public bool IsReady() {
        return NAZARASDK.Mediation.isAdReady();
    }
    public void ShowVideo() {
        NAZARASDK.Mediation.showVideo();
    }
    
    public bool isVideoAvailable(){

		// Picks the provider by isNSDK, matching the branch taken in onApiInit when mediation was
		// set up.
		if(Adscalls.instance.isNSDK){
			return NAZARASDK.Mediation.isVideoAvailable();
		}
		else{
			return MoPubMediation.isVideoAdAvailable();
		}
    }
    
 // Observer methods - Video
    public void onVideoDownloadCompleted(Dictionary<string, string> dic) {
    }
    /// <summary>
    /// These observer handlers have no effect, so ad events change no state in this class.
    /// </summary>
    public void onVideoFinished(Dictionary<string, string> dic) {
    }
    public void onVideoClosed(Dictionary<string, string> dic) {
    }
    public void onVideoErrorReceived(Dictionary<string, string> dic) {
    }
    public void onShowVideo(Dictionary<string, string> dic) {
    }
    public void onAdStarted(Dictionary<string, string> dic) {
    }
    public void onAdCompleted(Dictionary<string, string> dic) {
    }
    public void onAdSkipped(Dictionary<string, string> dic) {
    }
    public void onAdLoaded(Dictionary<string, string> dic) {
    }
    public void onAdClicked(Dictionary<string, string> dic) {
    }
    public void onAdErrorReceived(Dictionary<string, string> dic) {
    }
    public void onAdClosed(Dictionary<string, string> dic) {
    }
    public void onShowAd(Dictionary<string, string> dic) {
    }
    
    public void onAdRequestSend(Dictionary<string, string> dic){
    }
    
    public void onAdOpened(Dictionary<string, string> dic)
    {
    }
  
    private void OnApplicationPause(bool pauseStatus) {
    }
    
    public bool hasPermissionGranted(string permission){
		MyDebug._log("permission===ask individual "+ permission);
		// Asks the wrapper's Util rather than the SDK's, and needs no activity context.
		return BeltarixUnityWrapper.NSDKMoPub.Util.hasPermissionGranted(permission);
	}

    public void onRewardMerchandise(bool success, 
    				string startDate, 
    				string endDate, 
    				long remainingTime) {
        // On success this only submits winner details. The dates and remaining time are not used.
        if(success) {
            NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());
        }
    }
    
    
    public void onWinnerDeclared(bool isWinnerDeclared){
    }
    
    public void TDLogEvent(){
		 Dictionary<string, string> eventmap = new Dictionary<string, string>();
			eventmap.Add("game_date", NAZARASDK.Util.getCurrentDate());
			eventmap.Add("game_time", NAZARASDK.Util.getCurrentTime());
			eventmap.Add("game_version", NAZARASDK.Util.getAppVersion());
			eventmap.Add("user_id", NAZARASDK.Util.getUserId());
			// user_type holds the online flag as the text "True" or "False".
			eventmap.Add("user_type", NAZARASDK.Util.isOnline().ToString());
			NAZARASDK.Analytics.TDLogEvent("First_BeltarixSplash_Screen_Open", eventmap);
	}
	
	public void checkIsUserWinner(){
		NAZARASDK.RewardMerchandise.checkIsUserWinner(new CheckIfWinnerObserver());
	}
	
	public void submitWinnerDetails(){
		NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());		
	}
	
	public bool isCampaignsAvailable(){
		// Fixed at false, which routes getCampaign to the upcoming-campaigns request.
		return false;
	}   
	public string getCampaignsResponse(){
		
		// When the testing flag is set, returns a built-in sample response in the server's shape,
		// so deserialiseDataFormString can run without the server.
		if(TestingManager.instance.returnTestCampaignData){
				MyDebug._aLog("NSDK.getCampaignsResponse() :: returnTestCampaignData is true so return startc data");
				return "{\"Status\":200,\"Success\":true,\"Message\":\"\",\"Data\":[{\"campaignid\":184,\"campaignname\":\"Test Campaign\",\"campaigncode\":\"TestDaily3\",\"description\":\"Test Campaign\",\"campaigntype\":\"Reward Merchandise\",\"frequency\":\"Daily\",\"gameid\":28,\"image\":\"http://rewards.gamestudio.example//uploads/184campimg.jpg\",\"giftimage\":\"http://rewards.gamestudio.example//uploads/184giftimg.png\",\"giftdetails\":{\"yourTeamPTM\":\"IND\",\"oppoTeamPTM\":[\"PAK\"],\"prizedetailsPTM\":\"RANK 1: ₹3000\nRANK 2: ₹2000\nRANK 3: ₹1000\nRANK 4 to 5: ₹750 each\nRANK 6 to 10: ₹300 each\nRANK 11 to 20: ₹100 each\",\"oversPTM\":2,\"difficultyPTM\":\"HARD\",\"rulesPTM\":\"{0} Vs {1}\n2 Overs Batting Only\nBest Score is counted\",\"totalReward\":10000},\"gameversion\":\"\",\"pushmsgtitle\":\"Congratulations\",\"pushmessage\":\"You are the Winner!!\",\"noofticket\":0,\"peruserticket\":0,\"noofwinners\":5,\"timer\":0,\"formurl\":\"Test\",\"validfrom\":\"2018-08-01 12:25:00\",\"validto\":\"2018-08-03 18:00:00\",\"status\":\"Active\",\"tandc\":\"http://cashrewards.gamestudio.example/terms-and-conditions/\",\"gamename\":\"Test Campaign\",\"leaderboardtype\":\"postgre\",\"leaderboard_id\":\"LEADERBOARD_ID\",\"remainingPeriod\":18869}]}";
			}
		
		return NAZARASDK.RewardMerchandise.getCampaignsResponse();
	}
	
	public void isUserWinner(string gameId){
		NAZARASDK.RewardMerchandise.isUserWinner(gameId,new IsWinnerObserver());
	}

    public void checkIfUserIsLevelBaseWinner(String campaignID, String giftId, string level) {
        NAZARASDK.RewardMerchandise.checkIfUserIsLevelBaseWinner(campaignID, giftId, level, new LevelBaseWinnerObserver());
    }

    public void getLeaderboardRewards(String campaignId){
		NAZARASDK.RewardMerchandise.getLeaderboardRewards(campaignId, new LeaderboardRewardsObserver());
	}

    public void getLevelBaseRewards(string campaignId){
		NAZARASDK.RewardMerchandise.getLevelBaseRewards(campaignId, new LevelBaseRewardsObserver());
	}
	
	public void submitScore( string gameName, string score, string deviceID, string userID){
		NAZARASDK.RewardMerchandise.submitScore(	gameName,
													score,
													 deviceID, 
													 userID,
													 new ScorePostObserver());
	}

    /// <summary>
    /// Same as the overload above, with customId also passed to the SDK.
    /// </summary>
    public void submitScore(string gameName, string score, string deviceID, string userID, string customId)
    {
        NAZARASDK.RewardMerchandise.submitScore(gameName,
                                                    score,
                                                     deviceID,
                                                     userID,
                                                     customId,
                                                     new ScorePostObserver());
    }

    public void submitWinnerRewardsDetails(string campaignId, string type_game, string username, string email, string mobile){
		
		// The reply goes to CheckWinnerDetailsSubmitted, the same observer used by
		// submitWinnerDetails.
		NAZARASDK.RewardMerchandise.submitWinnerRewardsDetails(campaignId,type_game,username,email, mobile,  new CheckWinnerDetailsSubmitted());
	}

	// campaign
	public void deserialiseDataFormString(String dataString) {
		
		// Parses the whole campaigns response, builds a DataConfig for each campaign, loads gift
		// details and message setup, and records the active campaign.
		MyDebug._aLog("dataString:",dataString);
        // JsonFx fills the properties whose names match the JSON keys, such as campaignid and
        // status.
        campaignObjectData = JsonReader.Deserialize<CampaignRootObject>(dataString);
        
        // The array is sized from Data.Count before Success is checked.
        DataConfig[] dataConfigHere = new DataConfig[campaignObjectData.Data.Count];
        // Reset first so the flag reflects only this response.
        activeCampaignAvailable = false;
        if (campaignObjectData.Success) {
            for (int i = 0; i < campaignObjectData.Data.Count; i++) {
                Data d = campaignObjectData.Data[i];
            	dataConfigHere[i] = new DataConfig(
            	d.campaignid,
            	d.campaignname,
            	d.campaigncode,
            	d.description,
            	d.campaigntype,
            	d.frequency,
            	d.gameid,
            	d.image,
            	d.giftimage,
            	d.giftdetails,
            	d.gameversion,
            	d.pushmsgtitle,
            	d.pushmessage,
            	d.noofticket,
            	d.peruserticket,
            	d.noofwinners,
            	d.timer,
            	d.formurl,
            	d.validfrom,
            	d.validto,
            	d.status,
            	d.tandc,
            	d.gamename,
            	d.leaderboardtype,
            	d.leaderboard_id,
            	d.remainingPeriod);
            	// The gift details string is unescaped and parsed, then copied into the shared
            	// giftDetails, which fires its listener once per campaign.
            	giftDetails.setDetails(DataConfig.giftDetailsStringToObj(dataConfigHere[i].giftdetails));
            	
            	// The message generator is set up again for each campaign, so the last campaign's
            	// messages and rewards remain.
            	MatchProgressMessageGenerator.mg.initialiseFromConfig(giftDetails.messageConfig,giftDetails.rewards);

                // An OR over all campaigns. For statuses "Ended" then "Active" the flag ends true,
                // and the second entry becomes the active config.
                activeCampaignAvailable = activeCampaignAvailable || (dataConfigHere[i].status == "Active");
                if (dataConfigHere[i].status == "Active") {
                    activeCampaignDataConfig = dataConfigHere[i];
                    activeLeaderBoardId = dataConfigHere[i].leaderboard_id;
                    
                    
            	}
            	
            	
            }

            
            
            // Assigned only when Success is true. On failure the previous array stays in place.
            instance.dataConfig = dataConfigHere;

        }
        else {
            MyDebug._aLog("Is Success ::  ",campaignObjectData.Success);
        }
	}
    public void deserialiseUpcomingChallengeDataFormString(String dataString) {

		MyDebug._aLog("NSDK::deserialiseUpcomingChallengeDataFormString() : ",dataString);

        // Both slots are cleared before parsing so stale campaigns don't survive a failed or
        // shorter response.
        upcomingCampaignDataConfig = null;
        upcomingCampaignDataConfig2 = null;
	    // This text is checked before any JSON parsing, and the method returns with both slots
	    // null.
	    if (dataString.Contains("Try again later"))
        {
            upcomingCampaignDataConfig = null;
            upcomingCampaignDataConfig2 = null;
            return;
        }
        //GOT Data response from server
        upcomingCampaignObjectData = JsonReader.Deserialize<CampaignRootObject>(dataString);
	    MyDebug._aLog("NSDK :::Response campaign Message  ",upcomingCampaignObjectData.Message);

        if (upcomingCampaignObjectData.Success) {
            //Sort campaigns by validfrom property
		    upcomingCampaignObjectData.Data = SortCampaigns(upcomingCampaignObjectData.Data);

            // Index 0 is read once Success is true, so this needs at least one campaign in Data.
            Data d = upcomingCampaignObjectData.Data[0];
            upcomingCampaignDataConfig = new DataConfig(
	            	d.campaignid,
	            	d.campaignname,
	            	d.campaigncode,
	            	d.description,
	            	d.campaigntype,
	            	d.frequency,
	            	d.gameid,
	            	d.image,
	            	d.giftimage,
	            	d.giftdetails,
	            	d.gameversion,
	            	d.pushmsgtitle,
	            	d.pushmessage,
	            	d.noofticket,
	            	d.peruserticket,
	            	d.noofwinners,
	            	d.timer,
	            	d.formurl,
	            	d.validfrom,
	            	d.validto,
	            	d.status,
	            	d.tandc,
	            	d.gamename,
	            	d.leaderboardtype,
	            	d.leaderboard_id,
	            	d.remainingPeriod);

            // To Cancel all scheduled Notification
            NotificationManager.CancelAll();
            if (MlAppConfig.config.localNotificationActive)
            {
                // validfrom is parsed without a zone, and ToLocalTime treats such a value as UTC.
                // For example, a start two hours ahead gives about 7200 seconds until the
                // notification fires.
                TimeSpan timeDiff = (DateTime.Parse(d.validfrom, CultureInfo.InvariantCulture).ToLocalTime() - DateTime.Now);
                MyDebug._log("notification timespan" + timeDiff.TotalSeconds);
                NotificationManager.SendWithAppIcon(timeDiff, "EPIC CASH LEAGUE", "Play & Win Real Cash! Click here to start", Color.black, NotificationIcon.Bell);
                MyDebug._log("Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon");
            }

            // A second campaign is kept only when the list has more than one entry.
            if (upcomingCampaignObjectData.Data.Count > 1)
            {
                Data d2 = upcomingCampaignObjectData.Data[1];
                upcomingCampaignDataConfig2 = new DataConfig(
                        d2.campaignid,
                        d2.campaignname,
                        d2.campaigncode,
                        d2.description,
                        d2.campaigntype,
                        d2.frequency,
                        d2.gameid,
                        d2.image,
                        d2.giftimage,
                        d2.giftdetails,
                        d2.gameversion,
                        d2.pushmsgtitle,
                        d2.pushmessage,
                        d2.noofticket,
                        d2.peruserticket,
                        d2.noofwinners,
                        d2.timer,
                        d2.formurl,
                        d2.validfrom,
                        d2.validto,
                        d2.status,
                        d2.tandc,
                        d2.gamename,
                        d2.leaderboardtype,
                        d2.leaderboard_id,
                        d2.remainingPeriod);

                // To Cancel all scheduled Notification
                NotificationManager.CancelAll();
                if (MlAppConfig.config.localNotificationActive)
                {
                    TimeSpan timeDiff = (DateTime.Parse(d.validfrom, CultureInfo.InvariantCulture).ToLocalTime() - DateTime.Now);
                    MyDebug._log("notification timespan" + timeDiff.TotalSeconds);
                    NotificationManager.SendWithAppIcon(timeDiff, "EPIC CASH LEAGUE", "Play & Win Real Cash! Click here to start", Color.black, NotificationIcon.Bell);
                    MyDebug._log("Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon");
                }
            }
        }
	}
	
	public void GetUpcomingReward()
	{
	  // Needs upcomingCampaignDataConfig to be non-null, which requires a successful upcoming
	  // response first.
	  upCominggiftDetails.setDetails(DataConfig.giftDetailsStringToObj(
	          			upcomingCampaignDataConfig.giftdetails));
	}
	public void GetUpcomingReward2()
    {
        // Needs upcomingCampaignDataConfig2, which is set only when the upcoming response held two
        // or more campaigns.
        upCominggiftDetails2.setDetails(DataConfig.giftDetailsStringToObj(
                      upcomingCampaignDataConfig2.giftdetails));
    }

    /// <summary>
    /// One campaign as it appears in the server JSON. The property names match the JSON keys that
    /// JsonFx fills.
    /// </summary>
    public class Data {
        public int campaignid { get; set; }
        public string campaignname { get; set; }
        public string campaigncode { get; set; }
        public string description { get; set; }
        public string campaigntype { get; set; }
        public string frequency { get; set; }
        public int gameid { get; set; }
        public string image { get; set; }
        public string giftimage { get; set; }
        public string giftdetails { get; set; }
        public string gameversion { get; set; }
        public string pushmsgtitle { get; set; }
        public string pushmessage { get; set; }
        public int noofticket { get; set; }
        public int peruserticket { get; set; }
        public int noofwinners { get; set; }
        public int timer { get; set; }
        public string formurl { get; set; }
        public string validfrom { get; set; }
        public string validto { get; set; }
        public string status { get; set; }
        public string tandc { get; set; }
        public string gamename { get; set; }
        public string leaderboardtype { get; set; }
        public string leaderboard_id { get; set; }
        public int remainingPeriod { get; set; }
    }

    /// <summary>
    /// A field-for-field copy of Data, built by the constructor. messages and rewards are not set
    /// by it.
    /// </summary>
    public class DataConfig {
        public int campaignid;
        public string campaignname;
        public string campaigncode;
        public string description;
        public string campaigntype;
        public string frequency;
        public int gameid;
        public string image;
        public string giftimage;
        public string giftdetails;
        public string gameversion;
        public string pushmsgtitle;
        public string pushmessage;
        public int noofticket;
        public int peruserticket;
        public int noofwinners;
        public int timer;
        public string formurl;
        public string validfrom;
        public string validto;
        public string status;
        public string tandc;
        public string gamename;
        public string leaderboardtype;
        public string leaderboard_id;
        public int remainingPeriod;
        public string[] messages;
        public int[] rewards;
        /// <summary>
        /// Parsed by JsonUtility, which fills matching public fields. The listener delegate is not
        /// part of the JSON and is set only from code.
        /// </summary>
        public class GiftDetails {
			public string[] oppoTeamPTM;
			public int oversPTM;
			public string difficultyPTM;
			public string yourTeamPTM;
			public string prizedetailsPTM;
			public string rulesPTM;
			public int totalReward;
			public string[] messageConfig;
			public int[] rewards;
			public Action<GiftDetails> giftDetailsUpdateListner;
			
			/// <summary>
			/// Copies into this existing object rather than replacing it, so a listener attached to
			/// it stays attached and is notified. The arrays are shared by reference with details.
			/// </summary>
			public void setDetails(GiftDetails details){
				oppoTeamPTM = details.oppoTeamPTM;
				oversPTM = details.oversPTM;
				difficultyPTM = details.difficultyPTM;
				yourTeamPTM = details.yourTeamPTM;
				prizedetailsPTM = details.prizedetailsPTM;
				rulesPTM = details.rulesPTM;
				totalReward = details.totalReward;
				messageConfig = details.messageConfig;
				rewards = details.rewards;
				giftDetailsUpdated();
			}
			
			public void giftDetailsUpdated(){
				if(giftDetailsUpdateListner != null){
					giftDetailsUpdateListner(this);
				}
			}
		}

        public DataConfig(int campaignid,
            string campaignname,
            string campaigncode,
            string description,
            string campaigntype,
            string frequency,
            int gameid,
            string image,
            string giftimage,
            string giftdetails,
            string gameversion,
            string pushmsgtitle,
            string pushmessage,
            int noofticket,
            int peruserticket,
            int noofwinners,
            int timer,
            string formurl,
            string validfrom,
            string validto,
            string status,
            string tandc,
            string gamename,
            string leaderboardtype,
            string leaderboard_id,
            int remainingPeriod
            ) {
            this.campaignid = campaignid;
            this.campaignname = campaignname;
            this.campaigncode = campaigncode;
            this.description = description;
            this.campaigntype = campaigntype;
            this.frequency = frequency;
            this.gameid = gameid;
            this.image = image;
            this.giftimage = giftimage;
            this.giftdetails = giftdetails;
            this.gameversion = gameversion;
            this.pushmsgtitle = pushmsgtitle;
            this.pushmessage = pushmessage;
            this.noofticket = noofticket;
            this.peruserticket = peruserticket;
            this.noofwinners = noofwinners;
            this.timer = timer;
            this.formurl = formurl;
            this.validfrom = validfrom;
            this.validto = validto;
            this.status = status;
            this.tandc = tandc;
            this.gamename = gamename;
            this.leaderboardtype = leaderboardtype;
            this.leaderboard_id = leaderboard_id;
            this.remainingPeriod = remainingPeriod;
        }

        public static  GiftDetails giftDetailsStringToObj(string giftDetails)
        {
	        Debug.Log(giftDetails);
	        // Collapses doubled backslashes first and then escaped quotes. For example,
	        // {\"oversPTM\":2} becomes {"oversPTM":2}, which JsonUtility can parse.
	        giftDetails = giftDetails.Replace("\\\\", "\\");
	        giftDetails = giftDetails.Replace("\\\"", "\"");
	        giftDetails = giftDetails.Replace("â¹", "₹");
	        Debug.Log(giftDetails);
	        GiftDetails mydeserializedClass = JsonUtility.FromJson<GiftDetails>(giftDetails);
	        
	        return mydeserializedClass;
        }

    }
    
    /// <summary>
    /// An in-place bubble sort that compares the validfrom strings. It orders campaigns by time
    /// only when every value uses the same zero-padded, year-first layout.
    /// </summary>
    public List<Data> SortCampaigns(List<Data> data)
    {
	    for (int i = 0; i < data.Count - 1;i++) {
            for (int j = 0; j < data.Count - i-1 ; j++)
            {
                print("String.Compare(data[" + j + "].validfrom, data[" + (j+1) + "].validfrom)"+string.Compare(data[j].validfrom, data[j + 1].validfrom));
                // Swaps neighbours whose earlier entry compares greater. For "B" then "A" the pair
                // swaps, giving "A" then "B". The same list instance is returned.
                if (string.Compare(data[j].validfrom, data[j + 1].validfrom) == 1)
	            {
	                Data temp = data[j];
	                data[j] = data[j + 1];
	                data[j + 1] = temp;
	            }
            }
        }

	    return data;
    }

	
    /// <summary>
    /// The response envelope. Success decides whether Data is read, and Message is only logged.
    /// </summary>
    public class CampaignRootObject {
        public int Status { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        public List<Data> Data { get; set; }
    }
    // ---------- End Campaign---------
	
	
	public System.DateTime endDatePaytmCampaign;
	
	
	/// <summary>
	/// Set by run and askPermissionIndividual, and holds the observer from the latest permission
	/// request.
	/// </summary>
	private AskPermissionObserver AskPermissionObserverFromRun;
	
}
/// <summary>
/// Ad frequency values from the game config, filled in onApiInit. oversAndWickets is not assigned
/// here.
/// </summary>
public class GetNumbersOfOverAndWickets
{
   public string oversAndWickets;
   public int ad_after_over;
   public int ad_after_wicket;
   public bool isSuccess;
}

/// <summary>
/// An empty component with no behaviour of its own.
/// </summary>
public class BeltarixVideoButton : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
