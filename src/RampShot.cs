/*
 * Runs the ramp shot. canHitBallScore compares a swipe with shotSwipeDirection after refreshing
 * wontHitFinally in ShotBase. setAnimationParameter feeds the animator a blend position from the
 * mirrored hit point, and hitball times the clip and fires hitShot with this shotNumber. The miss
 * check is not overridden here, so ShotBase's rules apply.
 */
using UnityEngine;

public class RampShot : ShotBase
{
    /// <summary>
    /// Contact is timed for ball z equal to the final position's z minus
    /// deltaPositionFromFinalPosition, and the clip needs timeRequiredToReachClimax at speed 1 to
    /// reach it.
    /// </summary>
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highRampAnimPerfectBatPosition;
    public Transform lowRampAnimPerfectBatPosition;
    public Transform hitBallAtPosition;

    Vector3 parameter;
    public Animator an;
    Vector3 finalPositionPercentage;
    Transform currentBallPosition;

    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling) Precompilation();
    }

    void Precompilation()
    {
        var methods = typeof(RampShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            methods[i].MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();
        Vector3 direction2 = direction;
        // Negating x lets a left-hander's swipe be scored against the right-hander direction.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        return Vector3.Dot(shotSwipeDirection.normalized, direction2.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallAtPositionMirrored = hitBallAtPosition.position;
        // Reflects the hit point about the batsman, so the new x is twice the batsman's x minus
        // the point's x.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }


        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highRampAnimPerfectBatPosition.position, lowRampAnimPerfectBatPosition.position - highRampAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        // The seconds until the ball covers the remaining z at its speed: 4 units at 20 gives 0.2
        // s, so a 0.3 s climax runs at 1.5.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        // Below 0.7 the clip plays at 0.7 instead.
        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        } else {
            batsmanAnimator.speed = 0.7f;
        }

        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {

        Vector3 direction2 = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        return true;
    }

}
