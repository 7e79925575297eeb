/*
 * Runs the reverse sweep. It scores a swipe by its cosine with shotSwipeDirection after ShotBase
 * refreshes wontHitFinally. It maps the mirrored hit point to animator blend floats and starts the
 * clip at a speed that lands its climax on the ball, then fires hitShot with this shotNumber. Its
 * precompile step, run from Awake only during a precompile pass, swallows any exception so that
 * Awake continues.
 */
using System;
using UnityEngine;

public class ReverseSweep : ShotBase
{
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highReverseSweepAnimPerfectBatPosition;
    public Transform lowReverseSweepAnimPerfectBatPosition;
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
        // Any exception from reflection or the function-pointer calls is caught and ignored, and
        // the methods after the failing one are left untouched.
        try
        {
            var methods = typeof(ReverseSweep).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
            for (int i = 0; i < methods.Length; i++)
            {
                methods[i].MethodHandle.GetFunctionPointer();
            }
        }
        catch (Exception) {}
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

        Vector3 direction2 = direction;
        // Left-handed swipes flip x to compare with the right-handed reference.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        return Vector3.Dot(shotSwipeDirection.normalized, direction2.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallAtPositionMirrored = hitBallAtPosition.position;
        // Mirrors about the batsman's x: with the batsman at 0, a point at -0.5 becomes 0.5.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }


        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highReverseSweepAnimPerfectBatPosition.position, lowReverseSweepAnimPerfectBatPosition.position - highReverseSweepAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        print(BallDeliverer.bd.finalBallPosition.position.z);
        print(deltaPositionFromFinalPosition);
        print(BallInformationHolder.ballInfo.ballchar.speed);
        // The time left for the ball to reach the contact z; 5 units at speed 25 is 0.2 s.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        // Dividing the climax time by that time gives the speed; 0.3 s over 0.2 s is 1.5.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;


        // Speeds at or below 0.7 become 0.7, including negative ones after the ball passes the
        // contact z.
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
