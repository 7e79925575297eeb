/*
 * Shows an incoming batsman's profile while a cut-scene camera frames the pitch. StartCutScene
 * takes the current striker, picks a random walk variant, moves on to the next of eleven camera
 * shots and fills the profile texts. loadStrikerstats also slides in a stats card for a batsman
 * who has played no deliveries. UpdateCutScene, called each frame, moves the camera and sets
 * cutSceneEnded after 3 seconds or a tap; EndCutScene then hides the card, clears the timer and
 * releases the camera. cameraStyle carries over between runs, so successive scenes use different
 * shots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CurrentBatsmanStatsCutScene : CutScene
{

    /// <summary>
    /// Set in Awake to the component that woke last, so other code can reach this scene directly.
    /// </summary>
    public static CurrentBatsmanStatsCutScene instance;
    public GameObject cam;
    public Camera camera;
    public Player batsman;
    public Team team;
    /// <summary>
    /// Kept between runs, and StartCutScene advances it by one each time. From the start value 0
    /// the shots run 1, 2 up to 10, then 0, then 1 again.
    /// </summary>
    public int cameraStyle = 0;
    string strikerType;
    public Text strikerName;
    public Text strikerTypeText;
    public Text age;
    public Text hunderds;
    public Text fifties;
    public Text strikeRate;
    public Image countryImage;
    public Image countryImageBg;
    /// <summary>
    /// Slides the card in and out; loadStrikerstats and strikersStatGone set its triggers under the
    /// same conditions.
    /// </summary>
    public Animator batsmanStatAnimator;
    public GameObject batsmanStatCard;
    /// <summary>
    /// Shown instead of batsmanStatCard when the user is playing PvP mode.
    /// </summary>
    public GameObject pvpBatsmanStatCard;
    bool strikerStatsScreen = false;
    /// <summary>
    /// Seconds since the scene started; a tap sets it to 3, and EndCutScene sets it back to 0.
    /// </summary>
    float strikerStatsScreenCounter = 0;

    void Awake()
    {
        instance = this;
        // Caches the Camera on cam so switchCam can set its field of view; cam must carry a Camera
        // component.
        camera = cam.GetComponent<Camera>();
    }
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {
        batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        team = Match.mmd.currentInnings.battingTeam;
        cutSceneEnded = false;

        strikerStatsScreen = true;

        // Random.Range with int arguments excludes the upper bound, so WalkNumber is 0 or 1.
        batsman.animator.SetInteger(AnHash.WalkNumber, UnityEngine.Random.Range(0, 2));

        // Advancing before switchCam gives each run the next shot in turn; after 10 the value
        // wraps to 0.
        cameraStyle++;
        if (cameraStyle > 10)
            cameraStyle = 0;
        switchCam(cameraStyle);
        CamManager.cm.activateCutSceneCam(cam);
        loadStrikerstats(batsman);
    }


    public override void UpdateCutScene()
    {

        updateCam(cameraStyle);

        if (strikerStatsScreen)
        {
            strikerStatsScreenCounter = strikerStatsScreenCounter + Time.deltaTime;
          
            // A tap sets the counter to exactly 3. Because the end check needs more than 3, the
            // scene ends on the next frame once frame time is added.
            if (Input.GetMouseButtonUp(0))
            {
                strikerStatsScreenCounter = 3;
            }
        }

        // After 3 seconds this sets cutSceneEnded on every frame; the timer itself is reset only
        // in EndCutScene.
        if (strikerStatsScreenCounter > 3 && strikerStatsScreen)
        {
            cutSceneEnded = true;
        }
    }

    public override void EndCutScene()
    {
        // Hiding the card and clearing the timer happen here, so they take effect only when
        // EndCutScene is called rather than as soon as the timer runs out.
        strikersStatGone();
        strikerStatsScreen = false;
        strikerStatsScreenCounter = 0;
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }

    public override void resetCutscene()
    {
        Debug.Log("CurrentBatsmanStatsCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
    public void loadStrikerstats(Player player)
    {

        // The card appears only for a batsman who has played no deliveries. Outside the first-time
        // tutorial it always appears; during the tutorial it appears only once the current over
        // has at least one ball.
        if(player.deliveriesPlayed.Count < 1)
        {
            if (!TutorialManager.IsFTUEActive)
            {
                batsmanStatAnimator.gameObject.SetActive(true);
                batsmanStatAnimator.SetTrigger(AnHash.ComeFromRight);
                // In PvP both cards are switched off before the PvP card is turned on, so only
                // that card shows; otherwise the standard card shows and the PvP card is hidden.
                if(PvPManager.instance.isUserPlayingPvPMode)
                {
                    pvpBatsmanStatCard.SetActive(false);
                    batsmanStatCard.SetActive(false);
                    pvpBatsmanStatCard.SetActive(true);
                }
                else
                {
                    batsmanStatCard.SetActive(true);
                    pvpBatsmanStatCard.SetActive(false);
                }
            }
            else
            {
                // The same card setup as above, gated on the current over already holding a ball.
                if (Match.mmd.currentInnings.overManager.currentOver.balls.Count > 0)
                {
                    batsmanStatAnimator.gameObject.SetActive(true);
                    batsmanStatAnimator.SetTrigger(AnHash.ComeFromRight);
                    if (PvPManager.instance.isUserPlayingPvPMode)
                    {
                        pvpBatsmanStatCard.SetActive(false);
                        batsmanStatCard.SetActive(false);
                        pvpBatsmanStatCard.SetActive(true);
                    }
                    else
                    {
                        batsmanStatCard.SetActive(true);
                        pvpBatsmanStatCard.SetActive(false);
                    }
                }
            }
        }



        strikerStatsScreen = true;



        // Handedness alone picks the label text.
        if (player.info.isRightHanded)
        {
            strikerTypeText.text = "Right Hand Batsman"; 
        }
        else
        {
            strikerTypeText.text = "Left Hand Batsman";
        }

        // The flag comes from the batting team taken at start. In multiplayer the background tint
        // tells the user's team from the opponent's; in other matches it is white.
        countryImage.sprite = team.flag;
        if(Match.mmd.isMultiplayerMatch)
        {
            if(Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam)
            {
                countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
            }
            else
            {
                countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
            }
        }
        else
        {
            countryImageBg.color = Color.white;
        }

        strikerName.text = player.info.name;
        age.text = player.info.age.ToString();
        hunderds.text = player.info.careerStats.centuries.ToString();
        fifties.text = player.info.careerStats.fifties.ToString();
        // The text named strikeRate receives the career batting average.
        strikeRate.text = player.info.careerStats.battingAverage.ToString();
    }

    public void strikersStatGone()
    {
        cutSceneEnded = true;
        // Repeats the conditions used in loadStrikerstats, so HideToRight fires only where
        // ComeFromRight did; deliveriesPlayed and the over's ball count are read again at this
        // point.
        if (batsman.deliveriesPlayed.Count < 1)
        {
            if (!TutorialManager.IsFTUEActive)
            {
                batsmanStatAnimator.SetTrigger(AnHash.HideToRight);
            }
            else
            {
                if (Match.mmd.currentInnings.overManager.currentOver.balls.Count > 0)
                {
                    batsmanStatAnimator.SetTrigger(AnHash.HideToRight);
                }
            }
        }
    }

    public void switchCam(int cameraStyle)
    {
        // Sets the field of view and position for each shot. Style 0 follows the bowling side and
        // looks from z -44 toward a fixed spot; styles 1 to 3 aim at fixed points or at the
        // batsman; styles 4 to 10 use fixed rotations. For every style except 0, the x position
        // and yaw flip sign for a left-handed batsman.
        switch (cameraStyle)
        {
            case 0:
                camera.fieldOfView = 6.9f;
                cam.transform.position = new Vector3(((int)BowlerManager.bm.bowlingSide == (int)BowlingSide.Left) ? -5.11f : 5.11f, 2.9f, -44f);
                cam.transform.LookAt(new Vector3(((int)BowlerManager.bm.bowlingSide == (int)BowlingSide.Left) ? 2.08f : -2.08f, 0, 12.29f));
                break;

            case 1:
                camera.fieldOfView = 6.9f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? 2.37f : -2.37f, 1.85f, 31.17f);
                cam.transform.LookAt(new Vector3(batsman.info.isRightHanded ? 0.376f : -0.376f, 0.759f, 9.92f));


                break;

            case 2:
                camera.fieldOfView = 9.9f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -17.6f : 17.6f, 0.8f, 10.81f);
                // Looks at a fixed point near z 10.183, not at the batsman, so only the camera
                // position depends on handedness.
                cam.transform.LookAt(new Vector3(0, 1.145f, 10.183f));

                break;

            case 3:
                camera.fieldOfView = 15.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded? 0.64f : -0.64f, 0.53f, -2.4f);
                // Aims 1.251 above the batsman's position and 0.293 to one side: toward negative x
                // for a right-hander and positive x for a left-hander.
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.251f  + (batsman.info.isRightHanded ? Vector3.right * -0.293f : Vector3.right * 0.293f));
                break;
            case 4:
                camera.fieldOfView = 10.6f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -16.9f : 16.9f, 1.44f, -6.19f);
                cam.transform.rotation = Quaternion.Euler(0.533f, batsman.info.isRightHanded ? -315.05f : 315.05f, 0);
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
        // Per-frame motion for the current shot. Style 10 has no case here, so that shot stays
        // still.
        switch (cameraStyle)
        {
            case 0:
                // Moves away from x = 0 at 0.2 unit per second, so a camera at 5.11 drifts toward
                // larger x. The aim point is worked out again from the bowling side each frame.
                cam.transform.position += (cam.transform.position.x > 0 ? Time.deltaTime / 5 : -Time.deltaTime / 5) * Vector3.right;
                cam.transform.LookAt(new Vector3(((int)BowlerManager.bm.bowlingSide == (int)BowlingSide.Left) ? 2.08f : -2.08f, 0, 12.29f));
                break;
            case 1:
                // Moves 1/12 unit per second along x, positive for a right-hander, while staying
                // aimed at the same point switchCam used.
                cam.transform.position += (batsman.info.isRightHanded ? Time.deltaTime / 12 : -Time.deltaTime / 12) * Vector3.right;
                cam.transform.LookAt(new Vector3(batsman.info.isRightHanded ? 0.376f : -0.376f, 0.759f, 9.92f));
                break;

            case 2:
                // This shot moves along z instead, at 1/8 unit per second, forward for a
                // right-hander.
                cam.transform.position += (batsman.info.isRightHanded ? Time.deltaTime / 8 : -Time.deltaTime / 8) * Vector3.forward;
                cam.transform.LookAt(new Vector3(0, 1.145f, 10.183f));
                break;

            case 3:
                // Drifts 1/18 unit per second and re-aims at the batsman each frame, so his
                // movement stays framed.
                cam.transform.position += (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18) * Vector3.right;
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.251f + (batsman.info.isRightHanded ? Vector3.right * -0.293f : Vector3.right * 0.293f));
                break;
            case 4:
                // Styles 4 to 9 drift along x at 1/18 unit per second without re-aiming, keeping
                // the rotation set by switchCam.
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
