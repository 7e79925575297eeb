using UnityEngine;

/// <summary>
/// Upper cut; the blend takes the raw hit height instead of a fraction between the two reference
/// positions.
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
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		// Raw world y, mirrored only in x for left-handers, so height is unchanged by handedness.
		an.SetFloat(AnHash.yPosition, position.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		float num = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
		animationSpeedRequiredToHit = timeRequiredToReachClimax / num;
		// The floor here is 1.5 rather than 0.7, so this stroke never plays slower than one and a
		// half times normal speed.
		if (animationSpeedRequiredToHit > 1.5f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 1.5f;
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
		return true;
	}
}
