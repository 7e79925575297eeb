/*
 * Plays the dismissed batsman walking off. StartCutScene may request an ad, places the dismissed
 * player at the first start marker facing the first end marker, and fills the out-batsman stats
 * panel from the current innings. It then picks a random duration and camera style. Each frame,
 * UpdateCutScene moves the player, drives the camera, plays a transition in the last 0.1 s, and
 * finishes at duration or on a tap. ActivateBat saves the bat's local pose before overriding it
 * and restores that pose at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalkoutBatsmanCutScene : CutScene
{
    public static WalkoutBatsmanCutScene instance;
    public Player PlayerOut;
    public GameObject cam;
    public GameObject[] startPos;
    public GameObject[] endPos;
    public GameObject outbatsmanStat;
    /// <summary>
    /// createPlayers replaces this array with { 1 }. Movement then runs at 2 * 1 = 2 units per
    /// second.
    /// </summary>
    public float[] speed = { 1.3f };
    /// <summary>
    /// Replaced in StartCutScene by a random value from 3 to 4 seconds.
    /// </summary>
    float duration = 3;

    public Text batsmanName;
    public Text batsmanRuns;
    public Text batsmanBalls;
    public Text batsman4s;
    public Text batsman6s;
    public Text batsmanSR;
    public Text batsmanFOW;
    public Text batsmnaType;
    public Text outField;
    Camera camera;
    float fov = 8;
    public Image flag, countryImageBg;

    public float screenTimeCounter;
    public int camStyle;
    /// <summary>
    /// The bat's local pose saved before the walk-off override; a restore writes these values back.
    /// </summary>
    private Vector3 batPos;
    private Vector3 batRot;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        outbatsmanStat.SetActive(false);
        cutSceneEnded = false;
        canFinishCutScene = false;
        camera = cam.GetComponent<Camera>();
    }

    public void createPlayers()
    {
        speed = new float[] { 1f };
        var team1 = Match.mmd.yourTeam.rosterPlayerInfos;

        PlayerOut = Match.mmd.currentInnings.battingTeam.dismissedPlayer;
        PlayerOut.animator.speed = 1;
        PlayerOut.resetModelTransformOnly();
        PlayerOut.transform.position = startPos[0].transform.position;
        PlayerOut.transform.rotation = Quaternion.LookRotation((endPos[0].transform.position - startPos[0].transform.position).normalized, Vector3.up);
        // Walk number 21 is set before the trigger fires.
        PlayerOut.animator.SetInteger(AnHash.WalkNumber, 21);
        PlayerOut.animator.SetTrigger(AnHash.Play_FreeAnimations);
        // The role is set before refreshModel so the refresh uses it.
        PlayerOut.playerRenderer.role = "Batsman0";
        PlayerOut.playerRenderer.refreshModel();

        Debug.Log("HERE IS UPDATING ROLE in walkout batsman ");

        // The helmet and bat renderers are switched on after the refresh.
        PlayerOut.playerRenderer.helmetTop.enabled = true;
        PlayerOut.playerRenderer.helmetBottom.enabled = true;
        PlayerOut.playerRenderer.bat.enabled = true;

        ActivateBat();
    }

    /// <summary>
    /// With reset false, saves the bat's current local pose and applies a fixed carry pose. With
    /// reset true, writes the saved pose back, so repeated restores give the same result. Two
    /// overrides with no restore between them would save the carry pose as the original.
    /// </summary>
    void ActivateBat(bool reset = false)
    {
        PlayerOut.changeBatToHand(true);
        if (!reset)
        {
            batPos = PlayerOut.batParentTransform.localPosition;
            batRot = PlayerOut.batParentTransform.localRotation.eulerAngles;
            PlayerOut.batParentTransform.localPosition = new Vector3(-.223f, -.109f, .352f);
            PlayerOut.batParentTransform.localRotation = Quaternion.Euler(53.137f, -124.286f, 261.37f);
        }
        else
        {
            PlayerOut.batParentTransform.localPosition = batPos;
            PlayerOut.batParentTransform.localRotation = Quaternion.Euler(batRot);
        }
    }

    void endTween()
    {
       
        this.gameObject.SetActive(false);
        
    }

    public override void StartCutScene()
    {
        // An ad is considered only outside the tutorial, with a network connection, in a
        // non-multiplayer match where the AI is batting, and never right at the start of an
        // innings.
        if (!TutorialManager.IsFTUEActive && Application.internetReachability != NetworkReachability.NotReachable && !Match.mmd.isMultiplayerMatch && Match.mmd.currentInnings.isAIBatting)
        {
            Debug.LogError("AD CALEED FROM WALKOUT CUTSCENE ---> ");
            if (!Match.mmd.currentInnings.inningsJustStarted)
            {
                AdSystem.instance.atAdSpot("BatsmanOut", AdSystem.modeSuffix(), null);
            }
        }

        cutSceneEnded = false;
        // The object and camera are activated before createPlayers; camSwitch runs afterwards
        // because it reads the player's position.
        this.gameObject.SetActive(true);
        CamManager.cm.activateCutSceneCam(cam);
        createPlayers();

        outbatsmanStat.SetActive(true);

        flag.sprite = Match.mmd.currentInnings.battingTeam.flag;
        // Multiplayer matches colour the flag background by which side is batting; other matches
        // use white.
        if (Match.mmd.isMultiplayerMatch)
        {
            if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam)
                countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
            else
                countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
        }
        else
        {
            countryImageBg.color = Color.white;

        }

        batsmanName.text = "" + Match.mmd.currentInnings.battingTeam.dismissedPlayer.info.name;
        batsmanRuns.text = "" + Match.mmd.currentInnings.battingTeam.dismissedPlayer.runsScored;
        batsmanBalls.text = "" + Match.mmd.currentInnings.battingTeam.dismissedPlayer.ballsFaced;
        int a4s = 0;
        int a6s = 0;
        // Counts fours and sixes from the dismissed player's deliveries. A delivery flagged as
        // both would count in both totals.
        foreach (var b in Match.mmd.currentInnings.battingTeam.dismissedPlayer.deliveriesPlayed)
        {
            if (b.isFour)
            {
                a4s++;
            }

            if (b.isSix)
            {
                a6s++;
            }
        }

        batsman4s.text = a4s.ToString();
        batsman6s.text = a6s.ToString();

        // Strike rate is runs per 100 balls, with a guard against dividing by zero. For example,
        // 37 runs from 25 balls gives 148. The float is printed unrounded, so 30 from 7 shows
        // 428.5714.
        if (Match.mmd.currentInnings.battingTeam.dismissedPlayer.ballsFaced > 0)
            batsmanSR.text = (((float)Match.mmd.currentInnings.battingTeam.dismissedPlayer.runsScored / (float)Match.mmd.currentInnings.battingTeam.dismissedPlayer.ballsFaced) * 100f).ToString();
        else
            batsmanSR.text = "0";

        // Shows the score at the last ball over the number of fall-of-wicket deliveries, for
        // example 87/3.
        batsmanFOW.text = Match.mmd.currentInnings.overManager.lastBall.scoreTillThisDelivery + "/" + Match.mmd.currentInnings.overManager.fowDeliveries.Count;

        batsmnaType.text = Match.mmd.currentInnings.battingTeam.dismissedPlayer.info.isRightHanded ? "Right Hand Batsman" : "Left Hand Batsman";

        string fielded = "";
        if (Match.mmd.currentInnings.overManager.lastBall.isWicket)
        {
            // The fielder is named only for a catch or a wicketkeeper catch; the bowler is always
            // shown, giving " b  BOWLER   c  FIELDER".
            if (Match.mmd.currentInnings.overManager.lastBall.outType == OUT_TYPE.CATCH || Match.mmd.currentInnings.overManager.lastBall.outType == OUT_TYPE.WK_CAUGHT)
            {
                fielded = (" c  ") + Match.mmd.currentInnings.overManager.lastBall.fieldedBy.info.name.ToUpper();
            }
        }
        outField.text = (" b  ") + Match.mmd.currentInnings.bowlingTeam.currentBowler.info.name.ToUpper() + "  " + fielded;




        screenTimeCounter = 0;

       
        duration = UnityEngine.Random.Range(3f, 4f);
        Debug.Log("<color=blue><B>" + this.gameObject.name + " Duration: " + duration + "</B></color>");

        // Draws 1 to 3, so style 0 is never picked here.
        camStyle = UnityEngine.Random.Range(1, 4);
        MyDebug._log("<B> Walkout Cam: " + camStyle + "</B>");
        camSwitch(camStyle);
    }

    public override void UpdateCutScene()
    {
        screenTimeCounter += Time.deltaTime;
        // Moves at 2 * speed[0] units per second along the start-to-end direction; with speed 1
        // over 3.5 s that is 7 units, before the final snap.
        PlayerOut.transform.position += (endPos[0].transform.position - startPos[0].transform.position).normalized * Time.deltaTime * 2f * speed[0];

        camUpdate(camStyle);

        if (Input.GetMouseButton(0) && screenTimeCounter > 0.2f)
        {
            screenTimeCounter = duration + 1;
        }

        // Fires on every frame from duration - 0.1 onward, including the tap frame, because a tap
        // sets the counter past duration.
        if (screenTimeCounter > duration - 0.1)
        {
            TransitionEffectManager.TEM.PlayTransitionEffect(0);
        }

        // Snaps the player to the end marker, flags the end and puts the bat back. This can repeat
        // on later frames, and repeating the restore is harmless.
        if (screenTimeCounter > duration)
        {
            PlayerOut.transform.position = endPos[0].transform.position;
            cutSceneEnded = true;
            ActivateBat(true);
        }
        bool iHisHighEnd = CustomBuildSettings.isForHighEndDevices;

    }

    public override void EndCutScene()
    {
        CamManager.cm.deactivateCutSceneCam(cam);
        outbatsmanStat.SetActive(false);
        hasShownCutScene = true;
        // Restores the bat again, in case the end came without the update branch above.
        ActivateBat(true);
    }

    /// <summary>
    /// Sets the opening pose. Styles 0 and 1 are offsets from the player; styles 2 and 3 are fixed
    /// world points.
    /// </summary>
    void camSwitch(int camStyle)
    {
        switch (camStyle)
        {
            default:
                break;

            case 0:
                camera.fieldOfView = 15;
                cam.transform.position = PlayerOut.transform.position + new Vector3(-8.35f, 1.4f, -4.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0f, 1f, -0.1f));
                break;

            case 1:
                camera.fieldOfView = 20;
                cam.transform.position = PlayerOut.transform.position + new Vector3(-6.35f, 0.2f, -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, 1.4f, -.1f));
                break;

            case 2:
                cam.transform.position = new Vector3(-6.15f, 0.4f, 7.93f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0f, 0.9f, -.1f));
                camera.fieldOfView = 40;
                break;

            case 3:
                cam.transform.position = new Vector3(-8.2f, 2, -.84f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0f, 1.5f, -.1f));
                camera.fieldOfView = 25;
                break;
        }
    }

    void camUpdate(int camStyle)
    {
        switch (camStyle)
        {
            default:
                break;

            case 0:
                fov = Mathf.Lerp(15, 8, screenTimeCounter / (duration));
                camera.fieldOfView = fov;
                cam.transform.position = PlayerOut.transform.position + new Vector3(-8.35f, 1.4f, -4.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0f, 1f, -0.1f));
                break;

            case 1:
                // Style 1 keeps the field of view set by camSwitch and only raises the camera
                // while lowering its aim.
                cam.transform.position = PlayerOut.transform.position + new Vector3(-6.35f, Mathf.Lerp(.2f, .8f, screenTimeCounter / duration), -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, Mathf.Lerp(1.4f, 1f, screenTimeCounter / duration), -.1f));
                break;

            case 2:
                fov = Mathf.Lerp(40, 75, screenTimeCounter / (duration));
                camera.fieldOfView = fov;
                // Clamping the divisor to 3 to 3.5 makes the camera travel finish by 3.5 s. With
                // duration 4, t reaches 1 at 3.5 s and the camera holds there.
                cam.transform.position = Vector3.Lerp(new Vector3(-6.15f, 0.4f, 7.93f), new Vector3(-15.53f, 1.3f, 2.76f), screenTimeCounter / Mathf.Clamp(duration, 3, 3.5f));
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, .9f, -.2f));
                break;

            case 3:
                // The zoom from 25 to 15 completes 0.25 s before the end.
                fov = Mathf.Lerp(25, 15, screenTimeCounter / ((duration - .25f)));
                camera.fieldOfView = fov;
                cam.transform.position = Vector3.Lerp(new Vector3(-8.2f, 2, -.84f), new Vector3(-10, .5f, -2.5f), screenTimeCounter / duration);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0f, Mathf.Lerp(1.5f, 1f, screenTimeCounter / duration), -.2f));
                break;
        }
    }

    /// <summary>
    /// Does not clear screenTimeCounter, but StartCutScene zeroes it on every start.
    /// </summary>
    public override void resetCutscene()
    {
        MyDebug._log("WalkoutBatsmanCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
