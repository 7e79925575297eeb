/*
 * Times and steers a back-foot cover drive for the current batsman, mirroring x for left-handers.
 * canHitBallScore rates a swipe against the shot's direction, setAnimationParameter feeds the hit
 * point into the batsman's animator, and hitball then speeds the animation so its climax meets the
 * ball and fires the hit trigger. rehreshWontHitFinally decides from the ball's predicted path
 * whether the shot connects.
 */
using UnityEngine;

public class BackfootCoverDrive : ShotBase
{
    /// <summary>
    /// Animation time at speed 1 from trigger to bat contact; hitball divides it by the ball's
    /// remaining travel time.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    public float deltaPositionFromFinalPosition;
    /// <summary>
    /// On-side and off-side extremes of the blend; their difference is the span the hit point is
    /// measured against.
    /// </summary>
    public Transform onBackfootCoverDriveAnimPerfectBatPosition;
    public Transform offBackfootCoverDriveAnimPerfectBatPosition;
    public Transform hitBallAtPosition;
    private Vector3 parameter;
    public Animator an;
    Vector3 finalPositionPercentage;
    Transform currentBallPosition;

    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling)
        {
            Precompilation();
        }
    }
    void Precompilation()
    {
        try
        {
            // GetFunctionPointer makes the runtime JIT-compile each method now rather than on
            // first call; any failure is swallowed.
            System.Reflection.MethodInfo[] methods = typeof(BackfootCoverDrive).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy);
            foreach (System.Reflection.MethodInfo me in methods)
            {
                me.MethodHandle.GetFunctionPointer();
            }
            // DeclaredOnly leaves inherited methods out above, so the two ShotBase methods this
            // shot calls are compiled separately.
            typeof(ShotBase).GetMethod("rehreshWontHitFinally", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
            typeof(ShotBase).GetMethod("SetShotTrigger", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).MethodHandle.GetFunctionPointer();
        }
        catch (System.Exception)
        {
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        // Calls the base version, not the override below, to refresh wontHitFinally.
        base.rehreshWontHitFinally();
        Vector3 tempDirection = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            tempDirection.x = -tempDirection.x;
        }
        
        // Result runs from -1 to 1: a left-hander's swipe (-1,0,0) flips to (1,0,0) and scores 1
        // against a shot direction of (1,0,0).
        return Vector3.Dot(shotSwipeDirection.normalized, tempDirection.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 tempPos = hitBallAtPosition.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            // The hit point is reflected in x about BattingManager.bm.actual, not the world
            // origin.
            tempPos -= BattingManager.bm.actual.position;
            tempPos.x = -tempPos.x;
            tempPos += BattingManager.bm.actual.position;
        }

        // The hit point's offset from the on-side pose goes with the on-to-off span to
        // VectorMath.divideValues; the result's x and y become the animator's blend floats.
        parameter = VectorMath.divideValues((tempPos - onBackfootCoverDriveAnimPerfectBatPosition.position), (offBackfootCoverDriveAnimPerfectBatPosition.position - onBackfootCoverDriveAnimPerfectBatPosition.position));
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }
    public override void hitball(UnityEngine.Animator batsmanAnimator)
    {
        // Seconds until the ball reaches the contact z: final z 10, delta 1, ball z 3 and speed 12
        // give 0.5 s.
        float allowedTime = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        // A 0.6 s climax then needs speed 1.2; a ball already past the contact z gives a negative
        // value.
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / allowedTime;
        // Anything at or below 0.7, negatives included, is floored at 0.7.
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        Vector3 ballBouncePosition = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);
        Vector3 BatPosition = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;
        Vector3 BatBase = BallDeliverer.bd.ballPositionAtZ(BatPosition.z);
        float deltaDistance = Mathf.Abs(Match.mmd.currentInnings.battingTeam.currentBatsman.R_toe.position.x - ballBouncePosition.x);


        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
    }

    /// <summary>
    /// Returns true for every direction and either hand.
    /// </summary>
    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 tempDirection = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            tempDirection.x = -tempDirection.x;
        }
        return true;
    }
    public override void rehreshWontHitFinally()
    {
        Vector3 finalPosition = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        Vector3 finalCubePositionAtStump = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingWicket.position.z);
        // The cube is mirrored about BattingManager.bm.actual for left-handers, like the hit
        // point.
        Vector3 currentCubePosition = cube.position - BattingManager.bm.actual.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            currentCubePosition.x = -currentCubePosition.x;
        }
        currentCubePosition += BattingManager.bm.actual.position;
        // The shot connects only if the cube lies within half of each allowed deviation of the
        // ball, in both x and y.
        if (MyMath.isBetweenDeviation(currentCubePosition.x, allowedDeltaXDeviation / 2, finalPosition.x) && MyMath.isBetweenDeviation(currentCubePosition.y, allowedDeltaYDeviation / 2, finalPosition.y))
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }
        // For AI batting with the bounce marker within 0.6 of centre in x and beyond 6.5 in z,
        // forceWontHitFinally alone decides.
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
        if (wontHitFinally)
        {
            return;
        }
        else
        {
            // A shot still on course also needs the ball above 0.6 at the batting wicket.
            if (finalCubePositionAtStump.y > 0.6f)
            {
                wontHitFinally = false;
            }
            else
            {
                wontHitFinally = true;
            }
        }
    }
}
