using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// The fielding, keeping and batting-power part of Player: the interception geometry, the ball in
/// and out of the hand, the throw, the pick and catch routines not in the other parts, the keeper's
/// strafe and take, the bowler's run-up and the field plan.
/// </summary>
public partial class Player : MonoBehaviour
{
	public delegate void PointerToFunction();

	/// <summary>
	/// Where and when the fielder meets the ball, filled by FieldManager when it sends this
	/// fielder. Times are seconds since the hit, on the clock of ballInfo.timeInFlightSinceHit.
	/// </summary>
	[System.Serializable]
	public class InterceptionPointInfo
	{
		public Vector3 position;
		public Vector3 positionX0Z;
		public Vector3 ballDirection;
		public Vector3 fielderDirection;
		public Vector3 fielderStartingPoint;
		public float ballReachingTime;
		public float fielderReachingTime;
		public float waitTimebeforeBeginingAction;
	}

	public InterceptionPointInfo interceptionPointInfo = new InterceptionPointInfo();

	// Batting power: kept between minPower and maxPower (see addPlayedBall and resetAllData).
	public float power;
	// Same-direction power, held between the difficulty's limits (see updateDirectionalPower).
	public float power1;
	public float minPower;
	public float maxPower;
	public float deltaPower;
	public float confidenceLevel = 1f;

	public float speedMultipler = 1.1f;
	public float runningDistanceFromTargetCrease;
	public float dragFloat;
	public float timeRequiredToThrow;

	// Lead times: a catch animation starts this long before the ball reaches the hands.
	public float timeAfterWhichToInitiateCatch = 0.4f;
	public float timeAfterWhichToInitiateChestCatch = 0.3f;
	public float timeAfterWhichToInitiateOneHandCatch = 0.3f;
	public float timeAfterWhichToInitiateDiveCatch = 0.5f;

	// Timings of the early pick (reachEarlyNormalPick and _reachEarlyNormalPick).
	public float ptlessThan = 0.25f;
	public float waitTimeToGrab = 0.31f;
	public float rotateLerpmultiple = 2f;
	public float waitbeforeLeaveHand = 0.1f;

	private MEC.CoroutineHandle _throwBall_instance;
	private static bool slideAndGetBallWarmedUp, diveAndGrabWarmedUp, runningPickWarmedUp;

	/// <summary>
	/// The direction in which an interceptor at interceptorPos, running at interceptorSpeed, must
	/// set off to meet a target at targetPos moving with targetVelocity. Its length is the
	/// interceptor's speed; zero when the interceptor is too slow to meet it at all.
	/// </summary>
	public static Vector3 CalculateInterceptCourse(Vector3 targetPos, Vector3 targetVelocity, Vector3 interceptorPos, float interceptorSpeed)
	{
		Vector3 toTarget = targetPos - interceptorPos;
		// |toTarget + v t| = s t  gives  (v.v - s s) t^2 + 2 (toTarget.v) t + toTarget.toTarget = 0.
		float a = targetVelocity.sqrMagnitude - interceptorSpeed * interceptorSpeed;
		float b = 2f * Vector3.Dot(toTarget, targetVelocity);
		float c = toTarget.sqrMagnitude;
		float t;
		if (Mathf.Abs(a) < 0.0001f)
		{
			if (Mathf.Abs(b) < 0.0001f)
				return Vector3.zero;
			t = -c / b;
		}
		else
		{
			float d = b * b - 4f * a * c;
			if (d < 0f)
				return Vector3.zero;
			float sq = Mathf.Sqrt(d);
			float t1 = (-b - sq) / (2f * a);
			float t2 = (-b + sq) / (2f * a);
			// The earliest meeting in the future.
			t = Mathf.Min(t1, t2);
			if (t < 0.0001f)
				t = Mathf.Max(t1, t2);
		}
		if (t < 0.0001f)
			return Vector3.zero;
		return (toTarget + targetVelocity * t) / t;
	}

	/// <summary>
	/// The time at which two points moving at constant velocities are closest; 0 when they move
	/// together.
	/// </summary>
	public static float FindClosestPointOfApproach(Vector3 pos1, Vector3 velocity1, Vector3 pos2, Vector3 velocity2)
	{
		Vector3 dp = pos1 - pos2;
		Vector3 dv = velocity1 - velocity2;
		float dv2 = dv.sqrMagnitude;
		if (dv2 < 0.0002f)
			return 0f;
		return -Vector3.Dot(dp, dv) / dv2;
	}

