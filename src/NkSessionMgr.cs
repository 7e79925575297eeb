/*
 * Owns the game's single server client and login session, and keeps them across scenes. Startup
 * restores a saved token or falls back to device login, registering on first run. Each path ends
 * in SessionHandler, which connects, saves the token and fetches the profile. Disconnect and pause
 * handlers drive reconnection. The matchmaking methods queue the player, fill empty seats with
 * bots and join a tournament. Pending client callbacks are executed from Update, so this object
 * must stay alive and updating.
 */
using Nakama;
using Nakama.TinyJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NkSessionMgr : MonoBehaviour
{
	public const string ServerHost = "game-server.example";
	public const int ServerPort = 7350;
	public const string ServerKey = "<server-key>";
	public const string HttpKey = "<http-key>";
	const bool ServerSsl = true;

	/// <summary>
	/// The same client reference is handed to user in the constructor and passed to the storage and
	/// RPC helpers on each call.
	/// </summary>
	public INClient _client;
	public string userId = null;
	public MlUser user;
	public LocalUserProfile profile;
	/// <summary>
	/// Set only in a successful Connect callback. It is cleared by the disconnect handlers, by
	/// Reconnect and at the start of a restore, and most methods test it to tell whether a live
	/// session exists.
	/// </summary>
	public INSession _session = null;

	/// <summary>
	/// Counts reconnect attempts across ReconnectPopupAndWait and Reconnect; any successful connect
	/// resets it to 0.
	/// </summary>
	private uint _reconnectCount = 0;
	private const int MaxReconnectAttempts = 5;
	/// <summary>
	/// Seconds between the session expiry checks in Update.
	/// </summary>
	private const int reconnectTime = 2;
	private bool _doReconnect = true;

	/// <summary>
	/// Static instance assigned in Awake.
	/// </summary>
	public static NkSessionMgr mgr;

	public string advertisingId = null;
	public string fcmTokenId = null;
	public bool isAdvertisingIdAvailable = false;

	/// <summary>
	/// Builds the client in the constructor, which Unity runs before Awake, and gives user the same
	/// client. Both timeouts are 6000.
	/// </summary>
	public NkSessionMgr() : base()
	{
		var builder = new Nakama.NClient.Builder(ServerKey)
		  .Host(ServerHost)
		  .Port(ServerPort)
		  .SSL(ServerSsl)
		  .ConnectTimeout((uint)6000)
		  .Timeout((uint)6000);
		INClient _client = new NManagedClient(builder.Build());
		this._client = _client;

		user = new MlUser();
		user._client = this._client;
		Debug.Log("obtain _client OBJ");
	}
	//---------------------Initialisation--------------------------
	void Awake()
	{
		// The static instance is set first, and DontDestroyOnLoad keeps the session and client
		// alive through scene loads.
		mgr = this;
		DontDestroyOnLoad(this);
		// A profile saved under nk.user_profile is restored here. fetchUserProfile later writes
		// into this same object, so it is expected to exist by then.
		if (PlayerPrefs.HasKey("nk.user_profile"))
		{
			this.profile = JsonUtility.FromJson<LocalUserProfile>(PlayerPrefs.GetString("nk.user_profile"));
		}
	}
	/// <summary>
	/// Startup entry point: try the saved token, otherwise log in by device. The listeners are
	/// installed whichever path ran, so later disconnects go to the reconnect flow.
	/// </summary>
	public void RestorSessionAndConnectElseLoginOrRegister()
	{
		Debug.Log("RestorSessionAndConnectElseLoginOrRegister()");
		RestoreSessionAndConnect();
		if (this._session == null)
		{
			Debug.Log("RestorSessionAndConnectElseLoginOrRegister() :: _session == null ");
			LoginOrRegister();
		}
		AddDisconnectListner();
	}

	private void RestoreSessionAndConnect()
	{
		Debug.Log("RestoreSessionAndConnect()");
		// _session is cleared first so callers can test it afterwards. The method returns early
		// when there is no saved token or the token has expired, leaving login to the caller.
		this._session = null;
		var authToken = PlayerPrefs.GetString("nk.session");
		if (string.IsNullOrEmpty(authToken)) { return; }
		// Rebuilds a session object from the stored token and checks expiry against UTC time
		// before any connect is tried.
		INSession session = NSession.Restore(authToken);
		DateTime time = System.DateTime.UtcNow;
		if (session.HasExpired(time)) {
			Debug.Log("RestoreSessionAndConnect()> session.HasExpired");
			return;
		}
		SessionHandler(session);
	}

	private void LoginOrRegister()
	{
		LoginD(false);
	}

	/// <summary>
	/// Resolves the device id once and caches it under nk.id. Later calls read the cache and invoke
	/// success right away, while the first call waits for the asynchronous advertising-id request.
	/// Whatever id arrives is stored, and isAdvertisingIdAvailable becomes true on both paths.
	/// </summary>
	public void getDeviceId(Action success)
	{
		Debug.Log("NkSessionMgr::getDeviceId()");
		string deviceID = PlayerPrefs.GetString("nk.id");
		if (string.IsNullOrEmpty(deviceID))
		{
			Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, errorMsg) => {
				deviceID = advertisingId;
				PlayerPrefs.SetString("nk.id", deviceID);
				this.advertisingId = advertisingId;
				deviceID = advertisingId;
				isAdvertisingIdAvailable = true;
				Debug.LogError("NkSessionMgr::advertisingId: " + advertisingId +
					 "  errormessage: " + errorMsg +
					 " trackingEnabled: " + trackingEnabled);
				success.Invoke();
			});
		}
		else
		{
			this.advertisingId = deviceID;
			Debug.Log("NkSessionMgr::getDeviceId() : playerPrefs :" + deviceID);
			isAdvertisingIdAvailable = true;
			Debug.Log("NkSessionMgr::using advertising id from prefrences : " + this.advertisingId);
			success.Invoke();
		}
	}
	/// <summary>
	/// Device login with the advertising id. With onlyLogin false, a successful login also tries to
	/// link Google and an unknown account leads to registration. With onlyLogin true, as Reconnect
	/// uses it, neither happens and an unknown user just ends the attempt.
	/// </summary>
	private void LoginD(bool onlyLogin = false)
	{
		Debug.Log("NkSessionMgr::LoginD()");
		getDeviceId(() => {
			if (isAdvertisingIdAvailable)
			{
				var auth = NAuthenticateMessage.Device(advertisingId);
				_client.Login(auth,
						 (session) => // On success
					 {
						 Debug.Log("NkSessionMgr::Player  Logged in successfully DEVICE_ID");
						 if (!onlyLogin)
						 {
							 LinkGoogleID();
						 }
						 SessionHandler(session);
					 },
							  (error) => // On error
					 {
						 // UserNotFound is the expected first-run outcome; only other errors go to
						 // ErrorHandler.
						 if (error.Code == ErrorCode.UserNotFound)
						 {
							 Debug.Log("NkSessionMgr::NotRegistered");
							 if (!onlyLogin)
							 {
								 RegisterDevice(advertisingId);
							 }
						 }
						 else
						 {
							 ErrorHandler(error);
						 }
					 }
				 );
			}
		});
	}

	/// <summary>
	/// Google login. On success the device id is linked to the same account; an unknown Google user
	/// falls back to device login.
	/// </summary>
	private void LoginG()
	{
		Debug.Log("LoginG() oauth");
		var auth = NAuthenticateMessage.Google(oAuthToken());
		_client.Login(auth,
			 (session) => // On success
		 {
			 Debug.Log("NkSessionMgr::Player  Logged in successfully Unity OAuthTOken");
			 LinkDeviceID();
			 SessionHandler(session);
		 },
						  (error) => // On error
		 {
			 Debug.Log("Error");
			 if (error.Code == ErrorCode.UserNotFound)
			 {
				 Debug.Log("NkSessionMgr::NotRegistered");
				 LoginD();
			 }
			 else
			 {
				 Debug.LogFormat("NkSessionMgr::ERROR logging Using OAuth::SomeOtherError1 Error: code '{0}' with '{1}'.", error.Code, error.Message);
				 ErrorHandler(error);
			 }
		 }
	 );
	}

	/// <summary>
	/// Creates an account for the device id, then links Google and connects. UserRegisterInuse
	/// falls back to LoginD with that device id.
	/// </summary>
	private void RegisterDevice(string deviceId)
	{
		_client.Register(
			 NAuthenticateMessage.Device(deviceId),
			 (session) => // On success
			 {
				 Debug.Log("NkSessionMgr::Player's Registration successful, DEVICE_ID");
				 LinkGoogleID();
				 SessionHandler(session);
			 },
			 (error) => // On fail
			 {
				 if (error.Code == ErrorCode.UserRegisterInuse)
				 {
					 Debug.Log("NkSessionMgr::Will never be reached because, we are attempting register after login failed");
					 LoginD();
				 }
				 else
				 {
					 ErrorHandler(error);
				 }
			 }
		);
	}

	/// <summary>
	/// Attaches the device id to the logged-in account. Failures are only logged and leave the
	/// session untouched.
	/// </summary>
	void LinkDeviceID()
	{
		getDeviceId(() =>{
			if (isAdvertisingIdAvailable)
			{
				_client.Send(
					NSelfLinkMessage.Device(advertisingId),
					(done) =>
					{
						Debug.Log("NkSessionMgr::Successfully linked DEVICE_ID to current user.");
					},
					(err) =>
					{
						Debug.LogErrorFormat("NkSessionMgr::LinkDeviceID err::Error: code '{0}' with '{1}'.", err.Code, err.Message);
					});
			}
		});
	}
	/// <summary>
	/// Link Google ID to the current User.
	/// </summary>
	void LinkGoogleID()
	{
		if (isOAuthAvailable())
		{
			_client.Send(
				NSelfLinkMessage.Google(oAuthToken()),
				(done) =>
				{
					Debug.Log("NkSessionMgr::Successfully linked GOOGLE to current user.");
				},
				(err) =>
				{
					Debug.LogErrorFormat("NkSessionMgr::Error: code '{0}' with '{1}'.", err.Code, err.Message);
				}
				);
		}
	}
	/// <summary>
	/// Common end of every login path. The token is saved before connecting so a restart can
	/// restore it. A failed connect deletes it, so the next start goes straight to login instead of
	/// reusing that token. On success the session becomes current, the reconnect count resets and
	/// the profile fetch starts.
	/// </summary>
	private void SessionHandler(INSession session)
	{
		Debug.Log("NkSessionMgr::SessionHandler");
		Debug.Log("NkSessionMgr::Session received.");
		PlayerPrefs.SetString("nk.session", session.Token);

		_client.Connect(session,
		 (done) => // On success
			{
				if (done)
				{
					_session = session;
					Debug.Log("NkSessionMgr::Session connected.");
					_reconnectCount = 0;
					PlayerPrefs.SetString("nk.session", session.Token);
					userId = _session.Id;
					fetchUserProfile();
					Debug.Log(" user ID:::  " + userId);
				}
				else
				{
					PlayerPrefs.DeleteKey("nk.session");
					Debug.Log("<color=blue><b>SessionHandler() UnAble To Connect _client.Connect()</b></color>");
				}
				Debug.Log("connect: " + done);
			});
	}

	float sessionCheckTimer = 0;
	/// <summary>
	/// The managed client's queued callbacks are executed here every frame, which is where the
	/// login, connect and RPC callbacks in this class get run.
	/// </summary>
	void Update()
	{
		((NManagedClient)this._client).ExecuteActions();

		sessionCheckTimer += Time.deltaTime;
		// The timer resets after passing reconnectTime, so the expiry check runs roughly every 2
		// seconds.
		if (sessionCheckTimer > reconnectTime)
		{
			if (_session != null)
			{
				_session.HasExpired(DateTime.Now);
			}
			sessionCheckTimer = 0;
		}
	}

	private void OnApplicationQuit()
	{
		if (_session != null)
		{
			 _client.Disconnect();
		}
	}

	//Reconnect on disconnect event
	private void ReconnectPopupAndWait()
	{
		Debug.Log("ReconnectPopupAndWait()");
		if (Application.loadedLevelName == "GameSceneG" && !Match.mmd.isMultiplayerMatch)
		{
			//too late to reconnect - graceperiod over
			return;
		}
		if (Application.loadedLevelName == "GameSceneG" && Match.mmd.isMultiplayerMatch)
		{ //for multiplayer - immediate mandatory continuous reconnect 
			// Each disconnect in a multiplayer game scene starts a Reconnect coroutine, until the
			// count reaches MaxReconnectAttempts (5) without a successful connect resetting it.
			// After that the player is sent to the main menu.
			if (_reconnectCount < MaxReconnectAttempts)
			{
				_reconnectCount++;
				StartCoroutine(Reconnect());
			}
			else
			{
				Debug.Log("Max reconnects reached OR reconnecting is not allowed ");
				ModalPanel.Instance().Toast("Connection lost",
					"Unable to reconnect", () =>
					{ ModalPanel.Instance().ClosePanel(); profile.removeUpdateListners(); Application.LoadLevel("MainMenu"); },
					"ok");
			}
		}
		else
		{
			// Outside the game scene no reconnect is tried. The player confirms a toast, the
			// profile's update listeners are removed and the main menu loads.
			ModalPanel.Instance().Toast("Connection lost",
				"Unable to reconnect",
				() => {
					ModalPanel.Instance().ClosePanel();
					profile.removeUpdateListners();
					Application.LoadLevel("MainMenu");
				},
				"ok");
		}
	}
	public IEnumerator closeAfterSomeTime()
	{
		yield return new WaitForSeconds(3);
	}
	/// <summary>
	/// Waits 10 seconds, then, if still in the game scene, reconnects with the existing _session
	/// without logging in again. Success resets the count, saves the token again and refetches the
	/// profile. _session must be non-null.
	/// </summary>
	public IEnumerator tryReconnectionInGameSceneAfterSomeTime()
	{
		yield return new WaitForSeconds(10);
		if (Application.loadedLevelName == "GameSceneG")
		{
			_client.Connect(_session,
		 (done) => // On success
			{
				if (done)
				{
					Debug.Log("NkSessionMgr::tryReconnectionInGameSceneAfterSomeTime()");
					_reconnectCount = 0;
					PlayerPrefs.SetString("nk.session", _session.Token);
					userId = _session.Id;
					fetchUserProfile();
					Debug.Log("connect: " + done);
				}
				else
				{
					Debug.Log("NkSessionMgr::tryReconnectionInGameSceneAfterSomeTime() done=" + done);
				}
			});
		}
	}
	/// <summary>
	/// Installs the multiplayer handlers: disconnects go through the reconnect flow and client
	/// errors through ErrorHandler. RemoveDisconnectListner undoes the disconnect part.
	/// </summary>
	public void AddDisconnectListner()
	{
		Debug.Log("AddDisconnectListner");
		_client.OnDisconnect = disconnectListner;
		_client.OnError = (error) => { ErrorHandler(error); };
	}
	/// <summary>
	/// Swaps in a handler that only clears _session, so a disconnect no longer starts reconnection
	/// or shows the lost-connection toast. OnError is left unchanged.
	/// </summary>
	public void RemoveDisconnectListner()
	{
		_client.OnDisconnect = null;
		_client.OnDisconnect = (evt) => { Debug.Log("OnDisconnect SinglePlayer"); _session = null; };
	}
	/// <summary>
	/// Makes the reconnect decision first, then clears _session so other code sees no live session.
	/// </summary>
	void disconnectListner(INDisconnectEvent evt)
	{
		Debug.Log("NkSessionMgr::Disconnected from server.");
		Debug.Log("OnDisconnect Multiplayer");
		ReconnectPopupAndWait();
		_session = null;
	}
	/// <summary>
	/// Disconnect handler stashed during a pause so that resume can put it back.
	/// </summary>
	Action<INDisconnectEvent> cachedDisconnectListner = null;
	/// <summary>
	/// On pause, the current disconnect handler is stashed and replaced by a no-op before
	/// disconnecting, so this deliberate disconnect does not start the reconnect flow or show a
	/// toast. On resume, the stashed handler is restored first and then the same session
	/// reconnects. Both branches need a session.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		MyDebug._log("OnApplicationPause()"+ isPaused);
		if (isPaused && _session != null)
		{
			cachedDisconnectListner = _client.OnDisconnect;
			Debug.Log("OnPause disconnect " + cachedDisconnectListner.GetInvocationList().Length);
			_client.OnDisconnect = (evt) => { Debug.Log("OnDisconnect Empty");};
			_client.Disconnect();
		}
		else if (!isPaused && _session != null)
		{
			_client.OnDisconnect = cachedDisconnectListner;
			_client.Connect(_session);
		}
	}
	/// <summary>
	/// Runs only in the game scene while the match summary panel is hidden, after a 5-second wait.
	/// Each pass tries the saved token and then device login with onlyLogin true, waits 10 seconds
	/// and counts one attempt. Example: entered with _reconnectCount 1, the loop stops after its
	/// fifth pass (count 6 &gt; 5), about 55 seconds in, and shows the toast if still unconnected.
	/// </summary>
	public IEnumerator Reconnect()
	{
		Debug.Log("Reconnect()");
		yield return new WaitForSeconds(5f);
		if (Application.loadedLevelName == "GameSceneG" &&  MatchSummary.ms != null && !MatchSummary.ms.screenPanel.activeSelf)
		{
			Debug.Log("RestorSessionAndConnectElseLoginOrRegister()");
			this._session = null;
			while (_session == null)
			{
				// With no network, the pass only shows a message but still counts as an attempt.
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					NotificationMessage.nm.ComeAndShow("Please check your internet connection");
				}
				else
				{
					RestoreSessionAndConnect();
					if (this._session == null)
					{
						Debug.Log("Reconnect() :: _session == null ");
						LoginD(true);
					}
				}
				yield return new WaitForSeconds(10f);
				_reconnectCount++;

				// Success shows up as _session being set by SessionHandler's connect callback
				// during the 10-second wait.
				if (this._session != null)
				{
					_reconnectCount = 0;
					break;
				}
				else if (this._session == null && _reconnectCount > 5)
				{
					break;
				}
			}
			if (_session == null)
			{
				Debug.Log("Max reconnects reached OR reconnecting is not allowed ");
				ModalPanel.Instance().Toast("Connection lost",
					"Unable to reconnect",
					() => { ModalPanel.Instance().ClosePanel(); profile.removeUpdateListners(); Application.LoadLevel("MainMenu"); },
					"ok");
			}
		}
	}


	/// <summary>
	/// Only runtime exceptions whose message contains ConnectFailure or NameResolutionFailure show
	/// an alert; every other error ends here with no feedback.
	/// </summary>
	private static void ErrorHandler(INError err)
	{
		if (err.Code == ErrorCode.RuntimeException && err.Message.Contains("ConnectFailure"))
		{
			ModalPanel.Instance().Alert("Connection Error", () => { }, "OKAY");
		}
		if (err.Code == ErrorCode.RuntimeException && err.Message.Contains("NameResolutionFailure"))
		{
			ModalPanel.Instance().Alert("Connection Error", "Please check your internet connection", () => { }, "OKAY");
		}
	}
	/////////////////////////
	//-------------------UTILITY FUNCTIONS ----------------------
	/////////////////////////
	//-------------------Setup or remove listener ----------------------
	public void SetupMatchmakeListener(Config tournamentConfig, Action<MpTournament> callback, Action<INError> error)
	{
		// Must be installed before DoMatchMakingRequest, which calls this handler directly with
		// null for a pool of one. The handler clears the ticket, adds bots until the list reaches
		// the config's no_of_user and sends the join request, whose result reaches callback.
		Debug.Log("NkSessionMgr::SetupMatchmakeListener()");
		_client.OnMatchmakeMatched = (matched) =>
		{
			Debug.Log("NkSessionMgr::OnMatchmakeMatched");
			Debug.Log("NkSessionMgr::Matchmaker found an opponent.");

			_matchmakeTicket = null;
			List<string> usersList = new List<string>();
			if (matched != null)
			{
				// Example: no_of_user 4 with two matched players gives botsReq 2, and the list
				// then holds the two matched ids followed by the two bot ids.
				int matchCount = matched.Presence.Count;
				// Bots required = total_players in tournament - players found in matchmaking 
				int botsReq = tournamentConfig.no_of_user - matchCount;

				// Get Bots...
				BotManager.getBots(botsReq, false, (bots) =>
				{
					if (bots != null && bots.Length < botsReq)
					{
						error(new NError("insuffecientBots"));
					}

					foreach (var user in matched.Presence)
					{
						Debug.LogFormat("NkSessionMgr::Presence initial state: User '{0}' is in the match.", user.UserId);
						usersList.Add(user.UserId);
					}

					for (int i = 0; i < bots.Length; i++)
					{
						Debug.LogFormat("NkSessionMgr::Presence initial state: User BOT '{0}' is in the match.", bots[i].user_id);
						usersList.Add(bots[i].user_id);    //adding adding bot id
					}
					// The match id is taken from the matchmaker's token through
					// getMatchIdFromMatchToken.
					TournamentJoinRequest joinRequest = new TournamentJoinRequest(usersList, tournamentConfig.name, getMatchIdFromMatchToken(matched.Token.Token));

					GameRPCs.instance.RPC_JoinTournament(_client, joinRequest, callback, error);
				});
			}
			else
			{
				// Matches found with matchmaking - null means single player.. 1 player in tournament
				// Bots required = total_players in tournament - 1 (player)
				int botsReq = tournamentConfig.no_of_user - 1;

				// Get Bots...
				BotManager.getBots(botsReq, false, (bots) =>
				{
					if (bots != null && bots.Length < botsReq)
					{
						error(new NError("insuffecientBots"));
					}

					// The local user goes first, then the bots; for example, no_of_user 4 needs 3
					// bots.
					usersList.Add(userId);
					for (int i = 0; i < bots.Length; i++)
					{
						Debug.LogFormat("NkSessionMgr::Presence initial state: User BOT '{0}' is in the match.", bots[i].user_id);
						usersList.Add(bots[i].user_id);    //adding adding bot id
					}
					// With no matchmaker token, the match id is built locally from the current
					// tick count and a random float between 1e9 and 1e10.
					TournamentJoinRequest joinRequest = new TournamentJoinRequest(usersList, tournamentConfig.name, DateTime.Now.Ticks + " - " + UnityEngine.Random.Range(1e9f, 1e10f));

					GameRPCs.instance.RPC_JoinTournament(_client, joinRequest, callback, error);
					Debug.Log("NkSessionMgr:: JOIN REQUEST" + JsonUtility.ToJson(joinRequest));
				});
			}
		};
	}
	/// <summary>
	/// Non-null while this client sits in the matchmaking pool. It blocks new requests and is what
	/// CancelMatchMaking removes.
	/// </summary>
	public INMatchmakeTicket _matchmakeTicket = null;
	public void DoMatchMakingRequest(string tournament_name, int poolSize, Action<INError> error_unableToSetupMatchMakingRequest)
	{
		// A second request while already queued is ignored. A pool of one skips the server and
		// calls the matched handler with null, which takes the single-player path.
		if (_matchmakeTicket == null)
		{
			if (poolSize == 1)
			{
				this._client.OnMatchmakeMatched(null);
				return;
			}
			var builder = new Nakama.NMatchmakeAddMessage.Builder(poolSize);
			// The tournament name is both the property key and its only value, so requests are
			// tagged by tournament.
			builder.AddProperty(tournament_name, new HashSet<string>() { tournament_name });
			_client.Send(builder.Build(),
				(ticket) =>
				{
					_matchmakeTicket = ticket;
					Debug.Log("NkSessionMgr::Added to the pool by Matchmaker");
				},
				(error) =>
				{
					Debug.Log("NkSessionMgr::error_unableToSetupMatchMakingRequest");
					error_unableToSetupMatchMakingRequest(error);
					Debug.LogErrorFormat("NkSessionMgr::Send error : code '{1}' with '{0}'.", error.Message, error.Code);
				});
		}
	}

	/// <summary>
	/// Sends a remove message for the current ticket. The ticket is cleared on success and also on
	/// BadInput, so a stale ticket cannot block a new request; other errors keep it.
	/// </summary>
	public void CancelMatchMaking(Action<bool> success, Action<INError> err)
	{
		var msg_Mtch = NMatchmakeRemoveMessage.Default(_matchmakeTicket);
		_client.Send(msg_Mtch,
			(done) =>
			{
				_matchmakeTicket = null;
				Debug.Log("NkSessionMgr::Matchmaking stopped.");
				success(done);
			},
			(error) =>
			{
				Debug.LogErrorFormat("NkSessionMgr::Send error: code '{1}' with '{0}'.", error.Message, error.Code);
				if (error.Code == ErrorCode.BadInput)
				{
					// This case happens when match is in the process of finding
					this._matchmakeTicket = null;
				}
				err(error);
			});
	}

	/// <summary>
	/// Decodes the second dot-separated segment of the token as base64url JSON. '-' and '_' become
	/// '+' and '/', and '=' pads the length up to a multiple of 4, so a 22-character segment
	/// becomes 24. The result is element 5 after splitting on quotes, which is the third quoted
	/// string, so it depends on the field order of the payload. A token without a second segment
	/// throws.
	/// </summary>
	public string getMatchIdFromMatchToken(string token)
	{
		var jsonSeriPart = token.Split('.')[1];
		var base64Str = jsonSeriPart.Replace('-', '+').Replace('_', '/');
		var totalPaddingNeeded = (Math.Ceiling(base64Str.Length / 4.0) * 4);
		base64Str = base64Str.PadRight(Convert.ToInt32(totalPaddingNeeded), '=');
		var jsonString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64Str));
		string matchIdJST = jsonString.Split('"')[5];
		return matchIdJST;
	}

	/// <summary>
	/// Writes the fetched data into the existing profile object instead of replacing it, marks it
	/// dirty, then sends advertisingId and fcmTokenId. Errors go to ErrorHandler.
	/// </summary>
	public void fetchUserProfile()
	{
		Debug.Log("NkSessionMgr::fetchUserProfile()");
		DataStorage.fetchUserProfile(_client,
							(profile) =>
							{
								this.profile.setData(profile);
								this.profile.Dirty();
								Debug.Log("NkSessionMgr::fetchUserProfile SUCCESS : " + JsonUtility.ToJson(this.profile));
								checkAndUpdateGoogleAdvertId();
							},
							(error) =>
							{
								Debug.Log("NkSessionMgr::fetchUserProfile ERROR :");
								ErrorHandler(error);
							});
	}
	public void checkAndUpdateGoogleAdvertId()
	{
		Debug.Log("ADVERTISING ID NEW" + advertisingId);
		DataStorage.addGoogleAdvertId(_client, advertisingId, fcmTokenId);
	}
	public bool isOAuthAvailable() { return false; }
	/// <summary>
	/// Returns null when no PlayServicesScript instance exists; otherwise returns its oAuth value,
	/// which may be empty.
	/// </summary>
	public string oAuthToken()
	{
		if (PlayServicesScript.instance == null)
		{
			Debug.Log("authtoken gp : PlayServicesScript=null");
			return null;
		}
		else
		{
			Debug.Log("authtoken gp : " + (string.IsNullOrEmpty(PlayServicesScript.instance.oAuth) ? "empty" : "present"));
			return PlayServicesScript.instance.oAuth;
		}
	}
}
