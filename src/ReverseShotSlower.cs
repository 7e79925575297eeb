/*
 * A reverse shot variant that shares ReverseShot's height test for a miss but fires the general
 * hitShot trigger with its shotNumber rather than hitReverse. canHitBallScore reruns both the
 * ShotBase miss check and this class's own, then returns the cosine between the swipe, mirrored
 * for left-handers, and shotSwipeDirection. setAnimationParameter and hitball prepare the blend
 * floats and a clip speed timed to the ball.
 */
using UnityEngine;

public class ReverseShotSlower : ShotBase
{
    /// <summary>
    /// Contact aims at ball z equal to the final z minus deltaPositionFromFinalPosition;
    /// timeRequiredToReachClimax is the clip time to that moment at speed 1.
    /// </summary>
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highReverseAnimPerfectBatPosition;
    public Transform lowReverseAnimPerfectBatPosition;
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
        // Reflects over this class's own public instance methods; fetching each function pointer
        // makes a JIT runtime compile the method now. Awake calls this only while
        // SwitchingCoroutine is precompiling.
        var methods = typeof(ReverseShotSlower).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            methods[i].MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

        // This overwrites the base check's wontHitFinally, since this override sets it on every
        // path.
        rehreshWontHitFinally();

        Vector3 direction2 = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        return Vector3.Dot(shotSwipeDirection.normalized, direction2.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallAtPositionMirrored = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }


        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highReverseAnimPerfectBatPosition.position, lowReverseAnimPerfectBatPosition.position - highReverseAnimPerfectBatPosition.position);
        // Replaces any inspector-assigned animator with the current batsman's animator on each
        // call.
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        // A required speed of 0.5, from a 0.3 s climax over 0.6 s left, is lifted to 0.7; anything
        // above 0.7 is used as it is.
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

    public override void rehreshWontHitFinally()
    {
        Vector3 boundaryBallPosition = BallDeliverer.bd.ballPositionAtZ(cube.position.z);

        Vector3 newAllowedPosition = cube.position - BattingManager.bm.actual.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            // Flips x for left-handers, mirroring the horizontal offset about the batsman.
            newAllowedPosition.x = -newAllowedPosition.x;
        }
        newAllowedPosition += BattingManager.bm.actual.position;

        // A strict band of 0.13 on y only; a ball 0.2 above the cube's height is a miss.
        if (boundaryBallPosition.y - newAllowedPosition.y < 0.13f && boundaryBallPosition.y - newAllowedPosition.y > -0.13f) {
            wontHitFinally = false;
        } else {
            wontHitFinally = true;
        }

    }
}