	/// <summary>
	/// Puts the ball in the given hand: it stops following its path and this fielder holds it.
	/// </summary>
	public void _setBallInfo(Transform ballT, Transform hand)
	{
		ballT.parent = hand;
		BallInformationHolder.ballInfo.isBallInFielderHand = true;
		BallInformationHolder.ballInfo.fielderWhoHasBallInHand = this;
		ballT.localPosition = Vector3.zero;
		BallInformationHolder.ballInfo.moveUsingBallPath = false;
		isBallInHand = true;
	}

	/// <summary>
	/// Chooses where the throw goes: the stumps being compared for a direct hit, otherwise the hand
	/// of the keeper or the bowler at the end SetThrowParams picked. The ball is set in the hand.
	/// </summary>
	public void SetBallThrowPosition(Transform hand, Transform ballT, bool directHit)
	{
		WicketKeeperManager wkm = WicketKeeperManager.wkm;
		wkm.stumpToCompare = wkm.isKeeperStump ? wkm.keeperStumpHit : wkm.bowlerStumpHit;
		if (directHit)
		{
			newThrowAT = wkm.stumpToCompare.position;
		}
		else if (wkm.isKeeperStump)
		{
			newThrowAT = Match.mmd.currentInnings.bowlingTeam.wicketKeeper.ballingHandPosition.position;
		}
		else
		{
			newThrowAT = BowlerManager.bm.currentBowler.ballingHandPosition.position;
		}
		wkm.throwAtFromPlayer = newThrowAT;
		ballT.position = hand.position;
	}

	/// <summary>
	/// Releases the ball from the hand and throws it at throwAtFromPlayer; the innings moves on to
	/// the ball coming back, where the keeper (or bowler) receives it.
	/// </summary>
	public void _resetBallInfo(Rigidbody ballR, Transform ballT, Transform hand, bool directHit)
	{
		ballT.parent = null;
		BallInformationHolder.ballInfo.isBallInFielderHand = false;
		BallInformationHolder.ballInfo.fielderWhoHasBallInHand = null;
		isBallInHand = false;
		ballR.isKinematic = true;
		BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
		BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
		Vector3 from = hand != null ? hand.position : ballT.position;
		Vector3 to = WicketKeeperManager.wkm.throwAtFromPlayer;
		float timeOfThrow = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate(Vector3.Distance(to, BallInformationHolder.ballInfo.ballchar.fieldedAt));
		timeRequiredToThrow = timeOfThrow;
		Timing.KillCoroutines(_throwBall_instance);
		_throwBall_instance = Timing.RunCoroutine(_throwBall(ballT, from, to, timeOfThrow), "BallThrow");
		Match.mmd.currentInnings.changeState_BallHittedTravelling_ballReturningBack();
	}

	/// <summary>
	/// The bowler or keeper picked the ball with no run on: the ball is dead, so it is reset and
	/// the umpire takes over.
	/// </summary>
	public void _resetBallInfoPickOnly(Rigidbody ballR, Transform ballT, Transform hand)
	{
		ballT.parent = null;
		BallInformationHolder.ballInfo.isBallInFielderHand = false;
		BallInformationHolder.ballInfo.fielderWhoHasBallInHand = null;
		isBallInHand = false;
		ballR.isKinematic = true;
		BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
		BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
		animator.SetBool(AnHash.BL_field, false);
		BallInformationHolder.ballInfo.ResetPosition();
		Match.mmd.currentInnings.changeState_BallHittedTravelling_Umpire();
	}

	/// <summary>
	/// Flies the ball from the hand to the target in the given time, on an arc whose height grows
	/// with the length of the throw.
	/// </summary>
	private IEnumerator<float> _throwBall(Transform ballT, Vector3 from, Vector3 to, float inTime)
	{
		float arc = Vector3.Distance(from, to) * 0.05f;
		float t = 0f;
		while (inTime > 0f && (t += Time.deltaTime) < inTime)
		{
			float f = t / inTime;
			ballT.position = Vector3.Lerp(from, to, f) + Vector3.up * (4f * arc * f * (1f - f));
			yield return Timing.WaitForOneFrame;
		}
		ballT.position = to;
	}

