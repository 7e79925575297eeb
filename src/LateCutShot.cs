/*
 * Implements the late cut in the common shot pattern. canHitBallScore refreshes wontHitFinally and
 * returns the cosine between the swipe and the shot direction. setAnimationParameter turns the hit
 * point into xPosition and yPosition blend floats between a high and a low reference. hitball
 * times the swing and passes the late cut hash to SetShotTrigger. Handedness is handled only by
 * negating x, taken relative to the batsman's position for points.
 */
using UnityEngine;

public class LateCutShot : ShotBase
{
    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    /// <summary>
    /// High and low reference bat positions; the hit point is measured from the high one across the
    /// span to the low one.
    /// </summary>
    public Transform highLateCutAnimPerfectBatPosition;
    public Transform lowLateCutAnimPerfectBatPosition;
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
    /// Exceptions from the reflection calls are caught and ignored, so a failure here does not
    /// escape Precompilation.
    /// </summary>
    void Precompilation()
    {
        try
        {
            System.Reflection.MethodInfo[] _methods = typeof(LateCutShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
            foreach (var _method in _methods)
            {
                var _methodPointer = _method.MethodHandle.GetFunctionPointer();
            }
        }
        catch (System.Exception)
        {
        }
    }



    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        rehreshWontHitFinally();
        Vector3 convertedToRightBatsman = direction;

        // Mirrors the requested direction so a left-hander's swipe is scored against the
        // right-handed shotSwipeDirection.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            convertedToRightBatsman.x = -convertedToRightBatsman.x;
        }

        return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized);

    }

    public override void setAnimationParameter()
    {
        Vector3 calcHitAt = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            calcHitAt -= BattingManager.bm.actual.position;
            calcHitAt.x = -calcHitAt.x;
            calcHitAt += BattingManager.bm.actual.position;
        }
        parameter = VectorMath.divideValues(calcHitAt - highLateCutAnimPerfectBatPosition.position, lowLateCutAnimPerfectBatPosition.position - highLateCutAnimPerfectBatPosition.position);
        // Caches the current batsman's animator in an, replacing whatever it held.
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        // A slow ball gives a small ratio: a 0.6 s climax over 1.2 s left is 0.5, which is raised
        // to the 0.7 floor below.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitLateCut);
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
