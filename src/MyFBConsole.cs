/*
 * Wraps the Facebook SDK for login, friend invites and sharing, and pays coin rewards for some of
 * them. One instance survives scene loads and is reached through mFB. Awake starts SDK
 * initialisation, and Start fetches the profile picture when a session already exists. Login and
 * invite store the caller's callback in a field and start the SDK call. The SDK's reply then runs
 * that callback once and clears it. Invite replies and the two-argument wall post are parsed from
 * their raw results to decide whether coins are awarded.
 */
using System;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using Facebook.MiniJSON;
using System.Linq;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public sealed class MyFBConsole : MonoBehaviour
{
	

	public int coinsToAwardOnFirstLogin;

	public AndroidJavaObject context;

	public static MyFBConsole mFB;

	VoidCallback callWhenFBLoggedIn;
	VoidCallback callWhenFBInviteCompleted;
	public string firstName;
	public bool silhouette;
	public string url;

	/// <summary>
	/// A second copy destroys itself and its object, so mFB keeps the first instance. Both the
	/// component and its GameObject are kept across scene loads.
	/// </summary>
	void Awake()
	{
		if (mFB != null)
		{
			if (mFB != this)
			{
				Destroy(this); //Destroy others if not yourself
				DestroyImmediate(this.gameObject);  //Destroy game object in case editor script is attached to a game object to edit changes.
				return;
			}
			return;
		}
		DontDestroyOnLoad(this);  //make a game object which doesnt go to the scene next time.
		DontDestroyOnLoad(this.gameObject);
		mFB = this;

		Debug.Log("MyFBConsole:Awake:  0 ");
		if (!FB.IsInitialized)
		{
			Debug.Log("MyFBConsole:Awake:  1 ");
			this.CallFBInit();
		}

		Debug.Log("FB.IsLoggedIn"+FB.IsLoggedIn.ToString());

	}

	void Start()
	{
		// Only when a session already exists are the Graph requests sent and the token shown.
		// DispName ignores its result, while GetPicture fills the user's sprite.
		if (FB.IsLoggedIn)
		{
			Debug.Log("Already Logged in");
			FB.API("/me?fields=id,name,email", HttpMethod.GET, DispName, new Dictionary<string, string>());

			FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture);

			AccessToken at = AccessToken.CurrentAccessToken;
			MyFbManager.intance.token.text = at.TokenString;
		}
		else
		{
			Debug.Log("Not Logged in");
		}
	}
	private void CallFBActivateApp()
	{
		FB.ActivateApp();
	}

	public void CallFBInit()
	{
		FB.Init(this.OnInitComplete, this.OnHideUnity);
	}

	private void OnInitComplete()
	{
		StartCoroutine(WaitForInitialisation());
	}

	/// <summary>
	/// Polls once a second until the SDK reports it is initialised, then records an app activation.
	/// It keeps waiting for as long as that does not happen.
	/// </summary>
	public IEnumerator WaitForInitialisation()
	{
		while (true)
		{
			if (FB.IsInitialized)
			{
				this.CallFBActivateApp();
				break;
			}

			yield return new WaitForSeconds(1);
		}
	} 

	private void OnHideUnity(bool isGameShown)
	{
	}

	#region OppoPicGet
	/// <summary>
	/// Downloads the opponent's 128 by 128 square picture and hands it to matchmaking as a sprite
	/// pivoted at its bottom-left corner.
	/// </summary>
	public IEnumerator GetOppoPic(string oppoFbID)
	{
		WWW www1 = new WWW("http://graph.facebook.com/" + oppoFbID + "/picture?type=square&height=128&width=128");

		yield return www1;
		 
		PvPMatchMaking.inst.oppoProfileImageFB = Sprite.Create(www1.texture, new Rect(0, 0, 128, 128), new Vector2());
	}

	#endregion

	/// <summary>
	/// The callback is stored before the connectivity check; with no connection only a message is
	/// shown. When already logged in it runs at once; otherwise LoginCallback runs it after the
	/// login dialog.
	/// </summary>
	public void FBLoginBtn(VoidCallback vc)
	{
		callWhenFBLoggedIn = vc;
		if (Application.internetReachability != NetworkReachability.NotReachable) { 
			if (!FB.IsLoggedIn)
			{
				var perms = new List<string>() { "public_profile", "email", "user_friends" };
				FB.LogInWithReadPermissions(perms, LoginCallback);
			}
			else
			{
				vc();
			}
		}
		else
		{
			NotificationMessage.nm.ComeAndShow("Please Check Your Internet Connection");
		}
	}

	void DispName(IResult result)
	{
	}

	/// <summary>
	/// On success the same sprite serves as the user's picture and as the PvP profile picture.
	/// </summary>
	void GetPicture(IGraphResult result)
	{
		
		if (result.Error == null && result.Texture != null)
		{
			MyFbManager.intance.userPic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
			PvPManager.instance.userProfilePic =  MyFbManager.intance.userPic.sprite;
		}
	}


	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{

			// AccessToken class will have session details
			var aToken = AccessToken.CurrentAccessToken;
			// Print current access token's granted permissions
			foreach (string perm in aToken.Permissions)
			{
				Debug.Log(perm);
			}

		}
		else
		{
			Debug.Log("User cancelled login");
		}

	     
	}

	public void FacebookLogout()
	{
		FB.LogOut();
	}
	/// <summary>
	/// The black screen is hidden whatever the result. The callback is cleared after use so a later
	/// login does not run it again. The stored counter rises on every successful login, and coins
	/// are given only when it reads 0. The first login stores 1, and later ones skip the reward.
	/// </summary>
	void LoginCallback(IResult result)
	{
		BlackScreen.bs.gameObject.SetActive(false);

		if (FB.IsLoggedIn)
		{
			if (callWhenFBLoggedIn != null)
			{
				callWhenFBLoggedIn();
				callWhenFBLoggedIn = null;
			}
			int isFirstTime = PlayerPrefs.GetInt("IsFirstFBLogin", 0);
			if (isFirstTime == 0)
			{
				CoinManagement.instance.addCoins(coinsToAwardOnFirstLogin);
				NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins by Logging in through FaceBook", coinsToAwardOnFirstLogin));
			}
			isFirstTime++;
			PlayerPrefs.SetInt("IsFirstFBLogin", isFirstTime);

		}
	}

	public delegate void VoidCallback();

	/// <summary>
	/// With no connection an alert is shown and the stored callback is not run. Any exception from
	/// building or sending the request is caught and dropped.
	/// </summary>
	public void Invite(VoidCallback vc)
	{
		callWhenFBInviteCompleted = vc;

		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ModalPanel.Instance().Alert("You don't have internet connection.", () =>
			{

				SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			},"OKAY");
			return;
		}

		try
		{
			CallAppRequestAsFriendSelector();
		}
		catch (System.Exception e)
		{
			
		}
	}
	//below are strings If Invite dailog options
	public string FriendSelectorTitle = " INVITATION"; //" should not be removed
	/// <summary>
	/// These fields feed CallAppRequestAsFriendSelector. Empty strings mean no recipient limit or
	/// no exclusions, and the filter text is parsed as a JSON array.
	/// </summary>
	public string FriendSelectorMessage = "INVITE YOU TO PLAY Epic Cricket";
	public string FriendSelectorFilters = "[\"app_non_users\"]";
	public string FriendSelectorData = "{}";
	public string FriendSelectorExcludeIds = "";
	public string FriendSelectorMax = "10";

	/// <summary>
	/// Each optional setting falls back to null when empty or unparsable. FriendSelectorMax "10"
	/// becomes 10 and "abc" becomes null. ExcludeIds "1,2" becomes two ids. The filter JSON must
	/// decode to a list, or filters stays null.
	/// </summary>
	void CallAppRequestAsFriendSelector()
	{
		int? maxRecipients = null;
		if (FriendSelectorMax != "")
		{
			try
			{
				maxRecipients = Int32.Parse(FriendSelectorMax);
			}
			catch (System.Exception e)
			{

			}
		}


		string[] excludeIds = (FriendSelectorExcludeIds == "") ? null : FriendSelectorExcludeIds.Split(',');

		List<object> filters = null;
		if (!String.IsNullOrEmpty(FriendSelectorFilters))
		{
			try
			{
				filters = Json.Deserialize(FriendSelectorFilters) as List<object>;
			}
			catch (System.Exception e)
			{
			}
		}

		FB.AppRequest(FriendSelectorMessage, null, filters, excludeIds, maxRecipients, FriendSelectorData, FriendSelectorTitle, this.inviteCallBack);
	}

	/// <summary>
	/// The stored callback runs before the result is checked, so it fires even for a null or failed
	/// reply. The reward is 3 coins per recipient, so inviting 4 friends gives 12.
	/// </summary>
	protected void inviteCallBack(IAppRequestResult result)
	{
		
		 if (callWhenFBInviteCompleted != null)
		{
			callWhenFBInviteCompleted();
			callWhenFBInviteCompleted = null;
		}


		if (result == null)
		{
			return;
		}

		if (result.Error == null && result.To != null && result.To.Count() > 0)
		{
			if (SimpleJSON.JSON.Parse(result.RawResult)["to"].ToString() == "")
			{
				return;
			}
			else
			{
				int c = result.To.Count()*3;
				CoinManagement.instance.addCoins(c);
				NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins for Inviting Friends To Play",c));
			}
		}
	}

	public Texture2D profilePicTex2d;
	VoidCallback fbApiCallCompletedCallback;
	public string sharedFromString;

	//get dp
	IEnumerator getDP()
	{
		// Downloads the image at url into profilePicTex2d, then runs the callback set by CallFBAPI
		// once and clears it.
		WWW www = new WWW(url);
		yield return www;
		//set texture 2d to dp variable...	
		profilePicTex2d = www.texture;
		if (fbApiCallCompletedCallback != null)
		{
			fbApiCallCompletedCallback();
			fbApiCallCompletedCallback = null;
		}
	} 

	/// <summary>
	/// Sets full volume only while the stored sound preference is on; otherwise the volume is left
	/// as it is.
	/// </summary>
	public void SetSoundstate()
	{
		 
		//in start based on presaved sound state
		if (Prefences.p.IsSoundActive()) //on
		{ 
			AudioListener.volume = (1);
		}
	}

	/// <summary>
	/// Silences output only while the preference still reads on; when it reads off the volume is
	/// untouched.
	/// </summary>
	public void MuteSound()
	{
		//on sound state change
		if (Prefences.p.IsSoundActive())
		{
			AudioListener.volume = (0);
		}

	}


	//facebook other methods
	public void CallFBAPI(VoidCallback vc)
	{
		// Only stores the callback; getDP is what later runs and clears it.
		fbApiCallCompletedCallback = vc;
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}

	//calls facebook dailog to share
	public void postOnWall(string str1, string str2)
	{
		// Shares the store link with the given title and description. The button sound plays even
		// when the no-connection alert stops the share.
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ModalPanel.Instance().Alert("You don't have internet connection.", () =>
			{

				SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			},"OKAY");
			return;
		}

		FB.ShareLink(
		new Uri("https://play.google.com/store/apps/details?id=com.example.epiccricket&hl=en"),

			contentTitle: str1,
			contentDescription: str2,
			photoUrl: new Uri("https://images.example/EpicCricket1024.png"),
			callback: this.shareCallBack
		);
	}
	//Protected Methods
	protected void shareCallBack(IShareResult result)
	{
		
		// Coins are given only when the reply has no error and its JSON holds a "posted" value
		// whose text contains "true" in any letter case. The reward is a fixed 50 coins.
		if (result == null)
		{
			return;
		}

		if (result.Error == null)
		{
			var dict = JsonReader.Deserialize(result.RawResult) as Dictionary<string, object>;

			if (!dict.ContainsKey("posted"))
			{
				return;
			}


			object o;
			if (dict.TryGetValue("posted", out o))
			{
				if (o.ToString().ToLower().Contains("true"))
				{
					CoinManagement.instance.addCoins(50);
					NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins for sharing on Facebook", 50));
				}
			}
		}
	}


	//for PhotoShareNews
	public void postOnWall(string contentTitle,string contentDescription,string imageUrl, string link)
	{
		// Runs the same connectivity check as the two-argument version, but the share's outcome is
		// only logged and no coins are given.
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ModalPanel.Instance().Alert("You don't have internet connection.", () =>
			{

				SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			},"OKAY");
			return;
		}

		FB.ShareLink(
			new Uri(link),

			contentTitle: contentTitle,
			contentDescription: contentDescription,
			photoUrl: new Uri(imageUrl),
callback: (IShareResult callback) =>
        {
            

            if (callback != null) {
				if (!string.IsNullOrEmpty(callback.Error))
				{
					Debug.LogError("Error Response:\n" + callback.Error);
				}
				else if (callback.Cancelled)
				{
					Debug.LogError("Cancelled Response:\n" + callback.RawResult);
				}
				else if (!string.IsNullOrEmpty(callback.RawResult))
				{
					Debug.LogError("Success Response:\n" + callback.RawResult);
				}
				else
				{
					Debug.LogError("Empty Response\n");
				}

             
                // Each reply is first logged by kind; a non-null Error then ends handling before
                // the JSON is read.
                if (callback.Error != null)
                {
                    Debug.LogError("response fail .. :" + callback.ToString());
                    return;
                }

                var dict = JsonReader.Deserialize(callback.RawResult) as Dictionary<string, object>;

                if (!dict.ContainsKey("posted"))
                {
                    Debug.LogError(" Didn't post ---- ");
                    return;
                }

                object o;
                if (dict.TryGetValue("posted", out o))
                {
                    if (o.ToString().ToLower().Contains("true"))
                    {
                        Debug.LogError("FB Shared!!!!!");
					}
                }
            }
		});


	}

	//share seperately
	public void postOnFeed(string contentTitle, string contentDescription, string imageUrl, string link)
	{
		// Uses the feed dialog instead of a link share, with an empty tag id and an empty final
		// string argument. Its reply is handled like the four-argument postOnWall's, without
		// rewards.
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ModalPanel.Instance().Alert("You don't have internet connection.", () =>
			{

				SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			},"OKAY");
			return;
		}
		FB.FeedShare(
			"",//toId - A User ID or Username to tag.
			new Uri(link),
			"Epic Cricket",
			contentTitle,
			contentDescription,
			new Uri(imageUrl), "",
			callback: (IShareResult callback) =>
			 {
				 if (callback != null)
				 {
					 if (!string.IsNullOrEmpty(callback.Error))
					 {
						 Debug.LogError("Error Response:\n" + callback.Error);
					 }
					 else if (callback.Cancelled)
					 {
						 Debug.LogError("Cancelled Response:\n" + callback.RawResult);
					 }
					 else if (!string.IsNullOrEmpty(callback.RawResult))
					 {
						 Debug.LogError("Success Response:\n" + callback.RawResult);
					 }
					 else
					 {
						 Debug.LogError("Empty Response\n");
					 }


					 if (callback.Error != null)
					 {
						 Debug.LogError("response fail .. :" + callback.ToString());
						 return;
					 }

					 var dict = JsonReader.Deserialize(callback.RawResult) as Dictionary<string, object>;

					 if (!dict.ContainsKey("posted"))
					 {
						 Debug.LogError(" Didn't post ---- ");
						 return;
					 }

					 object o;
					 if (dict.TryGetValue("posted", out o))
					 {
						 if (o.ToString().ToLower().Contains("true"))
						 {
							 Debug.LogError("FB Shared!!!!!");
						 }
					 }
				 }
			 });


	}
 
}
