/*
 * Prepares an off-side cover drive on the current batsman's Animator. canHitBallScore refreshes
 * wontHitFinally, keeps a copy in wontHit and scores the swipe. setAnimationParameter writes blend
 * fractions between two reference bat positions. hitball sets a speed of at least 0.7 and fires
 * the hit trigger. For left-handed batsmen, x is mirrored.
 */
using System;
using System.Reflection;
using UnityEngine;

public class CoverDriveOffShot : ShotBase
{
	public float timeRequiredToReachShotClimax;

	public float deltaPositionFromFinalPosition;

	public Transform onCoverDriveOffAnimPerfectBatPosition;

	public Transform offCoverDriveOffAnimPerfectBatPosition;

	public Transform hitBallAtPosition;

	private Vector3 parameter;

	private bool wontHit;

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
	/// Fetching function pointers compiles these methods before play. Any exception is swallowed.
	/// </summary>
	private void Precompilation()
	{
		try
		{
			foreach (MethodInfo method in typeof(CoverDriveOffShot).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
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

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		rehreshWontHitFinally();
		// wontHit holds the flag as of the latest score.
		wontHit = wontHitFinally;
		Vector3 normalized = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			normalized.x = 0f - normalized.x;
		}
		// Returns the cosine between shotSwipeDirection and the swipe after mirroring, from -1 to
		// 1.
		return Vector3.Dot(shotSwipeDirection.normalized, normalized.normalized);
	}

	public override void setAnimationParameter()
	{
		Vector3 vector = hitBallAtPosition.position;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector -= BattingManager.bm.actual.position;
			vector.x = 0f - vector.x;
			vector += BattingManager.bm.actual.position;
		}
		// On x -1, off x 1 and target x 0 give 0.5. Only x and y reach the animator.
		parameter = VectorMath.divideValues(vector - onCoverDriveOffAnimPerfectBatPosition.position, offCoverDriveOffAnimPerfectBatPosition.position - onCoverDriveOffAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Final z 8, delta 0.5, ball z -2 and speed 20 give 0.475 s.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachShotClimax / num;
		// Applies a floor of 0.7, so a required speed of 0.4 still plays at 0.7.
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
	}

	/// <summary>
	/// Returns true for any direction.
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
