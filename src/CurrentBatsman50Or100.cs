/*
 * Plays a milestone cut scene for a batsman. StartCutScene picks either the striker or the runner,
 * fires a celebration animation, places a zoomed camera at the far end of the pitch from the
 * batsman and fills a stats panel. UpdateCutScene runs each frame: it moves the camera and runs a
 * timer that, after 3.3 seconds or a tap, offers an ad spot and then hides the panel and sets
 * cutSceneEnded. EndCutScene clears the animator triggers and hands the view back to CamManager.
 * The timer, strikerStatsScreen and cameraStyle are shared across these calls, so StartCutScene
 * must run before the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBatsman50Or100 : CutScene
{

    /// <summary>
    /// Set in Awake to the component that woke last, so other code can reach this scene without
    /// holding a reference.
    /// </summary>
    public static CurrentBatsman50Or100 instance;
    public GameObject cam;
    public Camera camera;
    public Player batsman;
    public Team team;
    /// <summary>
    /// StartCutScene sets this to 2 or 3, and updateCam reads it every frame so the per-frame
    /// motion matches the shot that switchCam set up.
    /// </summary>
    public int cameraStyle = 0;
    /// <summary>
    /// Compared with "Batsman0" in StartCutScene: that value selects the current batsman, and any
    /// other value selects the runner.
    /// </summary>
    public string playerRole;
    string strikerType;
    public GameObject batsmanInfo;
    public Text playername;
    public Text runsScored;
    public Text strikeRate;
    public Text fours;
    public Text sixes;
    /// <summary>
    /// True from StartCutScene until the timer passes 4.3 seconds; while it is true, UpdateCutScene
    /// adds frame time to strikerStatsScreenCounter.
    /// </summary>
    bool strikerStatsScreen = false;
    /// <summary>
    /// Seconds since the panel appeared. It jumps to 3.3 on a tap and to 4.3 once the ad spot is
    /// handled, and goes back to 0 when the scene ends.
    /// </summary>
    float strikerStatsScreenCounter = 0;

    void Awake()
    {
        instance = this;
        // Caches the Camera on cam; switchCam and updateCam change its field of view, so cam must
        // carry a Camera component.
        camera = cam.GetComponent<Camera>();
    }
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {
        
        if (playerRole == "Batsman0")
        {
            batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        }
        else {
            batsman = Match.mmd.currentInnings.battingTeam.runner;
        }
        team = Match.mmd.currentInnings.battingTeam;
        cutSceneEnded = false;

        strikerStatsScreen = true;

        // A batsman flagged with a century plays celebration 1, otherwise celebration 0. Both
        // branches fire the free-animation and celebration triggers, which EndCutScene later
        // clears.
        if (batsman.hasCelebrated100) {
            batsman.animator.SetTrigger(AnHash.Play_FreeAnimations);
            batsman.animator.SetTrigger(AnHash.BT_Celebration);
            batsman.animator.SetInteger(AnHash.CelebrationNumber, 1);
        } else {
            batsman.animator.SetTrigger(AnHash.Play_FreeAnimations);
            batsman.animator.SetInteger(AnHash.CelebrationNumber, 0);
            batsman.animator.SetTrigger(AnHash.BT_Celebration);
        }
        MyDebug._logError("Starting Cut Scene  50/100");

        // The camera goes to the opposite end of the pitch from the batsman. A z of 0 or more
        // gives style 2 with the camera at z -31.17; a negative z gives style 3 at z 31.17.
        if (batsman.transform.position.z >= 0)
        {
            cameraStyle = 2;
            switchCam(cameraStyle);
        }
        else if (batsman.transform.position.z < 0)
        {
            // For the reverse shot the bowler is reset and moved 3 units behind the batsman in z
            // and 0.2 to the side, facing along +z, so he stands at a set place in the frame.
            BowlerManager.bm.currentBowler.resetPlayerMachine();
            Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position = new Vector3(batsman.transform.position.x + 0.2f, batsman.transform.position.y, batsman.transform.position.z - 3f);
            Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.rotation = Quaternion.Euler(0, 0, 0);
            cameraStyle = 3;
            switchCam(cameraStyle);
        }

        // Hands the view to cam; EndCutScene undoes this with deactivateCutSceneCam.
        CamManager.cm.activateCutSceneCam(cam);
        loadStrikerstats(batsman);
    }


    public override void UpdateCutScene()
    {

        // Camera motion runs every frame whatever the timer shows, using the style chosen at
        // start.
        updateCam(cameraStyle);

        if (strikerStatsScreen)
        {
            strikerStatsScreenCounter = strikerStatsScreenCounter + Time.deltaTime;

            // A tap only skips ahead. Below 3.3 the counter jumps to 3.3, and because the ad check
            // needs more than 3.3, the ad window opens on a later frame once frame time is added.
            if (Input.GetMouseButtonUp(0))
            {
                if(strikerStatsScreenCounter < 3.3f)
                strikerStatsScreenCounter = 3.3f;
            }
        }

        // The ad window runs from 3.3 to 4.2 seconds. The spot name is "Completes100" when the
        // batsman has more than 75 runs, so 98 runs gives the century spot and 52 the fifty spot;
        // the mode suffix is appended.
        if(strikerStatsScreenCounter > 3.3f && strikerStatsScreenCounter < 4.2f && strikerStatsScreen)
        {
            AdSystem.instance.atAdSpot((batsman.runsScored > 75 ? "Completes100" : "Completes50") + AdSystem.modeSuffix(), true, ()=> {
                // When the ad spot runs this callback, it pauses through the pause menu without
                // its return ad and pushes the counter to 4.3.
                PauseMenu.pm.dontShowAdBackFromSomeScreen = true;
                PauseMenu.pm.pauseBtn();
                strikerStatsScreenCounter = 4.3f;
            });
            // If the callback has already moved the counter past 4.2, this frame stops here.
            // Otherwise the counter is set to 4.3, so the ad spot is requested only once.
            if (strikerStatsScreenCounter > 4.2f)
                return;
            strikerStatsScreenCounter = 4.3f;
        }

        // The check is strictly greater than 4.3, so after the jump to 4.3 at least one more frame
        // passes before the panel is hidden and the timer is cleared for the next run.
        if (strikerStatsScreenCounter > 4.3f && strikerStatsScreen)
        {
            cutSceneEnded = true;
            strikersStatGone();
            strikerStatsScreen = false;
            strikerStatsScreenCounter = 0;
        }
    }

    public override void EndCutScene()
    {
        MyDebug._logError("End Cut Scene  50/100");
        // Clearing the triggers stops a celebration trigger that was never consumed from firing in
        // a later animator state.
        batsman.animator.ResetTrigger(AnHash.Play_FreeAnimations);
        batsman.animator.ResetTrigger(AnHash.BT_Celebration);
        CamManager.cm.deactivateCutSceneCam(cam);
        // Marks the scene as played; resetCutscene clears this mark again.
        hasShownCutScene = true;
    }

    public override void resetCutscene()
    {
        Debug.Log("CurrentBatsman50Or100: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    public void loadStrikerstats(Player player)
    {
        strikerStatsScreen = true;
        batsmanInfo.SetActive(true);
        playername.text = player.info.name;

        // Shows runs with balls faced in brackets; for example, 57 runs off 40 balls gives
        // "57(40)".
        runsScored.text = player.runsScored.ToString()+"("+player.ballsFaced+")";
        fours.text = "4s : "+player.foursHit.ToString();
        sixes.text = "6s : "+player.sixesHit.ToString();
        // Uses integer arithmetic: 57 runs off 40 balls is 5700 / 40 = 142 after 142.5 is
        // truncated, shown as "SR : 142%".
        strikeRate.text = "SR : " + ((player.runsScored * 100) / player.ballsFaced) + "%";
    }

    public void strikersStatGone()
    {
        // Also called from UpdateCutScene when the timer runs out; it sets cutSceneEnded and hides
        // the panel.
        cutSceneEnded = true;
        batsmanInfo.SetActive(false);
    }

    public void switchCam(int cameraStyle)
    {
        // Each style sets a field of view and a position. Styles 2 and 3 sit on the side in x
        // opposite the batsman and aim 1.145 above his position; the other styles flip the x
        // position and yaw by handedness and use fixed rotations.
        switch (cameraStyle)
        {
            case 2:
                camera.fieldOfView = 6f;
                cam.transform.position = new Vector3(batsman.transform.position.x >= 0 ? -11.2f : 11.2f, 4f, -31.17f);

                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;
            case 3:
                camera.fieldOfView = 6f;
                cam.transform.position = new Vector3(batsman.transform.position.x >= 0 ? -11.2f : 11.2f, 4f, 31.17f);

                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;
            case 4:
                camera.fieldOfView = 10.6f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -16.9f : 16.9f, 1.44f, -6.19f);
                cam.transform.rotation= Quaternion.Euler(0.533f, batsman.info.isRightHanded ? -315.05f : 315.05f, 0);
                break;
            case 5:
                camera.fieldOfView = 10.6f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -14.19f : 14.19f, 1.91f, 28.07f);
                cam.transform.rotation = Quaternion.Euler(2.144f, batsman.info.isRightHanded ? -219.724f : 219.724f, 0);

                break;

            case 6:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ?  2.18f : -2.18f, 1.26f, 18.69f);
                cam.transform.rotation = Quaternion.Euler(1.46f, batsman.info.isRightHanded ? -165.399f : 165.399f, 359.8f);


                break;

            case 7:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? 2.61f : -2.61f, 5.17f, 21.89f);
                cam.transform.rotation = Quaternion.Euler(15.423f, batsman.info.isRightHanded ? -170.25f : 170.25f, 1.1535f);

                break;


            case 8:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -4.3f : 4.3f, 5.17f, 22.5f);
                cam.transform.rotation = Quaternion.Euler(15.42f, batsman.info.isRightHanded ? -194.47f : 194.47f, 0);

                break;

            case 9:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -15.04f : 15.04f, 8.77f, 21.3f);
                cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -222.3555f : 222.3555f, 356.4517f);

                break;

            case 10:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -6.3f : 6.3f, 4.2f, 2.2f);
                cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -318.85f : 318.85f, 356.4572f);


                break;
        }
    }

    public void updateCam(int cameraStyle)
    {
        switch (cameraStyle)
        {
            case 1:
            case 2:
                // Zooms from 6 toward 5.2 at 2 degrees per second, which takes about 0.4 seconds,
                // then holds.
                if (camera.fieldOfView > 5.2f)
                {
                    camera.fieldOfView -= Time.deltaTime * 2;
                }

                // Drifts the camera 1/18 unit per second along x, negative when the batsman's x is
                // 0 or less, and re-aims at him each frame so he stays centred.
                cam.transform.position += Vector3.right * (batsman.transform.position.x <= 0? -Time.deltaTime/18 : Time.deltaTime/18);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;
            case 3:

                if (camera.fieldOfView > 5.2f)
                {
                    camera.fieldOfView -= Time.deltaTime * 2;
                }

                cam.transform.position += Vector3.right * (batsman.transform.position.x <= 0 ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;
            case 4:
                // These styles only drift along x at 1/18 unit per second, toward negative x for a
                // right-hander; the rotation set by switchCam is not re-aimed.
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            case 5:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            case 6:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            case 7:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            case 8:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            case 9:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;
        }
    }
}