	/// <summary>
	/// Sends this fielder after the ball along interceptionPointInfo: a catch when the ball is
	/// still in the air, otherwise the pick that fits the fielder, the ball's speed and the place.
	/// </summary>
	public void fieldTheBall(bool isCatch, int catchAnimationNo, bool isAvgVelo, bool isPickOnly, bool isInnerCircle, bool isNearStumps)
	{
		playerStillRunning = true;
		if (isCatch)
		{
			picktype = PickType.catchPick;
			pickAnimationDuration = picktype.pickAnimationDuration;
			CatchTheBall(interceptionPointInfo.positionX0Z, FieldManager.fm.fielderRunningSpeed, interceptionPointInfo.ballReachingTime, catchAnimationNo);
			return;
		}
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			// The older routines: a rolling ball that comes fast is slid on, one that goes wide of
			// the run is dived at, a slow one is picked on the run, the rest met early.
			if (isPickOnly || isNearStumps)
				StartCoroutine(reachEarlyNormalPick());
			else if (!isAvgVelo)
				StartCoroutine(slideAndGetBall());
			else if (interceptionPointInfo.fielderReachingTime > interceptionPointInfo.ballReachingTime - ptlessThan)
				StartCoroutine(diveAndGrab());
			else
				StartCoroutine(runningPick());
			return;
		}
		if (isPickOnly)
		{
			picktype = PickType.pickOnly;
			_reachEarlyPickOnly_instance = Timing.RunCoroutine(_reachEarlyPickOnly(isAvgVelo).CancelWith(gameObject));
		}
		else if (isNearStumps)
		{
			picktype = PickType.underArmPick;
			_reachEarlyUnderArmPick_instance = Timing.RunCoroutine(_reachEarlyUnderArmPick(isAvgVelo).CancelWith(gameObject));
		}
		else if (isInnerCircle)
		{
			picktype = PickType.innerPick;
			_reachEarlyInnerPick_instance = Timing.RunCoroutine(_reachEarlyInnerPick(isAvgVelo).CancelWith(gameObject));
		}
		else
		{
			picktype = PickType.reachEarlyNormalPick;
			_reachEarlyNormalPick_instance = Timing.RunCoroutine(_reachEarlyNormalPick(isAvgVelo).CancelWith(gameObject));
		}
		pickAnimationDuration = picktype.pickAnimationDuration;
	}

	/// <summary>
	/// Stops every fielding, keeping and run-up routine of this player.
	/// </summary>
	public void stopFielding()
	{
		Timing.KillCoroutines(_slideAndGetBall_instance);
		Timing.KillCoroutines(_innerSlideAndGetBall_instance);
		Timing.KillCoroutines(_reachEarlyNormalPick_instance);
		Timing.KillCoroutines(_runningPick_instance);
		Timing.KillCoroutines(_diveAndGrab_instance);
		Timing.KillCoroutines(_rForwardInnerPick_Instance);
		Timing.KillCoroutines(_rForwardOuterPick_Instance);
		Timing.KillCoroutines(_catchball_instance);
		Timing.KillCoroutines(_followball_instance);
		Timing.KillCoroutines(_reachEarlyUnderArmPick_instance);
		Timing.KillCoroutines(_reachEarlyInnerPick_instance);
		Timing.KillCoroutines(_reachEarlyOuterPick_instance);
		Timing.KillCoroutines(_reachEarlyPickOnly_instance);
		Timing.KillCoroutines(_bowlerRunupCoroutine_Instance);
		Timing.KillCoroutines(_bowlerRunupFollowThroughCoroutine_Instance);
		Timing.KillCoroutines(_wkStrafeCoroutine_Instance);
		Timing.KillCoroutines(_wkCatchCoroutine_Instance);
		StopAllCoroutines();
		isReachEarlyNormalPick = false;
		isSlidingToGetBall = false;
		isInnerSlidingToGetBall = false;
		isDivingToGetBall = false;
		isRunningPick = false;
		playerStillRunning = false;
	}

	/// <summary>
	/// Back to the plain state machine: routines stopped, animator rebuilt at normal speed and the
	/// model back at its place under the root.
	/// </summary>
	public void resetPlayerMachine()
	{
		stopFielding();
		Timing.KillCoroutines(_coroutineReplacingItween);
		Timing.KillCoroutines(_lookAtTargetRoutineRefrence);
		coroutineReplacingItween = null;
		lookAtTargetRoutineRefrence = null;
		function = null;
		animator.Rebind();
		animator.speed = 1f;
		assignAnimatorRole(_playerRole);
		resetModelTransformOnly();
	}

	public void resetModelTransformOnly()
	{
		animator.transform.localPosition = new Vector3(0f, 0f, 0.039f);
		animator.transform.localRotation = Quaternion.identity;
	}

	// ---- the older (non-MEC) picks ----

	/// <summary>
	/// Runs to the meeting point along interceptionPointInfo, plays the pick, takes the ball after
	/// grabDelay and throws. The first call of each routine in a game only warms it up.
	/// </summary>
	private IEnumerator legacyPick(PickType pt, float grabDelay, bool fastRun)
	{
		picktype = pt;
		pickAnimationDuration = pt.pickAnimationDuration;
		Transform ballT = BallInformationHolder.ballInfo.transform;
		Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;
		Vector3 interceptPoint = interceptionPointInfo.positionX0Z;
		float reach = fastRun ? interceptionPointInfo.fielderReachingTime * 0.9f : interceptionPointInfo.fielderReachingTime;
		while (true)
		{
			float tFlight = BallInformationHolder.ballInfo.timeInFlightSinceHit;
			float span = Mathf.Max(0.01f, reach - interceptionPointInfo.waitTimebeforeBeginingAction);
			transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((tFlight - interceptionPointInfo.waitTimebeforeBeginingAction) / span));
			if (interceptPoint != transform.position)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(interceptPoint - transform.position), Time.deltaTime * 10f);
			if (tFlight > interceptionPointInfo.ballReachingTime - pt.pickAnimationDuration)
			{
				FieldManager.fm.nearFielderExists = true;
				animator.SetInteger(AnHash.Fld_PickType, pt.Fld_PickType);
				animator.SetTrigger(AnHash.Fld_pickBall);
				transform.position = interceptPoint;
				yield return null;
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(grabDelay);
		_setBallInfo(ballT, rightHandTransform);
		CommentryAudio.ca.NiceFielding2Words();
		SetThrowParams();
		SetBallThrowPosition(rightHandTransform, ballT, WicketKeeperManager.wkm.directHit);
		Quaternion startRotation = transform.rotation;
		Quaternion endRotation = Quaternion.LookRotation(MyMath.setY(WicketKeeperManager.wkm.throwAtFromPlayer - transform.position, 0f));
		float lerpTime = 0f;
		while (lerpTime < 1f)
		{
			lerpTime += Time.deltaTime * rotateLerpmultiple;
			transform.rotation = Quaternion.Lerp(startRotation, endRotation, lerpTime);
			yield return null;
		}
		yield return new WaitForSeconds(waitbeforeLeaveHand);
		_resetBallInfo(ballR, ballT, rightHandTransform, WicketKeeperManager.wkm.directHit);
	}

	IEnumerator slideAndGetBall()
	{
		if (!slideAndGetBallWarmedUp)
		{
			slideAndGetBallWarmedUp = true;
			yield return null;
			yield break;
		}
		isSlidingToGetBall = true;
		yield return StartCoroutine(legacyPick(PickType.slidePick, 0.25f, true));
		isSlidingToGetBall = false;
	}

	IEnumerator diveAndGrab()
	{
		if (!diveAndGrabWarmedUp)
		{
			diveAndGrabWarmedUp = true;
			yield return null;
			yield break;
		}
		isDivingToGetBall = true;
		timeToInterceptPoint3 = interceptionPointInfo.ballReachingTime;
		yield return StartCoroutine(legacyPick(PickType.divePick, 0.4f, false));
		isDivingToGetBall = false;
	}

	IEnumerator runningPick()
	{
		if (!runningPickWarmedUp)
		{
			runningPickWarmedUp = true;
			yield return null;
			yield break;
		}
		isRunningPick = true;
		yield return StartCoroutine(legacyPick(PickType.runningPick, 0.2f, false));
		isRunningPick = false;
	}

	/// <summary>
	/// A diving catch: the fielder runs and dives at the point, takes the ball as it arrives and
	/// the batsman is out, unless the ball is a no-ball or free hit.
	/// </summary>
	public IEnumerator<float> _diveCatch()
	{
		if (interceptionPointInfo.waitTimebeforeBeginingAction > 0f)
			yield return Timing.WaitForSeconds(interceptionPointInfo.waitTimebeforeBeginingAction);
		if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
			animator.SetBool(AnHash.BL_field, true);
		Transform ballT = BallInformationHolder.ballInfo.transform;
		Vector3 interceptPoint = interceptionPointInfo.positionX0Z;
		float span = Mathf.Max(0.01f, interceptionPointInfo.fielderReachingTime - interceptionPointInfo.waitTimebeforeBeginingAction);
		while (true)
		{
			float tFlight = BallInformationHolder.ballInfo.timeInFlightSinceHit;
			transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((tFlight - interceptionPointInfo.waitTimebeforeBeginingAction) / span));
			if (interceptPoint != transform.position)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(interceptPoint - transform.position), Time.deltaTime * 10f);
			if (tFlight > interceptionPointInfo.ballReachingTime - timeAfterWhichToInitiateDiveCatch)
			{
				animator.SetInteger(AnHash.Fld_PickType, PickType.diveCatch.Fld_PickType);
				animator.SetTrigger(AnHash.Fld_pickBall);
				yield return Timing.WaitForOneFrame;
				break;
			}
			yield return Timing.WaitForOneFrame;
		}
		while (BallInformationHolder.ballInfo.timeInFlightSinceHit <= interceptionPointInfo.ballReachingTime)
		{
			// The dive carries the fielder the rest of the way to the ball.
			transform.position = Vector3.MoveTowards(transform.position, interceptPoint, FieldManager.fm.fielderRunningSpeed * 1.5f * Time.deltaTime);
			yield return Timing.WaitForOneFrame;
		}
		transform.position = interceptPoint;
		ballT.parent = leftHandTransform;
		ballT.position = leftHandTransform.position;
		BallInformationHolder.ballInfo.moveUsingBallPath = false;
		animator.SetInteger(AnHash.Fld_ThrowType, 1);
		animator.SetTrigger(AnHash.Fld_standAfterPick);
		CommentryAudio.ca.NiceCatchSentence();
		yield return Timing.WaitForSeconds(1.7f);
		ballT.parent = null;
		ballT.position = getThrowHand.position;
		BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
		BallChar bc = BallInformationHolder.ballInfo.ballchar;
		bc.fieldedBy = this;
		bc.fieldedAt = transform.position;
		if (!bc.isNoBall && !bc.isFreeHit)
		{
			bc.isWicket = true;
			bc.outType = OUT_TYPE.CATCH;
			Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(bc);
		}
		CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
		if (BattingManager.bm.takingRun)
		{
			Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
			Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
		}
		Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
		BallInformationHolder.ballInfo.ResetPosition();
	}

	// ---- the keeper ----

	/// <summary>
	/// Old keeper system: a sideways step toward the ball, called every frame with the offset still
	/// left, so the keeper closes a part of it each frame.
	/// </summary>
	public void wkEnterStrafefTo(float xOffset)
	{
		isStrafing = true;
		animator.SetBool(AnHash.WK_Strafing, true);
		animator.SetFloat(AnHash.WK_staffingPos, xOffset);
		transform.position += Vector3.right * xOffset * Mathf.Clamp01(Time.deltaTime * 8f);
	}

	/// <summary>
	/// New keeper system: strafes amount * 2.25 along -direction (toward the ball's line) within
	/// timeToReach, once per delivery.
	/// </summary>
	public void wkStrafe(float amount, Vector3 direction, float timeToReach)
	{
		isStrafing = true;
		Timing.KillCoroutines(_wkStrafeCoroutine_Instance);
		_wkStrafeCoroutine_Instance = Timing.RunCoroutine(_wkStrafe(amount, direction, timeToReach).CancelWith(gameObject));
	}

	private IEnumerator<float> _wkStrafe(float amount, Vector3 direction, float timeToReach)
	{
		Vector3 from = transform.position;
		Vector3 to = from - direction * (amount * 2.25f);
		// The blend value is signed by the side of the keeper the step goes to.
		float side = Mathf.Sign(Vector3.Dot(-direction, transform.right));
		animator.SetBool(AnHash.WK_Strafing, true);
		animator.SetFloat(AnHash.WK_staffingPos, side * amount);
		float t = 0f;
		while (timeToReach > 0f && (t += Time.deltaTime) < timeToReach)
		{
			transform.position = Vector3.Lerp(from, to, t / timeToReach);
			yield return Timing.WaitForOneFrame;
		}
		transform.position = to;
		animator.SetBool(AnHash.WK_Strafing, false);
		isStrafing = false;
		hasStrafed = true;
	}

	/// <summary>
	/// The keeper's take of a ball that passed the batsman: the catch animation of
	/// WK_CatchType.currentWKCatch starts its lead time before the ball arrives (timeRequired from
	/// now), the ball goes into the glove, and the delivery ends after it is held.
	/// </summary>
	public void WK_Catch(float timeRequired, int side)
	{
		Timing.KillCoroutines(_wkCatchCoroutine_Instance);
		_wkCatchCoroutine_Instance = Timing.RunCoroutine(_wkCatch(timeRequired, side).CancelWith(gameObject));
	}

	private IEnumerator<float> _wkCatch(float timeRequired, int side)
	{
		WK_CatchType catchType = WK_CatchType.currentWKCatch;
		float lead = Mathf.Min(catchType.animationLeadTime, Mathf.Max(0f, timeRequired));
		if (timeRequired - lead > 0f)
			yield return Timing.WaitForSeconds(timeRequired - lead);
		animator.SetBool(AnHash.WK_Strafing, false);
		animator.SetInteger(AnHash.WK_CatchNumber, catchType.catchNumber);
		animator.SetTrigger(AnHash.WK_Catch);
		// A dive carries the keeper across to the ball's line (side 1: the ball is at smaller x).
		Vector3 from = transform.position;
		Vector3 to = from;
		if (catchType == WK_CatchType.LeftDive || catchType == WK_CatchType.RightDive)
			to = MyMath.setX(from, BallDeliverer.bd.ballPositionAtZ(from.z).x + side * 0.5f);
		float t = 0f;
		while (lead > 0f && (t += Time.deltaTime) < lead)
		{
			transform.position = Vector3.Lerp(from, to, t / lead);
			yield return Timing.WaitForOneFrame;
		}
		transform.position = to;
		Transform ballT = BallInformationHolder.ballInfo.transform;
		ballT.parent = ballingHandPosition;
		ballT.position = ballingHandPosition.position;
		BallInformationHolder.ballInfo.moveUsingBallPath = false;
		ballCaughtWK = true;
		isCollecting = false;
		BallChar bc = BallInformationHolder.ballInfo.ballchar;
		// A ball off the body ends like any other; the umpire then gives his leg-before decision.
		yield return Timing.WaitForSeconds(bc.isWicket ? 3f : 1.5f);
		animator.SetBool(AnHash.WK_idle, true);
		animator.SetBool(AnHash.WK_ready, false);
		ballT.parent = null;
		BallInformationHolder.ballInfo.ResetPosition();
		Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
	}

	// ---- the bowler ----

	/// <summary>
	/// Spin run-up: after the action's pre-delay the bowler covers the ground from where he stands
	/// to under the release point in the action's animation time.
	/// </summary>
	public void BowlerRunup(BowlingAction action)
	{
		Timing.KillCoroutines(_bowlerRunupCoroutine_Instance);
		_bowlerRunupCoroutine_Instance = Timing.RunCoroutine(_bowlerRunup(action, 0f).CancelWith(gameObject));
	}

	/// <summary>
	/// The run-up of a very fast bowler, carried on past the release by the action's
	/// readyToFieldDelta.
	/// </summary>
	public void BowlerRunupWithFollowThrough(BowlingAction action)
	{
		Timing.KillCoroutines(_bowlerRunupFollowThroughCoroutine_Instance);
		_bowlerRunupFollowThroughCoroutine_Instance = Timing.RunCoroutine(_bowlerRunup(action, action.readyToFieldDelta).CancelWith(gameObject));
	}

	private IEnumerator<float> _bowlerRunup(BowlingAction action, float followThrough)
	{
		if (action.preDelay > 0f)
			yield return Timing.WaitForSeconds(action.preDelay);
		Vector3 from = transform.position;
		Vector3 release = MyMath.setY(action.getReleasePosition(BowlerManager.bm.bowlingSide), from.y);
		float runTime = Mathf.Max(0.01f, action.animationLength - action.preDelay);
		float t = 0f;
		while ((t += Time.deltaTime) < runTime)
		{
			transform.position = Vector3.Lerp(from, release, t / runTime);
			yield return Timing.WaitForOneFrame;
		}
		transform.position = release;
		if (followThrough > 0f)
		{
			Vector3 dir = MyMath.setY(release - from, 0f).normalized;
			Vector3 end = release + dir * followThrough;
			t = 0f;
			while ((t += Time.deltaTime) < 0.5f)
			{
				transform.position = Vector3.Lerp(release, end, t / 0.5f);
				yield return Timing.WaitForOneFrame;
			}
			transform.position = end;
		}
	}
}
