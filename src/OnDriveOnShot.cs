/*
 * Handles the on drive. It follows the common shot flow but boosts near-perfect swipe matches by a
 * random factor and overrides rehreshWontHitFinally with its own hit test. That test mirrors the
 * cube position for left-handers, checks it against the ball's predicted position at the cube's z,
 * and lets an AI batsman's bounce point override the result. Finally it allows the shot only when
 * the ball is low at the crease. canHitBallScore runs the test before scoring, so wontHitFinally
 * is fresh whenever a score is taken.
 */
using UnityEngine;

public class OnDriveOnShot : ShotBase
{
    /// <summary>
    /// Animation seconds to the shot climax at normal speed; hitball divides it by the ball's
    /// remaining travel time.
    /// </summary>
    public float timeRequiredToReachShotClimax;
    public float deltaPositionFromFinalPosition;
    public Transform onOnDriveOnAnimPerfectBatPosition;
    public Transform offOnDriveOnAnimPerfectBatPosition;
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
        System.Reflection.MethodInfo[] _methods = typeof(OnDriveOnShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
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
        // A cosine above 0.9 is multiplied by a random factor from 1 to 3, so 0.95 becomes
        // anything from 0.95 to 2.85 and can exceed 1; at 0.9 or below the plain cosine is
        // returned.
        if (Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized) > 0.9f)
        {
            return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized) * Random.Range(1f, 3f);
        }
        else
        {
            return Vector3.Dot(shotSwipeDirection.normalized, convertedToRightBatsman.normalized);
        }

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
        parameter = VectorMath.divideValues(calcHitAt - onOnDriveOnAnimPerfectBatPosition.position, offOnDriveOnAnimPerfectBatPosition.position - onOnDriveOnAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        float secondsRequired = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;

        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / secondsRequired;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitOnDriveOn);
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

    public override void rehreshWontHitFinally()
    {
        // Ball's predicted position where the cube sits along z, and again at the batting crease
        // for the height check.
        Vector3 ballPositionAtBatsman = BallDeliverer.bd.ballPositionAtZ(this.cube.position.z);
        Vector3 reqBallPosition = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingCrease.position.z);

        Vector3 hitAt = this.cube.position - BattingManager.bm.actual.position;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            hitAt.x = -hitAt.x;
        }

        hitAt += BattingManager.bm.actual.position;
        // Checks the mirrored cube point against the ball's x and y with half of each allowed
        // deviation; for example, an allowed 0.4 is passed as 0.2.
        if (MyMath.isBetweenDeviation(hitAt.x, this.allowedDeltaXDeviation * 0.5f, ballPositionAtBatsman.x) &&
            MyMath.isBetweenDeviation(hitAt.y, this.allowedDeltaYDeviation * 0.5f, ballPositionAtBatsman.y))
        {

            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }
        // When the AI bats and the bounce point has x from -0.6 to 0.6 and z above 6.5,
        // forceWontHitFinally replaces the position result either way.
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

        // A failed test stops here; a pass, including one set by the AI rule, still has to meet
        // the height rule.
        if (wontHitFinally == true)
        {
            return;
        }

        // The shot is allowed only when the ball is below 0.6 at the crease; exactly 0.6 counts as
        // a miss.
        if (reqBallPosition.y < 0.6f)
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }





    }


}
