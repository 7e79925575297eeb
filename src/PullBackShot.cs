/*
 * Implements the pull back shot. Scoring, blend position and timing follow the common pattern, and
 * hitball sends shotNumber through the animator's hitShotNumber integer and the shared hitShot
 * hash. The override of rehreshWontHitFinally decides wontHitFinally from three things: where the
 * cube sits relative to the ball's predicted path, an AI override keyed on the bounce point, and a
 * height test at the crease that requires the ball to be above 0.6.
 */
using UnityEngine;

public class PullBackShot : ShotBase
{
    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    /// <summary>
    /// Reference bat positions; setAnimationParameter measures the hit point from the high one
    /// across the span to the low one.
    /// </summary>
    public Transform highPullBackAnimPerfectBatPosition;
    public Transform lowPullBackAnimPerfectBatPosition;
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
    /// Not wrapped in try, so a reflection exception here leaves Awake.
    /// </summary>
    void Precompilation()
    {
        System.Reflection.MethodInfo[] _methods = typeof(PullBackShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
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
        parameter = VectorMath.divideValues(calcHitAt - highPullBackAnimPerfectBatPosition.position, lowPullBackAnimPerfectBatPosition.position - highPullBackAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        // Example: a 0.5 s climax over 0.25 s of travel gives an animator speed of 2.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        // The integer goes in before the shared trigger so the shot number is already set when
        // hitShot fires.
        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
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

    /// <summary>
    /// Overrides the base test for this shot; canHitBallScore calls it before scoring.
    /// </summary>
    public override void rehreshWontHitFinally()
    {
        Vector3 ballPositionAtBatsman = BallDeliverer.bd.ballPositionAtZ(this.cube.position.z);
        Vector3 reqBallPosition = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);

        // Cube position relative to the batsman, mirrored in x for a left-hander and then moved
        // back to world space.
        Vector3 hitAt = this.cube.position - BattingManager.bm.actual.position;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            hitAt.x = -hitAt.x;
        }

        hitAt += BattingManager.bm.actual.position;
        // Both axes must lie within half their allowed deviation of the ball's predicted x and y
        // at the cube's z; otherwise the shot is marked as missing.
        if (MyMath.isBetweenDeviation(hitAt.x, this.allowedDeltaXDeviation * 0.5f, ballPositionAtBatsman.x) &&
            MyMath.isBetweenDeviation(hitAt.y, this.allowedDeltaYDeviation * 0.5f, ballPositionAtBatsman.y))
        {

            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }
        if (Match.mmd.currentInnings.isAIBatting)
        {
            // For an AI batsman whose ball bounces at x from -0.6 to 0.6 with z past 6.5, the
            // result is replaced by forceWontHitFinally, even when the position test failed.
            if (BounceAt.bt.gameObject.transform.position.x >= -0.6f && BounceAt.bt.gameObject.transform.position.x <= 0.6f && BounceAt.bt.gameObject.transform.position.z > 6.5f)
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

        }

        if (wontHitFinally == true)
        {
            return;
        }

        // Needs the ball above 0.6 at the crease: a height of 0.8 passes, while 0.6 or lower marks
        // a miss.
        if (reqBallPosition.y > 0.6f)
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }





    }


}
