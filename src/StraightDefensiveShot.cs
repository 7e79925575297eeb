/*
 * A straight defensive stroke. It scores how well a swipe matches its own direction, and boosts
 * the score when the predicted ball passes close to the bat point and low. It sets the animator
 * blend from where the ball is met and speeds the animation so the stroke's climax meets the ball.
 * Left-handed batsmen are handled by mirroring x about the batsman's position. Whether the stroke
 * finally connects depends only on how far down the pitch the ball bounced.
 */
using UnityEngine;

public class StraightDefensiveShot : ShotBase
{
	public float timeRequiredToReachShotClimax;

	public float deltaPositionFromFinalPosition;

	public Transform onStraightDefensiveAnimPerfectBatPosition;

	public Transform offStraightDefensiveAnimPerfectBatPosition;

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
		System.Reflection.MethodInfo[] methods = typeof(StraightDefensiveShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
		foreach (System.Reflection.MethodInfo methodInfo in methods)
		{
			methodInfo.MethodHandle.GetFunctionPointer();
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		base.rehreshWontHitFinally();
		Vector3 vector = direction;
		Vector3 cubePos = cube.position;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
			// The bat point is mirrored about the batsman's position, as in setAnimationParameter.
			cubePos.x = 2f * BattingManager.bm.actual.position.x - cubePos.x;
		}
		// Predicted ball position at the bat point's z; within ±0.15 in x and below 0.5 in y the
		// score is multiplied by 2.2, so a dot of 0.5 becomes 1.1.
		Vector3 vector2 = BallDeliverer.bd.ballPositionAtZ(cubePos.z);
		if (vector2.x - cubePos.x < 0.15f && vector2.x - cubePos.x > -0.15f && vector2.y < 0.5)
		{
			return Vector3.Dot(shotSwipeDirection.normalized, vector.normalized) * 2.2f;
		}
		return Vector3.Dot(shotSwipeDirection.normalized, vector.normalized);
	}

	public override void setAnimationParameter()
	{
		Vector3 position = hitBallAtPosition.position;
		// Mirror about the batsman: subtract his position, negate x, add it back, so a point 0.3
		// to his right ends 0.3 to his left.
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			position -= BattingManager.bm.actual.position;
			position.x = 0f - position.x;
			position += BattingManager.bm.actual.position;
		}
		// The offset from the on-side reference and the on-to-off span go to
		// VectorMath.divideValues; the result's x and y drive the blend.
		parameter = VectorMath.divideValues(position - onStraightDefensiveAnimPerfectBatPosition.position, offStraightDefensiveAnimPerfectBatPosition.position - onStraightDefensiveAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Time left for the ball to reach a point deltaPositionFromFinalPosition short of its
		// final z. Speed is climax time over time left: with 6 units to go at speed 12 the time is
		// 0.5, so a 0.4 climax gives 0.8, while a 0.3 climax gives 0.6 and is raised to the 0.7
		// floor.
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachShotClimax / num;
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		SetShotTrigger(batsmanAnimator, AnHash.hitStraightDefensive);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 vector = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
		}
		// Accepts every direction; the mirrored vector does not change the result.
		return true;
	}

	public override void rehreshWontHitFinally()
	{
		// A bounce at z 5.85 or beyond lets the stroke connect; anything shorter marks it as
		// failing.
		if (BallInformationHolder.ballInfo.ballchar.bouncePosition.z >= 5.85f)
		{
			wontHitFinally = false;
		}
		else
		{
			wontHitFinally = true;
		}
	}
}
