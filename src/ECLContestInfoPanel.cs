/*
 * Drives the contest-details screen: Set fills the title, rules text, team flags and prize list
 * from a LiveActiveContest, then chooses the countdown or expired layout based on the contest
 * status, and finally loads the leaderboard. The leaderboard comes from the cached
 * CashLeagueApiHandler data when its ID matches the contest, or otherwise from the server through
 * NoInternetHandler and the leaderboardApi callbacks, which both end in initData.
 * onClickPlayButton copies the contest rules into Match.mmd and loads the game scene. A MEC timer
 * refreshes the countdown and calls Set again when it stops, so the panel re-renders under the
 * contest's new status.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MEC;
using UnityEngine.Serialization;

public class ECLContestInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; InitLeaderboardData and leaderboardApi read the contest through this
	/// reference rather than through this.
	/// </summary>
	public static ECLContestInfoPanel instance;
	public Image userFlagImage, oppoFlagImage;
	public LiveActiveContest contest;
#region  Ui data
	public TextMeshProUGUI Txt_title;
	[Header("Left Panel")]
	public TextMeshProUGUI Txt_contestRules;
	public TextMeshProUGUI Txt_yourRank, Txt_bestScore;
	public Button BTN_Leaderboard;
	[Header("Right Panel")]
	public TextMeshProUGUI Txt_timeCounter;
	public TextMeshProUGUI Txt_expired;
	public Button BTN_Play;
	[Header("Prize Pool Data")]
	[FormerlySerializedAs("poolPrize")]
	public Text Txt_PrizePool;
	public GameObject prizePoolContent;
	public GameObject prizePoolItem;
	[Header("Leaderboard Data item")]
	public GameObject leaderboardContent;
	public ContestInfoLeaderboardItemData LeaderboardItemData;
	public ContestInfoLeaderboardItemData userLeaderboardData;
	public Animator lbdAnimator;
	public GameObject noLeaderboardobject;
	[SerializeField] private GameObject loadingObj;
	[SerializeField] private GameObject errorObj;
	[SerializeField] private Image IMG_Campaign;
#endregion
	private int overs;
	private string difficulty;
	private int availableWickets;
	private Team yourTeam;
	private Team opponentTeam;
	/// <summary>
	/// Set to true only by showLeaderboardPanel; NoInternetLeaderboardCallback reads it to choose
	/// between leaving the screen and showing the error panel.
	/// </summary>
	bool errorCall = false;

	System.DateTime endTime;

	void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// A Pending contest is not shown at all and sends the user back to the dashboard before any
	/// field is touched.
	/// </summary>
	public void Set(LiveActiveContest _contest)
	{
		if (_contest.GetStatus() == "Pending")
		{
			ECLDashboard.instance.OnBackFromContestInfoScreen();
			return;
		}
		contest = _contest;
		IMG_Campaign.sprite = CashLeagueContestHandler.instance.CampaignSprites(contest.campaignID);
		Txt_title.text = contest.contestName.ToUpper();
		// Uses the singular or plural noun by count, e.g. 1 over with 3 wickets gives "1 over" and
		// "3 wickets.".
		Txt_contestRules.text=contest.contestInfo.info+" in a match of\n"+"<b>"+contest.contestRules.overs+((contest.contestRules.overs>1)?" overs ":" over ")
		+"</b>"+"with "+"<b>"+contest.contestRules.availableWickets+((contest.contestRules.availableWickets>1)?" wickets.":" wicket.")+"</b>";

		Txt_yourRank.text = "";
		Txt_bestScore.text = "";
		yourTeam = AllTeamData.atd.getTeamFromShortName(contest.contestRules.yourTeam);
		opponentTeam = AllTeamData.atd.getTeamFromShortName(contest.contestRules.oppoTeam);
		userFlagImage.sprite = yourTeam.flag;
		oppoFlagImage.sprite = opponentTeam.flag;
		Txt_PrizePool.text = "₹" + contest.totalWinnings;
		// Clears earlier rows so that calling Set again, for example from the timer, does not
		// duplicate the prize entries.
		DestroyOldELements();
		for (int i = 0; i < contest.winningsPerRank.Length; i++)
		{
			generatePrizePoolScrollView(contest.winningsPerRank[i]);
		}
		if (contest.GetStatus() == "Active")
		{
			Txt_expired.gameObject.Hide();
			Txt_timeCounter.transform.parent.gameObject.Show();
			BTN_Play.gameObject.Show();
			// The countdown compares against DateTime.Now, so the end time is converted to local
			// time first.
			endTime = contest.endDateTime.ToLocalTime();
			Timing.RunCoroutine(TimerCoroutine());
			lbdAnimator.speed = 1;
			lbdAnimator.SetBool("isOut", false);
		}
		else if (contest.GetStatus() == "Declared")
		{
			Txt_timeCounter.transform.parent.gameObject.Hide();
			Txt_expired.gameObject.Show();
			// For a finished contest the leaderboard slides in straight away, at double animation
			// speed.
			lbdAnimator.speed = 2;
			lbdAnimator.SetBool("isOut", true);
			BTN_Play.gameObject.Hide();
		}
		InitLeaderboardData();
	}
	public void onClickPlayButton()
	{
		CashLeagueContestHandler.instance.currentSelectedContest = contest;
		// The values are read back from the handler's currentSelectedContest, which was just set
		// to this contest, and are cached in fields before the scene setup.
		overs = CashLeagueContestHandler.instance.currentSelectedContest.contestRules.overs;
		difficulty = CashLeagueContestHandler.instance.currentSelectedContest.contestRules.difficulty;
		availableWickets = CashLeagueContestHandler.instance.currentSelectedContest.contestRules.availableWickets;

		loadStartGame_PayTM(yourTeam, opponentTeam, overs, difficulty, availableWickets);
	}
	void loadStartGame_PayTM(Team _yourTeam, Team oppoTeam, int _overs, string _difficulty, int _availableWickets)
	{
		MyDebug._cashModeLog("PaytmModeMatchSettings::loadStartGame_PayTM() exitted");
		SaveMode.instance.isUserPlayingSaveMode = false;
		Match.mmd.noOfOvers = _overs;
		Match.mmd.difficulty = _difficulty;
		Match.mmd.gameMode = GameMode.ecl;
		Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(_difficulty, Match.mmd.gameMode.allowedDifficulties);
		Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[0];
		Match.mmd.gameMode.mode = Mode.FULLGAME;
		// Each bowler may bowl a fifth of the overs, clamped to 1..10: 2 overs gives 0 and becomes
		// 1, 20 gives 4, and 60 gives 12 and becomes 10.
		Match.mmd.overLimitPerBowler = Mathf.Clamp(Match.mmd.noOfOvers / 5, 1, 10);
		Match.mmd.yourTeam = _yourTeam;
		Match.mmd.opponentTeam = oppoTeam;
		Match.mmd.isMultiplayerMatch = false;

		Match.mmd.stadiumName = StadiumName.MELBOURNE;

		Match.mmd.gameMode.defaultPitchType = PitchType.getPitch(Match.mmd.gameMode.pitchTypeD);
		Match.mmd.gameMode.defaultMatchTime = MatchTime.getMatchtime(Match.mmd.gameMode.matchTimeD);
		Match.mmd.stadiumPitchCondition = Match.mmd.gameMode.defaultPitchType;
		Match.mmd.stadiumMatchCondition = Match.mmd.gameMode.defaultMatchTime;
		Match.mmd.isNightMode = false;
		// Must run after gameMode is assigned, because it writes into that mode's availableWickets
		// array.
		SetupWickets(Match.mmd.gameMode, _overs, _availableWickets);

		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		Match.mmd.CommentrySwictchable();
		// A fresh key per match start; the analytics event below reports the contest winnings, the
		// cached rank, the campaign and the current wallet balance.
		Match.mmd.matchUniqueKey = MyMath.getUniqueKey();
		AnalyticsEventSystem.instance.MatchStart(GameModeEventsTags.ECL.ToString(), new ECLMatchEventAttributes(CashLeagueContestHandler.instance.currentSelectedContest.totalWinnings.ToString(),
		CashLeagueContestHandler.instance.currentSelectedContest.userStats.userRank,
		CashLeagueContestHandler.instance.currentSelectedContest.campaignName,
		WalletManager.instance.GetCurrentBalance().ToString(), false));
		ScreenManager.sm.LoadGameScene("GameSceneG");
	}
	/// <summary>
	/// Finds the index of selectedOvers in allowedOvers and stores the wicket count at the same
	/// index in availableWickets. For allowedOvers {2, 5, 10} with 5 overs, index 1 is written. If
	/// the overs value is not listed, nothing changes.
	/// </summary>
	void SetupWickets(GameMode mode, int selectedOvers, int noOfWickets)
	{
		int inx = 0;
		while (inx < mode.allowedOvers.Length)
		{
			if (mode.allowedOvers[inx] == selectedOvers)
			{
				break;
			}
			inx++;
		}
		if (inx < mode.allowedOvers.Length)
		{
			mode.availableWickets[inx] = noOfWickets;
		}
	}
#region  event listeners
	public void showLeaderboardPanel()
	{
		// An error panel that is still visible means the last fetch failed, so opening the panel
		// forces a server reload instead of using the cache.
		if (errorObj.activeSelf)
		{
			errorCall = true;
			InitLeaderboardData(errorCall);
		}
		lbdAnimator.SetBool("isOut", true);
		BTN_Leaderboard.interactable = false;
	}
	public void hideLeaderboardPanel()
	{
		BTN_Leaderboard.interactable = true;
		lbdAnimator.SetBool("isOut", false);
	}
#endregion
#region  ecl prize pool
	/// <summary>
	/// Destroy is deferred until the end of the frame, so childCount stays the same during the loop
	/// and each child is visited.
	/// </summary>
	void DestroyOldELements()
	{
		for (int i = 0; i < prizePoolContent.transform.childCount; i++)
		{
			Destroy(prizePoolContent.transform.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// Each entry has the form "rank:prize"; for example, "1st:500" becomes a row reading "1ST" and
	/// "₹500".
	/// </summary>
	public void generatePrizePoolScrollView(string rankPrizeString)
	{
		Debug.Log("----------------***** " + rankPrizeString);
		GameObject obj = Instantiate(prizePoolItem, prizePoolContent.transform);
		obj.GetComponent<ECLPrizePoolItem>().rankText.text = getRank(rankPrizeString).ToUpper() + "";
		obj.GetComponent<ECLPrizePoolItem>().prizeAmountText.text = "₹" + getPrize(rankPrizeString);
		obj.Show();
	}

	string getRank(string rankString)
	{
		string[] arr = rankString.Split(':');
		if (arr.Length > 0)
		{
			return arr[0];
		}
		else return "";
	}
	string getPrize(string prizeString)
	{
		string[] arr = prizeString.Split(':');
		// With no colon there is no second part, and the prize text is just the currency sign.
		if (arr.Length > 1)
		{
			return arr[1];
		}
		else return "";
	}
#endregion
#region ecl content data
	/// <summary>
	/// The parameter shadows the errorCall field. Passing true skips the cache check and always
	/// fetches from the server. The loading indicator is shown before any path and is hidden in
	/// initData or in an error path.
	/// </summary>
	public void InitLeaderboardData(bool errorCall = false)
	{
		userLeaderboardData.gameObject.Hide();
		noLeaderboardobject.Hide();
		errorObj.Hide();
		loadingObj.Show();
		DestroyOldLeaderboardELements();

		if (errorCall)
		{
			Debug.LogError("error call------------");
			ECLLeaderboardApiCall();
			return;
		}
		// Leaderboard data is cached for one leaderboard ID at a time; a match reuses it without a
		// request.
		if (instance.contest.leaderboardID == CashLeagueContestHandler.instance.currentLeaderboardID)
		{
			Debug.LogError("load from local");
			initData(CashLeagueApiHandler.instance.cashLeagueLeaderboard);
			return;
		}

		ECLLeaderboardApiCall();
		Debug.LogError("Load from server--------");
	}

	void NoInternetLeaderboardCallback()
	{
		Debug.Log($"Called NoInterCallback------ errorCall: {errorCall}");
		// During the initial load, having no connection closes the screen; on a retry from the
		// leaderboard button, the error panel is shown instead.
		if (!errorCall)
		{
			ECLDashboard.instance.OnBackFromContestInfoScreen();
			return;
		}
		noLeaderboardobject.Hide();
		loadingObj.Hide();
		errorObj.Show();
	}

	void ECLLeaderboardApiCall()
	{
		// Hands NoInternetHandler the fetch action, a retry that calls this method again, and the
		// no-connection callback, along with the heading and message strings.
		NoInternetHandler.NoInternetHandlerChoice(() => getEclLeaderBoard(), () => ECLLeaderboardApiCall()
		, () => NoInternetLeaderboardCallback(), WebRequestConstants.no_internet_heading,
		WebRequestConstants.no_internet_message, false, false);
	}
	void getEclLeaderBoard()
	{
		StartCoroutine(leaderboardApi());
	}
	public IEnumerator leaderboardApi()
	{
		// Starts the request as its own coroutine and yields one frame, so this coroutine ends
		// before the response arrives. The lambdas below run when the request completes.
		StartCoroutine(CashLeagueApiHandler.instance.CashLeagueLeaderboard(instance.contest.contestName, instance.contest.contestID, "10", CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID, instance.contest.leaderboardID, CashLeagueContestHandler.instance.userProfile.Result.payload.userID, CashLeagueContestHandler.instance.userProfile.Result.payload.access_token, (CashLeagueLeaderboard callback) =>
		{
			if (callback != null)
			{
				PvpLoadingScreen.instance.Hide();
				// Records which leaderboard is now cached, so that a later InitLeaderboardData for
				// the same contest can skip the request.
				CashLeagueContestHandler.instance.currentLeaderboardID = contest.leaderboardID;
				BTN_Leaderboard.interactable = true;
				PvpLoadingScreen.instance.Hide();
				CashLeagueApiHandler.instance.cashLeagueLeaderboard = callback;
				// Index 1 of leaderboardUserData is the entry read for the current user; the Count
				// > 1 check guards that index. The rank and best score are written to both this
				// contest and the handler's selected contest, which the play analytics later
				// reads.
				if (callback.Result.payload.leaderboardUserData.Count > 1)
				{
					contest.userStats.userRank = (callback.Result.payload.leaderboardUserData[1] == null) ? 0 : callback.Result.payload.leaderboardUserData[1].rank;
					contest.userStats.userBestScore = (callback.Result.payload.leaderboardUserData[1] == null) ? 0 : callback.Result.payload.leaderboardUserData[1].score;
					CashLeagueContestHandler.instance.currentSelectedContest.userStats.userRank = (callback.Result.payload.leaderboardUserData[1] == null) ? 0 : callback.Result.payload.leaderboardUserData[1].rank;
					CashLeagueContestHandler.instance.currentSelectedContest.userStats.userBestScore = (callback.Result.payload.leaderboardUserData[1] == null) ? 0 : callback.Result.payload.leaderboardUserData[1].score;
				}
				else
				{
					contest.userStats.userRank = 0;
					contest.userStats.userBestScore = 0;
				}
				Debug.LogError($"Leaderboard Data loaded for contest...." + contest.contestID + contest.contestName);
				initData(CashLeagueApiHandler.instance.cashLeagueLeaderboard);
			}
		}
		, (ECLError isError) =>
		{
			if (isError.isError)
			{
				// Error code 293 returns immediately and 295 breaks, both leaving the loading
				// state as it is; any other code restores the button and shows an error.
				if (isError.errorCode == 293L)
				{
					return;
				}
				else
				{
					switch(isError.errorCode)
					{
						case 295L:
							break;
						default:
						{
							PvpLoadingScreen.instance.Hide();
							BTN_Leaderboard.interactable = true;
							Debug.LogError("isError " + isError.errorCode + isError.errorMsg);
							// A declared contest has no countdown to fall back on, so a failure
							// shows an alert whose OK button returns to the dashboard.
							if (contest.GetStatus() == "Declared")
							{
								ModalPanel.Instance().Alert(WebRequestConstants.server_error_heading, WebRequestConstants.server_error_msg, () => {ECLDashboard.instance.OnBackFromContestInfoScreen();}, "OK");
								return;
							}
							NotificationMessage.nm.ComeAndShow("UNABLE TO FETCH LEADERBOARD!");
							loadingObj.Hide();
							noLeaderboardobject.Hide();
							errorObj.Show();
							break;
						}
					}
				}
			}
			else
				return;
		}));
		yield return null;
	}
	void initData(CashLeagueLeaderboard lbData)
	{
		loadingObj.Hide();
		// The null-conditional makes a null leaderboardData list take the "no leaderboard" branch,
		// the same as an empty one.
		if (lbData.Result.payload.leaderboardData?.Count > 0)
		{
			noLeaderboardobject.Hide();
			if (lbData.Result.payload.leaderboardUserData.Count > 1)
			{
				userLeaderboardData.gameObject.Show();
				userLeaderboardData.Set(lbData.Result.payload.leaderboardUserData[1].rank, lbData.Result.payload.leaderboardUserData[1].name, lbData.Result.payload.leaderboardUserData[1].score);
				StartCoroutine(FadeInText());
				Txt_yourRank.text = "YOUR RANK: " + lbData.Result.payload.leaderboardUserData[1].rank;
				Txt_bestScore.text = "BEST SCORE: " + lbData.Result.payload.leaderboardUserData[1].score;
			}
			else
			{
				// Without an entry for the user, the user row shows rank 0 and score 0 under the
				// profile name, and the rank and score texts stay empty as Set left them.
				userLeaderboardData.gameObject.Show();
				userLeaderboardData.Set(0, CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName, 0);
			}
			for (int i = 0; i < lbData.Result.payload.leaderboardData.Count; i++)
			{
				// Rank arrives as a string and must parse as an integer, or int.Parse throws and
				// stops row creation.
				int rank = int.Parse(lbData.Result.payload.leaderboardData[i].rank);
				generateScrollView(rank, lbData.Result.payload.leaderboardData[i].name, lbData.Result.payload.leaderboardData[i].score);
			}
		}
		else
		{
			userLeaderboardData.gameObject.Hide();
			noLeaderboardobject.Show();
		}
		BTN_Leaderboard.interactable = true;
		PvpLoadingScreen.instance.Hide();
	}
	void DestroyOldLeaderboardELements()
	{
		for (int i = 0; i < leaderboardContent.transform.childCount; i++)
		{
			Destroy(leaderboardContent.transform.GetChild(i).gameObject);
		}
	}
	public void generateScrollView(int rank, string name, int score)
	{
		var itemData = Instantiate(LeaderboardItemData, leaderboardContent.transform);
		itemData.Set(rank, name, score);
	}
#endregion

	IEnumerator<float> TimerCoroutine()
	{
		// Starts at a positive 10 seconds only so that the loop is entered; the first pass
		// replaces it with the real remaining time.
		System.TimeSpan t = new System.TimeSpan(0, 0, 0, 10);

		float timePerUpdate = 0.1f;

		while (t >= System.TimeSpan.Zero)
		{
			yield return Timing.WaitForSeconds(timePerUpdate);

			// Stops as soon as the contest is no longer Active; the Set call after the loop then
			// redraws the panel for its new status.
			if (!(contest.GetStatus() == "Active")) break;
			t = endTime - System.DateTime.Now;
			if (t <= System.TimeSpan.Zero) break;
			Debug.Log("------------------|||||||=======>" + t);
			if (t.Days > 0)
			{
				Txt_timeCounter.text = $"{t.Days}" + ((t.Days > 1) ? " DAYS " : " DAY ") + $"{t.Hours}" + ((t.Hours > 1) ? " HRS " : " HR");
				// Only days and hours are shown here, so the next wake-up is set just past the
				// next hour change. For 2d 3h 14m 20s, it waits 14*60+20+1 = 861 seconds.
				timePerUpdate = GetTimeToUpdate(0, t.Minutes, t.Seconds, 1);
			}
			else if (t.Hours > 0)
			{
				Txt_timeCounter.text = $"{t.Hours}" + ((t.Hours > 1) ? " HRS " : " HR ") + $"{t.Minutes}" + ((t.Minutes > 1) ? " MINS" : " MIN");
				// Hours and minutes are shown, so the timer waits the remaining seconds plus 1 to
				// land just past the next minute change.
				timePerUpdate = GetTimeToUpdate(0, 0, t.Seconds, 1);
			}
			else if (t.Minutes > 0)
			{
				Txt_timeCounter.text = $"{t.Minutes}" + ((t.Minutes > 1) ? " MINS " : " MIN ") + $"{t.Seconds}" + " SECS";
				// Once seconds are shown, the timer updates every second.
				timePerUpdate = GetTimeToUpdate(0, 0, 1, 0);
			}
			else
			{
				Txt_timeCounter.text = $"{t.Seconds}" + " SECS";
				timePerUpdate = GetTimeToUpdate(0, 0, 1, 0);
			}
		}
		Set(this.contest);
	}
	/// <summary>
	/// Converts hours, minutes and seconds plus a buffer into one delay in seconds; for example,
	/// (0, 2, 5, 1) gives 126.
	/// </summary>
	float GetTimeToUpdate(float h = 0f, float m = 0f, float s = 0f, float buffer = 0f)
	{
		return (h * 60.0f + m) * 60.0f + s + buffer;
	}
	/// <summary>
	/// Waits one frame after making the texts transparent, then fades them in. Lerp clamps its
	/// factor, so full opacity is reached after 0.2 s, while the loop keeps running to 0.5 s and
	/// then sets alpha to 1 explicitly.
	/// </summary>
	IEnumerator FadeInText()
	{
		Txt_yourRank.alpha = 0;
		Txt_bestScore.alpha = 0;

		yield return null;

		float timer = Time.time;

		while (Time.time - timer < 0.5f)
		{
			Txt_yourRank.alpha = Mathf.Lerp(0.0f, 1.0f, (Time.time - timer) / 0.2f);
			Txt_bestScore.alpha = Mathf.Lerp(0.0f, 1.0f, (Time.time - timer) / 0.2f);
			yield return null;
		}
		Txt_yourRank.alpha = 1;
		Txt_bestScore.alpha = 1;
	}
}
