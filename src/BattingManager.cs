using UnityEngine;

/// <summary>
/// The batsman on strike and the runner, and the running between the wickets. Each press of a run
/// button sends both to the other end (an odd run leaves them swapped, an even one back where they
/// began); a cancel sends them back to the ends they set off from. Completed runs are counted on
/// the ball.
/// </summary>
public class BattingManager : MonoBehaviour
{
	public static BattingManager bm;

	/// <summary>
	/// The striker's guard position in a right-hander's terms (x mirrored for a left-hander).
	/// </summary>
	public Transform battingPosition;

	/// <summary>
	/// The striker's guard position as it stands on the ground (a child of battingPosition that
	/// mirrors it for a left-hander).
	/// </summary>
	public Transform actual;

	public bool takingRun;
	public bool isRunCanceled;
	public bool onlySingleRun;
	public bool onlyDoubleRun;

	/// <summary>
	/// Run calls on this ball.
	/// </summary>
	public int runBtnClickCount;

	/// <summary>
	/// Runs completed on this ball.
	/// </summary>
	public int runsCompleted;

	/// <summary>
	/// A run called during a run: the batsmen set off on it when they reach the crease.
	/// </summary>
	public bool nextRunCalled;

	float speedMultiplier = 1f;

	void Awake()
	{
		bm = this;
	}

	void Update()
	{
		// Each ball starts with no run called.
		if (Match.mmd != null && Match.mmd.currentInnings != null && Match.mmd.currentInnings.inningStates == InningStates.beginState)
		{
			takingRun = false;
			isRunCanceled = false;
			runBtnClickCount = 0;
			runsCompleted = 0;
			nextRunCalled = false;
		}
		else if (nextRunCalled && !takingRun && ballInPlay)
		{
			// At the crease the batsmen stop turning and set off on the run called.
			nextRunCalled = false;
			striker.cancelGoToPosition();
			runner.cancelGoToPosition();
			takeRun(speedMultiplier);
		}
	}

	Player striker
	{
		get { return Match.mmd.currentInnings.battingTeam.currentBatsman; }
	}

	Player runner
	{
		get { return Match.mmd.currentInnings.battingTeam.runner; }
	}

	/// <summary>
	/// The ball is live: delivered and not yet dead (no wicket, no umpire's signal, no next ball).
	/// </summary>
	bool ballInPlay
	{
		get
		{
			string state = Match.mmd.currentInnings.inningStates;
			return (state == InningStates.ballDelivered || state == InningStates.ballHitTravelling || state == InningStates.ballReturningBack) && !BallInformationHolder.ballInfo.ballchar.isWicket;
		}
	}

	bool rightSide
	{
		get { return BowlerManager.bm.bowlingSide > 0f; }
	}

	/// <summary>
	/// The striker's lane at the bowling end and the runner's at the batting end, each on its own
	/// side of the pitch so that they pass each other.
	/// </summary>
	Vector3 strikerAtBowlingEnd { get { return rightSide ? StdPositions.s.runnerIntPosRight.position : StdPositions.s.runnerIntPosLeft.position; } }
	Vector3 strikerAtBattingEnd { get { return rightSide ? StdPositions.s.batsmanIntPosRight.position : StdPositions.s.batsmanIntPosLeft.position; } }
	Vector3 runnerAtBattingEnd { get { return rightSide ? StdPositions.s.batsmanIntPosLeft.position : StdPositions.s.batsmanIntPosRight.position; } }
	Vector3 runnerAtBowlingEnd { get { return rightSide ? StdPositions.s.runnerIntPosLeft.position : StdPositions.s.runnerIntPosRight.position; } }

	/// <summary>
	/// Calls a run at the given running speed (1 normal, more with the speed boost). A call while
	/// the batsmen are still running calls the next run.
	/// </summary>
	public void takeRun(float speedMultiplier)
	{
		if (takingRun)
		{
			nextRunCalled = !isRunCanceled;
			return;
		}
		this.speedMultiplier = speedMultiplier;
		runBtnClickCount++;
		// The first, third … run ends with the batsmen swapped; the second, fourth … back home.
		bool toFarEnds = runsCompleted % 2 == 0;
		onlySingleRun = toFarEnds;
		onlyDoubleRun = !toFarEnds;
		takingRun = true;
		isRunCanceled = false;
		MyDebug._log("BattingManager.takeRun " + (runsCompleted + 1));
		runTo(toFarEnds);
	}

