/*
 * Runs the wicketkeeper, and the bowler when the bowler's end is the target, through each phase of
 * a delivery. Every frame the innings calls wicketKeeperUpdate with a state string, and that
 * string picks the step: reset before the ball, align and collect behind the stumps, walk in to
 * receive a throw, or play the run-out and celebration sequence. Public fields such as
 * isKeeperStump, directHit, stumpToCompare and throwAtFromPlayer choose which end and which player
 * receives the ball. Private counters and once-flags spread each step over several frames, and
 * IdleAnimation and resetVariables clear them. Receiving works either frame by frame
 * (catchingCode, closeRunningStump, CheckStumping) or through a coroutine (ReceiveBall,
 * _receiveBallCoroutine, CheckStumping2), chosen by config flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class WicketKeeperManager : MonoBehaviour
{
	/// <summary>
	/// Target marker for the keeper. Its x is set to -0.5598 for a right-handed batsman and 0.5598
	/// for a left-hander; the instant move also sets its z from the bowler's pace.
	/// </summary>
	public Transform keperPosition;

	public Transform keeperTrigger;

	public GameObject sphereBallTempa;

	/// <summary>
	/// Instance set in Awake. Dive reads isKeeperStump through it.
	/// </summary>
	public static WicketKeeperManager wkm;

	public Player keeper;

	public Player bowler;

	private Innings innings;

	public Team battingTeam;

	/// <summary>
	/// Set by checkForWide and CheckWide once the ball is past the batsman. In the old path it
	/// sends each later frame of balldelivered_3 to gettingBallWhenPlayerMisses. In the new path it
	/// is consumed once so that KeeperCollect runs. Cleared at the start of each run-up.
	/// </summary>
	public bool playerMissedBall;

	/// <summary>
	/// Seconds that IdleAnimation waits before the keeper walks back to the stumps. The walk is
	/// issued once tempNum reaches 0.25. Zeroed at each run-up.
	/// </summary>
	private float tempNum;

	private float tempNumBowler;

	private bool keeperField;

	/// <summary>
	/// True from the run-up reset until the bowler has been sent to the stumps once in
	/// ballReturningBack_6, so that move is issued only once per delivery.
	/// </summary>
	private bool BowlerAtWicket;

	public Vector3 offsetHand;

	private Vector3 tempPosition;

	/// <summary>
	/// Stage counters for catchingCode. On the first frame of the taking-run branch (i == 0) or the
	/// not-taking-run branch (j == 0), that branch only clears flags; it acts on later frames.
	/// </summary>
	private int i;

	private int j;

	/// <summary>
	/// True once the ball has been parented to a hand or a stump marker in the current attempt, so
	/// the ball is not snapped again.
	/// </summary>
	private bool madeChild;

	/// <summary>
	/// True once a stumping animation has been triggered in catchingCode, so the trigger fires once
	/// per attempt.
	/// </summary>
	private bool tryStumping;

	private bool testedStumpingNeed;

	private bool playStumpingAnimation;

	/// <summary>
	/// Makes the keeper's walk in IdleAnimation happen once per delivery, and likewise the bowler's
	/// BL_Keeper trigger for runOnlyOnceBowler.
	/// </summary>
	private bool runOnlyOnce;

	private bool runOnlyOnceBowler;

	public State stumping;

	/// <summary>
	/// While true, catchingCode's not-taking-run branch turns the keeper toward -z.
	/// rotateToWicketAccum is the Slerp fraction and grows by 10 per second, so the turn is
	/// complete after 0.1 s.
	/// </summary>
	public bool rotateToWicket;

	public float rotateToWicketAccum;

	/// <summary>
	/// Makes CheckStumping run its body once per attempt. Cleared by IdleAnimation. Also counts as
	/// "ball arrived" in catchingCode's checks.
	/// </summary>
	public bool checkedIfStumpSuccessful;

	/// <summary>
	/// Once true, ballReturningBack_6 stops feeding catchingCode and runs the celebration
	/// countdown. changeStateTo clears it when state 6 is entered.
	/// </summary>
	public bool catchingAndStumpingCompletedCanHaltForCelebration;

	/// <summary>
	/// Point the fielder's throw is aimed at. ReceiveBall times the receive from its distance to
	/// the fielding spot, and the receive coroutine also waits on the ball's position relative to
	/// it.
	/// </summary>
	public Vector3 throwAtFromPlayer;

	private bool animPlaying;

	/// <summary>
	/// Set true when the runner is given out because the striker was further from the compared
	/// crease, and false when the striker is given out.
	/// </summary>
	public bool swapBatsmenCrossedInRunout;

	private float batsmanFromCrease;

	private float runnerFromCrease;

	/// <summary>
	/// When true, the throw is treated as hitting the stumps: the ball is parented to
	/// keeperStumpHit or bowlerStumpHit instead of a hand, and no stumping animation plays.
	/// </summary>
	public bool directHit;

	/// <summary>
	/// True when the ball goes to the keeper's end, where distances are measured to the batting
	/// crease. False sends it to the bowler's end, the bowlingCrease and bowlerWickets.
	/// </summary>
	public bool isKeeperStump;

	public Transform keeperStumpHit;

	public Transform bowlerStumpHit;

	/// <summary>
	/// Stumps position used in most distance checks that decide when catching, stumping and
	/// breaking start.
	/// </summary>
	public Transform stumpToCompare;

	private bool tryStumping2;

	private int lowerRange = 5;

	private int upperRange = 6;

	private int halfChanceRandom;

	private bool runOnlyOnceNotTakingRun;

	private Vector3 dir;

	private Quaternion toRotate;

	private Vector3 dirB;

	private Quaternion toRotateB;

	/// <summary>
	/// Celebration countdown. changeStateTo sets it to 5. On the first celebrating frame 5 &gt;
	/// 3.5, so the appeal and clapping fire and the timer drops to 2.5. After that it only falls,
	/// so those fire once, and about 2.5 s later the next delivery begins.
	/// </summary>
	private float celebrationTimer;

	public State caughtBall = new State();

	/// <summary>
	/// A value of -1 marks that gettingBallWhenPlayerMisses has not started for this ball.
	/// Otherwise it is the seconds spent there, and it is put back to -1 when that hand-off ends.
	/// </summary>
	private float holdTime = -1f;

	/// <summary>
	/// Cap on the distance used in KeeperAlign. After the division by 2.25 there, the largest
	/// strafe value is about 0.89.
	/// </summary>
	private float keeperStrafeRange = 2f;

	/// <summary>
	/// Makes ReceiveBall start its coroutine once per delivery. Cleared at the run-up.
	/// </summary>
	private bool receivingBall;

	public Vector3 BallPosition => BallInformationHolder.ballInfo.transform.position;

	/// <summary>
	/// True only when the run button has been pressed at least once and both the striker's and the
	/// runner's bottom edge are below the batting crease z. Both are compared with the batting
	/// crease, whichever end is targeted.
	/// </summary>
	private bool IsRunout
	{
		get
		{
			if (BattingManager.bm.runBtnClickCount > 0 && battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
			{
				return battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z;
			}
			return false;
		}
	}

	public void Awake()
	{
		wkm = this;
	}

	/// <summary>
	/// Per-frame dispatcher keyed on the innings state string. innings, keeper and battingTeam are
	/// refreshed first on every call, so a change of innings or keeper is picked up at once. An
	/// unmatched state string does nothing else.
	/// </summary>
	public void wicketKeeperUpdate(string currentState)
	{
		innings = Match.mmd.currentInnings;
		keeper = innings.bowlingTeam.wicketKeeper;
		battingTeam = innings.battingTeam;
		// Per-delivery reset at the run-up. It disables the dive input, turns off all of the
		// keeper's colliders, clears strafing and collecting flags, and rearms every once-flag
		// used later.
		if (currentState == "bowlerRuning_2")
		{
			BatsmanInputProcessor.bip.isON = false;
			BatsmanInputProcessor.bip.isDiveOn = false;
			playerMissedBall = false;
			for (int i = 0; i < keeper.col.Length; i++)
			{
				keeper.col[i].gameObject.SetActive(value: false);
			}
			keeper.playerCollider.gameObject.SetActive(value: false);
			// Moves the keeper to the ready pose only if its layer 0 is in the idleStanding state;
			// from any other state just the strafing values are cleared.
			if (keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.idleStanding"))
			{
				keeper.animator.SetBool(AnHash.WK_ready, value: true);
				keeper.animator.SetBool(AnHash.WK_idle, value: false);
			}
			keeper.animator.SetBool(AnHash.WK_Strafing, value: false);
			keeper.animator.SetFloat(AnHash.WK_staffingPos, 0f);
			WicketCollider.wcl.resetWickets();
			keeperField = true;
			runOnlyOnce = false;
			runOnlyOnceBowler = false;
			tempNum = 0f;
			tempNumBowler = 0f;
			BowlerAtWicket = true;
			keeper.hasStrafed = false;
			keeper.isStrafing = false;
			keeper.isCollecting = false;
			keeper.ballCaughtWK = false;
			receivingBall = false;
		}
		else if (currentState == "balldelivered_3")
		{
			// Old keeper path, used when the old keeper is enabled and no scenario log file is
			// being written. Otherwise the new path below runs.
			if (MlAppConfig.config.oldKeeperEnabled && !TestScenarios.instance.writingLogFile)
			{
				// After a clean miss with no bat or leg contact, every later frame hands the ball
				// to gettingBallWhenPlayerMisses and skips the rest.
				if (playerMissedBall && !BallInformationHolder.ballInfo.ballchar.isStruckByBat && !BallInformationHolder.ballInfo.ballchar.isHitByLeg)
				{
					FieldManager.fm.makeFielderIdle();
					gettingBallWhenPlayerMisses();
					return;
				}
				if (playerMissedBall && BallInformationHolder.ballInfo.ballchar.isWicket && BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
				{
					Debug.Log("<B>Handle when Bold</B>");
					FieldManager.fm.makeFielderIdle();
				}
				// Once the ball passes z 10.4 without bat or leg contact, the wide check runs. It
				// also sets playerMissedBall, which sends the following frames into the branch
				// above.
				if (BallInformationHolder.ballInfo.transform.position.z > 10.4f && !BallInformationHolder.ballInfo.ballchar.isStruckByBat && !BallInformationHolder.ballInfo.ballchar.isHitByLeg)
				{
					checkForWide();
					PowerMeter.pm.hide();
					keeper.animator.SetBool(AnHash.WK_Strafing, value: false);
				}
				// While the ball has not yet reached the keeper's depth, num is the ball's
				// predicted x at that depth minus the keeper's x. Example: predicted x 0.5 and
				// keeper at 0 give num 0.5, so the keeper strafes 0.5. A wide strafes only half of
				// num.
				if (keeper.transform.position.z > BallInformationHolder.ballInfo.transform.position.z)
				{
					float num = BallDeliverer.bd.ballPositionAtZ(keeper.transform.position.z).x - keeper.transform.position.x;
					if (BallInformationHolder.ballInfo.ballchar.isWideBall)
					{
						keeper.animator.SetBool(AnHash.WK_ready, value: true);
						keeper.wkEnterStrafefTo(num / 2f);
					}
					// The strafe windows are not symmetric: 0.1 to 0.9 on one side and -0.91 to
					// -0.6 on the other. Offsets between -0.6 and 0.1 cause no strafe.
					if (num > 0.1f && num < 0.9 || (num < -0.6f && num > -0.91f))
					{
						if (!BallInformationHolder.ballInfo.ballchar.isWideBall)
						{
							keeper.wkEnterStrafefTo(num);
						}
					}
					// Past z 10, for a ball that is not wide and not off the leg, strafing stops
					// and the catch trigger is raised.
					if (BallInformationHolder.ballInfo.transform.position.z > 10f && !BallInformationHolder.ballInfo.ballchar.isHitByLeg && !BallInformationHolder.ballInfo.ballchar.isWideBall)
					{
						MyDebug._log(BallInformationHolder.ballInfo.ballchar.isWideBall);
						keeper.animator.SetBool(AnHash.WK_Strafing, value: false);
						keeper.animator.SetFloat(AnHash.WK_staffingPos, 0f);
						keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: true);
					}
				}
			}
			else if (BallInformationHolder.ballInfo.transform.position.z < StdPositions.s.battingCrease.position.z - 0.5f)
			{
				KeeperAlign();
			}
			else if (BallInformationHolder.ballInfo.transform.position.z > StdPositions.s.battingWicket.position.z + 0.5f)
			{
				PowerMeter.pm.hide();
				CheckWide();
				if (playerMissedBall)
				{
					// CheckWide has just set playerMissedBall. It is consumed here so this block
					// runs for one frame, and KeeperCollect has its own guard as well.
					playerMissedBall = false;
					if (BallInformationHolder.ballInfo.ballchar.isWicket && BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
					{
						keeper.animator.SetBool(AnHash.WK_Strafing, value: false);
						// For a bowled ball the ball goes straight into the keeper's hand
						// transform instead of flying on.
						BallInformationHolder.ballInfo.transform.parent = keeper.ballingHandPosition.transform;
						BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
						FieldManager.fm.makeFielderIdle();
					}
					KeeperCollect();
				}
			}
		}
		else if (currentState == "ballHitTravelling_5")
		{
			// After a snick, or once the keeper has caught the ball, the keeper is left alone
			// during the hit's travel.
			if (BallInformationHolder.ballInfo.Snick || Innings.instance.bowlingTeam.wicketKeeper.ballCaughtWK)
			{
				return;
			}
			IdleAnimation();
			if (BattingManager.bm.takingRun)
			{
				BowlerStumpingPosition();
			}
		}
		else
		{
			// Any state other than ballReturningBack_6 ends the call here.
			if (!(currentState == "ballReturningBack_6"))
			{
				return;
			}
			SlowDownCheck();
			ToggleDive();
			// New receiving path. The bowler is sent to the stumps once when a run is on or the
			// bowler's end is targeted. ReceiveBall starts its coroutine once. Each frame the
			// runner is held idle.
			if (MlAppConfig.config.newKeeperLogic || TestScenarios.instance.IsNewSystem)
			{
				if (BattingManager.bm.takingRun || !isKeeperStump)
				{
					if (BowlerAtWicket)
					{
						BowlerStumpingPosition();
						BowlerAtWicket = false;
					}
				}
				ReceiveBall();
				Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger(AnHash.makeRunnerIdle);
				Match.mmd.currentInnings.battingTeam.runner.animator.ResetTrigger(AnHash.runnerAlert);
			}
			else if (BattingManager.bm.takingRun)
			{
				MyDebug.LogRed("BowlerStumpPos" + isKeeperStump.ToString());
				if (BowlerAtWicket)
				{
					BowlerStumpingPosition();
					BowlerAtWicket = false;
					MyDebug.LogGreen("throwAtFromPlayer::::", throwAtFromPlayer);
				}
				keeper = innings.bowlingTeam.wicketKeeper;
				if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, stumpToCompare.position) < WK_StumpingAction.cachedStumpingAction.startCatchingCodeDiff && !catchingAndStumpingCompletedCanHaltForCelebration)
				{
					catchingCode();
					if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 0.02f)
					{
						Umpire.ump.makeUmpireIdleOrReady();
					}
				}
			}
			else
			{
				keeper = innings.bowlingTeam.wicketKeeper;
				if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 8f || MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 8f)
				{
					if (!catchingAndStumpingCompletedCanHaltForCelebration)
					{
						catchingCode();
						if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 0.2f || MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 1f)
						{
							Umpire.ump.makeUmpireIdleOrReady();
						}
					}
				}
			}
			// Everything below is the celebration, which runs only after a catch or stumping
			// sequence has finished.
			if (!catchingAndStumpingCompletedCanHaltForCelebration)
			{
				return;
			}
			if (celebrationTimer > 3.5f)
			{
				celebrationTimer = 2.5f;
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				keeper.animator.SetTrigger(AnHash.WK_appeal);
				// At the keeper's end the bowler celebrates; at the bowler's end the bowler
				// appeals instead and its celebration trigger is reset first.
				if (!isKeeperStump)
				{
					Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.ResetTrigger(AnHash.BL_Celebration);
					BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
					MyDebug._log("WK_appeal");
					BowlerManager.bm.currentBowler.animator.SetTrigger(AnHash.BL_Appeal);
				}
				else
				{
					Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger(AnHash.BL_Celebration);
				}
				FieldManager.fm.makeAllFieldersClap();
				Umpire.ump.makeUmpireIdleOrReady();
			}
			celebrationTimer -= Time.deltaTime;
			// Once the 2.5 s countdown has passed zero, the ball is reset and the next delivery's
			// begin state is requested.
			if (celebrationTimer < 0f)
			{
				BallInformationHolder.ballInfo.ResetPosition();
				Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
			}
			StartCoroutine(rotateKeeper());
			if (rotateToWicket)
			{
				Debug.Log("------------------rotate:::: " + rotateToWicket);
				rotateToWicket = false;
				if (keeper.lookAtTargetRoutineRefrence != null)
				{
					StopCoroutine(keeper.lookAtTargetRoutineRefrence);
					keeper.lookAtTargetRoutineRefrence = null;
				}
				if (BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence != null)
				{
					StopCoroutine(BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence);
					BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence = null;
				}
			}
		}
	}

	/// <summary>
	/// Called each frame of state 6. Unless a dive is already under way (bip.isON), the dive is
	/// offered while a run is on and the striker's z is in (-6, 2]; otherwise the dive button is
	/// hidden.
	/// </summary>
	private void ToggleDive()
	{
		if (!BatsmanInputProcessor.bip.isON)
		{
			if (BattingManager.bm.takingRun && battingTeam.currentBatsman.transform.position.z <= 2f && battingTeam.currentBatsman.transform.position.z > -6f)
			{
				MyDebug._log("enter here");
				BatsmanInputProcessor.bip.enableDive();
			}
			else
			{
				BatsmanInputProcessor.bip.diveBtn.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Sets RecordManager.isSlowDown while the striker or the runner is 5 to 7 units short of the
	/// batting crease in z. Example: crease z 0 and striker z -6 give 6, so slow-down is on.
	/// </summary>
	private void SlowDownCheck()
	{
		if (MyMath.isBetween(5f, 7f, StdPositions.s.battingCrease.position.z - battingTeam.currentBatsman.transform.position.z) || MyMath.isBetween(5f, 7f, StdPositions.s.battingCrease.position.z - battingTeam.runner.transform.position.z))
		{
			RecordManager.Instance.isSlowDown = true;
		}
		else
		{
			RecordManager.Instance.isSlowDown = false;
		}
	}

	/// <summary>
	/// Starts a dive when a run is on and the dive input is armed. At the keeper's end the runner
	/// dives between z 0.5 and 7; at the bowler's end the striker dives between z -4.5 and -1.5.
	/// Past -4.6 or 7.1 the button is hidden. Setting isON stops ToggleDive from offering it again.
	/// Positions in the small gaps between bands do nothing.
	/// </summary>
	public void Dive()
	{
		if (!(BattingManager.bm != null))
		{
			return;
		}
		MyDebug._log("BatsmanInputProcessor.bip.isDiveOn22222222222222222222222222222222" + BatsmanInputProcessor.bip.isDiveOn);
		if (BattingManager.bm.takingRun && BatsmanInputProcessor.bip.isDiveOn)
		{
			if (battingTeam.runner.transform.position.z >= 0.5f && battingTeam.runner.transform.position.z <= 7f && wkm.isKeeperStump)
			{
				Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger(AnHash.makeRunnerDive);
				BatsmanInputProcessor.bip.isON = true;
			}
			else if (!wkm.isKeeperStump && battingTeam.currentBatsman.transform.position.z <= -1.5 && battingTeam.currentBatsman.transform.position.z >= -4.5)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetTrigger(AnHash.makeRunnerDive);
				BatsmanInputProcessor.bip.isON = true;
			}
			else if (battingTeam.currentBatsman.transform.position.z <= -4.6 || battingTeam.runner.transform.position.z >= 7.1f)
			{
				BatsmanInputProcessor.bip.diveBtn.SetActive(value: false);
				BatsmanInputProcessor.bip.isON = true;
			}
		}
	}

	/// <summary>
	/// Runs each frame of ballHitTravelling_5. It puts the keeper in the idle pose and clears every
	/// stage flag of the old catching path. If a fielder other than the keeper is closest to the
	/// ball, it waits 0.25 s, then sends the keeper once toward the stumps.
	/// </summary>
	public void IdleAnimation()
	{
		keeper.animator.SetBool(AnHash.WK_Strafing, value: false);
		keeper.animator.SetBool(AnHash.WK_idle, value: true);
		keeper.animator.SetBool(AnHash.WK_ready, value: false);
		keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
		rotateToWicket = false;
		rotateToWicketAccum = 0f;
		animPlaying = false;
		checkedIfStumpSuccessful = false;
		runOnlyOnceNotTakingRun = false;
		i = 0;
		j = 0;
		playStumpingAnimation = false;
		tryStumping2 = false;
		if (FieldManager.fm.closestP && FieldManager.fm.closestP.playerRole != "wicketkeeper4")
		{
			if (tempNum >= 0.25f)
			{
				if (!runOnlyOnce)
				{
					runOnlyOnce = true;
					_ = BallInformationHolder.ballInfo.ballchar.fieldedAt;
					Vector3 from = StdPositions.s.demoPositionForKeeper.position;
					// Target point: 0.7 units beyond demoPositionForKeeper, on the side away from
					// the ball's ground position, turned 1 degree about y. Example: stumps marker
					// at z 10 and ball landing at z 40 put the target near z 9.3. The keeper faces
					// the ball.
					Vector3 vector = from + Quaternion.Euler(0f, 1f, 0f) * (from - BallInformationHolder.ballInfo.posOnGround).normalized * 0.7f;
					keeper.goToPosition(vector.Flat(), BallInformationHolder.ballInfo.posOnGround);
				}
			}
			else
			{
				tempNum += Time.deltaTime;
			}
		}
		else
		{
			// When no closest fielder exists or the keeper is closest, the keeper's animator gets
			// the BL_field flag instead.
			keeper.animator.SetBool(AnHash.BL_field, value: true);
		}
	}

	/// <summary>
	/// Sends the bowler to the bowler's-end stumps unless the bowler is the closest fielder. The
	/// BL_Keeper trigger fires once per delivery, but the walk target is issued on every call. The
	/// 0.7-unit offset away from the ball is built as in IdleAnimation.
	/// </summary>
	public void BowlerStumpingPosition()
	{
		if (FieldManager.fm.closestP.playerRole != "Bowler2")
		{
			if (!runOnlyOnceBowler)
			{
				BowlerManager.bm.currentBowler.animator.SetTrigger(AnHash.BL_Keeper);
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
				runOnlyOnceBowler = true;
			}
			Vector3 from = StdPositions.s.demoPositionForBowler.position;
			Vector3 vector = from + Quaternion.Euler(0f, 1f, 0f) * (from - BallInformationHolder.ballInfo.posOnGround).normalized * 0.7f;
			BowlerManager.bm.currentBowler.goToPosition(vector.Flat(), BallInformationHolder.ballInfo.posOnGround);
		}
	}

	[Obsolete("Old receiving system, will be removed")]
	public void catchingCode()
	{
		if (BattingManager.bm.runBtnClickCount > 0 && battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z && battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
		{
			MyDebug.LogRed("IS TAKING RUN");
			// The first frame of an attempt only clears the per-attempt flags; the real work
			// starts on the next frame.
			if (i == 0)
			{
				tryStumping = false;
				madeChild = false;
				testedStumpingNeed = false;
				i++;
			}
			else if (Vector3.Distance(stumpToCompare.position, BallInformationHolder.ballInfo.transform.position) < WK_StumpingAction.cachedStumpingAction.startStumpingAnimationDiff)
			{
				BatsmanInputProcessor.bip.canRunButtonFunction = false;
				if (!playStumpingAnimation && !tryStumping && !(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
				{
					tryStumping = true;
					MyDebug._logError("IS TAKING RUN");
					// A direct hit needs no stumping animation; the receivers are only put into
					// idle.
					if (directHit)
					{
						keeper.animator.SetBool(AnHash.WK_idle, value: true);
						playStumpingAnimation = true;
						keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
						animPlaying = false;
					}
					else
					{
						if (isKeeperStump)
						{
							keeper.animator.SetBool(AnHash.WK_idle, value: true);
							playStumpingAnimation = true;
							keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
							keeper.animator.SetTrigger(WK_StumpingAction.cachedStumpingAction.animationTrigger);
						}
						else
						{
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
							playStumpingAnimation = true;
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
							BowlerManager.bm.currentBowler.animator.SetTrigger(WK_StumpingAction.cachedStumpingAction.animationTrigger);
						}
						animPlaying = false;
					}
				}
				// The ball counts as arrived when it is within makeBallChildDiff of the stumps, or
				// the stumping has already been resolved, or the ball is already marked not out.
				if (Vector3.Distance(stumpToCompare.position, BallInformationHolder.ballInfo.transform.position) < WK_StumpingAction.cachedStumpingAction.makeBallChildDiff || checkedIfStumpSuccessful || BallInformationHolder.ballInfo.ballchar.isNotRunOut)
				{
					Debug.LogError("IS TAKING RUN checkedIfStumpSuccessful || BallInformationHolder.ballInfo.ballchar.isNotRunOut" + directHit);
					if (directHit)
					{
						MyDebug._logError("directHit     " + BallInformationHolder.ballInfo.transform.parent);
						if (!madeChild)
						{
							BallInformationHolder.ballInfo.transform.position = keeperStumpHit.position;
							BallInformationHolder.ballInfo.transform.parent = keeperStumpHit;
							madeChild = true;
							BatsmanInputProcessor.bip.canRunButtonFunction = false;
						}
						CheckStumping();
						MyDebug.LogRed("WK Change State =======222222222222" + BattingManager.bm.takingRun);
						// Once the wickets' break animation at either end is past 10% of layer 0,
						// the attempt is reset and the celebration starts.
						if (WicketCollider.wcl.wickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f || WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f)
						{
							resetVariables();
							MyDebug.LogRed("WK Change State =======3333333333332" + BattingManager.bm.takingRun);
							if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut || !battingTeam.runner.isOut || !battingTeam.currentBatsman.isOut)
							{
								StartCoroutine(rotateKeeper());
								if (rotateToWicket)
								{
									rotateToWicket = false;
									if (keeper.lookAtTargetRoutineRefrence != null)
									{
										StopCoroutine(keeper.lookAtTargetRoutineRefrence);
										keeper.lookAtTargetRoutineRefrence = null;
									}
									if (BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence != null)
									{
										StopCoroutine(BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence);
										BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence = null;
									}
								}
								MyDebug.LogGreen("WK Change State =======2444444444444444" + BattingManager.bm.takingRun);
								catchingAndStumpingCompletedCanHaltForCelebration = true;
								Debug.LogError("catchingAndStumpingCompletedCanHaltForCelebration = true;");
								rotateToWicket = true;
							}
							else
							{
								MyDebug.LogGreen("WK Change State =======2555555555555555" + BattingManager.bm.takingRun);
								Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
							}
						}
					}
					else if (!madeChild)
					{
						if (isKeeperStump)
						{
							BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
							BallInformationHolder.ballInfo.transform.parent = keeper.ballingHandPosition;
						}
						else
						{
							BallInformationHolder.ballInfo.transform.position = BowlerManager.bm.currentBowler.ballingHandPosition.position;
							BallInformationHolder.ballInfo.transform.parent = BowlerManager.bm.currentBowler.ballingHandPosition;
						}
						madeChild = true;
						BatsmanInputProcessor.bip.canRunButtonFunction = false;
					}
					else
					{
						MyDebug.LogRed("CatchingCode   Checking Stumping");
						// Waits until the receiver's stumping state is past stumpingTime before
						// resolving the run-out. After timeToChangeStateAfterStumping it resets
						// and starts the celebration.
						if ((isKeeperStump && keeper.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > WK_StumpingAction.cachedStumpingAction.stumpingTime) || (!isKeeperStump && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > WK_StumpingAction.cachedStumpingAction.stumpingTime && tryStumping))
						{
							CheckStumping();
							if ((isKeeperStump && keeper.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > WK_StumpingAction.cachedStumpingAction.timeToChangeStateAfterStumping) || (!isKeeperStump && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > WK_StumpingAction.cachedStumpingAction.timeToChangeStateAfterStumping))
							{
								resetVariables();
								if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut || !battingTeam.runner.isOut || !battingTeam.currentBatsman.isOut)
								{
									StartCoroutine(rotateKeeper());
									if (rotateToWicket)
									{
										rotateToWicket = false;
										if (keeper.lookAtTargetRoutineRefrence != null)
										{
											StopCoroutine(keeper.lookAtTargetRoutineRefrence);
											keeper.lookAtTargetRoutineRefrence = null;
										}
										if (BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence != null)
										{
											StopCoroutine(BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence);
											BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence = null;
										}
									}
									MyDebug.LogRed("WK Change State =======56666666666662");
									catchingAndStumpingCompletedCanHaltForCelebration = true;
									MyDebug.LogRed("catchingAndStumpingCompletedCanHaltForCelebration = true;");
									rotateToWicket = true;
								}
								else
								{
									MyDebug.LogRed("WK Change State =======hsghrtjfhnfnf");
									Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
								}
							}
						}
					}
				}
				else if (!directHit)
				{
					if (isKeeperStump)
					{
						if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
						{
							BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
						}
					}
					else if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, BowlerManager.bm.currentBowler.transform.position) < 1.2f)
					{
						BallInformationHolder.ballInfo.transform.position = BowlerManager.bm.currentBowler.ballingHandPosition.position;
					}
				}
				else if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
				{
					BallInformationHolder.ballInfo.transform.position = stumpToCompare.position;
				}
			}
			else
			{
				if (!directHit)
				{
					if (isKeeperStump)
					{
						if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
						{
							BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
						}
					}
					else if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, BowlerManager.bm.currentBowler.transform.position) < 1.2f)
					{
						BallInformationHolder.ballInfo.transform.position = BowlerManager.bm.currentBowler.ballingHandPosition.position;
					}
				}
				else if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
				{
					BallInformationHolder.ballInfo.transform.position = stumpToCompare.position;
				}
			}
			// Runs every frame of the taking-run branch. It adds the catch-to-stump path that can
			// break the bowler's stumps.
			closeRunningStump();
		}
		else
		{
			MyDebug.LogRed(" BATSMAN IS NOT TAKING RUN ");
			if (rotateToWicket)
			{
				rotateToWicketAccum += Time.deltaTime * 10f;
				// The Slerp starts from this component's own transform rotation, not the keeper's,
				// and sets an absolute rotation by the accumulated fraction.
				keeper.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(Vector3.back), Mathf.Clamp01(rotateToWicketAccum));
				if (!isKeeperStump)
				{
					BowlerManager.bm.currentBowler.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(Vector3.back), Mathf.Clamp01(rotateToWicketAccum));
				}
			}
			if (isKeeperStump)
			{
				// The catch flag is raised each frame and lowered as soon as the animator reaches
				// the stumping state, so it does not re-enter the catch.
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: true);
				if (keeper.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator))
				{
					keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				}
			}
			else
			{
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: true);
				if (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator))
				{
					BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				}
			}
			if (j == 0 && !animPlaying)
			{
				tryStumping = false;
				madeChild = false;
				testedStumpingNeed = false;
				j++;
				return;
			}
			// Ends the catch once the stumping animation of either player is past 70%, or a direct
			// hit is within 0.2 of the stumps. The outcome is applied once through
			// runOnlyOnceNotTakingRun.
			if ((playStumpingAnimation && tryStumping && keeper.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f) || (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f) || (directHit && Vector3.Distance(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 0.2f))
			{
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				halfChanceRandom = UnityEngine.Random.Range(1, 2);
				if (!runOnlyOnceNotTakingRun)
				{
					switch (halfChanceRandom)
					{
					case 0:
						StartCoroutine(rotateKeeper());
						if (rotateToWicket)
						{
							rotateToWicket = false;
							if (keeper.lookAtTargetRoutineRefrence != null)
							{
								StopCoroutine(keeper.lookAtTargetRoutineRefrence);
								keeper.lookAtTargetRoutineRefrence = null;
							}
							if (BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence != null)
							{
								StopCoroutine(BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence);
								BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence = null;
							}
						}
						if (isKeeperStump)
						{
							WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
							Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger(AnHash.BL_Celebration);
						}
						else
						{
							Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.ResetTrigger(AnHash.BL_Celebration);
							Debug.Log("WK_appeal");
							BowlerManager.bm.currentBowler.animator.SetTrigger(AnHash.WK_appeal);
							WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
						}
						FieldManager.fm.makeAllFieldersClap();
						break;
					case 1:
						keeper.animator.SetBool(AnHash.WK_idle, value: true);
						keeper.animator.SetBool(AnHash.WK_ready, value: false);
						keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						if (!isKeeperStump && !directHit)
						{
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_ready, value: false);
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						}
						Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
						break;
					default:
						keeper.animator.SetBool(AnHash.WK_idle, value: true);
						keeper.animator.SetBool(AnHash.WK_ready, value: false);
						keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						if (!isKeeperStump && !directHit)
						{
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_ready, value: false);
							BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						}
						Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
						break;
					}
					runOnlyOnceNotTakingRun = true;
				}
			}
			else if (directHit && !isKeeperStump && Vector3.Distance(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 0.8f)
			{
				WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
				keeper.animator.SetBool(AnHash.WK_idle, value: true);
				keeper.animator.SetBool(AnHash.WK_ready, value: false);
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			}
			// When the appeal animation is past 95% and someone is marked out (the bowler's appeal
			// alone is enough), the innings moves to the umpire state.
			if ((playStumpingAnimation && tryStumping && ((battingTeam.runner.isOut || battingTeam.currentBatsman.isOut) && keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.Appeal") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)) || (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.Appeal") && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f))
			{
				Innings.instance.ChangeState("Umpire_8", this);
				Debug.LogError("Catching code, changing state to umpire");
			}
			else if (!BallInformationHolder.ballInfo.ballchar.isNotRunOut && playStumpingAnimation && tryStumping && !battingTeam.runner.isOut && !battingTeam.currentBatsman.isOut && ((keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.Appeal") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f) || (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.Appeal") && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)) || (Vector3.Distance(stumpToCompare.position, BallInformationHolder.ballInfo.transform.position) < 0.02f && directHit))
			{
				BallInformationHolder.ballInfo.ballchar.isNotRunOut = true;
				battingTeam.runner.isOut = false;
				battingTeam.currentBatsman.isOut = false;
				if (isKeeperStump)
				{
					WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
				}
				else
				{
					WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
				}
				catchingAndStumpingCompletedCanHaltForCelebration = true;
				Debug.LogError("catchingAndStumpingCompletedCanHaltForCelebration = true;");
				rotateToWicket = true;
				BallInformationHolder.ballInfo.transform.parent = null;
				BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
			}
			else if (Vector3.Distance(keeper.ballingHandPosition.position, BallInformationHolder.ballInfo.transform.position) < 0.02f || Vector3.Distance(BowlerManager.bm.currentBowler.ballingHandPosition.position, BallInformationHolder.ballInfo.transform.position) < 0.02f || Vector3.Distance(stumpToCompare.position, BallInformationHolder.ballInfo.transform.position) < 0.02f || checkedIfStumpSuccessful)
			{
				BatsmanInputProcessor.bip.canRunButtonFunction = false;
				// The first arrival frame either breaks the stumps for a direct hit and knocks the
				// ball forward at 2 m/s, or parents the ball to the receiver's hand.
				if (!madeChild)
				{
					if (directHit)
					{
						if (isKeeperStump)
						{
							WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
						}
						else
						{
							WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
						}
						BallInformationHolder.ballInfo.transform.parent = null;
						BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
						BallInformationHolder.ballInfo.GetComponent<Rigidbody>().AddForce(Vector3.forward * 2f, ForceMode.VelocityChange);
					}
					else if (isKeeperStump)
					{
						BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
						BallInformationHolder.ballInfo.transform.parent = keeper.ballingHandPosition;
					}
					else
					{
						BallInformationHolder.ballInfo.transform.position = BowlerManager.bm.currentBowler.ballingHandPosition.position;
						BallInformationHolder.ballInfo.transform.parent = BowlerManager.bm.currentBowler.ballingHandPosition;
					}
					madeChild = true;
					BatsmanInputProcessor.bip.canRunButtonFunction = false;
				}
				else if (!BattingManager.bm.takingRun && !tryStumping && !(battingTeam.currentBatsman.transform.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.runner.transform.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
				{
					tryStumping = true;
					keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
					keeper.animator.SetTrigger(AnHash.WK_StumpTrigger);
					if (!isKeeperStump)
					{
						BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
						BowlerManager.bm.currentBowler.animator.SetTrigger(AnHash.WK_StumpTrigger);
					}
				}
				else if ((((keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f) || (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f)) && !tryStumping) || (isKeeperStump && keeper.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f) || (!isKeeperStump && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName(WK_StumpingAction.cachedStumpingAction.stateNameInAimator) && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f) || (directHit && !isKeeperStump && Vector3.Distance(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 0.8f))
				{
					i = 0;
					tryStumping = false;
					madeChild = false;
					testedStumpingNeed = false;
					BallInformationHolder.ballInfo.transform.parent = null;
					BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
					BallInformationHolder.ballInfo.GetComponent<Rigidbody>().AddForce(Vector3.forward * 2f, ForceMode.VelocityChange);
					keeper.animator.SetBool(AnHash.WK_idle, value: true);
					keeper.animator.SetBool(AnHash.WK_ready, value: false);
					keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
					if (!isKeeperStump)
					{
						BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
						BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
					}
					wkm.keeper.animator.ResetTrigger(AnHash.WK_appeal);
					resetVariables();
					caughtBall.b = true;
					if (!directHit)
					{
						Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
					}
				}
			}
			else if (isKeeperStump)
			{
				if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
				{
					BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
				}
			}
			else if (MyMath.DistanceXZ(BallInformationHolder.ballInfo.transform.position, BowlerManager.bm.currentBowler.transform.position) < 1.2f)
			{
				BallInformationHolder.ballInfo.transform.position = BowlerManager.bm.currentBowler.ballingHandPosition.position;
			}
		}
	}

	[Obsolete("Old receiving system, will be removed")]
	public void closeRunningStump()
	{
		if ((((keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f) || (BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && BowlerManager.bm.currentBowler.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f)) && madeChild) || (directHit && Vector3.Distance(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 0.2f) || (WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).IsName("WicketBreakCenter") && WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.05f))
		{
			Debug.LogError("closeRunningStump++++++");
			if (!tryStumping2 && !(battingTeam.currentBatsman.transform.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.runner.transform.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z) && !(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
			{
				tryStumping2 = true;
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				keeper.animator.SetTrigger(AnHash.WK_StumpTrigger);
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				BowlerManager.bm.currentBowler.animator.SetTrigger(AnHash.WK_StumpTrigger);
			}
			// Resolution waits for the catch-to-stump animation past 50%, the direct-hit
			// proximity, or the bowler's break past 10%.
			if ((keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f && tryStumping2) || (directHit && Vector3.Distance(BallInformationHolder.ballInfo.transform.position, stumpToCompare.transform.position) < 0.2f || (WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).IsName("WicketBreakCenter") && WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f)))
			{
				MyDebug.LogRed("----------------------------CheckStumping");
				CheckStumping();
				// Whichever end's break animation passes 10% first decides between celebrating
				// (someone out) and the next delivery.
				if ((WicketCollider.wcl.wickets.GetCurrentAnimatorStateInfo(0).IsName("WicketBreakCenter") && WicketCollider.wcl.wickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f) || (WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).IsName("WicketBreakCenter") && WicketCollider.wcl.bowlerWickets.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f))
				{
					rotateToWicket = true;
					resetVariables();
					if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut)
					{
						StartCoroutine(rotateKeeper());
						if (rotateToWicket)
						{
							rotateToWicket = false;
							if (keeper.lookAtTargetRoutineRefrence != null)
							{
								StopCoroutine(keeper.lookAtTargetRoutineRefrence);
								keeper.lookAtTargetRoutineRefrence = null;
							}
							if (BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence != null)
							{
								StopCoroutine(BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence);
								BowlerManager.bm.currentBowler.lookAtTargetRoutineRefrence = null;
							}
						}
						catchingAndStumpingCompletedCanHaltForCelebration = true;
						Debug.LogError("catchingAndStumpingCompletedCanHaltForCelebration = true;");
						rotateToWicket = true;
					}
					else
					{
						Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
					}
				}
			}
		}
	}

	[Obsolete("Old receiving system, will be removed")]
	public void CheckStumping()
	{
		if (!checkedIfStumpSuccessful)
		{
			MyDebug._log("tryStumping0");
			checkedIfStumpSuccessful = true;
			MyDebug.LogBlue("AnimationEnded Finishing. DidStump");
			BallInformationHolder.ballInfo.transform.parent = null;
			BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
			BallInformationHolder.ballInfo.GetComponent<Rigidbody>().AddForce(Vector3.forward * 2f, ForceMode.VelocityChange);
			if (isKeeperStump)
			{
				keeper.animator.SetBool(AnHash.WK_idle, value: true);
				keeper.animator.SetBool(AnHash.WK_ready, value: false);
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			}
			else
			{
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_ready, value: false);
				BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			}
			if (BattingManager.bm.runBtnClickCount > 0)
			{
				if (battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z && battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
				{
					MyDebug._log("dint reach crease==========");
					BallInformationHolder.ballInfo.ballchar.isWicket = true;
					BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.RUNOUT;
					SfxPlayer.sp.playSound(SfxClips.sp.commGoneRunOut);
					CommentryAudio.ca.BattingRunOut();
					SfxPlayer.sp.playSound(SfxClips.sp.Drums[0], 0.6f);
					if (isKeeperStump)
					{
						batsmanFromCrease = Vector3.Distance(battingTeam.currentBatsman.transform.position, StdPositions.s.battingCrease.position);
						runnerFromCrease = Vector3.Distance(battingTeam.runner.transform.position, StdPositions.s.battingCrease.position);
						// If the striker is further from the crease than the runner, the runner is
						// given out. Example: striker 3 away and runner 1 away gives the runner
						// out, with runOutAtDistance 3 and the swap flag set. Otherwise the
						// striker is out at the runner's distance.
						if (batsmanFromCrease > runnerFromCrease)
						{
							BallInformationHolder.ballInfo.ballchar.runOutAtDistance = batsmanFromCrease;
							swapBatsmenCrossedInRunout = true;
							battingTeam.runner.setOut(BallInformationHolder.ballInfo.ballchar);
							WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
						}
						else
						{
							BallInformationHolder.ballInfo.ballchar.runOutAtDistance = runnerFromCrease;
							swapBatsmenCrossedInRunout = false;
							battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
							WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
						}
					}
					else
					{
						batsmanFromCrease = Vector3.Distance(battingTeam.currentBatsman.transform.position, StdPositions.s.bowlingCrease.position);
						runnerFromCrease = Vector3.Distance(battingTeam.runner.transform.position, StdPositions.s.bowlingCrease.position);
						if (batsmanFromCrease > runnerFromCrease)
						{
							BallInformationHolder.ballInfo.ballchar.runOutAtDistance = batsmanFromCrease;
							swapBatsmenCrossedInRunout = true;
							battingTeam.runner.setOut(BallInformationHolder.ballInfo.ballchar);
							WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
						}
						else
						{
							BallInformationHolder.ballInfo.ballchar.runOutAtDistance = runnerFromCrease;
							swapBatsmenCrossedInRunout = false;
							battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
							WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
						}
					}
					catchingAndStumpingCompletedCanHaltForCelebration = true;
					return;
				}
			}
			else
			{
				BattingManager.bm.runBtnClickCount = 0;
			}
		}
	}

	/// <summary>
	/// Clears the catching stage state after a sequence. The strafe flag is cleared only under the
	/// new keeper path, which is the exact opposite of the old-path condition in
	/// wicketKeeperUpdate.
	/// </summary>
	public void resetVariables()
	{
		i = 0;
		j = 0;
		caughtBall.b = true;
		madeChild = false;
		tryStumping = false;
		testedStumpingNeed = false;
		if (!MlAppConfig.config.oldKeeperEnabled || TestScenarios.instance.writingLogFile)
		{
			keeper.hasStrafed = false;
		}
	}

	[Obsolete("Used with old wk system")]
	public void gettingBallWhenPlayerMisses()
	{
		if (holdTime < 0f)
		{
			holdTime = 0f;
			// On the first call only, catch and stump flags are cleared if the keeper's
			// catch-to-stump animation is past 90% or the ball bowled the batsman.
			if (keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.WKCatchToStump") && keeper.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f && BallInformationHolder.ballInfo.ballchar.outType != OUT_TYPE.BOLD)
			{
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				keeper.animator.SetBool(AnHash.WK_StumpTrigger, value: false);
				keeper.animator.SetBool(AnHash.WK_ready, value: false);
			}
			else if (BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
			{
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				keeper.animator.SetBool(AnHash.WK_StumpTrigger, value: false);
				keeper.animator.SetBool(AnHash.WK_ready, value: false);
			}
		}
		holdTime += Time.deltaTime;
		Transform transform = BallInformationHolder.ballInfo.transform;
		Vector3 vector = new Vector3(0.2f, 0f, 1f);
		Vector3 vector2 = keeper.ballingHandPosition.position - BallInformationHolder.ballInfo.transform.position;
		Vector3 vector3 = vector2.normalized * Time.deltaTime;
		// If one step would overshoot the hand, only half the step is taken. Example: a step of
		// 0.02 with 0.01 left moves the ball by 0.01.
		if (vector3.magnitude > vector2.magnitude)
		{
			BallInformationHolder.ballInfo.transform.position += vector3 / 2f;
		}
		else
		{
			BallInformationHolder.ballInfo.transform.position += vector3;
		}
		// The threshold's z is 1, so a wide is parented once the hand is less than 1 ahead in z; a
		// non-wide below uses 2.
		if (vector.z > vector2.z && BallInformationHolder.ballInfo.ballchar.isWideBall)
		{
			transform.parent = keeper.ballingHandPosition;
			BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
			BallInformationHolder.ballInfo.moveUsingBallPath = false;
		}
		if (!BallInformationHolder.ballInfo.ballchar.isWideBall && 2f > vector2.z)
		{
			transform.parent = keeper.ballingHandPosition;
			BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
			BallInformationHolder.ballInfo.moveUsingBallPath = false;
		}
		// A ball that took no wicket and did not hit the body is parked at (0, -5, -40), and the
		// next delivery begins.
		if (holdTime > 1.5f && !BallInformationHolder.ballInfo.ballchar.isWicket && !BallInformationHolder.ballInfo.isBallHitOnBatsmanBody)
		{
			BallInformationHolder.ballInfo.moveUsingBallPath = false;
			BallInformationHolder.ballInfo.transform.parent = null;
			BallInformationHolder.ballInfo.transform.position = new Vector3(0f, -5f, -40f);
			Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
			holdTime = -1f;
			playerMissedBall = false;
			keeper.animator.ResetTrigger(AnHash.WK_RightdiveCatch);
			keeper.animator.ResetTrigger(AnHash.WK_LeftdiveCatch);
		}
		if (BallInformationHolder.ballInfo.ballchar.isWicket && !BallInformationHolder.ballInfo.ballchar.isHitByLeg && !BallInformationHolder.ballInfo.isBallHitOnBatsmanBody)
		{
			BallInformationHolder.ballInfo.transform.gameObject.SetActive(value: false);
			BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
			BallInformationHolder.ballInfo.moveUsingBallPath = false;
			if (holdTime > 3f)
			{
				BallInformationHolder.ballInfo.transform.gameObject.SetActive(value: true);
				Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
				holdTime = -1f;
				playerMissedBall = false;
			}
		}
	}

	public void changedState_bowlerWaiting_bowlerRunning()
	{
	}

	/// <summary>
	/// On entering ballReturningBack_6 the celebration is disarmed and the timer set to 5. That
	/// makes the appeal fire on the first celebrating frame, as traced at celebrationTimer.
	/// </summary>
	public void changeStateTo(string inningStates)
	{
		if (inningStates == "ballReturningBack_6")
		{
			catchingAndStumpingCompletedCanHaltForCelebration = false;
			celebrationTimer = 5f;
			_ = BallInformationHolder.ballInfo.ballchar.fieldedAt;
			_ = StdPositions.s.demoPositionForKeeper.position.Flat();
		}
	}

	private void changeKeeperPosition()
	{
		// Walks the keeper to 1 unit in +z beyond the flattened stumps marker, facing the world
		// origin.
		Vector3 position = StdPositions.s.demoPositionForKeeper.position.Flat();
		keeper.goToPosition(position + new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, 0f));
	}

	/// <summary>
	/// After 0.1 s, turns the keeper toward the leg umpire at the keeper's end, or toward the main
	/// umpire at the bowler's end, and turns the bowler too. At the keeper's end the bowler's
	/// direction is also taken from the keeper's position. The Slerp fraction rises by 2 per second
	/// and is applied to the current rotation, so the turn ends within about 0.5 s. Both then snap
	/// to the exact target.
	/// </summary>
	private IEnumerator rotateKeeper()
	{
		yield return new WaitForSeconds(0.1f);
		if (isKeeperStump)
		{
			if (!Prefences.p.IsRecordingActive())
			{
				dir = LegUmpire.legUmp.transform.position - keeper.transform.position;
				dirB = LegUmpire.legUmp.transform.position - keeper.transform.position;
			}
			else
			{
				dir = LegUmpire.legUmp.transform.position - keeper.transform.position;
				dirB = LegUmpire.legUmp.transform.position - keeper.transform.position;
			}
		}
		else if (!Prefences.p.IsRecordingActive())
		{
			dir = Umpire.ump.transform.position - keeper.transform.position;
			dirB = Umpire.ump.transform.position - BowlerManager.bm.currentBowler.transform.position;
		}
		else
		{
			dir = Umpire.ump.transform.position - keeper.transform.position;
			dirB = Umpire.ump.transform.position - BowlerManager.bm.currentBowler.transform.position;
		}
		toRotate = Quaternion.LookRotation(dir.normalized);
		toRotateB = Quaternion.LookRotation(dirB.normalized);
		float rotateKeeperCountDown = 0f;
		while (rotateKeeperCountDown < 1f)
		{
			rotateKeeperCountDown += Time.deltaTime * 2f;
			keeper.transform.rotation = Quaternion.Slerp(keeper.transform.rotation, toRotate, rotateKeeperCountDown);
			BowlerManager.bm.currentBowler.transform.rotation = Quaternion.Slerp(BowlerManager.bm.currentBowler.transform.rotation, toRotateB, rotateKeeperCountDown);
			// Keeps the bowler upright by zeroing pitch and roll after each Slerp step.
			BowlerManager.bm.currentBowler.transform.eulerAngles = new Vector3(0f, BowlerManager.bm.currentBowler.transform.eulerAngles.y, 0f);
			yield return null;
		}
		keeper.transform.rotation = toRotate;
		BowlerManager.bm.currentBowler.transform.rotation = toRotateB;
	}

	/// <summary>
	/// Gives the keeper its animator role and walks it to the marker, offset to -0.5598 x for a
	/// right-handed striker and 0.5598 for a left-hander. The keeper faces the bowling position.
	/// </summary>
	public void moveWicketKeeperToPosition()
	{
		Player keeper = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
		keeper.assignAnimatorRole("wicketkeeper4");
		keperPosition.position = (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? keperPosition.position.setX(-0.5598f) : keperPosition.position.setX(0.5598f));
		keeper.goToPosition(keperPosition.position, BowlerManager.bm.bowlingPosition.position);
	}

	public void moveWicketKeeperToPositionInstantly()
	{
		Player keeper = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
		// Stops any running iTween tween on the keeper first, so an earlier walk does not keep
		// moving it after the instant placement.
		iTween.Stop(keeper.gameObject);
		keeper.assignAnimatorRole("wicketkeeper4");
		keperPosition.position = (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? keperPosition.position.setX(-0.5598f) : keperPosition.position.setX(0.5598f));
		// Stands at z 15 for bowlers flagged neither isFastBowler nor isSFastBowler, and at z 19
		// for either pace flag.
		keperPosition.position = ((!Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler && !Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler) ? keperPosition.position.setZ(15f) : keperPosition.position.setZ(19f));
		keeper.goToPositionInstantly(keperPosition.position, BowlerManager.bm.bowlingPosition.position);
	}

	[Obsolete("Used with old wk system")]
	public void checkForWide()
	{
		BatsmanMoveControlPannel.bmc.hideStrafeControls();
		InGameIAPElements.instance.showBattingPanel = false;
		Vector3 vector = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingWicket.position.z);
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			// A ball left of the left marker plays RightDive and one right of the right marker
			// plays LeftDive, the same mapping as in the other modes.
			if (vector.x < StdPositions.s.testWidePositionLeft.position.x)
			{
				keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.RightDive.catchNumber);
				keeper.animator.SetTrigger(AnHash.WK_Catch);
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
			if (vector.x > StdPositions.s.testWidePositionRight.position.x)
			{
				keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.LeftDive.catchNumber);
				keeper.animator.SetTrigger(AnHash.WK_Catch);
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
		}
		else
		{
			if (vector.x < StdPositions.s.widePositionLeft.position.x)
			{
				keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.RightDive.catchNumber);
				keeper.animator.SetTrigger(AnHash.WK_Catch);
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
			if (vector.x > StdPositions.s.widePositionRight.position.x)
			{
				keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.LeftDive.catchNumber);
				keeper.animator.SetTrigger(AnHash.WK_Catch);
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
			// Limited-overs leg-side rule: for a right-hander, a ball more than 0.2 right of the
			// wicket whose predicted x at the batsman's depth is also right of the batsman is
			// wide, and so on in mirror for a left-hander.
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				if (vector.x > StdPositions.s.battingWicket.position.x + 0.2f)
				{
					vector = BallDeliverer.bd.ballPositionAtZ(Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.z);
					if (vector.x > Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x)
					{
						keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.LeftDive.catchNumber);
						keeper.animator.SetTrigger(AnHash.WK_Catch);
						BallInformationHolder.ballInfo.ballchar.isWideBall = true;
						BallInformationHolder.ballInfo.ballchar.isNoBall = false;
					}
				}
			}
			else if (vector.x < StdPositions.s.battingWicket.position.x - 0.2f)
			{
				vector = BallDeliverer.bd.ballPositionAtZ(Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.z);
				if (vector.x < Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x)
				{
					keeper.animator.SetInteger(AnHash.WK_CatchNumber, WK_CatchType.RightDive.catchNumber);
					keeper.animator.SetTrigger(AnHash.WK_Catch);
					BallInformationHolder.ballInfo.ballchar.isWideBall = true;
					BallInformationHolder.ballInfo.ballchar.isNoBall = false;
				}
			}
		}
		_ = BallInformationHolder.ballInfo.ballchar.isWideBall;
		playerMissedBall = true;
	}

	/// <summary>
	/// New-path wide check. It sets only the ball flags, with no dive animation, and sets
	/// playerMissedBall so KeeperCollect runs on this frame.
	/// </summary>
	private void CheckWide()
	{
		BatsmanMoveControlPannel.bmc.hideStrafeControls();
		InGameIAPElements.instance.showBattingPanel = false;
		BallChar ballchar = BallInformationHolder.ballInfo.ballchar;
		// A ball that touched the bat or leg, or took a wicket, is never judged wide. One off the
		// pad or the stumps still goes on to the keeper.
		if (ballchar.isStruckByBat || ballchar.isHitByLeg || ballchar.isWicket)
		{
			playerMissedBall = !ballchar.isStruckByBat;
			return;
		}
		Vector3 vector = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingWicket.position.z);
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			if (vector.x < StdPositions.s.testWidePositionLeft.position.x)
			{
				ballchar.isWideBall = true;
			}
			if (vector.x > StdPositions.s.testWidePositionRight.position.x)
			{
				ballchar.isWideBall = true;
			}
		}
		else
		{
			Vector3 position = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;
			Vector3 vector2 = BallDeliverer.bd.ballPositionAtZ(position.z);
			// Right-hander: outside the left marker is wide only if the ball at the batsman's
			// depth passes more than 0.8 to the left of him. Otherwise, with the wicket at x 0, a
			// batsman at 0.3 and a ball at 0.25 at the wicket but 0.35 at his depth, the ball is
			// wide. Left-handers mirror this.
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				if (vector.x < StdPositions.s.widePositionLeft.position.x)
				{
					if (vector2.x < position.x - 0.8)
					{
						ballchar.isWideBall = true;
					}
				}
				else if (vector.x > StdPositions.s.battingWicket.position.x + 0.15f && vector2.x > position.x)
				{
					ballchar.isWideBall = true;
				}
			}
			else if (vector.x > StdPositions.s.widePositionRight.position.x)
			{
				if (vector2.x > position.x + 0.8)
				{
					ballchar.isWideBall = true;
				}
			}
			else if (vector.x < StdPositions.s.battingWicket.position.x - 0.15f && vector2.x < position.x)
			{
				ballchar.isWideBall = true;
			}
		}
		if (ballchar.isWideBall)
		{
			ballchar.isNoBall = false;
		}
		playerMissedBall = true;
	}

	/// <summary>
	/// Starts the keeper's catch once per delivery. It predicts where the ball crosses the keeper's
	/// depth, takes the keeper-minus-ball x offset, and gets the travel time between that depth and
	/// the batting wicket. When CanCatchWK rejects the ball, a catch type is still chosen from the
	/// side alone and the catch plays anyway.
	/// </summary>
	private void KeeperCollect()
	{
		if (!keeper.isCollecting && !keeper.ballCaughtWK)
		{
			keeper.isCollecting = true;
			BatsmanMoveControlPannel.bmc.hideStrafeControls();
			InGameIAPElements.instance.showBattingPanel = false;
			Vector3 vector = BallDeliverer.bd.ballPositionAtZ(keeper.transform.position.z);
			float num = innings.bowlingTeam.wicketKeeper.transform.position.x - vector.x;
			float timeRequired = BallDeliverer.bd.timeToReachZ2fromZ1(vector.z, StdPositions.s.battingWicket.position.z);
			int side = GetBallSideToKeeper(num);
			if (CanCatchWK(vector, num, side))
			{
				keeper.WK_Catch(timeRequired, side);
				return;
			}
			Debug.LogError("Chack ball delivery and adjust kepper catch condition, ball out of range during collection", this);
			switch (side)
			{
			case 0:
				WK_CatchType.currentWKCatch = WK_CatchType.CenterMid;
				break;
			case 1:
				WK_CatchType.currentWKCatch = WK_CatchType.RightDive;
				break;
			case -1:
				WK_CatchType.currentWKCatch = WK_CatchType.LeftDive;
				break;
			}
			keeper.WK_Catch(timeRequired, side);
		}
	}

	/// <summary>
	/// Picks WK_CatchType.currentWKCatch and reports whether the catch is in reach. The ball is out
	/// of reach beyond 2 sideways or at height 2 and above. Offsets with magnitude between 1.2 and
	/// 2 dive. Otherwise height bands decide: (0.1, 0.4] low, (0.4, 1.3] mid, (1.3, 1.8] high.
	/// Example: offset 0.5 gives side 1, and at height 0.8 that is RightMid, so the result is true.
	/// A height of 0.1 or less gives TestCatch and false.
	/// </summary>
	internal bool CanCatchWK(Vector3 ballPos, float xDiff, int side)
	{
		if (TestScenarios.instance.KeeperOutOfRange)
		{
			return false;
		}
		Debug.Log("BallPos----" + ballPos + "   --xDiff----> " + xDiff);
		if (Mathf.Abs(xDiff) > 2f || ballPos.y >= 2f)
		{
			return false;
		}
		if (xDiff < -1.2f && xDiff > -2f)
		{
			WK_CatchType.currentWKCatch = WK_CatchType.LeftDive;
			return true;
		}
		if (xDiff > 1.2f && xDiff < 2f)
		{
			WK_CatchType.currentWKCatch = WK_CatchType.RightDive;
			return true;
		}
		switch (side)
		{
		case 0:
			if (ballPos.y > 0.1f && ballPos.y <= 0.4f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.CenterLow;
			}
			else if (ballPos.y > 0.4f && ballPos.y <= 1.3f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.CenterMid;
			}
			else if (ballPos.y > 1.3f && ballPos.y <= 1.8f)
			{
				Debug.Log("<color=blue>Get me the correct animation: Center High</color>");
				// Centre-high catches choose the left or right high animation by the sign of the
				// ball's world x.
				WK_CatchType.currentWKCatch = ((!(ballPos.x > 0f)) ? WK_CatchType.LeftHigh : WK_CatchType.RightHigh);
			}
			else
			{
				WK_CatchType.currentWKCatch = WK_CatchType.TestCatch;
			}
			break;
		case 1:
			if (ballPos.y > 0.1f && ballPos.y <= 0.4f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.RightLow;
			}
			else if (ballPos.y > 0.4f && ballPos.y <= 1.3f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.RightMid;
			}
			else if (ballPos.y > 1.3f && ballPos.y <= 1.8f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.RightHigh;
			}
			else
			{
				WK_CatchType.currentWKCatch = WK_CatchType.TestCatch;
			}
			break;
		case -1:
			if (ballPos.y > 0.1f && ballPos.y <= 0.4f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.LeftLow;
			}
			else if (ballPos.y > 0.4f && ballPos.y <= 1.3f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.LeftMid;
			}
			else if (ballPos.y > 1.3f && ballPos.y <= 1.8f)
			{
				WK_CatchType.currentWKCatch = WK_CatchType.LeftHigh;
			}
			else
			{
				WK_CatchType.currentWKCatch = WK_CatchType.TestCatch;
			}
			break;
		}
		// currentWKCatch keeps its value even when false is returned, and KeeperCollect overwrites
		// it then.
		if (WK_CatchType.currentWKCatch.IsTest())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Dead zone of ±0.35: larger offsets return -1 or 1, and values at the boundary return 0.
	/// Positive d means the keeper stands at a larger x than the ball.
	/// </summary>
	public int GetBallSideToKeeper(float d)
	{
		if (d < -0.35)
		{
			return -1;
		}
		if (d > 0.35)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// New-path alignment, started once before the ball reaches the crease and skipped once
	/// strafing has begun. The strafe amount is the 3D distance from the keeper to the ball's
	/// predicted point at keeper depth, capped at 2 and divided by 2.25. Example: 0.9 sideways and
	/// 0.5 up gives about 1.03, so about 0.46. The direction is the negated sign of the x gap.
	/// </summary>
	private void KeeperAlign()
	{
		if (keeper.isStrafing || keeper.hasStrafed)
		{
			return;
		}
		Vector3 vector = BallDeliverer.bd.ballPositionAtZ(keeper.transform.position.z);
		float timeToReach = BallDeliverer.bd.timeToReachZfromBalledPosition(StdPositions.s.battingCrease.position.z - 0.5f);
		float num = Vector3.Distance(vector, keeper.transform.position);
		num = Mathf.Clamp(num, 0f, keeperStrafeRange);
		Vector3 movDir = vector - keeper.transform.position;
		// Only the x component of the gap is kept. A zero x gap normalizes to the zero vector.
		movDir = movDir.setXYZ(movDir.x, 0f, 0f).normalized;
		keeper.wkStrafe(num / 2.25f, -movDir, timeToReach);
	}

	/// <summary>
	/// Starts the coroutine receive once per delivery. The throw length from the fielding spot to
	/// throwAtFromPlayer is looked up on the ball's time-versus-distance curve. triggerAnimationLT
	/// is subtracted so the receiving animation starts that much earlier.
	/// </summary>
	private void ReceiveBall()
	{
		if (!receivingBall)
		{
			receivingBall = true;
			MyDebug.LogGreen("throwAtFromPlayer::::", throwAtFromPlayer);
			float num = Vector3.Distance(throwAtFromPlayer, BallInformationHolder.ballInfo.ballchar.fieldedAt);
			float num2 = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate(num);
			num2 -= WK_StumpingAction.cachedStumpingAction.triggerAnimationLT;
			float time = Time.time;
			MyDebug.LogGreen(num + "  :  " + num2 + "  :  " + time);
			Timing.RunCoroutine(_receiveBallCoroutine(num2, time), "WK_Receive");
		}
	}

	/// <summary>
	/// Waits at least timeToReachWicket after initTime and until the GreaterThan check of the ball
	/// against throwAtFromPlayer with 0.2 turns false. Then it either plays a plain receive and
	/// hands over to the umpire state after 1 s, or plays the stumping sequence. Ends by killing
	/// the ball-holding coroutine and, a frame later, itself.
	/// </summary>
	private IEnumerator<float> _receiveBallCoroutine(float timeToReachWicket, float initTime)
	{
		do
		{
			yield return Timing.WaitForOneFrame;
		}
		while (Time.time - initTime < timeToReachWicket || BallPosition.GreaterThan(throwAtFromPlayer, 0.2f));
		if (BattingManager.bm.takingRun)
		{
			// A completed run, or no run on at all, means a plain receive. Otherwise the stumping
			// sequence plays.
			if (IsRunCompleted())
			{
				TriggerReceiveAnimations();
				yield return Timing.WaitForSeconds(1f);
				BallInformationHolder.ballInfo.ResetPosition();
				Match.mmd.currentInnings.changeState_BallHittedTravelling_Umpire();
			}
			else
			{
				TriggerStumpingAnimations();
				if (!directHit)
				{
					// Non-direct-hit timeline: 0.2 s then the run-out check, 0.1 s then the stumps
					// break, 0.2 s then the poses reset, 0.15 s then the ball rolls free, and 0.25
					// s later the celebration is allowed, 0.9 s in all.
					yield return Timing.WaitForSeconds(0.2f);
					CheckStumping2();
					yield return Timing.WaitForSeconds(0.1f);
					if (isKeeperStump)
					{
						// Break direction: centre 51% of the time, otherwise left or right at
						// about 24.5% each.
						WicketCollider.wcl.wickets.SetTrigger((UnityEngine.Random.value < 0.51f) ? AnHash.WicketBreakCenter : ((UnityEngine.Random.value < 0.5f) ? AnHash.WicketBreakLeft : AnHash.WicketBreakRight));
					}
					else
					{
						WicketCollider.wcl.bowlerWickets.SetTrigger((UnityEngine.Random.value < 0.51f) ? AnHash.WicketBreakCenter : ((UnityEngine.Random.value < 0.5f) ? AnHash.WicketBreakLeft : AnHash.WicketBreakRight));
					}
					yield return Timing.WaitForSeconds(0.2f);
					ResetAnimations();
					yield return Timing.WaitForSeconds(0.15f);
					BallInformationHolder.ballInfo.SetFreeRolling(2);
					yield return Timing.WaitForSeconds(0.25f);
					catchingAndStumpingCompletedCanHaltForCelebration = true;
				}
				else
				{
					CheckStumping2();
					ResetAnimations();
					yield return Timing.WaitForSeconds(0.15f);
					catchingAndStumpingCompletedCanHaltForCelebration = true;
				}
				Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger(AnHash.makeRunnerIdle);
				Match.mmd.currentInnings.battingTeam.runner.animator.ResetTrigger(AnHash.runnerAlert);
			}
		}
		else
		{
			TriggerReceiveAnimations();
			yield return Timing.WaitForSeconds(1f);
			BallInformationHolder.ballInfo.ResetPosition();
			Match.mmd.currentInnings.changeState_BallHittedTravelling_Umpire();
		}
		// Stops the KeepBall coroutine started by MakeBallChild so the ball is no longer held in
		// place.
		Timing.KillCoroutines("BallParent");
		yield return Timing.WaitForOneFrame;
		Timing.KillCoroutines("WK_Receive");
	}

	/// <summary>
	/// New-path run-out decision. When IsRunout holds, sounds and commentary play and a batsman is
	/// given out; otherwise the press count is cleared and the ball is marked not run out.
	/// </summary>
	private void CheckStumping2()
	{
		if (IsRunout)
		{
			SfxPlayer.sp.playSound(SfxClips.sp.commGoneRunOut);
			CommentryAudio.ca.BattingRunOut();
			SfxPlayer.sp.playSound(SfxClips.sp.Drums[0], 0.6f);
			SetOut();
		}
		else
		{
			BattingManager.bm.runBtnClickCount = 0;
			BallInformationHolder.ballInfo.ballchar.isNotRunOut = true;
		}
	}

	private void SetOut()
	{
		if (isKeeperStump)
		{
			SetOutAt(StdPositions.s.battingCrease);
		}
		else
		{
			SetOutAt(StdPositions.s.bowlingCrease);
		}
	}

	/// <summary>
	/// Records a RUNOUT against one batsman using distances to the given crease, with the same
	/// comparison as CheckStumping: the runner is out, with the swap flag set, when the striker is
	/// further away; otherwise the striker is out.
	/// </summary>
	private void SetOutAt(Transform compareTo)
	{
		Player currentBatsman = battingTeam.currentBatsman;
		Player runner = battingTeam.runner;
		batsmanFromCrease = Vector3.Distance(currentBatsman.transform.position, compareTo.position);
		runnerFromCrease = Vector3.Distance(runner.transform.position, compareTo.position);
		if (batsmanFromCrease > runnerFromCrease)
		{
			BallInformationHolder.ballInfo.ballchar.isWicket = true;
			BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.RUNOUT;
			BallInformationHolder.ballInfo.ballchar.runOutAtDistance = batsmanFromCrease;
			swapBatsmenCrossedInRunout = true;
			runner.setOut(BallInformationHolder.ballInfo.ballchar);
		}
		else
		{
			BallInformationHolder.ballInfo.ballchar.isWicket = true;
			BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.RUNOUT;
			BallInformationHolder.ballInfo.ballchar.runOutAtDistance = runnerFromCrease;
			swapBatsmenCrossedInRunout = false;
			currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
		}
	}

	/// <summary>
	/// Returns the receiver to the idle pose after a stumping. A direct hit leaves both animators
	/// as they are.
	/// </summary>
	private void ResetAnimations()
	{
		if (!directHit)
		{
			if (isKeeperStump)
			{
				keeper.animator.SetBool(AnHash.WK_idle, value: true);
				keeper.animator.SetBool(AnHash.WK_ready, value: false);
				keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
				return;
			}
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_ready, value: false);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
		}
	}

	/// <summary>
	/// Plain receive. For a direct hit the stumps at the chosen end break, the ball is set on the
	/// stump marker and then rolls free. Otherwise the receiver takes the catch pose and the ball
	/// goes into its hand.
	/// </summary>
	private void TriggerReceiveAnimations()
	{
		if (directHit)
		{
			keeper.animator.SetBool(AnHash.WK_idle, value: true);
			keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			if (isKeeperStump)
			{
				WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
				MakeBallChild(keeperStumpHit);
			}
			else
			{
				WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
				MakeBallChild(bowlerStumpHit);
			}
			BallInformationHolder.ballInfo.SetFreeRolling(2);
		}
		else if (isKeeperStump)
		{
			keeper.animator.SetBool(AnHash.WK_idle, value: true);
			keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: true);
			MakeBallChild(keeper.ballingHandPosition);
		}
		else
		{
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: true);
			MakeBallChild(BowlerManager.bm.currentBowler.ballingHandPosition);
		}
	}

	/// <summary>
	/// Same as TriggerReceiveAnimations, except that without a direct hit the stumping trigger from
	/// WK_StumpingAction plays instead of the catch pose.
	/// </summary>
	private void TriggerStumpingAnimations()
	{
		if (directHit)
		{
			keeper.animator.SetBool(AnHash.WK_idle, value: true);
			keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			if (isKeeperStump)
			{
				WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
				MakeBallChild(keeperStumpHit);
			}
			else
			{
				WicketCollider.wcl.bowlerWickets.SetTrigger(AnHash.WicketBreakCenter);
				MakeBallChild(bowlerStumpHit);
			}
			BallInformationHolder.ballInfo.SetFreeRolling(2);
		}
		else if (isKeeperStump)
		{
			keeper.animator.SetBool(AnHash.WK_idle, value: true);
			keeper.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			keeper.animator.SetTrigger(WK_StumpingAction.cachedStumpingAction.animationTrigger);
			MakeBallChild(keeper.ballingHandPosition);
		}
		else
		{
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_idle, value: true);
			BowlerManager.bm.currentBowler.animator.SetBool(AnHash.WK_CatchTrigger, value: false);
			BowlerManager.bm.currentBowler.animator.SetTrigger(WK_StumpingAction.cachedStumpingAction.animationTrigger);
			MakeBallChild(BowlerManager.bm.currentBowler.ballingHandPosition);
		}
	}

	/// <summary>
	/// Parents the ball to the given transform, offset by deltaRootPosToHand, and starts KeepBall
	/// under the "BallParent" tag that the receive coroutine later kills. Also disables the run
	/// button.
	/// </summary>
	private void MakeBallChild(Transform parent)
	{
		BallInformationHolder.ballInfo.transform.parent = parent;
		BallInformationHolder.ballInfo.transform.position = parent.position + WK_StumpingAction.cachedStumpingAction.deltaRootPosToHand;
		Timing.RunCoroutine(BallInformationHolder.ballInfo.KeepBall(), "BallParent");
		BatsmanInputProcessor.bip.canRunButtonFunction = false;
	}

	private bool IsRunCompleted()
	{
		// When another run is possible, the run counts as complete once the striker has reached
		// either runner temp mark and the runner has reached either batsman temp mark. Lower z
		// means further along for the striker, and higher z for the runner.
		if (BattingManager.bm.isNextRunPossible)
		{
			if (battingTeam.currentBatsman.transform.position.z <= StdPositions.s.runnerTempPosLeft.position.z || battingTeam.currentBatsman.transform.position.z <= StdPositions.s.runnerTempPosRight.position.z)
			{
				if (!(battingTeam.runner.transform.position.z >= StdPositions.s.batsmanTempPosLeft.position.z))
				{
					return battingTeam.runner.transform.position.z >= StdPositions.s.batsmanTempPosRight.position.z;
				}
				return true;
			}
			return false;
		}
		// With no target creases set, the run is complete once the striker is runoutBuffer past
		// the bowling crease or the runner is runoutBuffer past the batting crease. Example:
		// bowling crease at z -10 and buffer 0.5 need the striker at z -10.5 or less.
		if (battingTeam.currentBatsman.targetCrease == null && battingTeam.runner.targetCrease == null)
		{
			if (!(battingTeam.currentBatsman.transform.position.z <= StdPositions.s.bowlingCrease.position.z - MlAppConfig.config.runoutBuffer))
			{
				return battingTeam.runner.transform.position.z > StdPositions.s.battingCrease.position.z + MlAppConfig.config.runoutBuffer;
			}
			return true;
		}
		// Either batsman beyond the far wicket counts as complete. Otherwise both must be within
		// runoutBuffer of their own target crease by the LessThan check.
		if (battingTeam.currentBatsman.transform.position.z < StdPositions.s.bowlingWicket.position.z || battingTeam.runner.transform.position.z > StdPositions.s.battingWicket.position.z)
		{
			return true;
		}
		return battingTeam.currentBatsman.transform.LessThan(battingTeam.currentBatsman.targetCrease, MlAppConfig.config.runoutBuffer) && battingTeam.runner.transform.LessThan(battingTeam.runner.targetCrease, MlAppConfig.config.runoutBuffer);
	}
}
