/*
 * A sweep stroke. It scores the swipe against its own direction, blends the animation between high
 * and low reference bat positions, and times the swing to the ball. Its rehreshWontHitFinally
 * applies a window around the bat point, a forced outcome for certain AI deliveries and a final
 * height test. canHitBallScore runs the base check first and this one second, so this one decides
 * the flag.
 */
using UnityEngine;

public class SweepShot : ShotBase
{
	public float timeRequiredToReachClimax;

	public float deltaPositionFromFinalPosition;

	public Transform highSweepAnimPerfectBatPosition;

	public Transform lowSweepAnimPerfectBatPosition;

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
		System.Reflection.MethodInfo[] methods = typeof(SweepShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
		foreach (System.Reflection.MethodInfo methodInfo in methods)
		{
			methodInfo.MethodHandle.GetFunctionPointer();
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		base.rehreshWontHitFinally();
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
		parameter = VectorMath.divideValues(position - highSweepAnimPerfectBatPosition.position, lowSweepAnimPerfectBatPosition.position - highSweepAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// With 3 units to go at speed 10 the time left is 0.3, so a 0.27 climax gives speed 0.9;
		// any result at or below 0.7 is raised to 0.7.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachClimax / num;
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		SetShotTrigger(batsmanAnimator, AnHash.hitSweep);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 vector = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
		}
		return true;
	}

	public override void rehreshWontHitFinally()
	{
		// Predicted ball position at the bat point's z, compared with the bat point mirrored about
		// the batsman for left-handers.
		Vector3 vector = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
		Vector3 vector2 = cube.position - BattingManager.bm.actual.position;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector2.x = 0f - vector2.x;
		}
		vector2 += BattingManager.bm.actual.position;
		// Each axis may differ by up to half its allowed deviation, as passed to
		// MyMath.isBetweenDeviation.
		if (MyMath.isBetweenDeviation(vector2.x, allowedDeltaXDeviation / 2f, vector.x) && MyMath.isBetweenDeviation(vector2.y, allowedDeltaYDeviation / 2f, vector.y))
		{
			wontHitFinally = false;
		}
		else
		{
			wontHitFinally = true;
		}
		// When the AI bats and the bounce marker lies within x ±0.6 and beyond z 6.5,
		// forceWontHitFinally alone decides the flag.
		if (Match.mmd.currentInnings.isAIBatting && BounceAt.bt.transform.position.x >= -0.6f && BounceAt.bt.transform.position.x <= 0.6f && BounceAt.bt.transform.position.z > 6.5f)
		{
			if (BatsmanInputProcessor.bip.forceWontHitFinally)
			{
				wontHitFinally = true;
			}
			else
			{
				wontHitFinally = false;
			}
		}
		if (!wontHitFinally)
		{
			// A connecting stroke must also pass a height test: vector2 is offset by the batsman
			// position again, and the ball's y must lie strictly within 0.2 of its y.
			vector2 += BattingManager.bm.actual.position;
			if (vector.y - vector2.y < 0.2f && vector.y - vector2.y > -0.2f)
			{
				wontHitFinally = false;
			}
			else
			{
				wontHitFinally = true;
			}
		}
	}
}
