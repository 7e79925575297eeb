/*
 * Drives one batting shot: canHitBallScore rates a swipe direction against the shot,
 * setAnimationParameter sets the animator's blend position from where the ball should be struck,
 * and hitball speeds up the clip so its climax meets the ball, then fires the trigger.
 * Left-handers are handled by mirroring x about the batsman or by negating the direction's x.
 * rehreshWontHitFinally judges a miss from the ball, cube and bounce positions. canHitBallScore
 * calls the ShotBase version of that check instead.
 */
using UnityEngine;

public class PullShot : ShotBase
{
    /// <summary>
    /// The clip time at speed 1 from trigger to contact, and the z distance before the final ball
    /// position where contact is aimed.
    /// </summary>
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highPullAnimPerfectBatPosition;
    public Transform lowPullAnimPerfectBatPosition;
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
        // Asks each public instance method declared here for its native entry point, which on a
        // JIT runtime compiles it before its first use; Awake does this only during a precompile
        // pass.
        var methods = typeof(PullShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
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
        // The cosine of the angle between the two: 1 for the same way, 0 for square, -1 for
        // opposite.
        return Vector3.Dot(shotSwipeDirection.normalized, direction2.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallAtPositionMirrored = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            // Reflects x about the batsman: with the batsman at x 1, a point at x 1.4 becomes 0.6.
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }


        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highPullAnimPerfectBatPosition.position, lowPullAnimPerfectBatPosition.position - highPullAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        // Example: final z 10, delta 1, ball z 3 and speed 20 leave 0.3 s, so a 0.45 s climax
        // needs speed 1.5.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        // The speed is floored at 0.7, which also covers a negative time once the ball is past the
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

    public override void rehreshWontHitFinally()
    {
        Vector3 boundaryBallPosition = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        Vector3 batsmanPosition = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);


        Vector3 newAllowedPosition = cube.position - BattingManager.bm.actual.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            newAllowedPosition.x = -newAllowedPosition.x;
        }
        newAllowedPosition += BattingManager.bm.actual.position;


        if (MyMath.isBetweenDeviation(newAllowedPosition.x, allowedDeltaXDeviation / 2, boundaryBallPosition.x) && MyMath.isBetweenDeviation(newAllowedPosition.y, allowedDeltaYDeviation / 2, boundaryBallPosition.y)) {
            wontHitFinally = false;
        } else {
            wontHitFinally = true;
        }

        // For an AI batsman, a bounce with x within 0.6 of zero and z beyond 6.5 replaces the
        // result with forceWontHitFinally.
        if (Match.mmd.currentInnings.isAIBatting && BounceAt.bt.transform.position.x >= -0.6f && BounceAt.bt.transform.position.x <= 0.6f && BounceAt.bt.transform.position.z > 6.5f) {
            if (BatsmanInputProcessor.bip.forceWontHitFinally)
                wontHitFinally = true;
            else
                wontHitFinally = false;
        }


        if (!wontHitFinally) {
            // A ball height at the crease of 0.6 or less forces a miss, for example 0.5.
            if (batsmanPosition.y <= 0.6f) {
                wontHitFinally = true;
            } else {
                if (batsmanPosition.y > 0.6f) {
                    wontHitFinally = false;
                }
            }
        }
    }
}
