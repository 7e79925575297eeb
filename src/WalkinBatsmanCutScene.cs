/*
 * Plays the incoming batsman's walk to the crease. StartCutScene places the batting team's newly
 * arrived player at the first start marker, facing the first end marker, with a random walk
 * animation and the bat in hand. It then switches to the cutscene camera and sets a random
 * duration and camera style. Each frame, UpdateCutScene moves the player at speed[0], lets
 * DelayWalk hold and then ramp that speed during the one-shot walk state, and drives the camera.
 * createPlayers must run before camSwitch, because several camera poses are offsets from the
 * player's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalkinBatsmanCutScene : CutScene
{
    /// <summary>
    /// Set in Awake, so the most recently awoken instance is the one other code reaches.
    /// </summary>
    public static WalkinBatsmanCutScene instance;
    public Player playerNew;
    public GameObject cam;
    public GameObject[] startPos;
    public GameObject[] endPos;
    /// <summary>
    /// Element 0 is the walking speed in units per second. DelayWalk overwrites it and nothing here
    /// restores the initial 0.7, so a later walk-in starts from whatever value was left.
    /// </summary>
    public float[] speed = new float[] { .7f };
    /// <summary>
    /// Replaced in StartCutScene by a random value from 3.5 to 6.5 seconds.
    /// </summary>
    float duration = 4;
    int variation = 1;
    AnimatorStateInfo animatorStateInfo;
    Camera camera;
    /// <summary>
    /// Holds the last field of view computed by camUpdate for styles 3 to 7.
    /// </summary>
    float fov = 3.5f;

    /// <summary>
    /// Seconds since StartCutScene; a tap pushes it past duration to end the scene.
    /// </summary>
    public float screenTimeCounter;
    public int camStyle;

    /// <summary>
    /// Seconds of speed ramp elapsed in DelayWalk; only EndCutScene and resetCutscene clear it.
    /// </summary>
    float _counter = 0;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
        // Cached because camSwitch and camUpdate change the field of view on this component.
        camera = cam.GetComponent<Camera>();
    }

    public void createPlayers()
    {
        var team1 = Match.mmd.yourTeam.rosterPlayerInfos;

        playerNew = Match.mmd.currentInnings.battingTeam.justCameToPitch;

        playerNew.animator.speed = 1;
        // The transform is reset before the player is moved, so the start pose is not combined
        // with an earlier one.
        playerNew.resetModelTransformOnly();


        playerNew.transform.position = startPos[0].transform.position;
        playerNew.transform.rotation = Quaternion.LookRotation((endPos[0].transform.position - startPos[0].transform.position).normalized, Vector3.up);
        playerNew.animator.SetTrigger(AnHash.Play_FreeAnimations);
        // The integer overload of Random.Range excludes its maximum, so variation is 1 or 2; 1
        // selects walk number 20 and 2 selects 13.
        variation = Random.Range(1, 3);
        playerNew.animator.SetInteger(AnHash.WalkNumber, variation == 1 ? 20 : 13);
        playerNew.animator.SetBool(AnHash.Testing, true);
        playerNew.playerRenderer.refreshModel();
        // Moves the bat into the player's hand after the model refresh.
        ActivateBat();


    }

    void ActivateBat ()
    {
        // The bat needs a MeshRenderer, because its name is read here for the log.
        MyDebug._log("<color=red><B>Bat: " + playerNew.playerRenderer.bat.GetComponent<MeshRenderer>().name + "</B></color>");
        playerNew.changeBatToHand(true);
    }

    public override void StartCutScene()
    {
        AdSystem.instance.atAdSpot("BatsmanWalkin", AdSystem.modeSuffix(), null);

        cutSceneEnded = false;
        // Runs before camSwitch, which reads the player's new position.
        createPlayers();
        
        this.gameObject.SetActive(true);
        CamManager.cm.activateCutSceneCam(cam);

        CurrentBatsmanStatsCutScene.instance.loadStrikerstats(playerNew);

        // Draws 3 to 7, and 5 is then remapped to 7. This method therefore never picks styles 0,
        // 1, 2 or 5, and style 7 comes up in 2 draws out of 5.
        camStyle = UnityEngine.Random.Range(3, 8);

        camStyle = camStyle == 5 ? 7 : camStyle;

        duration = Random.Range(3.5f, 6.5f);

        MyDebug._log("<color=blue><B>" + this.gameObject.name + " Duration: " + duration + "</B></color>");

        MyDebug._log("<color=maroon><B> Walkin Cam Style: " + camStyle + "</B></color>");

        // Sets the opening camera pose; camUpdate continues from it each frame.
        camSwitch(camStyle);
        screenTimeCounter = 0;


        // Any exception from the ad event is swallowed, so the cutscene still starts.
        try
        {
            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onCustomEventG("OnCustomBatsmanWalkin", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
            }
        }
        catch
        {

        }
    }

    public override void UpdateCutScene()
    {
        screenTimeCounter += Time.deltaTime;

        animatorStateInfo = playerNew.animator.GetCurrentAnimatorStateInfo(0);

        // The ramp runs only while layer 0 is in the one-shot walk state; outside it, speed[0]
        // keeps its last value.
        if (animatorStateInfo.IsName("BT_Walk_1Shot"))
        {
            // Holds still until 27.5% of the clip has played, then ramps over 1.56 s. For example,
            // 0.78 s into the ramp gives speed Lerp(0, 0.8, 0.5) = 0.4.
            DelayWalk(0, animatorStateInfo, .275f, 1.56f);
        }

        // Moves along the normalized start-to-end direction, so speed[0] is in units per second.
        // Nothing stops the player at the end marker until time runs out and the position is
        // snapped.
        playerNew.transform.position += (endPos[0].transform.position - startPos[0].transform.position).normalized * Time.deltaTime * speed[0];

        camUpdate(camStyle);

        // The 0.2 s guard keeps an early press from skipping at once. Setting the counter past
        // duration makes the end check below fire in this same frame.
        if (Input.GetMouseButton(0) && screenTimeCounter > 0.2f)
        {
            screenTimeCounter = duration + 1;
        }

        if (screenTimeCounter > duration)
        {
            // Snaps to the end marker so the final position does not depend on frame timing.
            playerNew.transform.position = endPos[0].transform.position;
            cutSceneEnded = true;
        }
    }

    public override void EndCutScene()
    {
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
        CurrentBatsmanStatsCutScene.instance.batsmanStatAnimator.SetTrigger(AnHash.HideToRight);
        // Clearing the counter lets the speed ramp replay on the next walk-in.
        _counter = 0;
        playerNew.animator.SetInteger(AnHash.WalkNumber, 6);
    }

    /// <summary>
    /// Places the camera once at start. Cases 0, 1, 4 and 5 use offsets from the player; the other
    /// cases use fixed world points. Every case aims at roughly 1.2 units above the player's feet,
    /// and an unlisted style leaves the camera untouched.
    /// </summary>
    void camSwitch(int camStyle)
    {
        switch (camStyle)
        {
            default:
                break;

            case 0:
                cam.transform.position = playerNew.transform.position + new Vector3(12f, 1.2f, 13f);
                cam.transform.rotation = Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f - cam.transform.position).normalized);
                break;

            case 1:
                cam.transform.position = playerNew.transform.position + new Vector3(13f, 1.2f, -13f);
                cam.transform.rotation = Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f - cam.transform.position).normalized);
                break;

            case 2:
                cam.transform.position = new Vector3(-38.61f, 1.63f, -32f);
                cam.transform.rotation = Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f - cam.transform.position).normalized);
                break;

            case 3:
                // Style 3 opens wide at 75, and camUpdate narrows it to 35.
                camera.fieldOfView = 75;
                cam.transform.position = new Vector3(-46.81f, 1.85f, -31.24f);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-.25f, 1f, -.2f));
                break;

            case 4:
                cam.transform.position = playerNew.transform.position + new Vector3(12f, 1.2f, 15f);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-.5f, 1.25f, -.2f));
                // A very narrow field of view from about 19 units away frames the player tightly.
                camera.fieldOfView = 5;
                break;

            case 5:
                cam.transform.position = playerNew.transform.position + new Vector3(-12f, 1.2f, 20f);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(0f, 1.22f, -.2f));
                camera.fieldOfView = 7.5f;
                break;

            case 6:
                cam.transform.position = new Vector3(-28.38f, 1.65f, -28.02f);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-.5f, 1.22f, -.2f));
                camera.fieldOfView = 3.5f;
                break;

            case 7:
                cam.transform.position = new Vector3(-44.22f, 0.38f, -32.55f);
                cam.transform.rotation = Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.2f - cam.transform.position).normalized);
                camera.fieldOfView = 36;
                break;
        }
    }

    /// <summary>
    /// Moves the camera each frame. Most values interpolate by screenTimeCounter / duration, and
    /// Lerp clamps at 1, so poses hold once time runs out. Styles 3, 5 and 6 end their
    /// field-of-view change one second early, and style 7 ends it half a second early.
    /// </summary>
    void camUpdate(int camStyle)
    {
        switch (camStyle)
        {
            default:
                break;

            case 0:
                cam.transform.position = playerNew.transform.position + new Vector3(12, 1.2f, 13);
                // A Slerp by deltaTime * 10 turns the camera toward the target gradually instead
                // of snapping.
                cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f - cam.transform.position).normalized), Time.deltaTime * 10);
                break;

            case 1:
                cam.transform.position = playerNew.transform.position + new Vector3(12, 1.2f, 13f);
                cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f - cam.transform.position).normalized), Time.deltaTime * 10);
                break;

            case 2:
                cam.transform.position = Vector3.Lerp(new Vector3(-38.61f, 1.63f, -32), new Vector3(-36.84f, 2.3f, -21), screenTimeCounter / duration);
                cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.32f - cam.transform.position).normalized), Time.deltaTime * 10);
                break;

            case 3:
                // With duration 4 at 1.5 s: 1.5 / 3 = 0.5, so fov = Lerp(75, 35, 0.5) = 55.
                fov = Mathf.Lerp(75, 35, screenTimeCounter / (duration - 1));
                camera.fieldOfView = fov;
                cam.transform.position = Vector3.Lerp(new Vector3(-38.54f, 1.83f, -31.24f), new Vector3(-38.54f, 1.3f, -28.07f), screenTimeCounter / duration);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-0.25f, Mathf.Lerp(1, 1.5f, screenTimeCounter / duration), -0.2f));
                break;

            case 4:
                fov = Mathf.Lerp(5, 7.75f, screenTimeCounter / duration);
                camera.fieldOfView = fov;
                // The camera follows the player while pulling back from 15 to 25 units in z, as
                // the field of view widens from 5 to 7.75.
                cam.transform.position = playerNew.transform.position + new Vector3(12, Mathf.Lerp(1.2f, 1.5f, screenTimeCounter / duration), Mathf.Lerp(15, 25, screenTimeCounter / duration));
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-0.25f, Mathf.Lerp(1.25f, 1, screenTimeCounter / duration), -0.2f));
                break;

            case 5:
                fov = Mathf.Lerp(7.5f, 3.75f, screenTimeCounter / (duration - 1));
                camera.fieldOfView = fov;
                cam.transform.position = playerNew.transform.position + new Vector3(-12, Mathf.Lerp(1.2f, 2, screenTimeCounter / duration), Mathf.Lerp(20, 30, screenTimeCounter / duration));
                cam.transform.LookAt(playerNew.transform.position + new Vector3(0f, 1.22f, -.2f));
                break;

            case 6:
                fov = Mathf.Lerp(3.5f, 6, screenTimeCounter / (duration - 1));
                camera.fieldOfView = fov;
                cam.transform.position = Vector3.Lerp(new Vector3(-28.38f, 1.65f, -28.02f), new Vector3(-31.67f, 2.77f, -20.63f), screenTimeCounter / duration);
                cam.transform.LookAt(playerNew.transform.position + new Vector3(-.5f, 1.22f, -.2f));
                break;

            case 7:
                // With duration 4.5 at 2 s: 2 / 4 = 0.5, so fov = 27.
                fov = Mathf.Lerp(36, 18, screenTimeCounter / (duration - .5f));
                camera.fieldOfView = fov;
                cam.transform.position = Vector3.Lerp(new Vector3(-44.22f, 0.38f, -32.55f), new Vector3(-32.5f, 1.2f, -31), screenTimeCounter / duration);
                cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation((playerNew.transform.position + Vector3.up * 1.22f + Vector3.left * 1.25f - cam.transform.position).normalized), Time.deltaTime * 10);
                break;
        }
    }

    /// <summary>
    /// While normalizedTime is at or below delayStart, speed[i] stays 0. After that, _counter
    /// accumulates and speed[i] rises linearly to 0.8 over delayTime seconds. The counter stops
    /// growing at delayTime + 0.5; because Lerp clamps, speed is already 0.8 by then and stays
    /// there.
    /// </summary>
    void DelayWalk(int i, AnimatorStateInfo _animatorStateInfo, float delayStart, float delayTime)
    {
        // _counter is reset only in EndCutScene and resetCutscene, so without a reset the ramp
        // would not replay on the next walk-in.
        // Before the delay point the batsman stands, so no earlier speed carries over.
        if (_animatorStateInfo.normalizedTime <= delayStart)
        {
            speed[i] = 0f;
        }
        else if (_counter < delayTime + 0.5f)
        {
            _counter += Time.deltaTime;
            speed[i] = Mathf.Lerp(0, 0.8f, _counter / delayTime);
        }
    }

    /// <summary>
    /// Marks the scene ended and unshown, and clears both timers so a fresh start replays the ramp
    /// and the camera motion.
    /// </summary>
    public override void resetCutscene()
    {
        cutSceneEnded = true;
        hasShownCutScene = false;
        _counter = 0f;
        screenTimeCounter = 0;
    }
}
