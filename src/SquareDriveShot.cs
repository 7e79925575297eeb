/*
 * Runs the square drive. It scores a swipe by its cosine with shotSwipeDirection, after ShotBase
 * refreshes wontHitFinally and with x flipped for left-handers. It sets the animator's xPosition
 * and yPosition from the mirrored hit point. In hitball it sets a clip speed that brings the
 * climax onto the ball, then fires hitShot and records shotNumber in hitShotNumber.
 */
using UnityEngine;

public class SquareDriveShot : ShotBase
{
    /// <summary>
    /// The clip time to contact at speed 1, and how far before the final ball z that contact is
    /// aimed.
    /// </summary>
    public float timeRequiredToReachClimax, deltaPositionFromFinalPosition;
    public Transform highSquareDriveAnimPerfectBatPosition;
    public Transform lowSquareDriveAnimPerfectBatPosition;
    public Transform hitBallAtPosition;

    Vector3 parameter;
    public Animator an;
    Vector3 finalPositionPercentage;
    Transform currentBallPosition;

    void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling) Precompilation();
    }

    void Precompilation()
    {
        var methods = typeof(SquareDriveShot).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            methods[i].MethodHandle.GetFunctionPointer();
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        base.rehreshWontHitFinally();

        Vector3 direction2 = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        // Normalizing both vectors keeps the score a pure cosine, so the swipe's length has no
        // effect.
        return Vector3.Dot(shotSwipeDirection.normalized, direction2.normalized);
    }

    public override void setAnimationParameter()
    {
        Vector3 hitBallAtPositionMirrored = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPositionMirrored -= BattingManager.bm.actual.position;
            hitBallAtPositionMirrored.x = -hitBallAtPositionMirrored.x;
            // The mirrored point's x is twice the batsman's x minus the original x.
            hitBallAtPositionMirrored += BattingManager.bm.actual.position;
        }

        parameter = VectorMath.divideValues(hitBallAtPositionMirrored - highSquareDriveAnimPerfectBatPosition.position, lowSquareDriveAnimPerfectBatPosition.position - highSquareDriveAnimPerfectBatPosition.position);
        // Takes the current batsman's animator on each call, replacing whatever an held.
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator) {
        // Example: final z 9, delta 1, ball z 2 and speed 30 give 0.2 s of travel left.
        float animationTimeRemoved = (BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        animationSpeedRequiredToHit = timeRequiredToReachClimax / animationTimeRemoved;

        // A 0.1 s climax over 0.2 s gives 0.5, which is raised to the 0.7 floor.
        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        } else {
            batsmanAnimator.speed = 0.7f;
        }

        SetShotTrigger(batsmanAnimator, AnHash.hitShot);
        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 direction2 = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            direction2.x = -direction2.x;
        }
        return true;
    }

}
