/*
 * Represents one cricket player as a Unity component: it keeps per-innings batting and bowling
 * figures, applies on-field role setup, and moves the player's transform over time. Most stat
 * properties forward to currentData, which resetAllData points at the first of two
 * PlayerInningData slots and shiftTo3rdInningData moves to the second. addPlayedBall and
 * addBowledBallAndWicketsTaken record a delivery into those figures and adjust the power values.
 * Movement requests funnel into goToPosition and goToPositionRB, which compute a duration from
 * distance and start a lerp on either Unity coroutines or MEC, chosen by
 * SwitchingCoroutine.instance.Switch_To_MEC; cancelGoToPosition stops whichever one is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using VoxelBusters.RuntimeSerialization;

[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
public partial class Player : MonoBehaviour
{
	public PlayerInfo info;
	/// <summary>
	/// Fields marked NonRuntimeSerializedField are skipped by the VoxelBusters runtime serializer;
	/// unmarked fields such as the stats and movement values are included.
	/// </summary>
	[NonRuntimeSerializedField]
	public PlayerRenderer playerRenderer;
	public FieldPosition fieldPosition;
	[NonRuntimeSerializedField]
	public Animator animator;
	[NonRuntimeSerializedField]
	public BatFace bf;

	public Card playerCard;

	public bool playerStillRunning;

	[NonRuntimeSerializedField]
	public BoxCollider playerCollider;

	public string _playerRole;
	public bool isCaptain;
	public bool tempFieldervariable;
	[NonRuntimeSerializedField]
	public Transform rightHandTransform, leftHandTransform, animationBallTransform;
	[NonRuntimeSerializedField]
	public Transform L_toe, R_toe;
	public Vector3 targetPosition;
	public float speed;
	public Vector3 speedV;
	public float runAccel;
	public IEnumerator runningRoutine;
	[NonRuntimeSerializedField]
	public GameObject batInRightHand;

	[NonRuntimeSerializedField]
	public int animationNumber;

	[NonRuntimeSerializedField]
	public Transform batParentTransform;
	Vector3 tempVector;
	float tempFloat;
	/// <summary>
	/// Set only by goToPositionInstantly and cleared by resetAllData and shiftTo3rdInningData; it
	/// marks that the transform was teleported this frame rather than lerped.
	/// </summary>
	bool moveInstantlyInThisFrame;

	public float currentConfidence;
	/// <summary>
	/// Callback stored by every goToPosition and goToPositionRB overload; passing null clears any
	/// earlier one.
	/// </summary>
	public Player.PointerToFunction function;

	/// <summary>
	/// Handle of the move started with Unity's StartCoroutine when Switch_To_MEC is false;
	/// _coroutineReplacingItween is the MEC counterpart.
	/// </summary>
	public Coroutine coroutineReplacingItween;
	[NonRuntimeSerializedField]
	public GameObject[] col;

	[NonRuntimeSerializedField]
	public MEC.CoroutineHandle _coroutineReplacingItween;
	
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _slideAndGetBall_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _innerSlideAndGetBall_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _reachEarlyNormalPick_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _runningPick_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _completedThrow_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _diveAndGrab_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _rForwardInnerPick_Instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _rForwardOuterPick_Instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _catchball_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _followball_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _reachEarlyUnderArmPick_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _reachEarlyInnerPick_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _reachEarlyOuterPick_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _reachEarlyPickOnly_instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _bowlerRunupCoroutine_Instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _bowlerRunupFollowThroughCoroutine_Instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _wkStrafeCoroutine_Instance;
	[NonRuntimeSerializedField]
	private MEC.CoroutineHandle _wkCatchCoroutine_Instance;


	public Vector3 onFinishLookAt;

	/// <summary>
	/// Unity and MEC handles of the look-at routine; cancelGoToPosition stops the one matching the
	/// active scheduler.
	/// </summary>
	public Coroutine lookAtTargetRoutineRefrence;
	[NonRuntimeSerializedField]
	public MEC.CoroutineHandle _lookAtTargetRoutineRefrence;


	Quaternion reqRotRunner;
	Quaternion reqRotBatsman;
	Quaternion reqRotationRB;

	Quaternion revReqRotation;
	Vector3 creasePositionRB;
	public bool runningToPosition;
	int i;

	public bool isControllingInput;
	Vector3 lastFramePos;

	[NonRuntimeSerializedField]
	public Transform targetCrease;
	[NonRuntimeSerializedField]
	public Transform rootTransform;

	Vector3 ballPositionOnPickStart;
	float timeAccumulator;
	float timeToTake;
	public bool isThrowRightHanded;
	public PickType picktype;
	public float pickAnimationDuration;

	Vector3 bouncePoint;
	float fielderRunningSpeed;
	float timeToBounce;
	int animationNo;
	float timeElapsed;
	public Vector3 deltaHandToRootForOneHandCatch;
	public bool isBallInHand;

	public bool isSlidingToGetBall;
	public bool isInnerSlidingToGetBall;
	public float timeToInterceptPoint2;
	public bool isReachEarlyNormalPick;
	Vector3 newThrowAT;

	public bool isDivingToGetBall;
	public float timeToInterceptPoint3;
	float timeToGrab;
	float timePassed;

	public Vector3 NdeltaHandToRoot;
	public Vector3 NinterceptPoint;

	public bool isRunningPick;
	public bool isRForwardInnerPick;
	public bool isRForwardOuterPick;
	public Vector3 interceptionCourse;
	public float timeToInterceptPoint;
	Vector3 v;

	Vector3 positionLastFrame;
	Vector3 target;

	public bool hasStrafed;
	public bool isStrafing;
	public bool isCollecting;
	public bool ballCaughtWK;

	public bool hasCompletedThrowEvent;

	/// <summary>
	/// Two slots: index 0 serves innings 0 and 1, index 1 serves innings 2 and 3 (see getData).
	/// resetAllData creates both.
	/// </summary>
	public PlayerInningData[] inningPairData;
	/// <summary>
	/// Refers to one of the inningPairData entries as the same object, so every stat property below
	/// writes straight into that slot.
	/// </summary>
	public PlayerInningData currentData;
	Vector3 lastDirection;
	/// <summary>
	/// Pose saved by movePlayerOutOfStadium and restored by returnPlayerToStadium; the two are
	/// meant to be called in that order.
	/// </summary>
	Vector3 positionBeforMovingOutOfStadium;
	Quaternion orientationBeforeMovingOutOfStadium;
	/// <summary>
	/// Cleared by resetAllData and by shiftTo3rdInningData.
	/// </summary>
	public bool hasCelebrated50;
	public bool hasCelebrated100;

	/// <summary>
	/// Maps a 0-based innings index to its slot: 0 or 1 gives inningPairData[0], 2 or 3 gives
	/// inningPairData[1]; any other index, including a negative one, returns null, so callers must
	/// handle null.
	/// </summary>
	public PlayerInningData getData (int inningIndex)
	{
		switch (inningIndex) {
		case 0:
		case 1:
			return inningPairData [0];

		case 2:
		case 3:
			return inningPairData [1];

		}
		return null;
	}
	ModelDefination md;

	/// <summary>
	/// Reads and writes the active innings only; match totals come from momPoints, which sums both
	/// slots.
	/// </summary>
	public int runsScored {
		get {
			return currentData.runsScored;
		}
		set {
			currentData.runsScored = value;
		}
	}

	/// <summary>
	/// Each wicket is worth 25 runs: 40 runs and 2 wickets give 40 + 50 = 90.
	/// </summary>
	public static float calcMomPoints (float runs, int wicketsTaken)
	{
		return runs + (wicketsTaken * 25);
	}

	/// <summary>
	/// Sums runs and wickets over both inningPairData slots, whichever one is current, then scores
	/// them with calcMomPoints; e.g. 30 and 12 runs with 1 and 2 wickets give 42 + 75 = 117.
	/// </summary>
	public float momPoints {
		get {

			float runsInMatch = 0;
			int wicketsInMatch = 0;

			for (int i = 0; i < inningPairData.Length; i++) {
				runsInMatch += inningPairData [i].runsScored;
				wicketsInMatch += inningPairData [i].wicketsTaken;
			}

			return calcMomPoints (runsInMatch, wicketsInMatch);
		}
	}

	


	public bool isOut {
		get {
			return currentData.isOut;
		}
		set {
			currentData.isOut = value;
		}

	}

	public string battingStatus {
		get {
			return currentData.battingStatus;
		}
		set {
			currentData.battingStatus = value;
		}


	}

	public int ballsFaced {

		get {
			return currentData.ballsFaced;
		}
		set {
			currentData.ballsFaced = value;
		}
	}

	public List<BallChar> deliveriesPlayed {
		get {
			return currentData.deliveriesPlayed;
		}
		set {
			currentData.deliveriesPlayed = value;
		}
	}

	public List<BallChar> deliveriesBowled {
		get {
			return currentData.deliveriesBowled;
		}
		set {
			currentData.deliveriesBowled = value;
		}
	}

	public int singlesTaken {
		get {
			return currentData.singlesTaken;
		}
		set {
			currentData.singlesTaken = value;
		}
	}

	public int doublesTaken {
		get {
			return currentData.doublesTaken;
		}
		set {
			currentData.doublesTaken = value;
		}
	}

	public int tripplesTaken {
		get {
			return currentData.tripplesTaken;
		}
		set {
			currentData.tripplesTaken = value;
		}
	}

	public int foursHit {
		get {
			return currentData.foursHit;
		}
		set {
			currentData.foursHit = value;
		}
	}

	public int sixesHit {
		get {
			return currentData.sixesHit;
		}
		set {
			currentData.sixesHit = value;
		}
	}

	public int noBallsBowled {
		get {
			return currentData.noBallsBowled;
		}
		set {
			currentData.noBallsBowled = value;
		}
	}

	public int wideBallsBowled {
		get {
			return currentData.wideBallsBowled;
		}
		set {
			currentData.wideBallsBowled = value;
		}
	}

	public int maidenOversBowled {
		get {
			return currentData.maidenOversBowled;
		}
		set {
			currentData.maidenOversBowled = value;
		}
	}

	public BallChar deliveryWhichGotUOut {
		get {
			return currentData.deliveryWhichGotUOut;
		}
		set {
			currentData.deliveryWhichGotUOut = value;
		}
	}

	/// <summary>
	/// Read-only here; addPlayedBall increments foursHit and sixesHit, not this value directly.
	/// </summary>
	public int boundariesHit {
		get {
			return currentData.boundariesHit;
		}
	}

	/// <summary>
	/// A dot product above 0.85 (for unit vectors, less than about 32 degrees apart) lowers power1
	/// by deltaSameDirPow; any other direction raises it by the same step. The result is then
	/// clamped to the difficulty's min and max.
	/// </summary>
	public void updateDirectionalPower (Vector3 currentDirection)
	{
		if (Vector3.Dot (currentDirection, lastDirection) > 0.85f) {
			power1 -= Match.mmd.gameMode.difficultyD.deltaSameDirPow;
		} else {
			power1 += Match.mmd.gameMode.difficultyD.deltaSameDirPow;
		}
		power1 = Mathf.Clamp (power1, Match.mmd.gameMode.difficultyD.minSameDirPow, Match.mmd.gameMode.difficultyD.maxSameDirPow);
		
		// Kept for the next call's comparison; on this instance's first call lastDirection is
		// Vector3.zero, the dot is 0, and power1 is raised.
		lastDirection = currentDirection;
	}

	/// <summary>
	/// Records a faced delivery for the current innings and updates power: a boundary drops it to
	/// ability.minPower, any other ball raises it by deltaPower, clamped to [minPower, maxPower].
	/// E.g. min 0.6, max 1, delta 0.1: 0.95 becomes 1.0 after a dot ball, then 0.6 after a four.
	/// </summary>
	public void addPlayedBall (BallChar bc)
	{
		if (bc.reachedBoundary) {
			power = info.ability.minPower;
		} else {
			power += info.ability.deltaPower;
		}

		power = Mathf.Clamp (power, info.ability.minPower, info.ability.maxPower);

		bc.batsman = this;
		deliveriesPlayed.Add (bc);
		// Single, double and triple are exclusive of each other, as are four and six, so a ball
		// can increment one counter from each group.
		if (bc.isSingle ())
			singlesTaken ++;
		else if (bc.isDouble ())
			doublesTaken ++;
		else if (bc.isTripple ())
			tripplesTaken ++;

		if (bc.isFour)
			foursHit ++;
		else if (bc.isSix)
			sixesHit ++;

		// The batsman's runs use getBatsmanScore, whereas the bowler's runsGiven uses getScore.
		currentData.runsScored += bc.getBatsmanScore ();
		// Wides and no-balls are still added to deliveriesPlayed but do not count as balls faced.
		ballsFaced += (bc.isWideBall || bc.isNoBall ? 0 : 1);
	}

	public int wicketsTaken {
		get {
			return currentData.wicketsTaken;
		}
		set {
			currentData.wicketsTaken = value;
		}
	}

	public int runsGiven {
		get {
			return currentData.runsGiven;
		}
		set {
			currentData.runsGiven = value;
		}
	}

	public int totalValidBallsBowled {
		get {
			return currentData.totalValidBallsBowled;
		}
		set {
			currentData.totalValidBallsBowled = value;
		}
	}

	public int oversBowled {
		get {
			return currentData.oversBowled;
		}
	}

	public int currentOverBallsBowled {
		get {
			return currentData.currentOverBallsBowled;
		}
	}

	public int _noBallsBowled {
		get {
			return currentData.noBallsBowled;
		}
	}

	public int _wideBallsBowled {
		get {
			return currentData.wideBallsBowled;
		}
	}

	public int _maidenOversBowled {
		get {
			return currentData.maidenOversBowled;
		}
	}

	/// <summary>
	/// Records a bowled delivery against this bowler's current-innings figures; om supplies the
	/// over state used for the maiden check.
	/// </summary>
	public void addBowledBallAndWicketsTaken (BallChar bc, OverManagement om)
	{
		deliveriesBowled.Add (bc);
		bc.bowler = this;
		// A maiden is credited when the current over has no balls yet and the previous over scored
		// 0.
		if (om.currentOver.balls.Count == 0 && om.currentOver.previousOver.getScore () == 0) {
			maidenOversBowled ++;
		}
		if (bc.isWideBall)
			wideBallsBowled ++;
		if (bc.isNoBall)
			noBallsBowled ++;
		// Wides and no-balls go to their own counters and are left out of the legal-ball count.
		totalValidBallsBowled += (bc.isWideBall || bc.isNoBall ? 0 : 1);
		// Run outs count as wickets in the delivery but are not credited to the bowler.
		if (bc.isWicket && bc.outType != OUT_TYPE.RUNOUT)
			wicketsTaken++;
		runsGiven += bc.getScore ();

	}

	/// <summary>
	/// Creates fresh data for both innings slots, makes slot 0 current, clears the role string and
	/// celebration flags, and restores power defaults (0.6 to 1, step 0.1, starting at 0.7). The
	/// stat properties depend on the currentData it creates.
	/// </summary>
	public void resetAllData ()
	{
		inningPairData = new PlayerInningData[2];
		currentData = new PlayerInningData ();
		inningPairData [0] = currentData;
		inningPairData [1] = new PlayerInningData ();
		currentData.reset ();
		// Sets the backing field directly rather than the playerRole setter, so the model and
		// animator are not rebuilt.
		_playerRole = "unAssigned";
		hasCelebrated50 = false;
		hasCelebrated100 = false;
		targetCrease = null;
		moveInstantlyInThisFrame = false;
		maxPower = 1;
		minPower = 0.6f;
		deltaPower = 0.1f;
		power = 0.7f;
		currentConfidence = confidenceLevel;
	}

	/// <summary>
	/// Switches currentData to slot 1 for innings 2 and 3 and resets it; slot 0 keeps its figures,
	/// so momPoints still includes them. Power and confidence are left as they are.
	/// </summary>
	public void shiftTo3rdInningData ()
	{
		currentData = inningPairData [1];
		_playerRole = "unAssigned";
		hasCelebrated50 = false;
		hasCelebrated100 = false;
		targetCrease = null;
		moveInstantlyInThisFrame = false;
		currentData.reset ();
	}

	/// <summary>
	/// Links both ways: the delivery records who was out, and the player records which delivery got
	/// them out.
	/// </summary>
	public void setOut (BallChar deliveryWhichGotUOut)
	{
		this.isOut = true;
		deliveryWhichGotUOut.outPlayer = this;
		this.deliveryWhichGotUOut = deliveryWhichGotUOut;
	}

	public void movePlayerOutOfStadium ()
	{
		positionBeforMovingOutOfStadium = this.transform.position;
		orientationBeforeMovingOutOfStadium = this.transform.rotation;
		// After the pose is saved, the transform is moved to (1000, 1000, 1000); the GameObject
		// stays active.
		this.transform.position = new Vector3 (1000, 1000, 1000);
	}

	public void returnPlayerToStadium ()
	{
		this.transform.position = positionBeforMovingOutOfStadium;
		this.transform.rotation = orientationBeforeMovingOutOfStadium;
	}

	/// <summary>
	/// Setting a role rebuilds the rendered model, then configures root motion and the animator
	/// child's local pose according to the role string. A string not listed leaves root motion off
	/// and the ApplyRootMotion component and animator pose as they were.
	/// </summary>
	public string playerRole {
		get {
			return _playerRole;
		}

		set {
			_playerRole = value;
			playerRenderer.createHighPolyRole (value);
			playerRenderer.refreshModel ();

			// Set before the switch, so any role not listed ends with root motion off.
			animator.applyRootMotion = false;
			switch (value) {
			// Bowler2 turns root motion on but, unlike the other listed roles, keeps the
			// animator's current local position and rotation.
			case "Bowler2":
				animator.applyRootMotion = true;
				GetComponent<ApplyRootMotion> ().enabled = true;
				break;
			case "Batsman0":
				BatFace.bf = bf;
				animator.applyRootMotion = true;
				GetComponent<ApplyRootMotion> ().enabled = true;
				// Every listed role except Bowler2 resets the animator child to a 0.039 forward
				// offset with no rotation.
				animator.transform.localPosition = new Vector3(0,0,0.039f);
				animator.transform.localRotation = Quaternion.identity;
				break;
			case "Runner1":
				animator.applyRootMotion = false;
				GetComponent<ApplyRootMotion> ().enabled = false;
				animator.transform.localPosition = new Vector3(0,0,0.039f);
				animator.transform.localRotation = Quaternion.identity;
				break;
			case "fielder3":
				animator.applyRootMotion = true;
				GetComponent<ApplyRootMotion> ().enabled = true;
				animator.transform.localPosition = new Vector3(0,0,0.039f);
				animator.transform.localRotation = Quaternion.identity;
				break;
			case "wicketkeeper4":
				animator.applyRootMotion = false;
				GetComponent<ApplyRootMotion> ().enabled = false;
				animator.transform.localPosition = new Vector3(0,0,0.039f);
				animator.transform.localRotation = Quaternion.identity;
				break;
			case "unAssigned":
				animator.applyRootMotion = false;
				GetComponent<ApplyRootMotion> ().enabled = false;
				animator.transform.localPosition = new Vector3(0,0,0.039f);
				animator.transform.localRotation = Quaternion.identity;
				break;
			}
		}
	}

	/// <summary>
	/// Picks the hand transform that matches info.isRightHandedBowler.
	/// </summary>
	public Transform ballingHandPosition {
		get {
			if (info.isRightHandedBowler)
				return rightHandTransform;
			else
				return leftHandTransform;
		}

	}

	/// <summary>
	/// Caches PlayerRenderer, which Start and createPlayer use, and hides the demo ball and bat
	/// meshes.
	/// </summary>
	public void Awake ()
	{
		playerRenderer = GetComponent<PlayerRenderer> ();
		playerRenderer.hideDemoBallInHand ();
		playerRenderer.hideDemoBatInHand ();
		playerStillRunning = false;
	}

	public void Start ()
	{
		timeRequiredToThrow = 1;
		currentConfidence = confidenceLevel;

		// Power starts midway between its limits; resetAllData sets it to 0.7 separately.
		power = ((maxPower + minPower) / 2f);
	}

	/// <summary>
	/// Fills the name, number and country labels, then builds the look. The shirt number is career
	/// runs modulo 100, so 1234 career runs shows 34.
	/// </summary>
	public void createPlayer (ModelDefination playerModelDefination, Dictionary<string,ModelLookConfig> lookConfig, string countryName = null)
	{
		playerRenderer.playerNameTextMesh.text = info.name;
		playerRenderer.playerNumberTextMesh.text = (info.careerStats.runsScored % 100).ToString ();

		// Test matches, custom-tour test series and WTC mode hide the country label and use black
		// text; with the ?. operator, a null selectedSeries makes that part of the check false.
		if (Match.mmd.gameMode.mode == Mode.TEST || ((CustomTourManager.ctm.isUserPlayingCustomTour == true && CustomTourManager.ctm.selectedSeries?.config.gameMode == GameMode.testMatchCT.name) || WTCManager.instance.isUserPlayingWTCMode))
        {
            playerRenderer.playerCountryTextMesh.enabled = false;
            playerRenderer.playerNameTextMesh.color = Color.black;
            playerRenderer.playerNumberTextMesh.color = Color.black;
        }
        else
        {
            playerRenderer.playerCountryTextMesh.enabled = true;
            // A passed countryName overrides info.teamBadge.
            if (countryName != null)
            {
                playerRenderer.playerCountryTextMesh.text = countryName;
            }
            else
            {
                playerRenderer.playerCountryTextMesh.text = info.teamBadge;
            }


            Color nameAndNumberColor = Color.white;
            // AUS and ENG take their text colour from the shirt's second texture colour, and ENG
            // then sets the name alone back to white. lookConfig must contain ModelKeyNames.Tshirt
            // here, or the indexer throws KeyNotFoundException.
            if (playerRenderer.playerCountryTextMesh.text == "AUS" || playerRenderer.playerCountryTextMesh.text == "ENG")
            {
                nameAndNumberColor = lookConfig[ModelKeyNames.Tshirt].secondTexColor.GetColor();
            }
			
			
            if (playerRenderer.playerCountryTextMesh.text == "ENG")
            {
                playerRenderer.playerNameTextMesh.color = Color.white;
            }
            else
            {
                playerRenderer.playerNameTextMesh.color = nameAndNumberColor; ;
            }

            playerRenderer.playerNumberTextMesh.color = nameAndNumberColor;
            playerRenderer.playerCountryTextMesh.color = nameAndNumberColor;
        }
		
		
		// The look is built after the labels are coloured, in either branch.
		playerRenderer.createLook (playerModelDefination, lookConfig);
	}

	/// <summary>
	/// Uses the unmirrored field position and faces the batting position when the move ends.
	/// </summary>
	public void goToFieldingPosition ()
	{
		goToPosition (fieldPosition.position, BattingManager.bm.battingPosition.position);
	}


	public void goToFieldingPositionInstantly ()
	{
		// For a left-handed batsman the field position is mirrored across x = 0, e.g. (10, 0, 20)
		// becomes (-10, 0, 20).
		goToPositionInstantly (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? fieldPosition.position : MyMath.setX (fieldPosition.position, -fieldPosition.position.x), BattingManager.bm.battingPosition.position);
	}

	/// <summary>
	/// Steps back from the field position along playerPos.forward by 3.3 units against an
	/// isSFastBowler bowler or 1.6 otherwise, then mirrors for left-handers. E.g. (10, 0, 20),
	/// forward (0, 0, 1), fast bowler: (10, 0, 16.7); with a left-handed batsman: (-10, 0, 16.7).
	/// </summary>
	public void goToFieldingPositionInstantlyNormal (Transform playerPos)
	{
		tempFloat = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler ? 3.3f : 1.6f;
		tempVector = fieldPosition.position - playerPos.forward * tempFloat;
		goToPositionInstantly (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? tempVector : MyMath.setX (tempVector, -tempVector.x), BattingManager.bm.battingPosition.position);
	}

	/// <summary>
	/// Teleports, faces onFinishLookAt and sets moveInstantlyInThisFrame; it does not stop a move
	/// coroutine that is already running.
	/// </summary>
	public void goToPositionInstantly (Vector3 position, Vector3 onFinishLookAt)
	{
		moveInstantlyInThisFrame = true;
		transform.position = position;
		transform.LookAt (onFinishLookAt);
	}

    /// <summary>
    /// Same teleport, but moveInstantlyInThisFrame is left untouched.
    /// </summary>
    public void goToPositionDRSInstantly(Vector3 position, Vector3 onFinishLookAt)
    {
        transform.position = position;
        transform.LookAt(onFinishLookAt);
    }

    public void goToPosition (Vector3 position, Vector3 onFinishLookAt, float speedMultiplier)
	{
        goToPosition(position, onFinishLookAt, speedMultiplier, null);
	}

	public void goToPosition (Vector3 position, Vector3 onFinishLookAt)
	{
        goToPosition(position, onFinishLookAt, 1, null);
	}

	/// <summary>
	/// A 0.01 multiplier makes the duration 100 times longer: 20 units takes 200 s instead of 2 s.
	/// </summary>
	public void goTowardPosition (Vector3 position, Vector3 onFinishLookAt)
	{
        goToPosition(position, onFinishLookAt, 0.01f, null);
	}

	public void goToPositionRB(Vector3 position, Vector3 onFinishLookAt, float speedMultiplier)
	{
		goToPositionRB(position, onFinishLookAt, speedMultiplier, null, 1);
	}


	/// <summary>
	/// Clears the running flag, stops the move and look-at routines on whichever scheduler is
	/// active, then finishes the look-at at once with the onFinishLookAt field. Under MEC the
	/// handles are killed but not reset.
	/// </summary>
	public void cancelGoToPosition ()
	{
		playerStillRunning = false;
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			if (coroutineReplacingItween != null)
			{
				StopCoroutine (coroutineReplacingItween);
				coroutineReplacingItween = null;
			}
			if (lookAtTargetRoutineRefrence != null)
			{
				StopCoroutine (lookAtTargetRoutineRefrence);
				lookAtTargetRoutineRefrence = null;
			}
		}
		else
		{
			MEC.Timing.KillCoroutines(_coroutineReplacingItween);
			MEC.Timing.KillCoroutines(_lookAtTargetRoutineRefrence);
		}
		lookAtTargetRoutineEnded (onFinishLookAt);
	}

	/// <summary>
	/// Stores the finish callback, turns toward the target, and starts a lerp whose duration is
	/// distance × 0.1 / speedMultiplier; e.g. 20 units at multiplier 2 takes 1 s. On arrival,
	/// lookAtTarget is called with onFinishLookAt.
	/// </summary>
	public void goToPosition (Vector3 position, Vector3 onFinishLookAt, float speedMutliplier, Player.PointerToFunction onFinishExecute)
	{
		function = onFinishExecute;
		{
			{
				playerStillRunning = true;
				transform.LookAt (position);

				// Within 0.4 units only the LookAt above is applied.
				if (!(Vector3.Distance (position, transform.position) < 0.4))
				{
					transform.rotation = Quaternion.LookRotation (position - transform.position, Vector3.up);
				}

				// A zero multiplier is treated as 1 to avoid dividing by zero; negative values
				// pass through unchanged.
				if (speedMutliplier == 0)
					speedMutliplier = 1;
				// Switch_To_MEC chooses between Unity's StartCoroutine and MEC; only the matching
				// handle field is set, and cancelGoToPosition uses the same switch.
				if (!SwitchingCoroutine.instance.Switch_To_MEC)
				{
					coroutineReplacingItween = StartCoroutine (goToPositionCoroutine (transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTarget, onFinishLookAt));
				}
				else
				{
					// CancelWith ties the MEC coroutine to this GameObject.
					_coroutineReplacingItween = MEC.Timing.RunCoroutine(_goToPositionCoroutine(transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTarget, onFinishLookAt).CancelWith(gameObject));
				}

			}
		}
	}
	
	/// <summary>
	/// Same as goToPosition, except zero is detected with an Epsilon tolerance and the MEC path
	/// runs _goToPositionCoroutineRB with animation 1.
	/// </summary>
	public void goToPositionRB(Vector3 position, Vector3 onFinishLookAt, float speedMutliplier, Player.PointerToFunction onFinishExecute)
	{
		function = onFinishExecute;
		{
			{
				playerStillRunning = true;
				transform.LookAt(position);

				if (!(Vector3.Distance(position, transform.position) < 0.4))
				{
					transform.rotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
				}

				if (System.Math.Abs(speedMutliplier) < Mathf.Epsilon)
					speedMutliplier=1;

                if (!SwitchingCoroutine.instance.Switch_To_MEC)
                {
                    coroutineReplacingItween = StartCoroutine(goToPositionCoroutine(transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTarget, onFinishLookAt));
                }
				else
				{
					_coroutineReplacingItween = MEC.Timing.RunCoroutine(_goToPositionCoroutineRB(transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTarget, onFinishLookAt, 1).CancelWith(gameObject));
				}
			}
		}
	}
	
	/// <summary>
	/// Passes animNo and lookAtTargetRB to the MEC RB coroutine; the Unity-coroutine path runs the
	/// plain lerp with lookAtTarget.
	/// </summary>
	public void goToPositionRB(Vector3 position, Vector3 onFinishLookAt, float speedMutliplier, Player.PointerToFunction onFinishExecute, int animNo)
	{
		function = onFinishExecute;
		{
			{
				playerStillRunning = true;
				transform.LookAt(position);

				if (!(Vector3.Distance(position, transform.position) < 0.4))
				{
					transform.rotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
				}
				if (speedMutliplier == 0)
					speedMutliplier = 1;
				if (!SwitchingCoroutine.instance.Switch_To_MEC)
				{
					coroutineReplacingItween = StartCoroutine(goToPositionCoroutine(transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTarget, onFinishLookAt));
				}
				else
				{
					_coroutineReplacingItween = MEC.Timing.RunCoroutine(_goToPositionCoroutineRB(transform.position, position, (position - transform.position).magnitude * 0.1f / (speedMutliplier), lookAtTargetRB, onFinishLookAt, animNo).CancelWith(gameObject));
				}
			}
		}
	}


	/// <summary>
	/// Without MEC, starts once a move from the current position to itself plus the look-at, slide,
	/// pick, dive, running-pick and completedThrow routines; with MEC, it starts only the child
	/// AnimationEventReciever's _completedThrow.
	/// </summary>
	public void runOnlyOnceMOptimiseCoroutines()
	{
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			StartCoroutine(goToPositionCoroutine(transform.position, transform.position, 0.4f, null, Vector3.zero));
			StartCoroutine(lookAtTargetRoutine(Vector3.zero));
			StartCoroutine(slideAndGetBall());
			StartCoroutine(reachEarlyNormalPick());
			StartCoroutine(diveAndGrab());
			StartCoroutine(runningPick());
			StartCoroutine(GetComponentInChildren<AnimationEventReciever>().completedThrow());
		}
		else
		{
			if (SwitchingCoroutine.instance.Switch_To_MEC)
			{
				AnimationEventReciever areReady = GetComponentInChildren<AnimationEventReciever>();
				MEC.Timing.RunCoroutine(areReady._completedThrow().CancelWith(areReady.gameObject));
			}
		}
    }

    /// <summary>
    /// The first call in the game, tracked by GameManager.gm.runOnlyOnce_GoToPositionCoroutine,
    /// only sets that flag and waits one frame, without moving or calling onComplete; later calls
    /// perform the lerp.
    /// </summary>
    public IEnumerator goToPositionCoroutine (Vector3 fromPosition, Vector3 toPosition, float inTime, System.Action<Vector3> onComplete, Vector3 oncompleteparams)
	{
		if (!GameManager.gm.runOnlyOnce_GoToPositionCoroutine)
		{
			GameManager.gm.runOnlyOnce_GoToPositionCoroutine = true;
			yield return null;
		}
		else
		{
			float elapsedTime = 0f;
			transform.position = fromPosition;
			// Time is added before the comparison, so an inTime of zero or less skips the loop and
			// snaps straight to toPosition.
			while ((elapsedTime += Time.deltaTime) < inTime)
			{
				// The fraction of inTime elapsed; with inTime 2, after 0.5 s the player is 25% of
				// the way.
				transform.position = Vector3.Lerp (fromPosition, toPosition, elapsedTime / inTime);
				yield return null;
			}
			// Snaps to the exact target, removing the last frame's remainder before onComplete
			// runs.
			transform.position = toPosition;
			if (onComplete != null)
				onComplete (oncompleteparams);
			yield return null;
		}
	}
	
	

	/// <summary>
	/// MEC version of goToPositionCoroutine with no first-run gate; it waits with
	/// Timing.WaitForOneFrame and otherwise moves the same way.
	/// </summary>
	public IEnumerator<float> _goToPositionCoroutine(Vector3 fromPosition, Vector3 toPosition, float inTime, System.Action<Vector3> onComplete, Vector3 oncompleteparams)
	{
		float elapsedTime = 0f;
		transform.position = fromPosition;
		while ((elapsedTime += Time.deltaTime) < inTime)
		{
			transform.position = Vector3.Lerp(fromPosition, toPosition, elapsedTime / inTime);
			yield return MEC.Timing.WaitForOneFrame;
		}
		transform.position = toPosition;
		if (onComplete != null)
			onComplete(oncompleteparams);
		yield return MEC.Timing.WaitForOneFrame;
	}
}
