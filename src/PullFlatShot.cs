/*
 * Handles the flat pull. canHitBallScore refreshes a shot-specific miss test and returns the
 * cosine of the swipe against the shot's swipe direction. setAnimationParameter sets blend floats
 * from the hit point, and hitball times the swing and passes the pull hash to SetShotTrigger. The
 * miss test combines a tolerance box around the ball's predicted position at the cube, an AI
 * override tied to where the ball bounces, and a requirement that the ball be above 0.6 when it
 * reaches the batting crease.
 */
using UnityEngine;

public class PullFlatShot : ShotBase
{

    /// <summary>
    /// Animation time to the climax at speed 1; hitball divides it by the ball's time to reach the
    /// meeting point.
    /// </summary>
    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    public Transform highPullFlatAnimPerfectBatPosition;
    public Transform lowPullFlatAnimPerfectBatPosition;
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

    void Precompilation()
    {
        System.Reflection.MethodInfo[] _methods = typeof(PullFlatShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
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
        // Blend vector from the high reference across the high-to-low span; only its x and y reach
        // the animator.
        parameter = VectorMath.divideValues(calcHitAt - highPullFlatAnimPerfectBatPosition.position, lowPullFlatAnimPerfectBatPosition.position - highPullFlatAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        // A speed below 0.7 is replaced by 0.7; for example, 0.3 s of climax over 1 s of travel
        // gives 0.3 and runs at 0.7.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitPull);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 convertedToRightBatsman = direction;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            convertedToRightBatsman.x = -convertedToRightBatsman.x;
        }

        // True for any direction, whatever the batsman's hand.
        return true;
    }

    public override void rehreshWontHitFinally()
    {
        // Predicted ball positions: at the cube's z for the tolerance box, and at the crease's z
        // for the height rule.
        Vector3 ballPositionAtBatsman = BallDeliverer.bd.ballPositionAtZ(this.cube.position.z);
        Vector3 reqBallPosition = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);

        Vector3 hitAt = this.cube.position - BattingManager.bm.actual.position;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            hitAt.x = -hitAt.x;
        }

        hitAt += BattingManager.bm.actual.position;

        // Each axis is tested with half its allowed deviation, so an allowedDeltaYDeviation of 0.3
        // is passed as 0.15.
        if (MyMath.isBetweenDeviation(hitAt.x, this.allowedDeltaXDeviation * 0.5f, ballPositionAtBatsman.x) &&
            MyMath.isBetweenDeviation(hitAt.y, this.allowedDeltaYDeviation * 0.5f, ballPositionAtBatsman.y))
        {

            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }
        // The AI rule applies only while the AI bats and the bounce point lies within x -0.6 to
        // 0.6 beyond z 6.5; it can turn a failed position test into a pass.
        if (Match.mmd.currentInnings.isAIBatting)
        {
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

        // A miss is final here; the height rule below can only turn a pass into a miss.
        if (wontHitFinally == true)
        {
            return;
        }

        // Ball height at the crease must exceed 0.6; a ball at exactly 0.6 is a miss.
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
