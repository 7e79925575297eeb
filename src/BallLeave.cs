/*
 * Shot component for an unorthodox leave. It scores how well a swipe matches its direction, places
 * the batsman's blend tree from the hit point, and times the animation to the ball's arrival.
 * setAnimationParameter feeds the blend values and hitball sets the animator speed and trigger.
 * Left-handed batsmen are handled throughout by mirroring x.
 */
using System.Reflection;
using UnityEngine;

public class BallLeave : ShotBase
{

    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    public Transform highReverseAnimPerfectBatPosition;
    public Transform lowReverseAnimPerfectBatPosition;
    public Transform hitBallAtPosition;
    private Vector3 parameter;
    public Animator an;
    private Vector3 finalPositionPercentage;
    private Transform currentBallPosition;

    void Awake()
    {
        // Methods are warmed only during the pre-compiling pass.
        if (SwitchingCoroutine.instance.IsPreCompiling)
        {
            Precompilation();
        }
    }

    void Precompilation()
    {
        // Asking for each method's function pointer makes the runtime compile it now rather than
        // on first call. The loop walks ReverseShot's public instance methods declared on that
        // type.
        foreach (var method in typeof(ReverseShot).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
        {
            var handle = method.MethodHandle;
            var pointer = handle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc,Vector3 direction)
    {
        base.rehreshWontHitFinally();
        rehreshWontHitFinally();
        Vector3 tempDir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            tempDir.x = -tempDir.x;
        }
        // Cosine of the angle between the two directions: 1 for a match, 0 at right angles, -1 for
        // opposite. Mirroring x for left-handers lets one swipe direction serve both sides.
        return Vector3.Dot(shotSwipeDirection.normalized, tempDir.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 temp = hitBallAtPosition.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            // Mirrors the hit point across the batsman's position rather than the world origin, by
            // shifting to local space, flipping x and shifting back.
            temp -= BattingManager.bm.actual.position;
            temp.x = -temp.x;
            temp += BattingManager.bm.actual.position;
        }
        // The offset from the high reference bat position, taken against the high-to-low span,
        // gives the values that drive xPosition and yPosition.
        parameter = VectorMath.divideValues(temp - highReverseAnimPerfectBatPosition.position, lowReverseAnimPerfectBatPosition.position - highReverseAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // Time for the ball to reach the contact point, set deltaPositionFromFinalPosition before
        // its final z, at its current speed. For example, final z 10, delta 1, ball at 3 and speed
        // 20 give 0.3 s; a climax time of 0.6 s then needs speed 2.
        float timeFromMyTransformToHitBallPosition = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / timeFromMyTransformToHitBallPosition;
        print(timeFromMyTransformToHitBallPosition);
        // Speed never drops below 0.7. This also covers a ball already past the point, where the
        // time and the required speed come out negative.
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitUnorthodox);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 tempDir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            tempDir.x = -tempDir.x;
        }
        return true;
    }
}
