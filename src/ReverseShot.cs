/*
 * Runs the reverse shot. canHitBallScore refreshes wontHitFinally, first with ShotBase's check and
 * then with this class's height-only check, and scores a swipe by its cosine with
 * shotSwipeDirection. setAnimationParameter turns the mirrored hit point into animator blend
 * floats. hitball scales the clip speed to meet the ball and fires the hitReverse trigger without
 * setting a shot number.
 */
using UnityEngine;

public class ReverseShot : ShotBase
{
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
        var methods = typeof(ReverseShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            methods[i].MethodHandle.GetFunctionPointer();
        }
    }


    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

        // This override assigns wontHitFinally on both branches, so its result is what remains
        // after the base call.
        rehreshWontHitFinally();

        Vector3 direction2 = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        // A dot of unit vectors lies in [-1, 1]; a zero direction normalizes to zero and scores 0.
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


        // The offset from the high bat position is passed with the high-to-low span to
        // VectorMath.divideValues; its x and y become xPosition and yPosition.
        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highReverseAnimPerfectBatPosition.position, lowReverseAnimPerfectBatPosition.position - highReverseAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        // With 3 units of z left at speed 15 this is 0.2 s; a 0.4 s climax then needs speed 2.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        } else {
            batsmanAnimator.speed = 0.7f;
        }

        SetShotTrigger(batsmanAnimator, AnHash.hitReverse);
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
            // Mirrors the allowed position about the batsman's x for left-handers.
            newAllowedPosition.x = -newAllowedPosition.x;
        }
        newAllowedPosition += BattingManager.bm.actual.position;

        // Only height is tested: the shot hits if the ball's y at the cube's z is strictly within
        // 0.13 of the cube's y. A ball at 1.00 with the cube at 0.90 hits; a cube at 0.85 misses,
        // as does a gap of exactly 0.13.
        if (boundaryBallPosition.y - newAllowedPosition.y < 0.13f && boundaryBallPosition.y - newAllowedPosition.y > -0.13f) {
            wontHitFinally = false;
        } else {
            wontHitFinally = true;
        }

    }
}
