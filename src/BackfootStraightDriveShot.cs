/*
 * Plays a backfoot straight drive in the same way as the other backfoot shots. Its direction score
 * is plain alignment. Its blend parameters come from the contact point between on-side and
 * off-side markers. Its swing speed is set from the ball's remaining travel time before
 * SetShotTrigger fires the animation. The override of rehreshWontHitFinally repeats the ShotBase
 * deviation test and AI bounce rule, then also requires the ball to be above 0.6 at the bat point
 * itself rather than at the crease. The precompile pass also warms two ShotBase methods and logs
 * any failure.
 */
using UnityEngine;

public class BackfootStraightDriveShot : ShotBase
{


    /// <summary>
    /// Animation time to the shot climax at speed 1, used as the numerator of the playback speed.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    /// <summary>
    /// Distance in z short of the final ball position at which contact is timed.
    /// </summary>
    public float deltaPositionFromFinalPosition;

    public Transform onBackfootStraightDriveAnimPerfectBatPosition;
    public Transform offBackfootStraightDriveAnimPerfectBatPosition;

    public Transform hitBallAtPosition;

    Vector3 parameter;
    public Animator an;

    Vector3 finalPositionPercentage;
    Transform currentBallPosition;


    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling) {
            Precompilation();
        }
    }

    void Precompilation()
    {
        try {
            // Prepares each public instance method declared here, so the first real call avoids
            // that cost.
            foreach (var function in typeof(BackfootStraightDriveShot).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)) {
                function.MethodHandle.GetFunctionPointer();
            }
            // These are found by name on ShotBase, where they are declared. A null result throws,
            // and the catch below logs it.
            typeof(ShotBase).GetMethod("rehreshWontHitFinally", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
            typeof(ShotBase).GetMethod("SetShotTrigger", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
        } catch (System.Exception e) {
            MyDebug._logError("exception ", e);
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        // Only the ShotBase version runs here, because base. calls are not virtual.
        base.rehreshWontHitFinally();
        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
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

        // The offset from the on-side marker, against the span to the off-side marker, gives the
        // blend values.
        parameter = VectorMath.divideValues(hitBallPosition - onBackfootStraightDriveAnimPerfectBatPosition.position, offBackfootStraightDriveAnimPerfectBatPosition.position - onBackfootStraightDriveAnimPerfectBatPosition.position);

        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // For example, 5 units to go at speed 25 gives 0.2 s. A climax time of 0.3 then gives
        // speed 1.5.
        float timeAtHitBall = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / timeAtHitBall;
        // Below 0.7 the speed is held at 0.7. A ball already past the contact z gives a negative
        // value and lands here.
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }


        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);

        // base. calls ShotBase's SetShotTrigger directly, even if a subclass overrode it.
        base.SetShotTrigger(batsmanAnimator, AnHash.hitShot);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
        }

        // Any direction is accepted; the mirrored dir does not change the result.
        return true;
    }

    public override void rehreshWontHitFinally()
    {
        Vector3 predictedPos = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        // Mirrors the bat point about the batsman for left-handers before comparing it with the
        // predicted ball.
        Vector3 deltaTransform = cube.position - BattingManager.bm.actual.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            deltaTransform.x = -deltaTransform.x;
        }
        deltaTransform += BattingManager.bm.actual.position;

        if (MyMath.isBetweenDeviation(deltaTransform.x, allowedDeltaXDeviation / 2f, predictedPos.x) &&
            MyMath.isBetweenDeviation(deltaTransform.y, allowedDeltaYDeviation / 2f, predictedPos.y))
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }

        // For AI batting, a bounce within 0.6 of centre and beyond z 6.5 replaces the deviation
        // result with forceWontHitFinally.
        if (Match.mmd.currentInnings.isAIBatting && BounceAt.bt.transform.position.x >= -0.6f && BounceAt.bt.transform.position.x <= 0.6f && BounceAt.bt.transform.position.z > 6.5f)
        {
            if (BatsmanInputProcessor.bip.forceWontHitFinally)
            {
                wontHitFinally = true;
            }
            else
            {
                wontHitFinally = false;
            }
        }

        // A ball already rejected stays rejected.
        if (wontHitFinally) return;

        // The height test uses the prediction at the bat point, not at the crease. For example,
        // 0.65 there passes and 0.55 fails.
        if (predictedPos.y > 0.6f)
        {
            wontHitFinally = false;
            return;
        }
        wontHitFinally = true;
    }
}
