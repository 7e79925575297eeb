/*
 * Prepares the outer cover drive on the current batsman's Animator. setAnimationParameter maps the
 * ball's target point, mirrored for a left-hander, to x and y fractions between the outer-on and
 * outer-off reference bat positions. canHitBallScore refreshes wontHitFinally and rates the swipe.
 * hitball picks a playback speed from the ball's remaining travel time, with a floor of 0.7, then
 * fires the hit trigger.
 */
using System;
using System.Reflection;
using UnityEngine;

public class CoverDriveOuter : ShotBase
{
	public float timeRequiredToReachShotClimax;

	public float deltaPositionFromFinalPosition;

	public Transform onCoverDriveOuterAnimPerfectBatPosition;

	public Transform offCoverDriveOuterAnimPerfectBatPosition;

	public Transform hitBallAtPosition;

	private Vector3 parameter;

	public Animator an;

	private Vector3 finalPositionPercentage;

	private Transform currentBallPosition;

	private void Awake()
	{
		if (SwitchingCoroutine.instance.IsPreCompiling)
		{
			Precompilation();
		}
	}

	/// <summary>
	/// Forces compilation of the declared public methods and two ShotBase methods by fetching their
	/// function pointers. Failures are swallowed.
	/// </summary>
	private void Precompilation()
	{
		try
		{
			foreach (MethodInfo method in typeof(CoverDriveOuter).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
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
	/// Returns the cosine of the angle: a swipe at 90 degrees to shotSwipeDirection scores 0, and
	/// an opposite one scores -1.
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
		Vector3 vector = hitBallAtPosition.position;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			// Mirrors about the actual position rather than world x = 0: with actual x at 2,
			// target x 3 becomes 1.
			vector -= BattingManager.bm.actual.position;
			vector.x = 0f - vector.x;
			vector += BattingManager.bm.actual.position;
		}
		// Gives the fraction per axis from outer-on to outer-off, where 0 is at the on anchor and
		// 1 is at the off anchor.
		parameter = VectorMath.divideValues(vector - onCoverDriveOuterAnimPerfectBatPosition.position, offCoverDriveOuterAnimPerfectBatPosition.position - onCoverDriveOuterAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Final z 12, delta 2, ball z 0 and speed 25 give 0.4 s, so a climax of 0.5 needs speed
		// 1.25.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachShotClimax / num;
		// Speeds at or below 0.7 play at 0.7.
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);
		Vector3 position = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;
		BallDeliverer.bd.ballPositionAtZ(position.z);
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
	}

	/// <summary>
	/// Returns true in every case.
	/// </summary>
	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 normalized = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			normalized.x = 0f - normalized.x;
		}
		return true;
	}
}