	/// <summary>
	/// Sends both batsmen on a run: toward the far ends for an odd run, back home for an even one.
	/// </summary>
	void runTo(bool toFarEnds)
	{
		Vector3 strikerTarget = toFarEnds ? strikerAtBowlingEnd : strikerAtBattingEnd;
		Vector3 runnerTarget = toFarEnds ? runnerAtBattingEnd : runnerAtBowlingEnd;
		striker.targetCrease = toFarEnds ? StdPositions.s.bowlingCrease : StdPositions.s.battingCrease;
		runner.targetCrease = toFarEnds ? StdPositions.s.battingCrease : StdPositions.s.bowlingCrease;
		striker.goToPosition(strikerTarget, toFarEnds ? StdPositions.s.bowlingWicket.position : StdPositions.s.battingWicket.position, speedMultiplier, onRunEnded);
		runner.goToPosition(runnerTarget, toFarEnds ? StdPositions.s.battingWicket.position : StdPositions.s.bowlingWicket.position, speedMultiplier);
	}

	/// <summary>
	/// Turns the batsmen back to the ends they set off from.
	/// </summary>
	public void cancelRun()
	{
		if (!takingRun || isRunCanceled)
		{
			return;
		}
		isRunCanceled = true;
		MyDebug._log("BattingManager.cancelRun");
		striker.cancelGoToPosition();
		runner.cancelGoToPosition();
		// Back to where this run began: the far ends if an odd number of runs is complete.
		runTo(runsCompleted % 2 == 1);
	}

	void onRunEnded()
	{
		takingRun = false;
		// A run finished after the ball is dead (a catch, a run-out, a boundary) doesn't count.
		if (!isRunCanceled && ballInPlay)
		{
			runsCompleted++;
			BallInformationHolder.ballInfo.ballchar.runScore = runsCompleted;
		}
		MyDebug._log("BattingManager: runs completed " + runsCompleted);
	}

	/// <summary>
	/// Seconds until the ball is back at the keeper's end: the fielder still has to reach it, then
	/// throw it in.
	/// </summary>
	public float getBallRemainReturnTime()
	{
		BallInformationHolder ball = BallInformationHolder.ballInfo;
		Vector3 throwTo = StdPositions.s.demoPositionForKeeper.position;
		if (ball.isBallInFielderHand)
		{
			return ball.timeReqVsDistanceOfThrow.Evaluate(Vector3.Distance(ball.myTransform.position, throwTo));
		}
		Player fielder = FieldManager.fm.closestP;
		if (fielder == null)
		{
			return 0f;
		}
		float toReach = Mathf.Max(0f, fielder.interceptionPointInfo.ballReachingTime - ball.timeInFlightSinceHit);
		return toReach + ball.timeReqVsDistanceOfThrow.Evaluate(Vector3.Distance(fielder.interceptionPointInfo.position, throwTo));
	}

	/// <summary>
	/// Seconds one run takes at the running speed (players cover 10 m a second at speed 1).
	/// </summary>
	public float timeForOneRun()
	{
		return Vector3.Distance(StdPositions.s.battingCrease.position, StdPositions.s.bowlingCrease.position) * 0.1f / speedMultiplier;
	}

	/// <summary>
	/// True while the ball will take longer to come back than one more run.
	/// </summary>
	public bool isNextRunPossible
	{
		get { return getBallRemainReturnTime() > timeForOneRun(); }
	}

	/// <summary>
	/// Puts the runner at the bowling end on the side away from the bowler.
	/// </summary>
	public void moveRunnerToNewPositionInstantly()
	{
		runner.goToPositionInstantly(runnerAtBowlingEnd, StdPositions.s.battingWicket.position);
	}
}
