/*
 * Base for the shot components on a batsman. Subclasses supply direction scoring, animation blend
 * parameters and swing timing. This class holds the inspector tuning fields and the shared
 * wontHitFinally flag, and provides the hittability check that subclasses call or extend.
 * SetShotTrigger is the last step of a shot: it fires the requested trigger, or, for swipes
 * outside the allowed range, a fast leave chosen by how far down the pitch the ball was when
 * swiped.
 */
using UnityEngine;

public abstract class ShotBase : MonoBehaviour
{
    public string shotName;
    public int ImpactIndex;
    public float ShotAngle;
    public Vector3 shotSwipeDirection;
    public Transform cube;

    public float ShotSelectionMagnitude = 0.6f;
    public bool show = true;
    float a = 10f;

    public Transform[] BatPositions;

    /// <summary>
    /// Result of the latest hittability check: true means the ball is judged out of this shot's
    /// reach.
    /// </summary>
    public bool wontHitFinally;
    public Vector3 playerSwipeDirection;
    public float allowedDeltaXDeviation;
    public float allowedDeltaYDeviation;

    protected float animationSpeedRequiredToHit;
    public float maxElevation;
    public float minElevation;

    [Header("TestMode Eleveation Confidence")]
    public float curentElevation;
    public float maxForce;
    public int shotNumber;
    Vector3 _swipeDirectionNormalised;
    public float requiredDotProduct;
    public bool disableShotFromSelector;

    public abstract bool canBeUsedToHitInDirection(Vector3 direction);

    public abstract float canHitBallScore(BallChar bc, Vector3 direction);

    public abstract void setAnimationParameter();

    public abstract void hitball(Animator batsmanAnimator);

    public virtual void OnEnable()
    {
        // Cached on enable. Later changes to shotSwipeDirection are not seen by
        // dotProductDirection until the component is enabled again.
        _swipeDirectionNormalised = shotSwipeDirection.normalized;
    }

    

    public virtual void rehreshWontHitFinally()
    {
        Vector3 predictedPos = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        // The bat point is mirrored about the batsman's x for left-handers.
        Vector3 deltaTransform = cube.position - BattingManager.bm.actual.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            deltaTransform.x = -deltaTransform.x;
        }
        deltaTransform += BattingManager.bm.actual.position;

        // Both the x and y of the bat point must lie within half of the allowed deviation of the
        // predicted ball.
        if (MyMath.isBetweenDeviation(deltaTransform.x, allowedDeltaXDeviation / 2f, predictedPos.x) &&
            MyMath.isBetweenDeviation(deltaTransform.y, allowedDeltaYDeviation / 2f, predictedPos.y))
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }

        // For AI batting, a bounce within 0.6 of centre and beyond z 6.5 overrides the test. A
        // forced miss ends the check early.
        if (Match.mmd.currentInnings.isAIBatting && BounceAt.bt.transform.position.x >= -0.6f && BounceAt.bt.transform.position.x <= 0.6f && BounceAt.bt.transform.position.z > 6.5f)
        {
            if (BatsmanInputProcessor.bip.forceWontHitFinally)
            {
                wontHitFinally = true;
                return;
            }
            else
            {
                wontHitFinally = false;
            }
        }
    }

    private float b;
    public virtual void SetShotTrigger(Animator animator, int parameter)
    {
        // a and b are kept in fields for GetAnimationSpeed.
        a = StdPositions.s.battingCrease.position.z;
        b = BallInformationHolder.ballInfo.ballPositionWhenSwiped.z;

        if (BallInformationHolder.ballInfo.isBallSwipedInAllowedRange())
        {
            // An in-range swipe plays the shot at the speed hitball already set.
            animator.SetTrigger(parameter);
        }
        else if (b < 6.26f)
        {
            // Out of range, a swipe before z 6.26 still plays the shot, at double speed. From 6.26
            // up to 9 a LeaveShotCloseToBody plays instead. At 9 or beyond, nothing is triggered.
            animator.speed = 2f;
            animator.SetTrigger(parameter);
        }
        else if (b < 7f)
        {
            animator.speed = 2f;
            animator.SetTrigger("LeaveShotCloseToBody");

        }
        else if (b < 9f)
        {
            animator.speed = 2f;
            animator.SetTrigger("LeaveShotCloseToBody");
        }
    }

    float GetAnimationSpeed
    {
        get
        {
            if (shotName=="ReverseSweep")
            {
                print(shotName);
                return 2f;

            }

            // For example, diff 2 gives log10(10) × 4 = 4, clamped to 1.6, and diff 20 gives 0,
            // raised to 0.75. With the initial a of 10 and b of 0, diff 10 gives about 1.2.
            float diff = a - b;

            float speed = (Mathf.Log10(20f / diff)) * 4f;
            speed = Mathf.Clamp(speed, 0.75f, 1.6f);
          print("Exp- "+speed +"....diff- "+diff);
      

            return speed;
        }
    }

    Vector3 _dir;


    public virtual float dotProductDirection(BallChar bc, Vector3 direction)
    {
        _dir = direction;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            _dir.x = -_dir.x;
        }

        // _dir is not normalised, so the result scales with the length of direction.
        return Vector3.Dot(_swipeDirectionNormalised, _dir);
    }
}
