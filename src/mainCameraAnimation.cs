/*
 * Drives the match camera from the innings state in LateUpdate: while the bowler waits it snaps to
 * a preset pose for the bowler type, during the run-up it zooms and turns toward the batting
 * wicket, and after a hit it follows the ball or the fielder holding it.
 * ResetMainCameraConfigurations arms a short hold in which LateUpdate picks, from the hit angle,
 * between a fixed side view and a trailing view. startAnimation enables the Animator and clears
 * isPlaying after HaltDuration through a Unity or MEC coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class MainCameraAnimation : MonoBehaviour
{

    public static MainCameraAnimation instance;

    #region BeforeStart

    // DEFAULT CAM POSITION
    public Vector3 normalStartPosition = new Vector3(0f, 21.4f, -100.5f);
    public Quaternion normalStartRotation = Quaternion.Euler(10.075f, 0, 0);

    public Vector3 sFastStartPosition = new Vector3(0, 8.9406f, -63.9f);
    /// <summary>
    /// An x angle of 367.5636 degrees equals 7.5636 degrees.
    /// </summary>
    public Quaternion sFastStartRotation = Quaternion.Euler(367.5636f, 0, 0);
    #endregion

    public float HaltDuration = 0;
    public float boundryFovMultiplier = 0.9f;

    public Animator camAnimator;
    public float startFocus;
    public Camera camera;
    public float stumpRadius = 1;

    public Quaternion startRotation;
    public Vector3 startPosition;
    public Vector3 startPos;

    public Transform fastT;
    public Transform sFastT;
    public Transform spinT;

    [HideInInspector] public bool fielderRunning = false;
    [HideInInspector] public Vector3 stumpPos;
    public float fielderRadius = 2;
    bool canMove = true;
    /// <summary>
    /// Half-extents in x and z of a box centred on the world origin; IsWithinRect ignores y, and
    /// only the gizmo uses it.
    /// </summary>
    public Vector3 dontMoveWithinTheRect = new Vector3(4, 2, 10);

    [Tooltip("X = clamps, Y = Permanent Offset, Z = Forward Permanent Offset")]
    public Vector3 offset = new Vector3(0, 10, -65f);
    public float smoothTime = 20;
    public float rotationLerpVar = 20;
    public Vector3 rotOffset = new Vector3(0, 1f, 0);
    public Vector3 right = new Vector3(55, 20, -25);
    public bool isPlaying;
    /// <summary>
    /// Rises by deltaTime/80 each run-up frame; the sFast reset sets it to -0.021374, and because
    /// Lerp clamps t at zero the zoom waits until it climbs back, about 103 frames at 60 frames per
    /// second.
    /// </summary>
    public float lerpVariable = 0f;


    #region Privates

    Vector3 offsetPos;
    bool isInLowerField = false;
    [HideInInspector] public Vector3 closestFielderPos;
    float angle;
    Vector3 currentBallPosition;
    bool constraintsSet = false;
    public float holdTime = 0;
    bool inPosition = false;
    bool startRot = false;

    #endregion

    private void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {

    }



    void OnDisable()
    {
    }
    void Start()
    {
        camAnimator = GetComponent<Animator>();
        camera = GetComponent<Camera>();
        startFocus = camera.fieldOfView;
        // These assignments replace any Inspector values for the start poses.
        startRotation = Quaternion.Euler(7.563558f, 0, 0);
        normalStartPosition = new Vector3(0f, 21.4f, -100.5f);
        normalStartRotation = Quaternion.Euler(10.075f, 0, 0);
        sFastStartPosition = new Vector3(0, 8.9406f, -63.9f);
        sFastStartRotation = Quaternion.Euler(367.5636f, 0, 0);

        stumpPos = StdPositions.s.battingWicket.position;
        // Lifts the stop-sphere centre by half the radius above the wicket's base.
        stumpPos.y += stumpRadius / 2;
    }
    public void startAnimation()
    {
        camAnimator.enabled = true;
        // Both paths clear isPlaying after HaltDuration; the MEC coroutine is tied to this
        // GameObject through CancelWith.
        if (!SwitchingCoroutine.instance.Switch_To_MEC)
        {
            StartCoroutine(countdown());
        }
        else
        {
            Timing.RunCoroutine(_countdown().CancelWith(gameObject));
        }

        isPlaying = true;
    }

    public IEnumerator countdown()
    {
        yield return new WaitForSeconds(HaltDuration);
        isPlaying = false;
    }


    //MEC VERSION OF countdown
    public IEnumerator<float> _countdown()
    {

        yield return Timing.WaitForSeconds(HaltDuration);
        isPlaying = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 0, 0.8f, 0.3f);
        Gizmos.DrawSphere(closestFielderPos, fielderRadius);
        Gizmos.DrawSphere(stumpPos, stumpRadius);
        Gizmos.DrawCube(Vector3.zero, dontMoveWithinTheRect * 2);
    }
    /// <summary>
    /// Vector3.down is treated as meaning no intercept position.
    /// </summary>
    bool Intercepted { get { return FieldManager.fm.fielderInterceptPos != Vector3.down; } }
    void LateUpdate()
    {
        if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5" || Match.mmd.currentInnings.inningStates == "ballReturningBack_6")
        {
            currentBallPosition = BallInformationHolder.ballInfo.transform.position;
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 8, Time.deltaTime * 5);
            // holdTime, set to 0.2 on reset, runs down over the first frames after the hit while
            // the camera stays put and startPos tracks it.
            if (holdTime > 0)
            {
                holdTime -= Time.deltaTime;
                startPos = transform.position;
                // Once under 0.15 s of hold remains, the hit angle is read one time; an angle of
                // 45 selects the side view, while 75 or -75 does not.
                if (holdTime < 0.15f && !constraintsSet)
                {
                    constraintsSet = true;
                    angle = BallInformationHolder.ballInfo.GetAngleAfterHit();
                    if (angle < 60 && angle > -60)
                    {
                        isInLowerField = true;
                    }
                    else
                    {
                        isInLowerField = false;
                    }
                }

                if (Intercepted)
                {
                    if (FieldManager.fm.fielderInterceptPos != Vector3.down)
                    {

                        // An intercept inside the central box freezes the camera only while the
                        // ball is off screen; one outside the box lets it move again.
                        if (IsWithinRect(FieldManager.fm.fielderInterceptPos))
                        {
                            if (BallInformationHolder.ballInfo.ballRenderer.isVisible)
                            {
                            }
                            else
                            {
                                canMove = false;
                                return;
                            }
                        }
                        else
                        {
                            canMove = true;
                            return;
                        }
                    }
                }
                else
                {
                    canMove = true;
                    return;
                }
            }


            else
            {

                // While the ball is loose the camera follows it, except when a returning ball is
                // inside the stump sphere, where it holds still.
                if (!BallInformationHolder.ballInfo.isBallInFielderHand)
                {
                    if (Match.mmd.currentInnings.inningStates == "ballReturningBack_6")
                    {
                        if ((currentBallPosition - stumpPos).sqrMagnitude < stumpRadius * stumpRadius)
                        {
                            return;
                        }
                    }
                    if (BallInformationHolder.ballInfo.ballchar.isFour)
                    {
                        // On a four the view narrows further by the boundary multiplier each
                        // frame, on top of the zoom toward 8.
                        camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, camera.fieldOfView * boundryFovMultiplier, Time.deltaTime * 3);
                    }

                    CameraFollow(currentBallPosition, rotOffset);
                    return;
                }
                // Latched with |=, so once the holder is seen running the camera follows that
                // fielder until the next reset.
                fielderRunning |= BallInformationHolder.ballInfo.fielderWhoHasBallInHand.isRunningPick || BallInformationHolder.ballInfo.fielderWhoHasBallInHand.isRForwardOuterPick;
                if (fielderRunning)
                {
                    CameraFollow(BallInformationHolder.ballInfo.fielderWhoHasBallInHand.transform.position, rotOffset);
                    return;
                }
                // The target is the batting wicket on a snick, else the closest fielder, else the
                // wicket-keeper; the camera stops following once the ball is within fielderRadius
                // of it.
                closestFielderPos = BallInformationHolder.ballInfo.Snick ? StdPositions.s.battingWicket.position : (FieldManager.fm.closestP == null) ? Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.position : FieldManager.fm.closestP.transform.position;
                closestFielderPos.y += fielderRadius / 2;

                if ((currentBallPosition - closestFielderPos).sqrMagnitude < fielderRadius * fielderRadius)
                {
                    return;
                }

                CameraFollow(currentBallPosition, rotOffset);
            }

        }
        else if (Match.mmd.currentInnings.inningStates == "bowlerRuning_2")
        {
            // Arguments: target view, rate multiplier, clamp limits, the fast flag, the view above
            // which the camera turns, and the look-point height above the wicket.
            if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler)
            {
                CameraZoom(3.6f, .9f, 4.2f, 8, false, 4.3f, .5f);
            }
            else if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSpinBowler)
            {
                CameraZoom(4.9f, 1f, 5.5f, 7, false, 5.55f, .2f);
            }
            else
            {
                CameraZoom(3, 1, 0, 0, true, 0, 0);

            }
        }
        else if (Match.mmd.currentInnings.inningStates == "bowlerWaiting_1")
        {
            ResetMainCameraConfigurations();
        }

    }

    private bool IsWithinRect(Vector3 obj)
    {
        // Bounds are strict, so a point exactly on an edge counts as outside.
        if ((obj.z < dontMoveWithinTheRect.z) && (obj.z > -dontMoveWithinTheRect.z) && (obj.x < dontMoveWithinTheRect.x) && (obj.x > -dontMoveWithinTheRect.x))
        {

            return true;
        }
        return false;
    }
    public void ResetMainCameraConfigurations()
    {


        if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler)
        {
            lerpVariable = -0.021374088f;
            camera.fieldOfView = 8;

            startRotation = sFastT.rotation;
            transform.rotation = sFastT.rotation;
            transform.position = sFastT.position;
        }
        else if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSpinBowler)
        {
            lerpVariable = 0;
            startRotation = spinT.rotation;
            transform.position = spinT.position;
            transform.rotation = spinT.rotation;
            camera.fieldOfView = 7;
        }
        else
        {
            lerpVariable = 0;
            startRotation = normalStartRotation;
            camera.fieldOfView = 6.9f;

            startRotation = fastT.rotation;
            transform.rotation = fastT.rotation;
            transform.position = fastT.position;
        }

        transform.rotation = startRotation;
        camAnimator.enabled = false;
        // Restarts the post-hit hold and clears every follow flag, so the next delivery starts
        // from the preset pose.
        holdTime = .2f;
        isInLowerField = false;
        inPosition = false;
        startRot = false;
        canMove = true;
        fielderRunning = false;
        constraintsSet = false;
    }


    void SetCamPositionForLowerField()
    {
        offsetPos = right;
        if (BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit.x > 0)
        {
            // Puts the camera on the side opposite the bounce: with right.x 55 and a bounce at x
            // 12, the camera goes to x -55.
            offsetPos.x = -right.x;
        }

        transform.position = offsetPos;
        transform.LookAt(currentBallPosition);
        startRot = true;
    }
    void CameraFollow(Vector3 target, Vector3 _rotOffset)
    {
        if (!canMove)
        {
            return;
        }
        if (isInLowerField)
        {
            target += _rotOffset;
            if (!inPosition)
            {
                // In side view the first follow call only jumps to the side pose; turning starts
                // on the next call.
                SetCamPositionForLowerField();
                inPosition = true;
                return;
            }
            if (startRot)
            {
                // With fixedDeltaTime 0.02 the factor is 20 × (1 - e^-0.4) ≈ 6.6, which
                // Quaternion.Lerp clamps to 1, so the rotation snaps to the target.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target - transform.position).normalized, rotationLerpVar * (1f - Mathf.Exp(-20 * Time.fixedDeltaTime)));
                camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 9, Time.deltaTime * 2);
            }
        }
        else
        {
            offsetPos = target + offset;
            offsetPos.y = offset.y;
            // With offset (0, 10, -65) and the ball at (30, 0, 40) the goal is (0, 10, -25): x
            // clamps to 0 because offset.x is 0.
            offsetPos.z = Mathf.Clamp(offsetPos.z, offset.z, -(offset.z));
            offsetPos.x = Mathf.Clamp(offsetPos.x, -(offset.x), offset.x);
            transform.position = Vector3.Lerp(transform.position, offsetPos, smoothTime * (1f - Mathf.Exp(-20 * Time.fixedDeltaTime)));
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target - transform.position).normalized, smoothTime * (1f - Mathf.Exp(-20 * Time.fixedDeltaTime)));
        }
    }

    void CameraZoom(float to, float lerpMultiplier, float minZoom, float maxZoom, bool fast, float compareToFOV, float rotationalMultiplier)
    {
        camAnimator.enabled = false;
        lerpVariable += Time.deltaTime / 80;
        if (!fast)
        {
            camera.fieldOfView = Mathf.Clamp(Mathf.Lerp(camera.fieldOfView, to, lerpVariable * lerpMultiplier * Time.timeScale), minZoom, maxZoom);
            // The camera turns toward the wicket only while the view is wider than compareToFOV;
            // once narrower, the rotation holds.
            transform.rotation = (camera.fieldOfView > compareToFOV) ? Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((StdPositions.s.battingWicket.position + Vector3.up * rotationalMultiplier) - transform.position), lerpVariable * Time.timeScale) : transform.rotation;
        }
        else
        {
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, to, lerpVariable * Time.timeScale);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((StdPositions.s.battingWicket.position + Vector3.up * 0) - transform.position), lerpVariable * Time.timeScale);
        }
    }
    public void SetCanMove(bool value)
    {
        canMove = value;
    }
}
