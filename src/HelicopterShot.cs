/*
 * Scores a swipe against the helicopter shot's own swipe direction, sets the batsman animator's
 * blend position from the point where the ball should be met, and speeds up the swing so its
 * climax meets the ball. For left-handed batsmen x is mirrored, so one right-handed setup serves
 * both hands. setAnimationParameter caches the current batsman's animator in an, and hitball sets
 * the speed of the animator it is given before passing the helicopter hash to SetShotTrigger.
 */
using UnityEngine;

public class HelicopterShot : ShotBase
{

	public float timeRequiredToReachClimax;
	public float deltaPositionFromFinalPosition;
	public Transform highHelicopterAnimPerfectBatPosition;
	public Transform lowHelicopterAnimPerfectBatPosition;
	public Transform hitBallAtPosition;

	private Vector3 parameter;
	public Animator an;
	private Vector3 finalPositionPercentage;
	private Transform currentBallPosition;


    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling)
            Precompilation();
    }

    void Precompilation()
    {
        try
        {
            // Requests the function pointer of each public instance method declared on this class
            // so they are ready before first use; any exception is swallowed.
            System.Reflection.MethodInfo[] _methods = typeof(HelicopterShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
            foreach (var _method in _methods)
            {
                var _methodPointer = _method.MethodHandle.GetFunctionPointer();
            }
        }
        catch (System.Exception)
        {
        }
    }




	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		// Refreshes wontHitFinally for the current ball before the score is taken.
		rehreshWontHitFinally();
		Vector3 convertedToRightBatsman = direction;

		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			convertedToRightBatsman.x = -convertedToRightBatsman.x;
		}

		// Cosine of the angle, from -1 to 1: a swipe of (0,0,1) against a direction of (1,0,1)
		// gives about 0.707.
		return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized);

	}

	public override void setAnimationParameter()
	{
		Vector3 calcHitAt = hitBallAtPosition.position;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			calcHitAt -= BattingManager.bm.actual.position;
			calcHitAt.x = -calcHitAt.x;
			calcHitAt += BattingManager.bm.actual.position;
		}
		parameter =  VectorMath.divideValues(calcHitAt - highHelicopterAnimPerfectBatPosition.position, lowHelicopterAnimPerfectBatPosition.position - highHelicopterAnimPerfectBatPosition.position);
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator)
	{
		// Seconds until the ball is deltaPositionFromFinalPosition short of its final z: 8 units
		// left at speed 20 gives 0.4.
		float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

		animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
		// Speed is floored at 0.7; a ball already past the target gives a negative time and so
		// also falls back to 0.7.
		if (animationSpeedRequiredToHit > 0.7f)
		{
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		}
		else
		{
			batsmanAnimator.speed = 0.7f;
		}
		SetShotTrigger(batsmanAnimator, AnHash.hitHelicopter);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 convertedToRightBatsman = direction;

		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
		{
			convertedToRightBatsman.x = -convertedToRightBatsman.x;
		}

		return true;
	}


}
