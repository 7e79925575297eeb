/*
 * Shows the current bowler's stat card and frames him with one of four slowly drifting close-up
 * cameras before a delivery. StartCutScene puts the ball in the bowler's hand, fills the card,
 * moves cameraStyle on to the next style and places the cutscene camera. UpdateCutScene then
 * drifts the camera each frame and sets cutSceneEnded after about two seconds, or at once on a
 * mouse click. EndCutScene frees the ball, hides the card and clears the timer so the next run
 * starts from zero. switchCam and updateCam must be given the same style, because each style pairs
 * a start offset with a look-at height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBolwerStatsCutScene : CutScene {

    public static CurrentBolwerStatsCutScene instance;
    public GameObject cam;
    public Camera camera;
    Player bowler;
    Team team;
    /// <summary>
    /// Only while this is true does the timer count up and the two-second end check apply;
    /// EndCutScene clears it.
    /// </summary>
    bool bowlerStatsScreen;
    /// <summary>
    /// Seconds the card has been on screen in this run; it is reset to 0 in EndCutScene, not in
    /// StartCutScene.
    /// </summary>
    float bowlerStatsScreenCounter;


    [HideInInspector]
    public int cameraStyle;


    public Text playerName;
    public Text type;
    public Text age;
    public Text wickets;
    public Text avg;
    public Text fiveWickets;
    public Image countryImage;
    public Image countryImageBg;
    public Animator bowlerStatAnimator;
    public GameObject bowlerStatCard;
    public GameObject pvpBowlerStatCard;

    void Awake() {
        instance = this;
        // cam must carry a Camera component, because switchCam sets its field of view through this
        // reference.
        camera = cam.GetComponent<Camera>();
    }

    void Start() {

        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene() {

        BallInformationHolder.ballInfo.resetRigidBall();
        // Parenting the ball to the bowler's animation ball transform and snapping it there makes
        // it follow his hand during the TV animation; EndCutScene clears the parent again.
        BallInformationHolder.ballInfo.transform.parent = Match.mmd.currentInnings.bowlingTeam.currentBowler.animationBallTransform;
        BallInformationHolder.ballInfo.transform.position = Match.mmd.currentInnings.bowlingTeam.currentBowler.animationBallTransform.position;

        team = Match.mmd.currentInnings.bowlingTeam;
        bowler = team.currentBowler;

        cutSceneEnded = false;
        bowlerStatsScreen = true;
        LoadBowlerStats();
        // The wrap runs after the increment, so 3 becomes 4 and then 0, which keeps the style in
        // the range 0 to 3 that switchCam handles.
        cameraStyle++;
        if (cameraStyle > 3)
            cameraStyle = 0;

        CamManager.cm.activateCutSceneCam(cam);
        switchCam(cameraStyle);
        // The integer form of Random.Range excludes its maximum, so WalkNumber is 0 or 1.
        Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.WalkNumber, UnityEngine.Random.Range(0, 2));
        this.bowler.animator.SetInteger(AnHash.TvAnimation, BiasedRandom());
        // Stepping the animator by 0.1 s applies the new parameters in this same frame instead of
        // waiting for the next animator update.
        this.bowler.animator.Update(.1f);
    }

    /// <summary>
    /// Random.Range(1, 4) gives 1, 2 or 3, and a 2 is turned into 4, so the result is 1, 3 or 4,
    /// each with a one-in-three chance, and never 2.
    /// </summary>
    public int BiasedRandom() {
        int num = Random.Range(1, 4);
        if (num == 2)
            return 4;
        return num;
    }
    public override void UpdateCutScene() {

        updateCam(cameraStyle);

        if (bowlerStatsScreen) {
            bowlerStatsScreenCounter += Time.deltaTime;

            if (Input.GetMouseButtonUp(0)) {
                // Setting the counter to 3 puts it past the 2-second limit below, so a click ends
                // the scene in this same frame.
                bowlerStatsScreenCounter = 3;
            }
        }

        if (bowlerStatsScreenCounter > 2f && bowlerStatsScreen) {
            cutSceneEnded = true;
        }
    }

    public override void EndCutScene() {
        BallInformationHolder.ballInfo.transform.parent = null;
        // bowlerStatGone also sets cutSceneEnded and resets the bowler's TV animation, so this
        // teardown works even when the scene is ended early.
        bowlerStatGone();
        bowlerStatsScreen = false;
        bowlerStatsScreenCounter = 0;
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;


    }

    public override void resetCutscene() {
        MyDebug._log("CurrentBolwerStatsCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    public void LoadBowlerStats() {

        // The card slides in only for a bowler with no deliveries bowled yet and only when the
        // first-time tutorial is off; in every other case only the text fields below are
        // refreshed.
        if (bowler.deliveriesBowled.Count == 0 && !TutorialManager.IsFTUEActive) {
            bowlerStatAnimator.gameObject.SetActive(true);
            bowlerStatAnimator.SetTrigger(AnHash.ComeFromRight);
            if (PvPManager.instance.isUserPlayingPvPMode) {
                // In PvP only the PvP card stays active, and otherwise only the normal card, so
                // the two are never visible together.
                pvpBowlerStatCard.SetActive(false);
                bowlerStatCard.SetActive(false);
                pvpBowlerStatCard.SetActive(true);
            } else {
                bowlerStatCard.SetActive(true);
                pvpBowlerStatCard.SetActive(false);
            }
        }

        if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.isRightHandedBowler == true)
            type.text = "Right Arm Bowler";
        else
            type.text = "Left Arm Bowler";

        countryImage.sprite = team.flag;
        // In a multiplayer match the flag background takes your team's or the opponent's colour,
        // depending on which side is bowling; in other matches it is white.
        if (Match.mmd.isMultiplayerMatch) {
            if (Match.mmd.currentInnings.bowlingTeam == Match.mmd.yourTeam)
                countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
            else
                countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
           
        }
        else
            countryImageBg.color = Color.white;

        playerName.text = bowler.info.name;
        age.text = bowler.info.age.ToString();
        avg.text = bowler.info.careerStats.bowlingAverage.ToString();
        fiveWickets.text = bowler.info.careerStats.fiveWicketHall.ToString();
    }

    public void bowlerStatGone() {
        cutSceneEnded = true;
        // This is the same test as in LoadBowlerStats, so the hide trigger is sent only when the
        // card was brought in.
        if (bowler.deliveriesBowled.Count == 0 && !TutorialManager.IsFTUEActive) {
            bowlerStatAnimator.SetTrigger(AnHash.HideToRight);
        }
            // TvAnimation goes back to 0 and SkipTransition is fired, and the 0.1 s step applies
            // both at once.
            this.bowler.animator.SetInteger(AnHash.TvAnimation, 0);
            this.bowler.animator.SetTrigger(AnHash.SkipTransition);
        this.bowler.animator.Update(.1f);
    }

    /// <summary>
    /// Each style puts the camera at a fixed offset from the bowler, with the x offset mirrored by
    /// his side of x = 0, and aims it just above his feet. For example, in style 0 a bowler at x =
    /// 2 gets an offset of (9.432, 1.3, 13.41), while one at x = -2 gets (-9.432, 1.3, 13.41). The
    /// narrow fields of view, 4.8 to 10 degrees, give a telephoto shot from far away.
    /// </summary>
    public void switchCam(int cameraStyle) {
        switch (cameraStyle) {
            case 0:
                camera.fieldOfView = 4.8f;
                cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0 ? 9.432f : -9.432f, 1.3f, 13.41f);
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.4f);
                break;
            case 1:
                camera.fieldOfView = 4.8f;
                cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0 ? 1.432f : -1.432f, 2.34f, 23.41f);
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.2f);
                break;
            case 2:
                camera.fieldOfView = 5f;
                cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0 ? 18.837f : -18.837f, 2.2f, 6.923f);
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.333f);
                break;
            case 3:
                camera.fieldOfView = 10f;
                cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0 ? 1.181f : -1.181f, 2f, -13.5f);
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.28f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The camera drifts by deltaTime / 7 or deltaTime / 8 per frame, along x away from the centre
    /// line for styles 0, 1 and 3 and along z for style 2; for instance 1/7 is about 0.14 units a
    /// second, or about 0.29 over the two-second card. It is re-aimed every frame at the same
    /// height as in switchCam, so the bowler stays framed as it moves.
    /// </summary>
    public void updateCam(int cameraStyle) {
        switch (cameraStyle) {
            case 0:
                cam.transform.position += Vector3.right * (bowler.transform.position.x > 0 ? (Time.deltaTime / 7f) : -(Time.deltaTime / 7f));
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.4f);
                break;
            case 1:
                cam.transform.position += Vector3.right * (bowler.transform.position.x > 0 ? (Time.deltaTime / 8f) : -(Time.deltaTime / 8f));
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.2f);
                break;
            case 2:
                cam.transform.position += Vector3.forward * (bowler.transform.position.x > 0 ? (Time.deltaTime / 8f) : -(Time.deltaTime / 8f));
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.333f);
                break;
            case 3:
                cam.transform.position += Vector3.right * (bowler.transform.position.x > 0 ? (Time.deltaTime / 7f) : -(Time.deltaTime / 7f));
                cam.transform.LookAt(bowler.transform.position + Vector3.up * 1.28f);
                break;
            default:
                break;
        }

    }

}
