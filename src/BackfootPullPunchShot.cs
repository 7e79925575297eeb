/*
 * Plays a backfoot pull or punch shot in the same way as the other backfoot shots. The blend
 * between its high and low perfect-bat markers is set from the contact point, and the swing speed
 * is timed to the ball's arrival. Its direction score is the plain alignment of the swipe with the
 * shot direction. The shared wontHitFinally flag is refreshed by the ShotBase check in
 * canHitBallScore. The class's own override adds a second gate: the ball must be predicted above
 * 0.6 at the batting crease.
 */
using UnityEngine;

public class BackfootPullPunchShot : ShotBase
{


    /// <summary>
    /// Animation time to the climax at speed 1. hitball divides it by the ball's time to contact.
    /// </summary>
    public float timeRequiredToReachClimax;
    /// <summary>
    /// How far short of the final ball position, in z, contact is timed.
    /// </summary>
    public float deltaPositionFromFinalPosition;

    public Transform highBackfootPullPunchAnimPerfectBatPosition;
    public Transform lowBackfootPullPunchAnimPerfectBatPosition;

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
        // Warms the public instance methods declared on this class by asking for their native
        // entry points.
        foreach (var function in typeof(BackfootPullPunchShot).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)) {
            function.MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        // The base. call bypasses this class's override, so only the deviation test runs from
        // here.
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

        // The contact point is measured from the high marker against the span to the low marker. x
        // and y then drive the blend.
        parameter = VectorMath.divideValues(hitBallPosition - highBackfootPullPunchAnimPerfectBatPosition.position, lowBackfootPullPunchAnimPerfectBatPosition.position - highBackfootPullPunchAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // For example, the ball 4 units short of the contact z at speed 16 gives 0.25 s. A climax
        // time of 0.5 then plays at speed 2.
        float timeAtHitBall = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / timeAtHitBall;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }

        


        // The shot number tells the animator which shot to play when the trigger fires.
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
        Vector3 predictedPosGoundLevel = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);
        Vector3 deltaTransform = cube.position - BattingManager.bm.actual.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            deltaTransform.x = -deltaTransform.x;
        }
        deltaTransform += BattingManager.bm.actual.position;

        // The bat point must lie within half of each allowed deviation of the predicted ball on
        // both x and y.
        if (MyMath.isBetweenDeviation(deltaTransform.x, allowedDeltaXDeviation / 2f, predictedPos.x) &&
            MyMath.isBetweenDeviation(deltaTransform.y, allowedDeltaYDeviation / 2f, predictedPos.y))
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }


        // For AI batting, a centred bounce beyond z 6.5 hands the decision to forceWontHitFinally.
        // A false result still faces the height check below.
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


        if (wontHitFinally) return;

        // The ball must be above 0.6 at the batting crease. For example, a ball at 0.5 there is
        // rejected even after passing the deviation test.
        if (predictedPosGoundLevel.y > 0.6f)
        {
            wontHitFinally = false;
            return;
        }
        wontHitFinally = true;
    }
}
