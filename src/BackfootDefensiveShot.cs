/*
 * Drives a backfoot defensive shot through the batsman's animator. It scores how well a swipe
 * direction suits the shot, turns the contact point into blend parameters, and times the swing so
 * its climax meets the ball. canHitBallScore refreshes the shared wontHitFinally flag through the
 * ShotBase check. It also boosts the score when the ball is predicted close to the bat point and
 * low. hitball sets the animator speed from the ball's remaining travel time, then hands the
 * trigger choice to SetShotTrigger. For left-handed batsmen, x values are mirrored about the
 * batsman's position.
 */
using UnityEngine;

public class BackfootDefensiveShot : ShotBase
{


    /// <summary>
    /// Animation time from the start of the shot to its climax at speed 1. hitball divides it by
    /// the ball's time to contact to get the playback speed.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    /// <summary>
    /// How far short of the final ball position, in z, the contact is timed.
    /// </summary>
    public float deltaPositionFromFinalPosition;

    public Transform onBackfootDefensiveAnimPerfectBatPosition;
    public Transform offBackfootDefensiveAnimPerfectBatPosition;

    public Transform hitBallAtPosition;

    Vector3 parameter;
    public Animator an;

    Vector3 finalPositionPercentage;
    Transform currentBallPosition;

    void Awake()
    {
        // The methods are warmed up only while SwitchingCoroutine reports a precompile pass.
        if (SwitchingCoroutine.instance.IsPreCompiling) {
            Precompilation();
        }
    }

    void Precompilation()
    {
        // DeclaredOnly limits this to the public instance methods declared on this class. Asking
        // each one for its function pointer makes the runtime prepare its native code before first
        // use.
        foreach (var function in typeof(BackfootDefensiveShot).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)) {
            function.MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        // The base. call runs ShotBase's deviation check, not the bounce-depth override below.
        base.rehreshWontHitFinally();

        Vector3 dir = direction;
        Vector3 cubePos = cube.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
            // The bat point is mirrored about the batsman's position, as in setAnimationParameter.
            cubePos.x = 2f * BattingManager.bm.actual.position.x - cubePos.x;
        }

        Vector3 predictedPos = BallDeliverer.bd.ballPositionAtZ(cubePos.z);
        // A ball predicted within 0.15 of the bat point in x and below 0.5 in height gets its
        // alignment score multiplied by 2.2. For example, a dot of 0.8 becomes 1.76.
        if (predictedPos.x - cubePos.x < 0.15f && predictedPos.x - cubePos.x > -0.15f && predictedPos.y < 0.5)
        {
            return 2.2f * Vector3.Dot(shotSwipeDirection.normalized, dir.normalized);
        }

        return Vector3.Dot(shotSwipeDirection.normalized, dir.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallPosition = hitBallAtPosition.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            hitBallPosition -= BattingManager.bm.actual.position;
            hitBallPosition.x = -hitBallPosition.x;
            hitBallPosition += BattingManager.bm.actual.position;
        }

        // The hit point is measured from the on-side perfect-bat marker against the span to the
        // off-side marker. The x and y of the result drive the blend.
        parameter = VectorMath.divideValues(hitBallPosition - onBackfootDefensiveAnimPerfectBatPosition.position, offBackfootDefensiveAnimPerfectBatPosition.position - onBackfootDefensiveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // Seconds until the ball reaches the contact z. For example, final z 10, delta 1, ball at
        // z 3 and speed 20 give 6 / 20 = 0.3, and a climax time of 0.45 then gives a speed of 1.5.
        float timeAtHitBall = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / timeAtHitBall;
        // Speeds below 0.7 are raised to 0.7. This includes a ball already past the contact point,
        // whose time and speed come out negative.
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }


        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);

        // SetShotTrigger may still replace the speed set above when the swipe was outside the
        // allowed range.
        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
        }

        // Every direction is accepted, whatever the mirrored value.
        return true;
    }

    public override void rehreshWontHitFinally()
    {
        // Only the bounce depth decides here: a bounce short of z 5.85 marks the ball hittable.
        if (BallInformationHolder.ballInfo.ballchar.bouncePosition.z < 5.85f)
        {
            wontHitFinally = false;
        }
        else
            wontHitFinally = true;
    }
}
