/*
 * Plays a cover drive on the current batsman's Animator by one of two paths, chosen by old.
 * canHitBallScore refreshes wontHitFinally and scores a swipe against shotSwipeDirection. hitball
 * sets the animator speed and fires the hit trigger. hitball always runs
 * FindAnimationSpeedRequiredToHit, which samples the predicted ball flight and stores ImpactIndex
 * and TimeToReachImpactPosition in fields that the newer path of setAnimationParameter and
 * PlayShot read later. The old path instead blends between two reference bat positions.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class CoverDrive : ShotBase
{
	public float timeRequiredToReachShotClimax;

	public float deltaPositionFromFinalPosition;

	public bool old;

	public Transform onCoverDriveAnimPerfectBatPosition;

	public Transform offCoverDriveAnimPerfectBatPosition;

	public Transform hitBallAtPosition;

	private Vector3 parameter;

	public Animator an;

	private Vector3 finalPositionPercentage;

	private Transform currentBallPosition;

	public float offset;

	public bool slowmo;

	public AnimationClip anim;

	/// <summary>
	/// Used as normalized clip times indexed in step with BatPositions: entry i times anim.length
	/// gives the clip second that goes with BatPositions[i].
	/// </summary>
	public float[] AnimationTimes;

	private float timeofbounce;

	private float t;

	private float timeofimpact;

	private float TimeToReachImpactPosition;

	private void Awake()
	{
		if (SwitchingCoroutine.instance.IsPreCompiling)
		{
			Precompilation();
		}
	}

	/// <summary>
	/// Fetching each function pointer makes the runtime compile the method now rather than on first
	/// use. Any exception, including a null returned by GetMethod, is swallowed.
	/// </summary>
	private void Precompilation()
	{
		try
		{
			foreach (MethodInfo method in typeof(CoverDrive).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
			{
				method.MethodHandle.GetFunctionPointer();
			}
			typeof(ShotBase).GetMethod("rehreshWontHitFinally", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
			typeof(ShotBase).GetMethod("SetShotTrigger", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns the cosine between shotSwipeDirection and the swipe, from -1 to 1, with x mirrored
	/// for a left-hander. For example, a left-handed swipe of (-1,0,0) scores 1 against (1,0,0).
	/// </summary>
	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		rehreshWontHitFinally();
		Vector3 normalized = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			normalized.x = 0f - normalized.x;
		}
		return Vector3.Dot(shotSwipeDirection.normalized, normalized.normalized);
	}

	public override void setAnimationParameter()
	{
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		if (old)
		{
			// Reflects the target across x about BattingManager.bm.actual: with actual x at 1,
			// target x 1.5 becomes 0.5.
			Vector3 vector = hitBallAtPosition.position;
			if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				vector -= BattingManager.bm.actual.position;
				vector.x = 0f - vector.x;
				vector += BattingManager.bm.actual.position;
			}
			// Gives the fraction per axis from the on anchor to the off anchor: on x 0, off x 2
			// and target x 1 give 0.5.
			parameter = VectorMath.divideValues(vector - onCoverDriveAnimPerfectBatPosition.position, offCoverDriveAnimPerfectBatPosition.position - onCoverDriveAnimPerfectBatPosition.position);
			an.SetFloat(AnHash.xPosition, parameter.x);
			an.SetFloat(AnHash.yPosition, parameter.y);
		}
		else
		{
			// Passes the raw world x and y of the bat position picked by the last search, not a
			// fraction.
			an.SetFloat(AnHash.xPosition, BatPositions[ImpactIndex].position.x);
			an.SetFloat(AnHash.yPosition, BatPositions[ImpactIndex].position.y);
		}
	}

	public override void hitball(Animator batsmanAnimator)
	{
		float num = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition, BallInformationHolder.ballInfo.myTransform.position.z);
		float num2 = timeRequiredToReachShotClimax / num;
		// Runs on both paths, so ImpactIndex is refreshed on every hit. Neither path applies a
		// minimum speed.
		animationSpeedRequiredToHit = FindAnimationSpeedRequiredToHit();
		if (old)
		{
			batsmanAnimator.speed = num2 * 2.4f;
		}
		else
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
		if (slowmo)
		{
			Time.timeScale = 0.1f;
		}
	}

	/// <summary>
	/// Scrubs state CoverDriveNew by hand on each fixed step, moving its normalized time linearly
	/// toward AnimationTimes[ImpactIndex] over TimeToReachImpactPosition seconds. For example, 0.5
	/// s with a 0.02 s step and a target of 0.5 adds 0.02 per step for 25 steps.
	/// </summary>
	private IEnumerator PlayShot(Animator anim)
	{
		float timetoreach = TimeToReachImpactPosition;
		float t = timetoreach;
		float NorTime = AnimationTimes[ImpactIndex];
		float CurrNorTime = 0f;
		while (t > 0f)
		{
			anim.Play("CoverDriveNew", 0, CurrNorTime);
			CurrNorTime += Time.fixedDeltaTime / timetoreach * NorTime;
			t -= Time.fixedDeltaTime;
			yield return new WaitForFixedUpdate();
		}
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 normalized = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			normalized.x = 0f - normalized.x;
		}
		return true;
	}

	private float FindAnimationSpeedRequiredToHit()
	{
		// Any real distance beats this start value. With an empty BatPositions nothing is chosen,
		// and the index into BatPositions below throws.
		float num = 9999f;
		t = BallDeliverer.bd.timeToReachBouncePos();
		timeofbounce = t;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			// Samples every 0.01 s from just after the bounce to the final position. The strict <
			// keeps the earliest time and the lowest index on ties.
			while (t < timeofbounce + BallDeliverer.bd.timeToReachFinalPositionFromBouncePosition())
			{
				t += 0.01f;
				for (int j = 0; j < BatPositions.Length; j++)
				{
					if (Vector3.Distance(BallDeliverer.bd.ballPositionAtTime(t), BatPositions[j].position) < num)
					{
						ImpactIndex = j;
						num = Vector3.Distance(BallDeliverer.bd.ballPositionAtTime(t), BatPositions[j].position);
						timeofimpact = t;
					}
				}
			}
		}
		else
		{
			// Mirrors bat x through world x = 0, not about BattingManager.bm.actual.
			while (t < timeofbounce + BallDeliverer.bd.timeToReachFinalPositionFromBouncePosition())
			{
				t += 0.01f;
				for (int k = 0; k < BatPositions.Length; k++)
				{
					if (Vector3.Distance(BallDeliverer.bd.ballPositionAtTime(t), new Vector3(0f - BatPositions[k].position.x, BatPositions[k].position.y, BatPositions[k].position.z)) < num)
					{
						ImpactIndex = k;
						num = Vector3.Distance(BallDeliverer.bd.ballPositionAtTime(t), new Vector3(0f - BatPositions[k].position.x, BatPositions[k].position.y, BatPositions[k].position.z));
						timeofimpact = t;
					}
				}
			}
		}
		TimeToReachImpactPosition = (BatPositions[ImpactIndex].position.z - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		// Divides the clip seconds to impact by the time available: 0.5 of a 2 s clip is 1 s, and
		// 0.6 s of travel minus an offset of 0.1 gives speed 2.
		return AnimationTimes[ImpactIndex] * anim.length / (TimeToReachImpactPosition - offset);
	}

	/// <summary>
	/// Clears wontHitFinally at the first bat position whose x and y lie within half the allowed
	/// deviations of the ball at that z. Otherwise it ends true, and an empty BatPositions leaves
	/// it unchanged.
	/// </summary>
	public override void rehreshWontHitFinally()
	{
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			for (int i = 0; i < BatPositions.Length; i++)
			{
				Vector3 vector = BallDeliverer.bd.ballPositionAtZ(BatPositions[i].position.z);
				if (MyMath.isBetweenDeviation(BatPositions[i].position.x, allowedDeltaXDeviation / 2f, vector.x) && MyMath.isBetweenDeviation(BatPositions[i].position.y, allowedDeltaYDeviation / 2f, vector.y))
				{
					wontHitFinally = false;
					break;
				}
				wontHitFinally = true;
			}
		}
		else
		{
			for (int j = 0; j < BatPositions.Length; j++)
			{
				Vector3 vector2 = BallDeliverer.bd.ballPositionAtZ(BatPositions[j].position.z);
				if (MyMath.isBetweenDeviation(0f - BatPositions[j].position.x, allowedDeltaXDeviation / 2f, vector2.x) && MyMath.isBetweenDeviation(BatPositions[j].position.y, allowedDeltaYDeviation / 2f, vector2.y))
				{
					wontHitFinally = false;
					break;
				}
				wontHitFinally = true;
			}
		}
	}
}
