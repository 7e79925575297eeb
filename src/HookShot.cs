/*
 * Handles the hook shot. It rates a swipe by its cosine with the shot's swipe direction and turns
 * the ball's hit point into two animator blend floats, measured between a high and a low reference
 * bat position. It then sets the swing speed from the ball's remaining travel time and passes the
 * hook hash to SetShotTrigger. Left-handers are mapped onto the right-handed setup by negating x;
 * hit points are mirrored about the batsman's position.
 */
using UnityEngine;

public class HookShot : ShotBase
{
    public float timeRequiredToReachClimax;
    /// <summary>
    /// Distance short of the ball's final z at which the bat should meet it; it shortens the travel
    /// distance used in hitball.
    /// </summary>
    public float deltaPositionFromFinalPosition;
    public Transform highHookAnimPerfectBatPosition;
    public Transform lowHookAnimPerfectBatPosition;
    public Transform hitBallAtPosition;

    private Vector3 parameter;
    public Animator an;
    private Vector3 finalPositionPercentage;
    private Transform currentBallPosition;


    void Awake()
    {
        // Precompilation runs only when SwitchingCoroutine's IsPreCompiling is set.
        if (SwitchingCoroutine.instance.IsPreCompiling)
            Precompilation();
    }

    void Precompilation()
    {
        try
        {
            System.Reflection.MethodInfo[] _methods = typeof(HookShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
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
        // Offset of the hit point from the high reference, taken against the span from the high to
        // the low reference; its x and y become the animator's xPosition and yPosition.
        parameter = VectorMath.divideValues(calcHitAt - highHookAnimPerfectBatPosition.position, lowHookAnimPerfectBatPosition.position - highHookAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        // Climax time over travel time: a 0.6 s climax with 0.4 s left runs the animation at 1.5.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitHook);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 convertedToRightBatsman = direction;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            convertedToRightBatsman.x = -convertedToRightBatsman.x;
        }

        // True for any direction and either hand.
        return true;
    }


}
