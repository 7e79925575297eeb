/*
 * Prepares a cut shot on the current batsman's Animator. setAnimationParameter maps the ball's
 * target point to fractions between the high-cut and low-cut reference bat positions. hitball sets
 * a playback speed of at least 0.7, sends the x fraction again and fires the hit trigger. Because
 * hitball reads parameter, setAnimationParameter must run first for that fraction to match this
 * delivery. canHitBallScore refreshes wontHitFinally and rates the swipe.
 */
using System;
using System.Reflection;
using UnityEngine;

public class CutShot : ShotBase
{
	public float timeRequiredToReachClimax;

	public float deltaPositionFromFinalPosition;

	public Transform highCutAnimPerfectBatPosition;

	public Transform lowCutAnimPerfectBatPosition;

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
	/// Compiles this class's declared public methods ahead of use. Any exception is swallowed.
	/// </summary>
	private void Precompilation()
	{
		try
		{
			foreach (MethodInfo method in typeof(CutShot).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
			{
				method.MethodHandle.GetFunctionPointer();
			}
		}
		catch (Exception)
		{
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		rehreshWontHitFinally();
		Vector3 normalized = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			normalized.x = 0f - normalized.x;
		}
		// Gives a cosine score from -1 to 1, with x mirrored for left-handers.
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
		// Gives the fraction per axis from high to low: high y 1.2, low y 0.4 and target y 0.8
		// give 0.5.
		parameter = VectorMath.divideValues(vector - highCutAnimPerfectBatPosition.position, lowCutAnimPerfectBatPosition.position - highCutAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Final z 9, delta 1, ball z 0 and speed 16 give 0.5 s of travel, so a 0.45 s climax needs
		// speed 0.9.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachClimax / num;
		// Playback speed has a floor of 0.7.
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		BallDeliverer.bd.ballPositionAtZ(Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x);
		// Reapplies the x blend fraction computed in setAnimationParameter to batsmanAnimator.
		batsmanAnimator.SetFloat(AnHash.xPosition, parameter.x);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
	}

	/// <summary>
	/// Returns true for every direction.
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
