/*
 * Plays a backfoot off drive in the same way as the other backfoot shots: a direction score, blend
 * parameters from the contact point, and a swing speed timed to the ball. Its hittability check
 * has two layers. canHitBallScore first runs the ShotBase deviation test, then this class's
 * override. The override keeps that result only when the ball is predicted above 0.58 at the bat
 * point, and otherwise marks it unhittable. The precompile pass also warms two ShotBase methods,
 * and logs any failure instead of letting it escape Awake.
 */
using UnityEngine;

public class BackfootOffDriveShot : ShotBase
{
    /// <summary>
    /// Animation time to the shot climax at speed 1, divided by the ball's time to contact in
    /// hitball.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    public float deltaPositionFromFinalPosition;

    public Transform onBackfootOffDriveAnimPerfectBatPosition;
    public Transform offBackfootOffDriveAnimPerfectBatPosition;

    public Transform hitBallAtPosition;

    /// <summary>
    /// Snapshot of the wontHitFinally value left by the ShotBase check, which the override builds
    /// on.
    /// </summary>
    bool wontHit;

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
            foreach (var function in typeof(BackfootOffDriveShot).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)) {
                function.MethodHandle.GetFunctionPointer();
            }
            // These are looked up by name on ShotBase, where they are declared. A missing name
            // yields null, and the exception that follows is caught and logged below.
            typeof(ShotBase).GetMethod("rehreshWontHitFinally", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
            typeof(ShotBase).GetMethod("SetShotTrigger", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
        } catch (System.Exception e) {
            MyDebug._logError("exception ", e);
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        // The order matters: the ShotBase check must set wontHitFinally before the override reads
        // it.
        base.rehreshWontHitFinally();
        rehreshWontHitFinally();
        Vector3 dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            dir.x = -dir.x;
        }

        // The score is the plain alignment of swipe and shot direction, from -1 to 1 for non-zero
        // vectors.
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

        // The offset from the on-side marker, taken against the span to the off-side marker, gives
        // the x and y blend values.
        parameter = VectorMath.divideValues(hitBallPosition - onBackfootOffDriveAnimPerfectBatPosition.position, offBackfootOffDriveAnimPerfectBatPosition.position - onBackfootOffDriveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // Seconds left until the ball reaches the contact z. A zero ball speed with the ball still
        // short gives infinity here, and the speed then falls to the 0.7 floor.
        float timeAtHitBall = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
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

        // SetShotTrigger may raise the speed to 2 when the swipe was outside the allowed range.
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
        wontHit = wontHitFinally;

        Vector3 predictedPos = BallDeliverer.bd.ballPositionAtZ(cube.position.z);

        // Above 0.58 the earlier result stands. For example, a ball at 0.7 that passed the
        // deviation test stays hittable, while one at 0.5 is rejected regardless.
        if (predictedPos.y > 0.58f)
        {
            if (wontHit)
            {
                wontHitFinally = true;
                return;
            }
            else
            {
                wontHitFinally = false;
                return;
            }
        }
        wontHitFinally = true;
    }
}
