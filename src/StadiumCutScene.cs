/*
 * Runs the pre-match stadium cut scene. StartCutScene fills the match-info panels through
 * SetDataInUI, shows the opening panel, picks one of two opening camera placements and hands the
 * camera to CamManager. Each frame, UpdateCutScene advances a seconds counter and drives the
 * camera through updateCam. At about eight seconds it swaps to a random close-up shot and the
 * conditions panel. Past eighteen seconds, or right after a click, the CutSceneEnd coroutine plays
 * the transition and flags the scene as ended, after which EndCutScene releases the camera, hides
 * the panels and stops commentary. switchCam sets the start pose of a style, and updateCam must
 * get the same style number to animate from that pose.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StadiumCutScene : CutScene
{
	public static StadiumCutScene instance;
	public GameObject cam;
	public UnityEngine.Camera camera;
	public Transform[] waypoint1,waypoint2,waypoint3,waypoint4;
	public GameObject lookTarget;
	public Transform[] lookAtPath1, lookAtPath2, lookAtPath3, lookAtPath4;
	public GameObject LiveEvent;
	public GameObject TodayCondition;
	public Text Overs;
	public Text wicketsAvailable;
	public Text Difficulty;
	public Text Stadium;
	public Text MatchType;
	public Text Weather;
	public Text Pitch;
	public Text Temp;
	public Text Rain;
	public Text Humidity;
	public Text Wind;
	public Image UserFlag;
	public Image OppFlag;
	public Image UserFlag1;
	public Image OppFlag1;
	public Text UserTeamName1;
	public Text UserTeamName2;
	public Text oppTeamName1;
	public Text oppTeamName2;

	[Header("ECL League")]
	public Image EcLImage;
	public GameObject ECLParent;
	
	/// <summary>
	/// Shot selector shared by switchCam and updateCam: 0 or 1 for the opening shots, 10 to 12 for
	/// the close-ups; any other value leaves the camera where it is.
	/// </summary>
	public int cameraStyle=0;
	/// <summary>
	/// Seconds elapsed in the scene, also used as the clock for the close-up interpolation; it
	/// jumps to 10 at the shot change and to 50 on a click.
	/// </summary>
	float counter;
	/// <summary>
	/// Keeps the transition effect to a single play while CutSceneEnd is started again every frame
	/// after the end time.
	/// </summary>
	private bool TransitionPlayed;

	[Header("PVP Match Screen")] 
	public GameObject pvpMatchVsScreen = null;
	public Text userName = null;
	public Text opponentName = null;
	public Text userStarText = null;
	public Text opponentStarText = null;
	public Text userSkillPoints = null;
	public Text opponentSkillPoints = null;

	public void SetDataInUI()
	{
		Overs.text = Match.mmd.noOfOvers.ToString();
		// Powers are rebuilt from the mode and overs only for a fresh match; a resumed save keeps
		// the powers it already had, and the wickets text below reads from them.
		if (!SaveMode.instance.isUserPlayingSaveMode)
		{
			Match.mmd.powers = RewardedVideoPowers.initialiseValues(Match.mmd.gameMode, Match.mmd.noOfOvers);
		}

		wicketsAvailable.text = Match.mmd.powers.displayAvailableWickets().ToString();
		Difficulty.text = Match.mmd.difficulty;
		Stadium.text = Match.mmd.stadiumName.name.ToUpper();
		string match = "";
		// A live event overrides the mode label; mode names not listed in the switch leave the
		// label empty.
		if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
		{
			match = "Live Event Match";
		}
		else
        {
			
			switch (Match.mmd.gameMode.name)
			{
				case "Quick":
					match = "Quick Match";
					break;
				case "OneDay":
					match = "One Day Match";
					break;
				case "T2o":
					match = "T20 Match";
					break;
				case "TestMatch":
					match = "Test Match";
					break;
				case "TournamentBlitz":
					// The tournament manager is looked up by object name on every call.
					TournamentManager _trnMgr = GameObject.Find("TournamentManager").GetComponent<TournamentManager>();
					match = _trnMgr.currentTournamentConfig.name.ToUpper();
					break;
				case "cashWinMode":
					match = CashLeagueContestHandler.instance.currentSelectedContest.contestName;
					break;
				case "Multiplayer":
                    match = "Multiplayer Match";
                    break;
					
			}
		}
     

		MatchType.text = match.ToUpper();
		UserFlag.sprite = Match.mmd.yourTeam.flag;
		OppFlag.sprite = Match.mmd.opponentTeam.flag;
		UserFlag1.sprite = Match.mmd.yourTeam.flag;
		OppFlag1.sprite = Match.mmd.opponentTeam.flag;
		UserTeamName1.text = Match.mmd.yourTeam.fullName.ToUpper().ToUpper();
		UserTeamName2.text = Match.mmd.yourTeam.fullName.ToUpper().ToUpper();
		oppTeamName1.text = Match.mmd.opponentTeam.fullName.ToUpper().ToUpper();
		oppTeamName2.text = Match.mmd.opponentTeam.fullName.ToUpper().ToUpper();
		UnityEngine.Random.Range(0, 5);
	
		if(CashLeagueContestHandler.instance.isECLModePlaying)
		{
			ECLParent.SetActive (true);
			// campaignID is treated as one-based, so campaign 1 uses the first entry of
			// campaignImage.
			EcLImage.sprite = ECLContestScreen.instance.campaignImage[CashLeagueContestHandler.instance.currentSelectedContest.campaignID - 1];
		}

		if (Match.mmd.isNightMode)
		{
			Weather.text = "CLEAR";
		}
		else
		{
			Weather.text =Weather.text = "SUNNY";
		}

		Pitch.text = Match.mmd.stadiumPitchCondition.name.ToString();
		// The remaining conditions are cosmetic random values; integer Random.Range excludes its
		// upper bound, so temperature reads 30 to 39 C, rain 0 to 11% and wind 0 to 7 KM/H.
		Temp.text = UnityEngine.Random.Range(30, 40) + " C";
		Rain.text = UnityEngine.Random.Range(0, 12) + "%";
		Humidity.text = UnityEngine.Random.Range(20, 40) + "%";
		Wind.text = UnityEngine.Random.Range(0, 8) + " KM/H";
	}

	void Awake()
	{
		instance = this;
		// Caches the Camera component so switchCam can set the field of view directly.
		camera = cam.GetComponent<UnityEngine.Camera>();
	}

	void Start()
	{
		cutSceneEnded = false;
		canFinishCutScene = false;
		// The scene stays hidden until StartCutScene activates it.
		this.gameObject.SetActive(false);
	}

	void endTween()
	{
		this.gameObject.SetActive(false);
	}

	public override void StartCutScene()
	{
		SetDataInUI();
		LiveEvent.SetActive(true);

		// Activate pvp stadium screen.
		if (PvPManager.instance.isUserPlayingPvPMode) {
			pvpMatchVsScreen.SetActive (true);

			// Update user data.
			userName.text = PvPManager.instance.gameData.userProfile.name;
			userStarText.text = PvPManager.instance.gameData.userProfile.stars.ToString ();
			userSkillPoints.text = PvPManager.instance.selfProfile.teamSkillPoints.ToString();

			opponentName.text = PvPManager.instance.opponentProfile.name;
			opponentStarText.text = PvPManager.instance.opponentProfile.stars.ToString ();
			opponentSkillPoints.text = PvPManager.instance.opponentProfile.teamSkillPoints.ToString ();
        }

		CommentryAudio.ca.StadiumRoamWelcome();
		cutSceneEnded = false;
		this.gameObject.SetActive(true);
		TransitionPlayed = false;
		// The integer range excludes 2, so the opening shot is style 0 or 1.
		cameraStyle = UnityEngine.Random.Range(0,2);
		CamManager.cm.activateCutSceneCam(cam);
		switchCam(cameraStyle);
	}

	public override void UpdateCutScene()
	{
		updateCam(cameraStyle);

		// A click pushes the counter past 18, which ends the scene at this frame's check and skips
		// the conditions panel if it has not shown yet.
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			counter = 50;
		}
		counter += UnityEngine.Time.deltaTime;
		
		// The 8 to 9 window fires once: counter is moved to 10, so later frames miss it. 10 is
		// also the start point of the close-up interpolation, and the new style is 10, 11 or 12.
		if (counter > 8 && counter <9 )
		{
			counter = 10;
			cameraStyle = UnityEngine.Random.Range(10,13);
			switchCam(cameraStyle);
			LiveEvent.SetActive(false);
			TodayCondition.SetActive(true);
        }
		
		
		// This runs every frame from here on, so CutSceneEnd is started repeatedly; cutSceneEnded
		// becomes true half a second after the first start.
		if (counter > 18)
		{
					StartCoroutine(CutSceneEnd());
		}
	}

	IEnumerator CutSceneEnd()
	{
		if (!TransitionPlayed)
		{
			TransitionEffectManager.TEM.PlayTransitionEffect(0);
			TransitionPlayed = true;
		}
		
		yield return new WaitForSeconds(0.5f);
		cutSceneEnded = true;
	}

	public override void EndCutScene()
	{
		CamManager.cm.deactivateCutSceneCam(cam);
		LiveEvent.SetActive(false);
		TodayCondition.SetActive(false);
		endTween();
		CommentryAudio.ca.clearBufferAndStop();
		// Records that the scene has played, after the camera, panels and commentary are released.
		hasShownCutScene = true;
	}

	public override void resetCutscene()
	{
		UnityEngine.Debug.Log("StadiumCutScene: resetCutscene()");
		// Marks the scene as finished and not shown without touching the camera or panels.
		cutSceneEnded = true;
		hasShownCutScene = false;
	}


	public void switchCam(int cameraStyle)
	{
		// Sets the starting field of view, position and rotation for a style; these poses match
		// the start points that updateCam interpolates from.
		if (cameraStyle==0)
		{
			camera.fieldOfView = 60;
			cam.transform.position = new Vector3(-78.96f,8.94f,-49.16f);
			cam.transform.rotation = UnityEngine.Quaternion.Euler(1.627351f, 51.98200f, 0);
		}
		else if (cameraStyle == 1)
		{
			camera.fieldOfView = 48.6f;
			cam.transform.position = new Vector3(-54.82f,0.70900f,38.308f);
			cam.transform.rotation = UnityEngine.Quaternion.Euler(350.750f, 99.07000f, 1.37700f);
		}
		else if (cameraStyle == 10)
		{
			camera.fieldOfView = 27f;
			cam.transform.position = new Vector3(3.14f,4.80f,21.4f);
			cam.transform.rotation = UnityEngine.Quaternion.Euler(15.463f, 194.311f, 0);
		}
		else if (cameraStyle == 11)
		{
			camera.fieldOfView = 60;
			cam.transform.position = new Vector3(-5f,0.9f,5.8f);
			cam.transform.rotation = UnityEngine.Quaternion.Euler(7.4146f,64.73f, 0.547000f);
		}
		else if (cameraStyle == 12)
		{
			camera.fieldOfView = 21f;
			cam.transform.position = new Vector3(-0.98f,0.83f,16.4f);
			cam.transform.rotation = UnityEngine.Quaternion.Euler(3.55f, 175.53f, 0.373f);
		}
	}

	public void updateCam(int cameraStyle)
	{
		if (cameraStyle == 0)
		{
			// Opening shots slide sideways along the camera's right axis at one unit per second
			// while the rotation is pinned each frame.
			cam.transform.position = cam.transform.position + cam.transform.right * UnityEngine.Time.deltaTime * 1;
			cam.transform.rotation = UnityEngine.Quaternion.Euler(1.627351f, 51.98200f, 0);
		}
		else if (cameraStyle == 1)
		{
			cam.transform.position = cam.transform.position + cam.transform.right * UnityEngine.Time.deltaTime * 1;
			cam.transform.rotation = UnityEngine.Quaternion.Euler(350.750f, 99.07000f, 1.37700f);
		}
		else if (cameraStyle == 10)
		{
			// Close-ups interpolate over counter 10 to 18 with t = (counter - 10) / 8. At counter
			// 14, t is 0.5, so z is 21.4 + (12.6 - 21.4) * 0.5 = 17.0. Lerp and Slerp clamp t to
			// 0..1, so a jump to 50 holds the end pose.
			cam.transform.position = UnityEngine.Vector3.Lerp(new Vector3(3.14f,4.80f,21.4f),new Vector3(3.1f,4.8f,12.6f),(counter-10)/8f);
			cam.transform.rotation = UnityEngine.Quaternion.Slerp(UnityEngine.Quaternion.Euler(15.463f, 194.311f, 0.00f),
																  UnityEngine.Quaternion.Euler(21.768f, 194.3118f, 0.00f), (counter - 10) / 8f);	
		}
		else if (cameraStyle == 11)
		{
			cam.transform.position = UnityEngine.Vector3.Lerp(new Vector3(-5f,0.9f,5.8f),new Vector3(-1.77f,0.9f,5.8f),(counter-10)/8f);
			cam.transform.rotation = UnityEngine.Quaternion.Slerp(UnityEngine.Quaternion.Euler(7.4146f, 64.73f, 0.547000f),
																  UnityEngine.Quaternion.Euler(7.414950f, 20.66000f, 0.540700f), (counter - 10) / 8f);	
		}
		else if (cameraStyle == 12)
		{
			cam.transform.position = UnityEngine.Vector3.Lerp(new Vector3(-0.98f,0.83f,16.4f),new Vector3(-0.98f,0.83f,10.4f),(counter-10)/8f);
			cam.transform.rotation = UnityEngine.Quaternion.Slerp(UnityEngine.Quaternion.Euler(3.55f, 175.53f, 0.373f),
																  UnityEngine.Quaternion.Euler(3.55f, 175.53f, 0.373f), (counter - 10) / 8f);	
		}
	}
}
