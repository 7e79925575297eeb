/*
 * Plays a backfoot on drive in the same way as the other backfoot shots: score a swipe direction,
 * set blend parameters from the contact point, time the swing to the ball. Well-aligned swipes get
 * a random score boost, so this shot can win selection by chance over equally aligned ones. Its
 * own hittability check repeats the ShotBase deviation test. It then also requires the ball to be
 * predicted above 0.6 at the batting crease. canHitBallScore calls only the ShotBase version, so
 * the stricter check runs when rehreshWontHitFinally is called through the virtual override.
 */
using UnityEngine;

public class BackfootOnDriveShot : ShotBase
{


    /// <summary>
    /// Animation time to the climax at speed 1. hitball divides it by the time to contact.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    public float deltaPositionFromFinalPosition;

    public Transform onBackfootOnDriveAnimPerfectBatPosition;
    public Transform offBackfootOnDriveAnimPerfectBatPosition;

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
        // Prepares native code for each public instance method declared on this class, so the
        // first real call is not slowed.
        foreach (var function in typeof(BackfootOnDriveShot).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)) {
            function.MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
        }
        // A swipe with a dot above 0.9 is multiplied by a random factor from 1 to 3. For example,
        // 0.95 scores between 0.95 and 2.85, and repeated calls can differ.
        if (Vector3.Dot(shotSwipeDirection.normalized, dir.normalized) > 0.9f)
        {
            return Vector3.Dot(shotSwipeDirection.normalized, dir.normalized) * Random.Range(1f, 3f);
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

        // The offset from the on-side marker, taken against the span to the off-side marker,
        // supplies the x and y blend values.
        parameter = VectorMath.divideValues(hitBallPosition - onBackfootOnDriveAnimPerfectBatPosition.position, offBackfootOnDriveAnimPerfectBatPosition.position - onBackfootOnDriveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float timeAtHitBall = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        // For example, 0.3 s to contact with a climax time of 0.6 plays the animation at speed 2.
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / timeAtHitBall;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }



        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);

        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
        }

        return true;
    }

    public override void rehreshWontHitFinally()
    {
        Vector3 predictedPos = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        // The ball's height at the batting crease, used for the final check.
        Vector3 predictedPosGoundLevel = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);
        // The bat point is mirrored about the batsman for left-handers before comparing it with
        // the ball.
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
        // result with the forceWontHitFinally flag. Unlike in ShotBase, a false here still goes
        // through the height check.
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

        // For example, a ball that passes the deviation test but is at height 0.4 at the crease is
        // still marked unhittable.
        if (predictedPosGoundLevel.y > 0.6f)
        {
            wontHitFinally = false;
            return;
        }
        wontHitFinally = true;
    }
}
