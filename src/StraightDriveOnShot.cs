/*
 * A straight on-drive. It scores the swipe against its own direction with x mirrored for
 * left-handers and sets the blend from the hit point. On hitball it replaces the x blend with the
 * live swipe and fires the shared hit trigger along with this shot's number. It does not override
 * rehreshWontHitFinally, and ShotSelector gives it sole priority whenever it passes.
 */
using UnityEngine;

public class StraightDriveOnShot : ShotBase
{
	public float timeRequiredToReachShotClimax;

	public float deltaPositionFromFinalPosition;

	public Transform onStraightDriveOnAnimPerfectBatPosition;

	public Transform offStraightDriveOnAnimPerfectBatPosition;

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
		System.Reflection.MethodInfo[] methods = typeof(StraightDriveOnShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
		foreach (System.Reflection.MethodInfo methodInfo in methods)
		{
			methodInfo.MethodHandle.GetFunctionPointer();
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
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
		parameter = VectorMath.divideValues(position - onStraightDriveOnAnimPerfectBatPosition.position, offStraightDriveOnAnimPerfectBatPosition.position - onStraightDriveOnAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		// Replaces the x blend set by setAnimationParameter with the swipe x rounded up to
		// hundredths: 0.123 gives 0.13 and -0.127 gives -0.12.
		an.SetFloat(AnHash.xPosition, Mathf.Ceil(Swipe.swipeGesture.direction.normalized.x * 100f) / 100f);
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		// Climax time is stretched by 1.1 before dividing, so the stroke plays 10% faster than the
		// plain ratio, down to the 0.7 floor.
		animationSpeedRequiredToHit = timeRequiredToReachShotClimax * 1.1f / num;
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		// The integer is set before the trigger so the shared hit state reads this shot's number.
		batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
		SetShotTrigger(batsmanAnimator, AnHash.hitShot);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 vector = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			vector.x = 0f - vector.x;
		}
		// Accepts any direction; only the score and ShotSelector's rules filter this shot.
		return true;
	}
}
