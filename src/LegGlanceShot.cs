/*
 * Plays the leg glance. It scores a swipe direction by its cosine with the shot's swipe and
 * positions the animation blend from the hit point between high and low reference bat positions.
 * It then matches the animation speed to the ball's time to reach the meeting point before passing
 * the leg glance hash to SetShotTrigger. For a left-handed batsman the x axis is flipped, and
 * points are mirrored about the batsman's own position.
 */
using UnityEngine;

public class LegGlanceShot : ShotBase
{

    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    public Transform highLegGlanceAnimPerfectBatPosition;
    public Transform lowLegGlanceAnimPerfectBatPosition;
    public Transform hitBallAtPosition;

    private Vector3 parameter;
    public Animator an;
    private Vector3 finalPositionPercentage;
    private Transform currentBallPosition;


    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling)
            Precompilation();
    }

    /// <summary>
    /// Without a try block here, a reflection failure propagates out of Awake.
    /// </summary>
    void Precompilation()
    {
        System.Reflection.MethodInfo[] _methods = typeof(LegGlanceShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        foreach (var _method in _methods)
        {
            var _methodPointer = _method.MethodHandle.GetFunctionPointer();
        }
    }




    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        rehreshWontHitFinally();
        Vector3 convertedToRightBatsman = direction;

        // Negating x maps a left-hander's direction onto the right-handed shot: (-1,0,1) becomes
        // (1,0,1).
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            convertedToRightBatsman.x = -convertedToRightBatsman.x;
        }

        return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized);

    }

    public override void setAnimationParameter()
    {
        // Point where the ball should be met; it is mirrored below for left-handers before being
        // measured against the references.
        Vector3 calcHitAt = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            calcHitAt -= BattingManager.bm.actual.position;
            calcHitAt.x = -calcHitAt.x;
            calcHitAt += BattingManager.bm.actual.position;
        }
        parameter = VectorMath.divideValues(calcHitAt - highLegGlanceAnimPerfectBatPosition.position, lowLegGlanceAnimPerfectBatPosition.position - highLegGlanceAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // A zero ball speed makes this infinite or NaN, and each such case ends at the 0.7 floor
        // below.
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitLegGlance);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 convertedToRightBatsman = direction;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            convertedToRightBatsman.x = -convertedToRightBatsman.x;
        }

        return true;
    }
}
