/*
 * Drives a replay camera from LateUpdate, choosing its behaviour from the game state string
 * decoded from the recorder Animator's integer parameter. In the bowler waiting and running states
 * and in the delivered, travelling and returning states, it either runs the LBW/DRS sequence in
 * lbwOut or picks a ReplayCameraData preset by weighted random choice and moves the camera with
 * AnimateCamera. switchCameraView runs once per view change; it clears the chosen preset so a new
 * one is drawn and sets the point the camera aims at. The LBW sequence freezes time and sweeps the
 * recorded playback back and forth around the leg hit time while Hotspot and Snicko panels show.
 * It then plays the Hawk-Eye trajectory through a LineRenderer, and OnDisable restores the
 * players, ball and panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Expects a Camera component on the same GameObject; Start caches it and OnEnable sets its field
/// of view.
/// </summary>
public class ReplayCameraFolow : MonoBehaviour
{

    [Header("Replay Camera Data")]
    public ReplayCameraData[] boldData;
    /// <summary>
    /// bowlerWaitingForDeliveryData feeds AnimateCamera in the bowler waiting and running states;
    /// hitTravelData feeds it after delivery when the ball is neither bowled nor under LBW/DRS
    /// review.
    /// </summary>
    public ReplayCameraData[] bowlerWaitingForDeliveryData, lbwData, hitTravelData;

    #region ReplayCameraData

    [Serializable]
    public class ReplayCameraData
    {
        /// <summary>
        /// Weight in percent for the random pick in AnimateCamera; a sum above 101 across one array
        /// logs an error.
        /// </summary>
        public int probabilityPercent = 50;
        [Header("Static Positions")]
        public bool onlyStatic;
        /// <summary>
        /// With shakeCam, the camera holds its static pose until the ball comes within about 0.71
        /// units (squared distance 0.5), then Shake runs once with these x and y ranges.
        /// </summary>
        public bool shakeCam;
        public Vector2 shakeMin = new Vector2(0f, 0.3f);
        public Vector2 shakeMax = new Vector2(-0.5f, 0.5f);
        public Transform staticPosition;
        /// <summary>
        /// staticPositionOffset is added to staticPosition (or subtracted, see
        /// ballPositionDependant); staticRotation is used as Euler angles.
        /// </summary>
        public Vector3 staticPositionOffset, staticRotation;
        /// <summary>
        /// When true, StaticPos mirrors the offset by the side the ball went after the hit:
        /// bouncePosAfterHit.x &gt; 0 subtracts it, otherwise it is added.
        /// </summary>
        public bool ballPositionDependant;

        [Space]
        [Header("Following Positions Only Ball")]
        public bool onlyFollowBall;
        public bool lookAtBall;
        /// <summary>
        /// Its x and z are mirrored by hit side like the static offset, while its y is used as the
        /// camera's absolute height.
        /// </summary>
        public Vector3 ballFollowOffset;
        public float ballFollowSmoothTime = 0.1f;

        [Header("Following Positions Only Bowler")]
        public bool onlyFollowBowler;
        public bool lookAtBowler;
        public Vector3 bowlerFollowOffset;
        public float bowlerFollowSmoothTime = 0.1f;

        [Header("Clamps while Following")]
        public Vector3 cameraPositionClamps = new Vector3(25f, 10f, 25f);

        [Header("Dynamic Position")]
        public bool followPosition;
        /// <summary>
        /// final plus or minus posOffset gives EndPos, with the same side mirroring and posOffset.y
        /// as the absolute height.
        /// </summary>
        public Transform final;
        public Vector3 posOffset;
        public float smoothTime;
        public bool stopLookingAt;
        [Tooltip("Stop following the target after its out of z")]
        public int stopLookingAtAfterZ;
        /// <summary>
        /// Scratch results reused by the getters below, so each read overwrites the previous value.
        /// </summary>
        private Vector3 resultBallFollow, resultBowlerFollow, resultEnd;
        /// <summary>
        /// Reads staticPosition on every access, so it follows that transform if it moves.
        /// </summary>
        public Vector3 StaticPos { get { if (!ballPositionDependant) { return staticPosition.position + staticPositionOffset; } else { if (BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit.x > 0) { return staticPosition.position - staticPositionOffset; } else { return staticPosition.position + staticPositionOffset; }; } } }
        /// <summary>
        /// Example with ball x &gt; 0 side: ball (30, 0, 5) and offset (2, 3, 0) give (28, -3, 5),
        /// then y is replaced by 3 to give (28, 3, 5) before the clamp bounds are applied.
        /// </summary>
        public Vector3 BallFollowPosition { get { if (BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit.x > 0) { resultBallFollow = BallInformationHolder.ballInfo.transform.position - ballFollowOffset; resultBallFollow.y = ballFollowOffset.y; resultBallFollow = MyMath.ClampVector(resultBallFollow, -cameraPositionClamps, cameraPositionClamps); return resultBallFollow; } else { resultBallFollow = BallInformationHolder.ballInfo.transform.position + ballFollowOffset; resultBallFollow.y = ballFollowOffset.y; resultBallFollow = MyMath.ClampVector(resultBallFollow, -cameraPositionClamps, cameraPositionClamps); return resultBallFollow; } } }
        /// <summary>
        /// Only the bowler's x moves the camera; y and z come straight from bowlerFollowOffset.
        /// Bowler at (1, 0, -20) with offset (2, 4, -15) on the x &lt;= 0 side gives (3, 4, -15).
        /// </summary>
        public Vector3 BowlerFollowPosition { get { if (BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit.x > 0) { resultBowlerFollow = Innings.instance.bowlingTeam.currentBowler.transform.position - bowlerFollowOffset; resultBowlerFollow.z = bowlerFollowOffset.z; resultBowlerFollow.y = bowlerFollowOffset.y; resultBowlerFollow = MyMath.ClampVector(resultBowlerFollow, -cameraPositionClamps, cameraPositionClamps); return resultBowlerFollow; } else { resultBowlerFollow = Innings.instance.bowlingTeam.currentBowler.transform.position + bowlerFollowOffset; resultBowlerFollow.z = bowlerFollowOffset.z; resultBowlerFollow.y = bowlerFollowOffset.y; resultBowlerFollow = MyMath.ClampVector(resultBowlerFollow, -cameraPositionClamps, cameraPositionClamps); return resultBowlerFollow; } } }
        /// <summary>
        /// Vector3.zero means "do not rotate" to AnimateCamera, so a target lying exactly at the
        /// world origin also produces no rotation. The ball wins when lookAtBall and lookAtBowler
        /// are both set.
        /// </summary>
        public Vector3 LookAtPosition { get { if (stopLookingAt && ((stopLookingAtAfterZ - BallInformationHolder.ballInfo.transform.position.z) < 0f)) { return Vector3.zero; } if (lookAtBall) { return BallInformationHolder.ballInfo.transform.position; } else if (lookAtBowler) { return Innings.instance.bowlingTeam.currentBowler.transform.position; } else { return Vector3.zero; } } }
        public Vector3 EndPos { get { if (BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit.x > 0) { resultEnd = final.position - posOffset; resultEnd.y = posOffset.y; return resultEnd; } else { resultEnd = final.position + posOffset; resultEnd.y = posOffset.y; return resultEnd; } } }

        /// <summary>
        /// Orders presets by probabilityPercent; AnimateCamera negates it to sort in descending
        /// order.
        /// </summary>
        public int CompareTo(object obj)
        {
            return probabilityPercent.CompareTo(((ReplayCameraData)obj).probabilityPercent);
        }
    }

    #endregion

    /// <summary>
    /// Counts finished sweeps in lbwOut's Snicko/Hotspot phase: one forward and one backward sweep
    /// each add 1, so two full cycles reach 4 and end the phase. DeActiveHawkEyeMode resets it.
    /// </summary>
    public int count;
    #region Camera Offsets
    /// <summary>
    /// translationSmoothing is scaled and passed as the SmoothDamp smooth time; rotationalSmoothing
    /// multiplies the frame time as the Slerp rate in boundaryHitUpdate.
    /// </summary>
    public float translationSmoothing = 1.5f, rotationalSmoothing = 15f;


    [Header("Camera Offsets")]
    public Vector3 camera1Offset;
    public Vector3 camera2Offset;
    public Vector3 camera3Offset;
    public Vector3 camera4Offset;
    #endregion

    #region Transforms

    /// <summary>
    /// Set to the ball's transform in Start; LateUpdate does nothing while it is null, and
    /// setCamAngle reads it.
    /// </summary>
    public Transform target;
    [Space(5f)]
    public Animator gameStateRecorder;

    public float interpVelocity;
    public float minDistance, followDistance;
    public Vector3 offset, offRotation;
    private Vector3 targetPos;
    #endregion Transforms


    /// <summary>
    /// DRS display objects; the R or L variant is chosen by whether the current batsman is
    /// right-handed.
    /// </summary>
    public GameObject SnikoCam, HotSpotCam, SnikoR, SnikoL, HotspotL, HotspotR;


    /// <summary>
    /// Set to legHitTime - 0.5, so the forward sweep ends when playBackTime passes legHitTime +
    /// 0.05.
    /// </summary>
    private float recordedRewindTime;
    /// <summary>
    /// isReplay true means the forward sweep is done, isSnikoFirst marks that the sweep start was
    /// initialised, and isRewind drives the backward sweep.
    /// </summary>
    public bool isReplay = false;
    public bool isSnikoFirst = false;
    public bool isRewind = false;
    public GameObject backImage, snikoImage, ballStrikeWavelength;
    /// <summary>
    /// Becomes true when the Snicko/Hotspot phase ends; it unlocks the Hawk-Eye line drawing and
    /// the strip line in LateUpdate.
    /// </summary>
    public bool isSnikoCompleted = false;
    /// <summary>
    /// padHitSprite shows when playback is within 0.005 of legHitTime; notHitSprite shows at other
    /// times.
    /// </summary>
    public Sprite batHitSprite, padHitSprite, notHitSprite;
    public GameObject hotSpotSprite;


    /// <summary>
    /// Scratch vectors for boundaryHitUpdate: t is the camera goal and p the sideways offset.
    /// </summary>
    private Vector3 t, p;

    private BallChar bc;

    public Camera cam;

    public float angle;

    public GameObject stripLine, skipPanel;

    /// <summary>
    /// Stored in OnEnable from the ball's bounce point after the hit.
    /// </summary>
    Vector3 lastBallPositionAfterHit;

    /// <summary>
    /// Caches the radii used to hold the camera still while the ball is near the stumps or a
    /// fielder. The stump check sphere is raised by half its radius above the wicket position.
    /// </summary>
    private void Start()
    {
        stumpRadius = MainCameraAnimation.instance.stumpRadius;
        stumpPos = StdPositions.s.battingWicket.position;
        stumpPos.y += stumpRadius / 2f;
        fielderRadius = MainCameraAnimation.instance.fielderRadius;
        target = BallInformationHolder.ballInfo.transform;
        cam = GetComponent<Camera>();
    }

    private void OnDisable()
    {
        // Undoes the LBW/DRS state: hides the panel, restores players and ball, clears isTrigger
        // and the timer and stops the Hawk-Eye line, so the next replay starts from scratch.
        LbwDrsParameter.Instance().HideDRSPanel();
        DeActiveHawkEyeMode();
        isTrigger = false;
        timer = 0;
        stripLine.SetActive(false);
        skipPanel.SetActive(true);
        DisableLineRenderer();


    }

    private float holdTime;
    string state;
    private float ti;
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so Start is run here when target is
    /// still null, which ensures cam exists before it is used below.
    /// </summary>
    public void OnEnable()
    {
        if (target == null)
        {
            Start();
        }

        cam.fieldOfView = 60;
        ti = 0;
        mTimer = 0;
        timer = 0f;
        isActive = false;
        hasBalled = false;
        skipPanel.SetActive(true);
        // Every replay begins at beginPosition; the presets and LBW branches move the camera from
        // there.
        transform.position = beginPosition.position;
        ball = BallInformationHolder.ballInfo.transform;
        // -100 matches no view constant, so the next switchCameraView call always runs its case
        // and draws a new preset.
        lastView = -100;
        // Running LateUpdate immediately places the camera in the same frame the replay is
        // enabled.
        LateUpdate();
        lastBallPositionAfterHit = BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit;
        targetPosition = Match.mmd.currentInnings.battingTeam.runner.transform.position;
        // The LBW region bounds read by lbwOut are copied from MiddleRegionReplayCamera on each
        // enable.
        xFactorPositive = MiddleRegionReplayCamera.instance.xFactorPositive;
        xFactorNegative = MiddleRegionReplayCamera.instance.xFactorNegative;
        zFactorPositive = MiddleRegionReplayCamera.instance.zFactorPositive;
        zFactorNegative = MiddleRegionReplayCamera.instance.zFactorNegative;
        shaking = false;



    }

    /// <summary>
    /// View identifiers passed to switchCameraView and compared with lastView.
    /// </summary>
    public const int bowlerRunningAndDeliver = 6;
    public const int hitTravellingReturning = 7;
    public const int ballReturningBack = 4;
    public const int boldClosup = 5;
    public const int bowlerWaitingRunning = 8;
    public const int bowlerWaitingRunningBold = 9;
    public const int bowlerWaithingRunningLBW = 10;
    int lastView = -100;

    /// <summary>
    /// Field of view against the ball's distance from the world origin: 9 at 0, rising to 30 at 40
    /// and back to 9 at 75.
    /// </summary>
    AnimationCurve animCurve = new AnimationCurve(new Keyframe(0f, 9f), new Keyframe(40f, 30f), new Keyframe(75f, 9f));
    /// <summary>
    /// Last sampled Hawk-Eye point; ShowLineRenderer keeps sampling while its z is below the
    /// batting wicket's z.
    /// </summary>
    Vector3 ballZPosition = Vector3.forward * 10f;
    /// <summary>
    /// straightEndPos is where lbwOut's middle zone moves the camera.
    /// </summary>
    Vector3 straightEndPos = new Vector3(0, 6.9f, -33.3f), straightStartPos = new Vector3(0, 6.9f, -35.3f);
    /// <summary>
    /// sideEndPoint is where the camera moves during the LBW freeze frame.
    /// </summary>
    Vector3 sideStartPoint = new Vector3(3.9f, 2.4f, -6f), sideEndPoint = new Vector3(3.9f, 2.9f, -4f);
    /// <summary>
    /// Acts only when the view changes. Clearing desiredPosition makes AnimateCamera draw a fresh
    /// preset on its next call. Each case sets the targetPosition used by lbwOut, and the LBW view
    /// narrows the field of view to 11.8.
    /// </summary>
    public void switchCameraView(int view)
    {
        if (lastView != view)
        {
            desiredPosition = false;

            float t, r;

            // Guards the 1 / deltaTime below against a paused frame where deltaTime is 0.
            float deltaTime = Time.deltaTime == 0 ? 0.0000001f : Time.deltaTime;
            switch (view)
            {
                case bowlerWaitingRunning:
                    // The smoothing values are overwritten and then put back before the case ends,
                    // so after the switch they hold their previous values.
                    t = translationSmoothing;
                    r = rotationalSmoothing;
                    translationSmoothing = 1f / deltaTime;
                    rotationalSmoothing = 1f / deltaTime;
                    // Aims at the first child of the bowler's animator transform.
                    targetPosition = BallInformationHolder.ballInfo.ballchar.bowler.animator.transform.GetChild(0).position;
                    translationSmoothing = t;
                    rotationalSmoothing = r;
                    break;

                case bowlerWaitingRunningBold:
                    t = translationSmoothing;
                    r = rotationalSmoothing;
                    translationSmoothing = 1f / deltaTime;
                    rotationalSmoothing = 1f / deltaTime;
                    targetPosition = BallInformationHolder.ballInfo.ballchar.bowler.animator.transform.GetChild(0).position;
                    translationSmoothing = t;
                    rotationalSmoothing = r;
                    break;

                case bowlerWaithingRunningLBW:

                    cam.fieldOfView = 11.8f;
                    t = translationSmoothing;
                    r = rotationalSmoothing;
                    translationSmoothing = 1f / deltaTime;
                    rotationalSmoothing = 1f / deltaTime;
                    targetPosition = Match.mmd.currentInnings.battingTeam.runner.transform.position;
                    translationSmoothing = t;
                    rotationalSmoothing = r;
                    break;
                case hitTravellingReturning:
                    targetPosition = BallInformationHolder.ballInfo.transform.position;
                    break;
            }
            // Recording the view means repeated calls in the same state each frame keep the chosen
            // preset.
            lastView = view;
        }

    }

    float boundaryHitSmoothCountdown;

    Vector3 vel;

    /// <summary>
    /// Places the camera 25 units along the hit direction plus 30 units to the side. For
    /// bouncePosAfterHit (30, 0, 40), the forward part is (15, 0, 20), and rotating (30, 0, 40) by
    /// 90 degrees gives (40, 0, -30), scaled to (24, 0, -18). The sum is (39, y, 2), with y from
    /// the ball's height passed to MyMath.clampY with 10 and 20.
    /// </summary>
    void boundaryHitUpdate()
    {
        boundaryHitSmoothCountdown -= Time.deltaTime * 6;
        t = bc.bouncePosAfterHit.normalized * 25f;
        p = bc.bouncePosAfterHit; p.y = 0;
        // Turns the flat hit vector a quarter turn about y, to the side that matches the sign of
        // its x.
        p = Quaternion.Euler(0, bc.bouncePosAfterHit.x > 0 ? 90 : -90, 0) * p;
        p = p.normalized * 30f;
        t = MyMath.clampY(t + p + Vector3.up * BallInformationHolder.ballInfo.transform.position.y, 10f, 20f);
        transform.position = Vector3.SmoothDamp(transform.position, t, ref vel, translationSmoothing);
        //Make Camera Look At Ball
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(BallInformationHolder.ballInfo.transform.position - transform.position), tdt * rotationalSmoothing);
        // The field of view follows animCurve by the ball's distance from the origin; at 40 units
        // it is 30.
        float d = BallInformationHolder.ballInfo.transform.position.magnitude;
        cam.fieldOfView = animCurve.Evaluate(d);
    }

    /// <summary>
    /// Open bounds of the region where lbwOut acts: xFactorNegative &lt; x &lt; xFactorPositive and
    /// zFactorNegative &lt; z &lt; zFactorPositive.
    /// </summary>
    int xFactorPositive, xFactorNegative, zFactorPositive, zFactorNegative;

    /// <summary>
    /// Index of the preset chosen by AnimateCamera; it persists across frames until desiredPosition
    /// is cleared.
    /// </summary>
    int i;
    Transform ball;

    /// <summary>
    /// offsetPositiveX gives the x/z offset and offsetNegativeX.y + 1 the height while lbwOut
    /// follows the ball before it reaches z -7.5.
    /// </summary>
    public Transform beginPosition, beginRotationPosition;
    public Vector3 offsetPositiveX, offsetNegativeX;
    bool hasBalled;
    private Vector3 targetPosition;

    /// <summary>
    /// Editor view of the spheres that freeze the camera near the stumps and near the closest
    /// fielder.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.0f, 0, 0.8f, 0.3f);
        Gizmos.DrawSphere(closestFielderPos, fielderRadius);
        Gizmos.DrawSphere(stumpPos, stumpRadius);
    }
    Vector3 dir;
    /// <summary>
    /// Frame time with a tiny floor so rates stay non-zero while time is frozen; it is set at the
    /// top of each LateUpdate.
    /// </summary>
    private float tdt;

    /// <summary>
    /// Runs after animation and physics for the frame, so the camera reads settled ball and player
    /// positions.
    /// </summary>
    private void LateUpdate()
    {
        tdt = Time.deltaTime == 0 ? 0.0000001f : Time.deltaTime;
        if (target != null)
        {

            state = InningStates.getStateFromHash(gameStateRecorder.GetInteger(AnHash.gameStateInt));
            switch (state)
            {
                // States before delivery. A bowled dismissal and a normal ball use the same
                // presets; only the LBW/DRS path differs.
                case "bowlerWaiting_1":
                case "bowlerRuning_2":
                    if (BallInformationHolder.ballInfo.ballchar.isWicket && BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
                    {
                        switchCameraView(bowlerWaitingRunningBold);
                        AnimateCamera(bowlerWaitingForDeliveryData);
                        skipPanel.SetActive(true);
                        stripLine.SetActive(false);
                    }
                    else if (Umpire.ump.isLbwOrDrs)
                    {
                        // During a review the skip button is hidden, and the strip line appears
                        // once the Snicko phase has finished.
                        skipPanel.SetActive(false);
                        switchCameraView(bowlerWaithingRunningLBW);
                        if (isSnikoCompleted == true)
                        {
                            stripLine.SetActive(true);
                        }
                        lbwOut();

                    }
                    else
                    {
                        switchCameraView(bowlerWaitingRunning);
                        AnimateCamera(bowlerWaitingForDeliveryData);
                        skipPanel.SetActive(true);
                        stripLine.SetActive(false);
                    }
                    break;
                case "ballHitTravelling_5":
                case "ballReturningBack_6":
                case "balldelivered_3":
                    // This test reads the innings state rather than the recorded one. While the
                    // ball is returning and within stumpRadius of the raised stump point, the
                    // method returns and the camera holds still.
                    if (Match.mmd.currentInnings.inningStates == "ballReturningBack_6")
                    {
                        if ((BallInformationHolder.ballInfo.transform.position - stumpPos).sqrMagnitude < stumpRadius * stumpRadius)
                        {
                            return;
                        }
                    }
                    // For a wicket-keeper catch, the camera holds while the ball is inside the
                    // sphere around the keeper.
                    if (BallInformationHolder.ballInfo.ballchar.isWicket && BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.WK_CAUGHT)
                    {
                        closestFielderPos = Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.position;
                        closestFielderPos.y += fielderRadius / 2f;

                        if ((BallInformationHolder.ballInfo.transform.position - closestFielderPos).sqrMagnitude < fielderRadius * fielderRadius)
                        {
                            return;
                        }
                    }

                    // Holds near the closest fielder unless the ball went for four or six, or
                    // MainCameraAnimation reports the fielder running.
                    if (FieldManager.fm.closestP && !BallInformationHolder.ballInfo.ballchar.isFour && !BallInformationHolder.ballInfo.ballchar.isSix)
                    {
                        closestFielderPos = FieldManager.fm.closestP.transform.position;
                        closestFielderPos.y += fielderRadius / 2f;

                        if ((BallInformationHolder.ballInfo.transform.position - closestFielderPos).sqrMagnitude < fielderRadius * fielderRadius && !MainCameraAnimation.instance.fielderRunning)
                        {
                            return;
                        }
                    }

                    if (BallInformationHolder.ballInfo.ballchar.isWicket && BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
                    {
                        switchCameraView(bowlerWaitingRunningBold);
                        AnimateCamera(boldData);
                        skipPanel.SetActive(true);
                        stripLine.SetActive(false);
                    }
                    else if (Umpire.ump.isLbwOrDrs)
                    {
                        switchCameraView(bowlerWaithingRunningLBW);
                        // After Snicko completes, the real ball and its shadow are hidden and the
                        // Hawk-Eye trajectory is drawn instead; StartLineRenderer sets things up
                        // only on its first call.
                        if (isSnikoCompleted == true)
                        {
                            BallInformationHolder.ballInfo.gameObject.SetActive(false);
                            BallInformationHolder.ballInfo.isBallShodow = false;
                            StartLineRenderer();
                            ShowLineRenderer();
                        }
                        lbwOut();


                    }
                    else
                    {
                        switchCameraView(hitTravellingReturning);
                        AnimateCamera(hitTravelData);
                        skipPanel.SetActive(true);
                        stripLine.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Its child MeshRenderer is moved to each newly added trajectory point to act as the drawn
    /// ball.
    /// </summary>
    public LineRenderer lineRenderer;
    private bool HawkEyeRunning = false;

    /// <summary>
    /// Precomputes the trajectory with BallDeliverer and clears the line. HawkEyeRunning blocks
    /// re-initialisation on later frames until DisableLineRenderer clears it.
    /// </summary>
    void StartLineRenderer()
    {
        if (lineRenderer != null && !HawkEyeRunning)
        {
            BallDeliverer.bd.MakeHawkEyeCalculations(BallInformationHolder.ballInfo.ballchar);
            lineRenderer.gameObject.SetActive(true);
            lineRenderer.positionCount = 0;
            HawkEyeRunning = true;
            frameNumber = 0;
            timeElapsed = 0;
            ballZPosition = Vector3.forward * 10;
        }
    }

    float stumpRadius, fielderRadius;
    Vector3 closestFielderPos, stumpPos;
    int frameNumber;
    float timeElapsed;
    private float mTimer = 0f;
    private bool isActive;

    /// <summary>
    /// Adds trajectory points in batches until frameNumber is a multiple of 6, so each call appends
    /// 6 points 0.00095 s of flight apart (0.0057 s per frame). It stops once the sampled z reaches
    /// the batting wicket.
    /// </summary>
    void ShowLineRenderer()
    {
        if (lineRenderer != null)
        {
            mTimer += tdt;
            // Hawk-Eye mode is switched on once, after 0.19 s of accumulated frame time; isActive
            // is cleared again in DeActiveHawkEyeMode.
            if (mTimer > 0.19f && !isActive)
            {
                isActive = true;
                ActiveHawkEyeMode();
            }
            if (ballZPosition.z < StdPositions.s.battingWicket.position.z)
            {
                do
                {
                    frameNumber++;
                    lineRenderer.positionCount = frameNumber;
                    // Example: the 12th point samples the trajectory at 12 * 0.00095 = 0.0114 s.
                    timeElapsed = frameNumber * 0.00095f;
                    ballZPosition = BallDeliverer.bd.ballPositionAtTime(timeElapsed);
                    lineRenderer.SetPosition(frameNumber - 1, ballZPosition);
                    lineRenderer.GetComponentInChildren<MeshRenderer>().transform.position = ballZPosition;
                } while (frameNumber % 6 != 0);
            }
        }
    }
    private float zoomFactor = 0;
 
    /// <summary>
    /// Clearing HawkEyeRunning lets the next review start a new line. isReplay is cleared even
    /// without a line renderer.
    /// </summary>
    public void DisableLineRenderer()
    {
        if (lineRenderer != null)
        {
            HawkEyeRunning = false;
            lineRenderer.gameObject.SetActive(false);
        }
        isReplay = false;
    }

    /// <summary>
    /// Set once the ball passes z 6 in the LBW region; from then on the follow branches in lbwOut
    /// leave the camera alone. Cleared in OnDisable.
    /// </summary>
    private bool isTrigger;
    public static bool isHawkEyeEnable;

    /// <summary>
    /// Hides the batsman, runner and every bowling-side roster player, along with their blob
    /// shadows, so only the trajectory shows. DeActiveHawkEyeMode reverses it.
    /// </summary>
    void OffMesh()
    {
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.animator != null)
        {
            Match.mmd.currentInnings.battingTeam.currentBatsman.animator.gameObject.SetActive(false);
            Match.mmd.currentInnings.battingTeam.runner.animator.gameObject.SetActive(false);

            Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>().enableBlobshadow(false);
            Match.mmd.currentInnings.battingTeam.runner.GetComponentInChildren<ShadowMaker>().enableBlobshadow(false);


            for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++)
            {
                Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].animator.gameObject.SetActive(false);
                Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].GetComponentInChildren<ShadowMaker>().enableBlobshadow(false);
            }
        }
    }

    void ActiveHawkEyeMode()
    {
        stripLine.SetActive(true);
        BounceAt.bt.hidePointer();
    }

    /// <summary>
    /// Restores what OffMesh hid and re-shows the ball, but only when the batsman has an animator.
    /// count and isSnikoCompleted are reset in every case, so the next review restarts the Snicko
    /// phase.
    /// </summary>
    void DeActiveHawkEyeMode()
    {
        Debug.Log("----------------------------");
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.animator != null)
        {
            Match.mmd.currentInnings.battingTeam.currentBatsman.animator.gameObject.SetActive(true);
            Match.mmd.currentInnings.battingTeam.runner.animator.gameObject.SetActive(true);

            Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>().enableBlobshadow(true);
            Match.mmd.currentInnings.battingTeam.runner.GetComponentInChildren<ShadowMaker>().enableBlobshadow(true);

            for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++)
            {
                Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].animator.gameObject.SetActive(true);
                Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].GetComponentInChildren<ShadowMaker>().enableBlobshadow(true);
            }
            BallInformationHolder.ballInfo.gameObject.SetActive(true);
            BallInformationHolder.ballInfo.isBallShodow = true;
            isActive = false;

        }

        count = 0;
        isSnikoCompleted = false;
    }

    private float timer = 0, timer1;

    /// <summary>
    /// Acts only inside the LBW region bounds. Past z 6 it runs the frozen Snicko/Hotspot sweep and
    /// then the DRS panel; below z -7.5 it follows the ball from the side; in between it eases
    /// toward straightEndPos.
    /// </summary>
    void lbwOut()
    {
        if (BallInformationHolder.ballInfo.transform.position.x < xFactorPositive 
            && BallInformationHolder.ballInfo.transform.position.x > xFactorNegative 
            && BallInformationHolder.ballInfo.transform.position.z < zFactorPositive
            && BallInformationHolder.ballInfo.transform.position.z > zFactorNegative)
        { 

            // The camera looks at the wicket collider in the freeze-frame and middle zones.
            targetPosition = WicketCollider.wcl.transform.position;
            Vector3 offs;
            float superOffs = 1f;

            offs = offsetPositiveX;

            if (BallInformationHolder.ballInfo.transform.position.z > 6)
            {
                isTrigger = true;
                // Turning this camera off lets the Snicko and Hotspot cameras show.
                cam.GetComponent<Camera>().enabled = false;
                if (BallInformationHolder.ballInfo.transform.position.z > 5.7f && isSnikoCompleted == true)
                {
                    // timer adds up tdt; once it passes 1 s, callOnce runs on each later frame of
                    // this branch.
                    timer += tdt;
                    if (timer > 1f)
                    {
                        callOnce();
                    }
                }
                cam.GetComponent<Camera>().enabled = false;
                if (DRSBatsmanCutscene.instance.isHotSpot == true || DRSBowlingCutscene.instance.isHotSpot == true)
                {
                    HotSpotCam.SetActive(true);


                    if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
                    {
                        HotspotR.SetActive(true);
                    }
                    else
                    {
                        HotspotL.SetActive(true);
                    }

                    hotSpotSprite.gameObject.transform.position = BallInformationHolder.ballInfo.hotspotEnablePoint;
                    hotSpotSprite.gameObject.SetActive(true);
                }

                if (DRSBatsmanCutscene.instance.isSniko == true || DRSBowlingCutscene.instance.isSniko == true)
                {
                    SnikoCam.SetActive(true);

                    if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
                    {
                        SnikoR.SetActive(true);
                    }
                    else
                    {
                        SnikoL.SetActive(true);
                    }

                    // Within 0.005 of the leg hit time the wave graphic is tall (height 108) with
                    // the pad sprite; otherwise it is a flat 8-pixel line.
                    if (RecordManager.Instance.playBackTime < (RecordManager.Instance.legHitTime + 0.005) && RecordManager.Instance.playBackTime > (RecordManager.Instance.legHitTime - 0.005))
                    {
                        ballStrikeWavelength.GetComponent<RectTransform>().sizeDelta = new Vector2(134, 108);
                        ballStrikeWavelength.GetComponent<Image>().sprite = padHitSprite;
                    }
                    else
                    {
                        ballStrikeWavelength.GetComponent<RectTransform>().sizeDelta = new Vector2(134, 8);
                        ballStrikeWavelength.GetComponent<Image>().sprite = notHitSprite;
                    }
                }

                backImage.SetActive(true);
                // Stops physics and animation; from here playback is stepped by hand, 0.001 per
                // frame, through RecordManager.Rewind.
                Time.timeScale = 0;

                if (isReplay == false)
                {
                    if (isSnikoFirst == false)
                    {
                        BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
                        BallInformationHolder.ballInfo.rigidBody.useGravity = false;
                        // Example: legHitTime 2.0 gives recordedRewindTime 1.5. Playback starts at
                        // 2.0 and steps forward until it passes 2.05, about 50 frames.
                        recordedRewindTime = RecordManager.Instance.legHitTime - 0.5f;
                        RecordManager.Instance.playBackTime = RecordManager.Instance.legHitTime;
                        isSnikoFirst = true;
                    }

                    if (recordedRewindTime + 0.55f > RecordManager.Instance.playBackTime)
                    {
                        RecordManager.Instance.playBackTime += 0.001f;
                        RecordManager.Instance.Rewind(RecordManager.Instance.playBackTime, false);
                    }
                    else
                    {
                        isReplay = true;
                        isRewind = true;
                        count++;
                    }
                }

                // Steps playback back 0.001 per frame until it is within 0.001 of the leg hit
                // time, then counts the sweep and re-arms the forward sweep.
                if (isRewind == true)
                {
                    if (RecordManager.Instance.playBackTime > RecordManager.Instance.legHitTime - 0.001)
                    {
                        RecordManager.Instance.playBackTime -= 0.001f;
                        RecordManager.Instance.Rewind(RecordManager.Instance.playBackTime, false);
                    }
                    else
                    {
                        isReplay = false;
                        isRewind = false;
                        count++;
                        // The fourth sweep ends the Snicko/Hotspot display at once in this frame.
                        if (count == 4)
                        {
                            backImage.SetActive(false);
                            HotSpotCam.SetActive(false);
                            SnikoCam.SetActive(false);
                            OffMesh();
                        }
                    }
                }

                // Ends the phase: camera on, slow motion at 0.23, ball physics back, DRS flags
                // cleared on both cutscenes, players hidden. count stays 4 until
                // DeActiveHawkEyeMode, so this block repeats on every later frame in this zone.
                if (count == 4)
                {
                    isReplay = true;
                    backImage.SetActive(false);
                    cam.GetComponent<Camera>().enabled = true;
                    isSnikoFirst = false;
                    isRewind = false;
                    Umpire.ump.isDRSEnable = false;
                    Time.timeScale = 0.23f;
                    isSnikoCompleted = true;

                    if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
                    {
                        HotspotR.SetActive(false);
                        SnikoR.SetActive(false);
                    }
                    else
                    {
                        HotspotL.SetActive(false);
                        SnikoL.SetActive(false);
                    }

                    cam.GetComponent<Camera>().enabled = true;
                    BallInformationHolder.ballInfo.rigidBody.isKinematic = false;
                    BallInformationHolder.ballInfo.rigidBody.useGravity = true;
                    DRSBatsmanCutscene.instance.isSniko = false;
                    DRSBatsmanCutscene.instance.isHotSpot = false;

                    DRSBowlingCutscene.instance.isSniko = false;
                    DRSBowlingCutscene.instance.isHotSpot = false;
                    OffMesh();
                    hotSpotSprite.SetActive(false);
                }

                timer1 += tdt;
                // After 0.3 s of frame time, the DRS panel is shown and the camera glides to
                // sideEndPoint while looking at the wicket.
                if (timer1 > 0.3f)
                {
                    LbwDrsParameter.Instance().ShowDRSPanel(BallInformationHolder.ballInfo.isBallHitOnStump, Umpire.ump.drs.isOutByUmpire, BallInformationHolder.ballInfo.isBallBounceInPitchLine);


                    transform.position = Vector3.SmoothDamp(transform.position, sideEndPoint, ref vel, translationSmoothing * 0.9f);
                    //Make Camera Look At Ball
                    transform.LookAt(MyMath.addY(MyMath.clampY(targetPosition, 1.7f, 10000), -1.7f));
                }
            }
            else if (BallInformationHolder.ballInfo.transform.position.z < -7.5)
            {
                if (isTrigger == false)
                {
                    targetPosition = BallInformationHolder.ballInfo.transform.position;

                    // Follows the ball with offsetPositiveX, its height replaced by
                    // offsetNegativeX.y plus superOffs (1).
                    transform.position = Vector3.SmoothDamp(transform.position, MyMath.setY(targetPosition + offs, offsetNegativeX.y + superOffs), ref vel, translationSmoothing * 0.75f);
                    print("transform.po" + transform.position);
                    print(MyMath.setY(targetPosition + offs, offsetNegativeX.y + superOffs));
                    print(Time.deltaTime * translationSmoothing * 0.75f);
                    print(targetPosition);
                    //Make Camera Look At Ball
                    transform.LookAt(MyMath.addY(MyMath.clampY(targetPosition, 1.7f, 10000), -1.7f));
                }
            }
            else if (isTrigger == false)
            {
                // Between z -7.5 and 6 the camera eases toward the fixed straightEndPos and looks
                // at targetPosition.
                transform.position = Vector3.SmoothDamp(transform.position, straightEndPos, ref vel, translationSmoothing * 0.95f);
                transform.LookAt(targetPosition);
            }

        }
        else
        {
            return;
        }
    }


    /// <summary>
    /// Shows the extra DRS parameters through LbwDrsParameter.
    /// </summary>
    void callOnce()
    {
        LbwDrsParameter.Instance().ShowOtherParameter();
    }

    /// <summary>
    /// desiredPosition is true once a preset has been drawn for the current view; shaking stops the
    /// Shake coroutine from being started again. Both are reset in OnEnable, and desiredPosition
    /// also in switchCameraView.
    /// </summary>
    bool desiredPosition,shaking;

    private void AnimateCamera(ReplayCameraData[] replayCameraData)
    {

        // With no presets the camera is left where it is.
        if (replayCameraData.Length == 0)
        {
            return;
        }

        if (replayCameraData.Length == 1)
        {
            i = 0;
        }
        else if (!desiredPosition)
        {
            // Sorts the serialized array in place, by weight from highest to lowest.
            Array.Sort(replayCameraData, delegate (ReplayCameraData x, ReplayCameraData y) { return -x.CompareTo(y); });

            //Asserting Probability 1 equal to hundred
            float probSum = 0;
            for (int i = 0; i < replayCameraData.Length; i++)
            {
                probSum += replayCameraData[i].probabilityPercent;
            }
            if (probSum > 101)
            {
                Debug.LogError("Overall probability is greater than 1");
            }

            //Position Generating
            int randomProb = UnityEngine.Random.Range(0, 101);
            i = 0;
            // Walks the sorted weights, subtracting each one until the roll fits. With weights
            // [50, 30, 20], rolls 0 to 50 pick index 0; roll 65 becomes 15 after the first weight
            // and picks index 1.
            while (i < replayCameraData.Length)
            {
                if (randomProb <= replayCameraData[i].probabilityPercent)
                {
                    break;
                }

                randomProb -= replayCameraData[i].probabilityPercent;
                i++;
            }
            desiredPosition = true;
        }

        if (replayCameraData[i].onlyStatic)
        {
            if (replayCameraData[i].shakeCam && !shaking)
            {
                // Once shaking starts, neither branch sets the position, so the coroutine alone
                // moves the camera.
                if ((BallInformationHolder.ballInfo.transform.position - transform.position).sqrMagnitude < 0.5f)
                {
                    shaking = true;
                    StartCoroutine(Shake(0.18f, 1f, replayCameraData[i].shakeMin, replayCameraData[i].shakeMax));

                }
                else
                {
                    transform.position = replayCameraData[i].StaticPos;
                    transform.rotation = Quaternion.Euler(replayCameraData[i].staticRotation);
                }

            }
            else if (!replayCameraData[i].shakeCam)
            {
                transform.position = replayCameraData[i].StaticPos;
                transform.rotation = Quaternion.Euler(replayCameraData[i].staticRotation);
            }


        }
        else if (replayCameraData[i].onlyFollowBall)
        {
            // The blend factor is 20 * (1 - e^(-20 dt)): at 60 fps that is about 5.7, and Lerp
            // clamps it to 1, so the camera reaches the target that frame. It eases only when dt
            // is below about 0.0026 s.
            transform.position = Vector3.Lerp(transform.position, replayCameraData[i].BallFollowPosition, 20f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
        }
        else if (replayCameraData[i].onlyFollowBowler)
        {
            transform.position = Vector3.Lerp(transform.position, replayCameraData[i].BowlerFollowPosition, 20f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
        }
        else if (replayCameraData[i].followPosition)
        {
            transform.position = Vector3.Lerp(transform.position, replayCameraData[i].EndPos, 20f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
        }

        // LookAtPosition is recomputed for the test and for the rotation; a zero result leaves the
        // rotation unchanged.
        if (replayCameraData[i].LookAtPosition != Vector3.zero)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(replayCameraData[i].LookAtPosition - transform.position).normalized, 20f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
        }
    }

    /// <summary>
    /// Jitters localPosition for duration seconds of scaled time using ranges scaled by magnitude,
    /// then puts back the position it started from.
    /// </summary>
    IEnumerator Shake(float duration, float magnitude, Vector2 minShake, Vector2 maxShake)
    {
        Vector3 originalPos = transform.localPosition;

        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            float x = UnityEngine.Random.Range(minShake.x, maxShake.x) * magnitude;
            // The vertical offset is sampled between minShake.y and maxShake.y, scaled by
            // magnitude.
            float y = UnityEngine.Random.Range(minShake.y, maxShake.y) * magnitude;

            // The shake offsets the starting local position on x and y, and z is kept.
            transform.localPosition = new Vector3(originalPos.x + x, originalPos.y + y, originalPos.z);

            elapsed += Time.deltaTime;

            yield return null;
        }

        transform.localPosition = originalPos;
    }

    /// <summary>
    /// Sets offRotation from the target's side and height. Yaw is -90 for x &lt; 0 and 90 for x
    /// &gt; 0; pitch is -25 at y &gt;= 8 and 20 below. At x exactly 0, offRotation is left
    /// unchanged.
    /// </summary>
    public void setCamAngle()
    {
        if (target.transform.position.x < 0)
        {
            if (target.transform.position.y >= 8) { offRotation = new Vector3(-25, -90f, 0f); }
            if (target.transform.position.y < 8) { offRotation = new Vector3(20f, -90f, 0f); }


        }
        if (target.transform.position.x > 0)
        {
            if (target.transform.position.y >= 8) { offRotation = new Vector3(-25, 90f, 0f); }
            if (target.transform.position.y < 8) { offRotation = new Vector3(20f, 90f, 0f); }
        }

    }
}
