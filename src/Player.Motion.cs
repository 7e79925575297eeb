/*
 * Moves and turns a cricket player's character during run sequences, and feeds the animator each
 * frame. It uses Unity coroutines or MEC coroutines depending on
 * SwitchingCoroutine.instance.Switch_To_MEC. The look-at entry points stop the run and fire any
 * pending callback once. They then start a turning routine that stores its target in
 * onFinishLookAt, and PutBatOnCrease later reuses that target to turn the player back. Each
 * movement loop polls the innings state and stops when it reads "beginState_0". Update derives
 * speed from the change in position between frames and drives run speed and bat-drag parameters
 * near targetCrease. assignAnimatorRole sets the role flags, and CatchTheBall stores the catch
 * data before picking a catch routine by animation number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public partial class Player : MonoBehaviour
{
	/// <summary>
	/// Snaps to fromPosition, then interpolates linearly using elapsedTime / inTime as the
	/// fraction. For example, with inTime 2 and 0.5 s elapsed, the player is a quarter of the way
	/// along. With inTime zero or negative, the loop breaks before any Lerp, so there is no
	/// division and the player jumps straight to toPosition.
	/// </summary>
	public IEnumerator<float> _goToPositionCoroutineRB(Vector3 fromPosition, Vector3 toPosition, float inTime, Action<Vector3> onComplete, Vector3 oncompleteparams, int animNo)
	{
		float elapsedTime = 0f;
		base.transform.position = fromPosition;
		// Update reads animationNumber to choose between the facing-based bat drag (0) and the
		// distance-ramped drag (any other value).
		animationNumber = animNo;
		while (true)
		{
			elapsedTime += Time.deltaTime;
			// An innings reset ends the move after one frame, without the final snap and without
			// calling onComplete.
			if ("beginState_0" == Match.mmd.currentInnings.inningStates)
			{
				yield return Timing.WaitForOneFrame;
				yield break;
			}
			if (!(elapsedTime < inTime))
			{
				break;
			}
			// Because the break comes first, the fraction here is always below 1. The last step is
			// left to the exact assignment after the loop.
			base.transform.position = Vector3.Lerp(fromPosition, toPosition, elapsedTime / inTime);
			yield return Timing.WaitForOneFrame;
		}
		// This snap removes whatever distance frame timing left. The callback then receives
		// oncompleteparams, which need not equal toPosition.
		base.transform.position = toPosition;
		if (onComplete != null)
		{
			onComplete(oncompleteparams);
		}
		yield return Timing.WaitForOneFrame;
	}

	/// <summary>
	/// Clears playerStillRunning and runs the pending function, then nulls it so it cannot fire
	/// again. Under MEC, the batsman and runner get the run-end repositioning routine and every
	/// other role gets the plain turn.
	/// </summary>
	public void lookAtTarget(Vector3 onFinishLookAt)
	{
		playerStillRunning = false;
		if (function != null)
		{
			function();
			function = null;
		}
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			lookAtTargetRoutineRefrence = StartCoroutine(lookAtTargetRoutine(onFinishLookAt));
		}
		else if (_playerRole == "Batsman0" || _playerRole == "Runner1")
		{
			_lookAtTargetRoutineRefrence = Timing.RunCoroutine(_lookAtTargetFor1Run(onFinishLookAt).CancelWith(base.gameObject));
		}
		else
		{
			_lookAtTargetRoutineRefrence = Timing.RunCoroutine(_lookAtTargetRoutine(onFinishLookAt).CancelWith(base.gameObject));
		}
	}

	/// <summary>
	/// Same prelude as lookAtTarget, but under MEC every role gets the RB turn routine. The
	/// Unity-coroutine path is the same as in lookAtTarget.
	/// </summary>
	public void lookAtTargetRB(Vector3 onFinishLookAt)
	{
		playerStillRunning = false;
		if (function != null)
		{
			function();
			function = null;
		}
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			lookAtTargetRoutineRefrence = StartCoroutine(lookAtTargetRoutine(onFinishLookAt));
		}
		else
		{
			_lookAtTargetRoutineRefrence = Timing.RunCoroutine(_lookAtTargetRoutineRB(onFinishLookAt).CancelWith(base.gameObject));
		}
	}

	/// <summary>
	/// The gate flag lives on GameManager.gm, not on the player. The first call made while it is
	/// false only sets it and exits after a frame, with no turning. Later calls by any player do
	/// turn.
	/// </summary>
	public IEnumerator lookAtTargetRoutine(Vector3 onFinishLookAt)
	{
		if (!GameManager.gm.runOnlyOnce_lookAtTargetRoutine)
		{
			GameManager.gm.runOnlyOnce_lookAtTargetRoutine = true;
			yield return null;
			yield break;
		}
		this.onFinishLookAt = onFinishLookAt;
		do
		{
			if ("beginState_0" == Match.mmd.currentInnings.inningStates)
			{
				yield break;
			}
			// Slerp with factor deltaTime * 5 closes a fixed share of the remaining angle each
			// frame. At 60 fps that is about 8 percent, so the turn eases out.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position), Time.deltaTime * 5f);
			yield return new WaitForEndOfFrame();
			// Within 0.5 units of the target, the look direction gets very short. The routine
			// therefore snaps with LookAt and stops.
			if (Vector3.Distance(onFinishLookAt, base.transform.position) < 0.5f)
			{
				lookAtTargetRoutineEnded(onFinishLookAt);
				yield break;
			}
		}
		while (!(Quaternion.Angle(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position)) * Mathf.Rad2Deg < 10f));
		// The loop compares Angle times Rad2Deg (about 57.3) against 10, so it exits only below
		// roughly 0.17 degrees. LookAt then sets the exact facing.
		lookAtTargetRoutineEnded(onFinishLookAt);
	}

	/// <summary>
	/// MEC version of lookAtTargetRoutine. It has no run-once gate and waits one MEC frame instead
	/// of the end of the frame.
	/// </summary>
	public IEnumerator<float> _lookAtTargetRoutine(Vector3 onFinishLookAt)
	{
		this.onFinishLookAt = onFinishLookAt;
		do
		{
			if ("beginState_0" == Match.mmd.currentInnings.inningStates)
			{
				yield break;
			}
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position), Time.deltaTime * 5f);
			yield return Timing.WaitForOneFrame;
			if (Vector3.Distance(onFinishLookAt, base.transform.position) < 0.5f)
			{
				lookAtTargetRoutineEnded(onFinishLookAt);
				yield break;
			}
		}
		while (!(Quaternion.Angle(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position)) * Mathf.Rad2Deg < 10f));
		lookAtTargetRoutineEnded(onFinishLookAt);
	}

	/// <summary>
	/// Used for the batsman and the runner when a run ends. If the AI is bowling, it limits play to
	/// a single run and hides the run and cancel buttons. It picks target yaws, then each frame
	/// slides the player toward a stand position or turns them once they are there.
	/// </summary>
	public IEnumerator<float> _lookAtTargetFor1Run(Vector3 onFinishLookAt)
	{
		if (Match.mmd.currentInnings.isAIBowling)
		{
			BatsmanInputProcessor.bip.onlySIngleRun = true;
			BatsmanInputProcessor.bip.canRunButtonFunction = false;
			BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
			BatsmanInputProcessor.bip.cancelRunButton.gameObject.SetActive(value: false);
		}
		if (_playerRole == "Runner1" || _playerRole == "Batsman0")
		{
			if (!BattingManager.bm.isNextRunPossible)
			{
				// With targetCrease null, Update zeroes dragBatOnGround on the next frame.
				targetCrease = null;
			}
		}
		animator.SetTrigger(AnHash.stopPlayer);
		// The Lerp factor is t * 0.15, measured from the current position, so each frame closes a
		// growing share of the gap. It reaches a full snap once t passes about 6.7 s.
		float oneByInTime = 0.15f;
		float t = 0f;
		// Yaws mirror on bowlingSide (1 versus any other value). A run that is not cancelled gives
		// the batsman -10 and the runner -120 or 120. A cancelled run turns the batsman to 120,
		// and the runner's yaw then depends on whether runScore is even or odd.
		reqRotBatsman = Quaternion.Euler(0f, -10f, 0f);
		if (!BattingManager.bm.isRunCanceled)
		{
			reqRotRunner = ((BowlerManager.bm.bowlingSide == 1f) ? Quaternion.Euler(0f, -120f, 0f) : Quaternion.Euler(0f, 120f, 0f));
		}
		else
		{
			reqRotBatsman = Quaternion.Euler(0f, 120f, 0f);
			if (BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0)
			{
				reqRotRunner = ((BowlerManager.bm.bowlingSide == 1f) ? Quaternion.Euler(0f, 90f, 0f) : Quaternion.Euler(0f, -120f, 0f));
			}
			else
			{
				reqRotRunner = ((BowlerManager.bm.bowlingSide == 1f) ? Quaternion.Euler(0f, -120f, 0f) : Quaternion.Euler(0f, 120f, 0f));
			}
		}
		while (true)
		{
			if ("beginState_0" == Match.mmd.currentInnings.inningStates)
			{
				// An innings reset also clears the single and double run limits before the routine
				// ends.
				BattingManager.bm.onlySingleRun = false;
				BattingManager.bm.onlyDoubleRun = false;
				break;
			}
			t += Time.deltaTime;
			// There are four branches: not cancelled with single only, not cancelled otherwise,
			// cancelled with single only, and cancelled otherwise. In each, a player more than 1
			// unit from their stand position only moves, and a player within 1 unit only rotates.
			if (!BattingManager.bm.isRunCanceled)
			{
				if (BattingManager.bm.onlySingleRun)
				{
					if (_playerRole == "Runner1")
					{
						if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosLeft.position : StdPositions.s.batsmanIntPosRight.position) < 1f)
						{
							base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotRunner, Time.deltaTime * 1.6f);
						}
						else
						{
							base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosLeft.position : StdPositions.s.batsmanIntPosRight.position, t * oneByInTime);
						}
						// The not-cancelled branches end when the player faces within 25 degrees
						// of reqRotRunner or within 80 degrees of reqRotBatsman.
						if (Quaternion.Angle(base.transform.rotation, reqRotRunner) < 25f)
						{
							break;
						}
					}
					if (_playerRole == "Batsman0")
					{
						if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosRight.position : StdPositions.s.runnerIntPosLeft.position) < 1f)
						{
							base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotBatsman, Time.deltaTime * 3.6f);
						}
						else
						{
							base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosRight.position : StdPositions.s.runnerIntPosLeft.position, t * oneByInTime);
						}
						if (Quaternion.Angle(base.transform.rotation, reqRotBatsman) < 80f)
						{
							break;
						}
					}
				}
				else
				{
					if (_playerRole == "Runner1")
					{
						if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosLeft.position : StdPositions.s.runnerIntPosRight.position) < 1f)
						{
							base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotBatsman, Time.deltaTime * 3.6f);
						}
						else
						{
							base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosLeft.position : StdPositions.s.runnerIntPosRight.position, t * oneByInTime);
						}
						if (Quaternion.Angle(base.transform.rotation, reqRotBatsman) < 80f)
						{
							break;
						}
					}
					if (_playerRole == "Batsman0")
					{
						if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosRight.position : StdPositions.s.batsmanIntPosLeft.position) < 1f)
						{
							base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotRunner, Time.deltaTime * 1.6f);
						}
						else
						{
							base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosRight.position : StdPositions.s.batsmanIntPosLeft.position, t * oneByInTime);
						}
						if (Quaternion.Angle(base.transform.rotation, reqRotRunner) < 25f)
						{
							break;
						}
					}
				}
			}
			else if (BattingManager.bm.onlySingleRun)
			{
				if (_playerRole == "Runner1")
				{
					if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosLeft.position : StdPositions.s.runnerIntPosRight.position) < 1f)
					{
						base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotRunner, Time.deltaTime * 2.6f);
					}
					else
					{
						base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosLeft.position : StdPositions.s.runnerIntPosRight.position, t * oneByInTime);
					}
					// Quaternion.Angle never returns a negative value, so the cancelled-run
					// branches end only through the innings reset check or when the coroutine is
					// stopped from outside.
					if (Quaternion.Angle(base.transform.rotation, reqRotRunner) < 0f)
					{
						break;
					}
				}
				if (_playerRole == "Batsman0")
				{
					if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosRight.position : StdPositions.s.batsmanIntPosLeft.position) < 1f)
					{
						base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotBatsman, Time.deltaTime * 1.6f);
					}
					else
					{
						base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosRight.position : StdPositions.s.batsmanIntPosLeft.position, t * oneByInTime);
					}
					if (Quaternion.Angle(base.transform.rotation, reqRotBatsman) < 0f)
					{
						break;
					}
				}
			}
			else
			{
				if (_playerRole == "Runner1")
				{
					if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosLeft.position : StdPositions.s.batsmanIntPosRight.position) < 1f)
					{
						base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotBatsman, Time.deltaTime * 1.6f);
					}
					else
					{
						base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.batsmanIntPosLeft.position : StdPositions.s.batsmanIntPosRight.position, t * oneByInTime);
					}
					if (Quaternion.Angle(base.transform.rotation, reqRotBatsman) < 0f)
					{
						break;
					}
				}
				if (_playerRole == "Batsman0")
				{
					if (Vector3.Distance(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosRight.position : StdPositions.s.runnerIntPosLeft.position) < 1f)
					{
						base.transform.rotation = Quaternion.Lerp(base.transform.rotation, reqRotRunner, Time.deltaTime * 2.6f);
					}
					else
					{
						base.transform.position = Vector3.Lerp(base.transform.position, (BowlerManager.bm.bowlingSide == 1f) ? StdPositions.s.runnerIntPosRight.position : StdPositions.s.runnerIntPosLeft.position, t * oneByInTime);
					}
					if (Quaternion.Angle(base.transform.rotation, reqRotRunner) < 0f)
					{
						break;
					}
				}
			}
			// Each pass waits one frame, so t and the Lerp steps advance once per frame.
			yield return Timing.WaitForOneFrame;
		}
	}

	/// <summary>
	/// Picks reqRotationRB by role and by whether runScore is even or odd, with the two roles
	/// taking swapped yaws. It plays the idle trigger, waits 0.85 s, and turns only if the ball has
	/// at least 0.25 s of return time left.
	/// </summary>
	public IEnumerator<float> _lookAtTargetRoutineRB(Vector3 onFinishLookAt)
	{
		this.onFinishLookAt = onFinishLookAt;
		if (_playerRole == "Runner1")
		{
			reqRotationRB = ((BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0) ? Quaternion.Euler(0f, -165f, 0f) : Quaternion.Euler(0f, 250f, 0f));
		}
		if (_playerRole == "Batsman0")
		{
			reqRotationRB = ((BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0) ? Quaternion.Euler(0f, 250f, 0f) : Quaternion.Euler(0f, -165f, 0f));
		}
		animator.SetTrigger(AnHash.makeRunnerIdle12);
		yield return Timing.WaitForSeconds(0.85f);
		if (!(BattingManager.bm.getBallRemainReturnTime() < 0.25f))
		{
			// Fires rotate180, then slerps toward onFinishLookAt. It stops when the AlertPos180
			// state passes 35 percent, when the player is within 0.5 units of the target, or when
			// the remaining angle is under 21 degrees.
			animator.SetTrigger(AnHash.rotate180);
			do
			{
				if ("beginState_0" == Match.mmd.currentInnings.inningStates)
				{
					yield break;
				}
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position), Time.deltaTime * 3.5f);
				yield return Timing.WaitForOneFrame;
				if (_playerRole == "Runner1")
				{
					if (BowlerManager.bm.bowlingSide > 0f)
					{
						// The runner's state name depends on bowlingSide, and the batsman's
						// depends on handedness. normalizedTime 0.35 means 35 percent through the
						// state.
						if (animator.GetCurrentAnimatorStateInfo(0).IsName("RunningMachine.AlertPos180 0") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f)
						{
							break;
						}
					}
					else if (animator.GetCurrentAnimatorStateInfo(0).IsName("RunningMachine.AlertPos180") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f)
					{
						break;
					}
				}
				if (_playerRole == "Batsman0")
				{
					if (!info.isRightHanded)
					{
						if (animator.GetCurrentAnimatorStateInfo(0).IsName("BattingMachine 0.AlertPos180") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f)
						{
							break;
						}
					}
					else if (animator.GetCurrentAnimatorStateInfo(0).IsName("BattingMachine.AlertPos180") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.35f)
					{
						break;
					}
				}
			}
			while (!(Vector3.Distance(onFinishLookAt, base.transform.position) < 0.5f) && !(Quaternion.Angle(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position)) < 21f));
		}
	}

	/// <summary>
	/// Exact final facing applied after the slerp loops stop short of the target.
	/// </summary>
	private void lookAtTargetRoutineEnded(Vector3 onFinishLookAt)
	{
		base.transform.LookAt(onFinishLookAt);
	}

	private void lookAtTargetRoutineEndedRB(Vector3 onFinishLookAt)
	{
		base.transform.LookAt(onFinishLookAt);
	}

	/// <summary>
	/// An even runScore sends the runner to yaw -170 at altRunningCrease and the batsman to yaw 10
	/// at altBattingCrease; an odd runScore swaps them. Roles other than these two keep the
	/// previous revReqRotation and creasePositionRB.
	/// </summary>
	private void batBackToCreasePos(Vector3 onFinishLookAt)
	{
		if (BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0)
		{
			if (_playerRole == "Runner1")
			{
				revReqRotation = Quaternion.Euler(0f, -170f, 0f);
				creasePositionRB = StdPositions.s.altRunningCrease.position;
			}
			if (_playerRole == "Batsman0")
			{
				revReqRotation = Quaternion.Euler(0f, 10f, 0f);
				creasePositionRB = StdPositions.s.altBattingCrease.position;
			}
		}
		else
		{
			if (_playerRole == "Runner1")
			{
				revReqRotation = Quaternion.Euler(0f, 10f, 0f);
				creasePositionRB = StdPositions.s.altBattingCrease.position;
			}
			if (_playerRole == "Batsman0")
			{
				revReqRotation = Quaternion.Euler(0f, -170f, 0f);
				creasePositionRB = StdPositions.s.altRunningCrease.position;
			}
		}
		Timing.RunCoroutine(_batBackToCreasePosRB(onFinishLookAt, revReqRotation, creasePositionRB).CancelWith(base.gameObject));
	}

	public IEnumerator<float> _batBackToCreasePosRB(Vector3 onFinishLookAt, Quaternion rotation, Vector3 targetPos)
	{
		// Lerps toward the given rotation at rate 6. It stops on an innings reset, when the
		// AlertPos180to0 state is more than half played, or once the player faces more than 165
		// degrees away from onFinishLookAt.
		do
		{
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, rotation, Time.deltaTime * 6f);
			yield return Timing.WaitForOneFrame;
			if ("beginState_0" == Match.mmd.currentInnings.inningStates)
			{
				break;
			}
			if (_playerRole == "Runner1")
			{
				if (BowlerManager.bm.bowlingSide > 0f)
				{
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("RunningMachine.AlertPos180to01") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
					{
						break;
					}
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).IsName("RunningMachine.AlertPos180to0") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
				{
					break;
				}
			}
			if (_playerRole == "Batsman0")
			{
				if (!info.isRightHanded)
				{
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("BattingMachine 0.AlertPos180to0") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
					{
						break;
					}
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).IsName("BattingMachine.AlertPos180to0") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
				{
					break;
				}
			}
		}
		while (!(Quaternion.Angle(base.transform.rotation, Quaternion.LookRotation(onFinishLookAt - base.transform.position)) > 165f));
	}

	/// <summary>
	/// Relies on onFinishLookAt having been set by an earlier look-at routine, because the
	/// turn-back is measured against it.
	/// </summary>
	public void PutBatOnCrease()
	{
		animator.SetTrigger(AnHash.backToCrease);
		batBackToCreasePos(onFinishLookAt);
	}

	/// <summary>
	/// For each known role, sets that role's bool true and the others false; the batsman case also
	/// passes handedness. An unknown role leaves all the bools as they were, but the reassign
	/// trigger still fires.
	/// </summary>
	public void assignAnimatorRole(string playerRole)
	{
		switch (playerRole)
		{
		case "Batsman0":
			animator.SetBool(AnHash.IsBatsmanBool, value: true);
			animator.SetBool(AnHash.IsRightHandedBatsman, info.isRightHanded);
			animator.SetBool(AnHash.IsKeeperBool, value: false);
			animator.SetBool(AnHash.IsRunnerBool, value: false);
			animator.SetBool(AnHash.IsFielderBool, value: false);
			animator.SetBool(AnHash.IsBowlingBool, value: false);
			break;
		case "Bowler2":
			animator.SetBool(AnHash.IsBowlingBool, value: true);
			animator.SetBool(AnHash.IsBatsmanBool, value: false);
			animator.SetBool(AnHash.IsKeeperBool, value: false);
			animator.SetBool(AnHash.IsRunnerBool, value: false);
			animator.SetBool(AnHash.IsFielderBool, value: false);
			break;
		case "wicketkeeper4":
			animator.SetBool(AnHash.IsKeeperBool, value: true);
			animator.SetBool(AnHash.IsBatsmanBool, value: false);
			animator.SetBool(AnHash.IsRunnerBool, value: false);
			animator.SetBool(AnHash.IsFielderBool, value: false);
			animator.SetBool(AnHash.IsBowlingBool, value: false);
			break;
		case "Runner1":
			animator.SetBool(AnHash.IsRunnerBool, value: true);
			animator.SetBool(AnHash.IsBatsmanBool, value: false);
			animator.SetBool(AnHash.IsKeeperBool, value: false);
			animator.SetBool(AnHash.IsFielderBool, value: false);
			animator.SetBool(AnHash.IsBowlingBool, value: false);
			break;
		case "fielder3":
			animator.SetBool(AnHash.IsFielderBool, value: true);
			animator.SetBool(AnHash.IsBatsmanBool, value: false);
			animator.SetBool(AnHash.IsKeeperBool, value: false);
			animator.SetBool(AnHash.IsRunnerBool, value: false);
			animator.SetBool(AnHash.IsBowlingBool, value: false);
			break;
		}
		animator.SetTrigger(AnHash.ReAssignPlayerRoleTrigger);
	}

	public void Update()
	{
		// The Unity bool check treats a missing or destroyed RecordManager as false. Update does
		// nothing without one, or while a recording is playing.
		if (!RecordManager.Instance || RecordManager.Instance.isPlaying)
		{
			return;
		}
		// A zero deltaTime, for example while paused, would divide by zero, so speed is forced to
		// 0 instead.
		if (Time.deltaTime != 0f)
		{
			// For example, moving 0.2 units in 0.02 s gives a speed of 10.
			speed = (base.transform.position - lastFramePos).magnitude / Time.deltaTime;
			speedV = (base.transform.position - lastFramePos) / Time.deltaTime;
			lastFramePos = base.transform.position;
			// moveInstantlyInThisFrame skips the animator speed update for one frame and is then
			// cleared.
			if (!moveInstantlyInThisFrame)
			{
				// Speeds of 7 or less give 1.1. A speed of 12 gives 1.1 + 5/20 = 1.35. Speeds of
				// 15 and above clamp to 1.5.
				if (speed > 7f)
				{
					speedMultipler = 1.1f + (speed - 7f) / 20f;
					speedMultipler = Mathf.Clamp(speedMultipler, 1f, 1.5f);
				}
				else
				{
					speedMultipler = 1.1f;
				}
				animator.SetFloat(AnHash.runSpeedMultiplier, speedMultipler);
				animator.SetFloat(AnHash.speed, speed);
			}
			else
			{
				moveInstantlyInThisFrame = false;
			}
			// While a run is being taken and dive is on, this calls the keeper's Dive every frame.
			if (BattingManager.bm != null && BattingManager.bm.takingRun && BatsmanInputProcessor.bip.isDiveOn)
			{
				MyDebug._log("BatsmanInputProcessor.bip.isDiveOn" + BatsmanInputProcessor.bip.isDiveOn);
				WicketKeeperManager.wkm.Dive();
			}
			if (targetCrease != null)
			{
				if (animationNumber == 0)
				{
					Vector3 forward = base.transform.forward;
					Vector3 a = targetCrease.position - lastFramePos;
					// A dot above 0.75 means the player faces within about 41 degrees of the
					// crease. lastFramePos already holds this frame's position.
					if (Vector3.Dot(forward, a.normalized) > 0.75f && ((_playerRole == "Runner1") | (_playerRole == "Batsman0")))
					{
						// 1 - clamp(distance - 5, 0, 1) gives 0 at 6 or more units, 0.5 at 5.5,
						// and 1 at 5 or less. Above 0.8, reached inside 5.2 units, the run button
						// is disabled for a human batsman.
						runningDistanceFromTargetCrease = (1f - Mathf.Clamp(Vector3.Distance(targetCrease.position, lastFramePos) - 5f, 0f, 1f)) / 1f;
						if ((double)runningDistanceFromTargetCrease > 0.8 && !Match.mmd.currentInnings.isAIBatting)
						{
							BatsmanInputProcessor.bip.canRunButtonFunction = false;
						}
						animator.SetFloat(AnHash.dragBatOnGround, runningDistanceFromTargetCrease);
					}
				}
				else
				{
					// Inside 2.25 units, dragFloat rises by 1.25 per second and reaches 1 within
					// 0.8 s. This branch does not write the animator parameter.
					if (Vector3.Distance(targetCrease.position, lastFramePos) < 2.25f)
					{
						dragFloat += Time.deltaTime * 1.25f;
						if (dragFloat > 1f)
						{
							dragFloat = 1f;
						}
						runningDistanceFromTargetCrease = dragFloat;
					}
				}
			}
			else
			{
				runningDistanceFromTargetCrease = 0f;
				animator.SetFloat(AnHash.dragBatOnGround, 0f);
			}
		}
		else
		{
			speed = 0f;
			runningDistanceFromTargetCrease = 0f;
			animator.SetFloat(AnHash.speed, speed);
		}
		string text = playerRole;
		// Only fielder3 sets tempFieldervariable; nothing here sets it back to false.
		if (!(text == "Batsman0") && !(text == "Runner1") && !(text == "Bowler2"))
		{
			if (text == "fielder3")
			{
				tempFieldervariable = true;
			}
		}
	}

	/// <summary>
	/// With worldPositionStays false and local pose zeroed, the bat sits exactly on the chosen
	/// mount: batParentTransform for true, batInRightHand for false.
	/// </summary>
	public void changeBatToHand(bool toLeftHand)
	{
		if (toLeftHand)
		{
			playerRenderer.bat.transform.SetParent(batParentTransform, worldPositionStays: false);
			playerRenderer.bat.transform.localPosition = Vector3.zero;
			playerRenderer.bat.transform.localRotation = Quaternion.identity;
			return;
		}
		playerRenderer.bat.transform.SetParent(batInRightHand.transform, worldPositionStays: false);
		playerRenderer.bat.transform.localPosition = Vector3.zero;
		playerRenderer.bat.transform.localRotation = Quaternion.identity;
	}

	public Transform getThrowHand
	{
		get
		{
			// Returns the left hand only when isThrowRightHanded is false.
			if (!isThrowRightHanded)
			{
				return leftHandTransform;
			}
			return rightHandTransform;
		}
	}

	/// <summary>
	/// Stores the bounce point, running speed, bounce time and animation number in fields, because
	/// the catch routines take no arguments. The Unity path starts catchBall for any number and
	/// returns before the dive button is hidden.
	/// </summary>
	public void CatchTheBall(Vector3 bouncePoint, float fielderRunningSpeed, float timeToBounce, int animationNo)
	{
		this.bouncePoint = bouncePoint;
		this.fielderRunningSpeed = fielderRunningSpeed;
		this.timeToBounce = timeToBounce;
		this.animationNo = animationNo;
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			StartCoroutine(catchBall());
			return;
		}
		else if (animationNo == 1)
		{
			_catchball_instance = Timing.RunCoroutine(_catchBallByOneHand().CancelWith(base.gameObject));
		}
		else if (animationNo == 2)
		{
			_catchball_instance = Timing.RunCoroutine(_catchBallOnChest().CancelWith(base.gameObject));
		}
		else if (animationNo == 3)
		{
			_catchball_instance = Timing.RunCoroutine(_catchBall().CancelWith(base.gameObject));
		}
		else if (animationNo == 4)
		{
			_catchball_instance = Timing.RunCoroutine(_catchBallGrounded().CancelWith(base.gameObject));
		}
		else if (animationNo == 5)
		{
			// For number 5, a wicketkeeper uses the grounded catch and any other role dives.
			if (playerRole == "wicketkeeper4")
			{
				_catchball_instance = Timing.RunCoroutine(_catchBallGrounded().CancelWith(base.gameObject));
			}
			else
			{
				_catchball_instance = Timing.RunCoroutine(_diveCatch().CancelWith(base.gameObject));
			}
		}
		// Runs for any number on the MEC path, including numbers that start no catch routine.
		BatsmanInputProcessor.bip.diveBtn.SetActive(value: false);
	}
}
