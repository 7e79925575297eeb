/*
 * An upper cut. It scores the swipe against its own direction with x mirrored for left-handers,
 * sets only the vertical blend from the hit point, and speeds the animation so its climax meets
 * the ball. It does not override rehreshWontHitFinally, so whether it connects follows the
 * inherited check.
 */
using UnityEngine;

/// <summary>
/// Upper cut; the blend takes the hit height as a fraction between the two reference positions.
/// </summary>
public class UpperCutShot : ShotBase
{
	public float timeRequiredToReachClimax;

	public float deltaPositionFromFinalPosition;

	public Transform highUpperCutAnimPerfectBatPosition;

	public Transform lowUpperCutAnimPerfectBatPosition;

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

	private void Precompilation()
	{
		System.Reflection.MethodInfo[] methods = typeof(UpperCutShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
		foreach (System.Reflection.MethodInfo methodInfo in methods)
		{
			methodInfo.MethodHandle.GetFunctionPointer();
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		// Refreshes the connect flag before scoring, so ShotSelector reads a current
		// wontHitFinally for this ball.
		rehreshWontHitFinally();
		Vector3 vector = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
		}
		return Vector3.Dot(shotSwipeDirection.normalized, vector.normalized);
	}

	public override void setAnimationParameter()
	{
		Vector3 position = hitBallAtPosition.position;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			position -= BattingManager.bm.actual.position;
			position.x = 0f - position.x;
			position += BattingManager.bm.actual.position;
		}
		// Mirrored only in x for left-handers, so height is unchanged by handedness.
		parameter = VectorMath.divideValues(position - highUpperCutAnimPerfectBatPosition.position, lowUpperCutAnimPerfectBatPosition.position - highUpperCutAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		// Only yPosition is set; the x blend keeps whatever value the animator already holds.
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// With 4 units left at speed 8 the ball needs 0.5, so a 0.3 climax gives 0.6 and the floor
		// applies.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachClimax / num;
		// 0.7 is the lowest speed used, as for the other strokes.
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		SetShotTrigger(batsmanAnimator, AnHash.hitUpperCut);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 vector = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
		}
		// Accepts any swipe direction; filtering falls to the score and ShotSelector's rules.
		return true;
	}
}
