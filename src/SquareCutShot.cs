/*
 * Runs the square cut. canHitBallScore refreshes wontHitFinally through ShotBase and returns the
 * cosine between shotSwipeDirection and the swipe, mirrored for left-handers.
 * setAnimationParameter positions the bat in the animator's blend from the mirrored hit point.
 * hitball times the clip and fires the hitSquareCut trigger, with no shot number set.
 */
using UnityEngine;

public class SquareCutShot : ShotBase
{
    /// <summary>
    /// Contact aims at ball z equal to the final z minus deltaPositionFromFinalPosition, which the
    /// clip reaches after timeRequiredToReachClimax at speed 1.
    /// </summary>
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highSquareCutAnimPerfectBatPosition;
    public Transform lowSquareCutAnimPerfectBatPosition;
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
        // Gets the public instance methods declared on this class and fetches each one's native
        // entry point, which compiles it on a JIT runtime.
        var methods = typeof(SquareCutShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            methods[i].MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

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
            // Shifts to batsman-relative, negates x and shifts back: with the batsman at x 2, a
            // point at x 2.3 ends at 1.7.
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }

        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highSquareCutAnimPerfectBatPosition.position, lowSquareCutAnimPerfectBatPosition.position - highSquareCutAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        // For example, 6 units left at speed 20 is 0.3 s; a 0.6 s climax needs speed 2.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        // Lower results, including negative ones, are raised to 0.7.
        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        } else {
            batsmanAnimator.speed = 0.7f;
        }

        SetShotTrigger(batsmanAnimator, AnHash.hitSquareCut);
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
