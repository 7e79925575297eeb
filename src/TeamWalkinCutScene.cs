/*
 * Runs a walk-in cutscene: createPlayers picks a random variation and length, gathers the batsman,
 * runner and in some variations the bowler and fielders, sets their walk animations and puts each
 * one on a start marker facing its end marker. StartCutScene calls createPlayers and then sets the
 * camera pose for the style it chose. Each UpdateCutScene moves every player along its
 * start-to-end direction, adjusts speeds from the animator state and moves the camera by counter /
 * duration. cutscenePlayers, speed, startPos and endPos share one index, so the marker arrays need
 * at least as many entries as there are players.
 */
using UnityEngine;

public class TeamWalkinCutScene : CutScene {

    public static TeamWalkinCutScene instance;

    public GameObject cam;
    public Camera camera;
    public GameObject teamWalkinScene;
    /// <summary>
    /// Players in the current run, rebuilt by createPlayers; index i pairs with speed[i],
    /// startPos[i] and endPos[i].
    /// </summary>
    public Player[] cutscenePlayers;
    /// <summary>
    /// Walking speed of each player in units per second, replaced per variation and then changed
    /// frame by frame by DelayWalk and the slow-down step in UpdateCutScene.
    /// </summary>
    public float[] speed;
    public GameObject[] startPosV1;
    public GameObject[] startPosV2;
    public GameObject[] endPosV1;
    public GameObject[] endPosV2;
    /// <summary>
    /// Marker set in use, pointed at the V1 or V2 arrays by createPlayers; the end marker only
    /// gives the walking direction.
    /// </summary>
    GameObject[] startPos;
    GameObject[] endPos;
    public float walkinTimer;
    /// <summary>
    /// Selects a pose in switchCam and a motion in updateCam; set per variation in createPlayers.
    /// </summary>
    public int cameraStyle = 0;
    public int variationTeamWalkin = 0;
    /// <summary>
    /// counter is the seconds elapsed since StartCutScene and drives both the end test and the
    /// camera interpolation; _counter belongs to DelayWalk.
    /// </summary>
    private float counter, _counter;
    /// <summary>
    /// Elapsed time of the slow-down ramp in UpdateCutScene; like _counter it is cleared only in
    /// resetCutscene, not when a run starts.
    /// </summary>
    private float _counter2;
    /// <summary>
    /// Length of the run in seconds; replaced on each run with a value from 5.5 to 7.
    /// </summary>
    private float duration = 5;

    // Use this for initialization
    void Awake() {
        // Exposes the latest instance through a static field.
        instance = this;
        // Cached Camera used for field-of-view changes in every camera style except 0.
        camera = cam.GetComponent<Camera>();
    }

    void Start() {
        // Keeps the scene hidden until StartCutScene turns it on.
        teamWalkinScene.SetActive(false);
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    /// <summary>
    /// Reused for each player in turn inside UpdateCutScene; it holds only the last player's state
    /// between frames.
    /// </summary>
    AnimatorStateInfo pAnimStateInfo;

    public void createPlayers() {
        // SwitchVariation returns 1, 2 or 3, so only those variations come from this call.
        variationTeamWalkin = SwitchVariation();
        // Unity's float Random.Range includes both ends, so duration lies between 5.5 and 7
        // seconds.
        this.duration = Random.Range(5.5f, 7f);
        MyDebug._log("<color=red>Variation: " + variationTeamWalkin + "</color>");
        // Clears the players from the field for every innings except the first before they are
        // repositioned.
        if (Match.mmd.currentInnings != Match.mmd.allInnings[0]) {
            PlayerGOholder.pp.EmptyFieldOfPlayers();
        }
        switch (variationTeamWalkin) {

            case 0:/// V1

                startPos = startPosV1;
                endPos = endPosV1;
                cameraStyle = 0;
                // Ten speeds for the ten players below, in the same order.
                speed = new float[10] { 0.9f, 0.9f, 1, 1, 1, 4.5f, 1.2f, 2f, 2.5f, 5f };
                // Reads fieldPositions 0 to 6, so the current arrangement needs at least seven
                // positions.
                cutscenePlayers = new Player[10] {  Match.mmd.currentInnings.battingTeam.currentBatsman,
                                                    Match.mmd.currentInnings.battingTeam.runner,
                                                    Match.mmd.currentInnings.bowlingTeam.currentBowler,
                                                    FieldManager.fm.currentArrangement.fieldPositions[0].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[1].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[2].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[3].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[4].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[5].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[6].player
                                                };
                cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, 0);
                cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, 1);
                cutscenePlayers[2].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[3].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[4].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[5].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[6].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[7].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[8].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[9].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                break;

            case 1:/// V2

                startPos = startPosV1;
                endPos = endPosV1;
                // Random.Range(0, 100) yields 0 to 99, so 69 of the 100 values pick style 3 and
                // the other 31 pick style 4.
                cameraStyle = Random.Range(0, 100) > 30 ? 3 : 4;
                speed = new float[2] { 0.6f, 0.8f };
                cutscenePlayers = new Player[2] {  Match.mmd.currentInnings.battingTeam.currentBatsman,
                                                    Match.mmd.currentInnings.battingTeam.runner
                                                };
                cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_WALK_1SHOT);
                cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK2);
                cutscenePlayers[1].animator.SetBool(AnHash.Testing, true);
                break;

            case 2:/// V3

                startPos = startPosV1;
                endPos = endPosV1;
                // Values above 40 are 41 to 99, so style 3 comes up 59 times in 100 and style 4
                // otherwise.
                cameraStyle = Random.Range(0, 100) > 40 ? 3 : 4;
                speed = new float[10] { 0.6f, 0.8f, 1.2f, 1, 4f, 4.5f, 3.5f, 2f, 5f, 1f };
                cutscenePlayers = new Player[10] {  Match.mmd.currentInnings.battingTeam.currentBatsman,
                                                    Match.mmd.currentInnings.battingTeam.runner,
                                                    Match.mmd.currentInnings.bowlingTeam.currentBowler,
                                                    FieldManager.fm.currentArrangement.fieldPositions[0].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[1].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[2].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[3].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[4].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[5].player,
                                                    FieldManager.fm.currentArrangement.fieldPositions[6].player
                                                };
                cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_WALK_1SHOT);
                cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK2);
                cutscenePlayers[1].animator.SetBool(AnHash.Testing, true);
                cutscenePlayers[2].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[3].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[4].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[5].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[6].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[7].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[8].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[9].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                break;

            case 3: // end

                // This variation uses the second marker set, which must cover six players.
                startPos = startPosV2;
                endPos = endPosV2;
                cameraStyle = 6;
                // speed[3] is 0, so the fielder at fieldPositions[0] turns toward its end marker
                // but stays on its start marker.
                speed = new float[6] { 0.6f, 0.8f, 4.5f, 0, 0.8f, 0.9f };
                cutscenePlayers = new Player[6] {   Match.mmd.currentInnings.battingTeam.currentBatsman,
                                                Match.mmd.currentInnings.battingTeam.runner,
                                                Match.mmd.currentInnings.bowlingTeam.currentBowler,
                                                FieldManager.fm.currentArrangement.fieldPositions[0].player,
                                                FieldManager.fm.currentArrangement.fieldPositions[1].player,
                                                FieldManager.fm.currentArrangement.fieldPositions[2].player,
                                                };
                cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_WALK_1SHOT);
                cutscenePlayers[0].animator.SetBool(AnHash.Testing, true);
                cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK2);
                cutscenePlayers[2].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_2);
                cutscenePlayers[3].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK_CU_1);
                cutscenePlayers[4].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                cutscenePlayers[5].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_NORMAL_WALK);
                break;

            case 4:///teamwalkin intro

                startPos = startPosV1;
                endPos = endPosV1;
                // Values above 50 are 51 to 99, so style 3 comes up 49 times in 100 and style 4
                // otherwise.
                cameraStyle = Random.Range(0, 100) > 50 ? 3 : 4;
                speed = new float[2] { 0.9f, 0.8f };
                cutscenePlayers = new Player[2] {  Match.mmd.currentInnings.battingTeam.currentBatsman,
                                                    Match.mmd.currentInnings.battingTeam.runner
                                                };
                cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_WALK_1SHOT_INTRO_1);
                cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_WALK_1SHOT_INTRO_2);
                break;
        }
        MyDebug._log("<color=purple>Cam Style: " + cameraStyle + "</color>");
        // Fires the free-animation trigger only after every WalkNumber is set, so each animator
        // starts on the clip chosen above.
        for (int i = 0; i < cutscenePlayers.Length; i++) {
            cutscenePlayers[i].animator.SetTrigger(AnHash.Play_FreeAnimations);
        }
        for (int i = 0; i < cutscenePlayers.Length; i++) {
            // Each player faces along the same normalized start-to-end direction that
            // UpdateCutScene moves it along, so it walks forward.
            cutscenePlayers[i].transform.position = startPos[i].transform.position;
            cutscenePlayers[i].transform.rotation = Quaternion.LookRotation((endPos[i].transform.position - startPos[i].transform.position).normalized, Vector3.up);
            cutscenePlayers[i].playerRenderer.refreshModel();
            // Indices 0 and 1 are always the batsman and runner in every variation, so only they
            // get a bat in hand.
            if (i < 2) {
                ActivateBat(i);
            }

        }
        MyDebug._log("creating Players: TeamWalkinCutscene ended");
        MyDebug._log("<color=blue><B>" + gameObject.name + " Duration: " + duration + "</B></color>");
    }

    void ActivateBat(int index) {
        cutscenePlayers[index].changeBatToHand(true);
    }

    void playPalInCamera() {
    }

    void endTween() {
        // Turns off the whole cutscene object, not only the scene child that EndCutScene hides.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Once the clip passes delayStart of its length, speed[i] ramps from 0 to 0.8 over delayTime
    /// seconds. Until then it keeps its createPlayers value, so a speed of 0.6 drops to almost 0 at
    /// that point. For example, with delayTime 1.46, 0.73 seconds of accumulation gives 0.4, and
    /// Mathf.Lerp clamps at 0.8 after that. The single _counter is shared by every player index
    /// that reaches this branch.
    /// </summary>
    private void DelayWalk(int i, AnimatorStateInfo animatorStateInfo, float delayStart, float delayTime) {
        if (animatorStateInfo.normalizedTime > delayStart) {
            _counter += Time.deltaTime;
            speed[i] = Mathf.Lerp(0f, 0.8f, _counter / delayTime);
        }
    }

    public override void StartCutScene() {
        // Hides any open transition screen so it does not cover the cutscene camera.
        GameObject transitionScreen = CamManager.cm.transitionScreen;
        if (transitionScreen.activeSelf) {
            transitionScreen.SetActive(false);
        }
        CommentryAudio.ca.TeamWalkin();
        cutSceneEnded = false;
        // Must run before switchCam because it chooses cameraStyle and puts the players in place
        // before the scene becomes visible.
        createPlayers();
        gameObject.SetActive(true);
        teamWalkinScene.SetActive(true);
        CamManager.cm.activateCutSceneCam(cam);
        switchCam(cameraStyle);
        // Restarts the clock for this run; the ramp timers are not cleared here.
        counter = 0;

        // Sends the team-walkin custom event only when SwitchKill.IsNcAdsAvailable is set.
        if (SwitchKill.IsNcAdsAvailable) {
            NeocortexData.Neocortex.onCustomEventG("OnCustomTeamWalkin", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
        }
    }

    public override void UpdateCutScene() {
        counter += Time.deltaTime;
        for (int i = 0; i < cutscenePlayers.Length; i++) {
            Player pl = cutscenePlayers[i];
            pAnimStateInfo = pl.animator.GetCurrentAnimatorStateInfo(0);
            // The state name is checked on animator layer 0 only.
            if (pAnimStateInfo.IsName("BT_Walk_1Shot")) {
                DelayWalk(i, pAnimStateInfo, .3f, 1.46f);
            }
            // normalizedTime keeps growing past 1 on a looping clip, so after 90% of the first
            // pass this branch runs every frame, easing speed from 0.8 down to 0.6 over one second
            // and then holding 0.6.
            if (pAnimStateInfo.IsName("BT_Walk2 0") && pAnimStateInfo.normalizedTime > .9f) {
                _counter2 += Time.deltaTime;
                speed[i] = Mathf.Lerp(0.8f, 0.6f, _counter2 / 1f);
            }
            // Movement is never clamped, so a player keeps walking past its end marker if time
            // remains.
            pl.transform.position += (endPos[i].transform.position - startPos[i].transform.position).normalized * Time.deltaTime * speed[i];
        }
        updateCam(cameraStyle);
        // A release after the first 0.3 seconds skips the rest: counter is set to duration, so the
        // strict test below fails on this frame and passes on the next one, after another
        // deltaTime is added.
        if (Input.GetMouseButtonUp(0) && counter >= 0.3f) {
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            counter = duration;
            // Puts the batsman and runner on the run animation for the skipped ending.
            cutscenePlayers[0].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_RUN_TO_BATSMAN);
            cutscenePlayers[1].animator.SetInteger(AnHash.WalkNumber, (int)CUTSCENE_BOWLER_CLIPS.BT_RUN_TO_BATSMAN);
        }
        if (counter > duration) {
            // The flag only reports the end; the teardown itself is in EndCutScene.
            cutSceneEnded = true;
        }
    }

    public override void EndCutScene() {
        CamManager.cm.deactivateCutSceneCam(cam);
        teamWalkinScene.SetActive(false);
        hasShownCutScene = true;
        for (int i = 0; i < cutscenePlayers.Length; i++) {
            // Parks every player of this run at (100, 0, 100), away from the scene.
            cutscenePlayers[i].transform.position = new Vector3(100, 0, 100);
        }
    }

    public override void resetCutscene() {
        // Marks the cutscene as ended and not shown, and zeroes all three timers so the speed
        // ramps start from zero next time.
        cutSceneEnded = true;
        hasShownCutScene = false;
        counter = 0;
        _counter = 0;
        _counter2 = 0;
    }

    // camera movements

    public void switchCam(int cameraStyle) {
        // Sets the starting pose for each style; these poses are the start points that updateCam
        // interpolates from, so the first update frame does not jump.
        switch (cameraStyle) {
            case 0:
                // Style 0 looks up the Camera component again instead of using the cached field.
                cam.GetComponent<Camera>().fieldOfView = 17.34f;
                cam.transform.position = new Vector3(-45.36f, 1, -40);
                cam.transform.rotation = Quaternion.Euler(0, 263.652f, 0);
                break;

            case 1:
                camera.fieldOfView = 49;
                cam.transform.position = new Vector3(-55.7f, 1, -42.2f);
                cam.transform.rotation = Quaternion.Euler(0, 45.55f, 0);
                break;

            case 2:
                camera.fieldOfView = 34.5f;
                cam.transform.position = new Vector3(-49.89f, 0.7f, -36.02f);
                cam.transform.rotation = Quaternion.Euler(352.6654f, 222.6115f, 0);
                break;

            case 3:
                camera.fieldOfView = 75;
                cam.transform.position = new Vector3(-56.37f, 2.16f, -35.01f);
                cam.transform.rotation = Quaternion.Euler(9.889001f, 140.24f, 1.259f);
                break;

            case 4:
                camera.fieldOfView = 45;
                cam.transform.position = new Vector3(-46.59f, 2.88f, -41.76f);
                cam.transform.rotation = Quaternion.Euler(4.4f, 280.827f, 0);
                break;

            case 5:
                camera.fieldOfView = 49;
                cam.transform.position = new Vector3(-15.4f, 2.7f, -23.24f);
                cam.transform.rotation = Quaternion.Euler(-1.5f, -58.19f, 0);
                break;

            case 6:
                camera.fieldOfView = 49;
                cam.transform.position = new Vector3(-18.1f, 2.8f, 3);
                cam.transform.rotation = Quaternion.Euler(3.483f, -168, 0);
                break;
        }
    }

    public void updateCam(int cameraStyle) {
        // t = counter / duration runs from 0 to 1; Vector3.Lerp, Quaternion.Slerp and Mathf.Lerp
        // clamp t, so after a skip or past duration the camera holds its end pose.
        switch (cameraStyle) {
            case 0:
                cam.transform.position = Vector3.Lerp(new Vector3(-45.36f, 1, -40), new Vector3(-43.57f, 1, -29.52f), counter / duration);
                // Instead of a fixed path, the rotation eases each frame toward the midpoint of
                // the first two players at camera height, covering a deltaTime * 2 share of the
                // remaining turn.
                cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, Quaternion.LookRotation(MyMath.setY((cutscenePlayers[0].transform.position + cutscenePlayers[1].transform.position) / 2.0f, cam.transform.position.y) - cam.transform.position), Time.deltaTime * 2.0f);
                break;

            case 1:
                cam.transform.position = Vector3.Lerp(new Vector3(-55.7f, 1, -42.2f), new Vector3(-57.28f, 1, -43.74f), counter / duration);
                // Both rotations are the same, so this style only moves the camera and never turns
                // it.
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(0, 45.55f, 0), Quaternion.Euler(0, 45.55f, 0), counter / duration);
                break;

            case 2:
                cam.transform.position = Vector3.Lerp(new Vector3(-49.89f, 0.7f, -36.02f), new Vector3(-44.73f, 0.7f, -30.44f), counter / duration);
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(352.6654f, 222.6115f, 0), Quaternion.Euler(352.6654f, 222.6115f, 0), counter / duration);
                break;

            case 3:
                // The zoom finishes two seconds early: with duration 6, the field of view is 62.5
                // at 2 seconds and reaches 50 at 4 seconds.
                float fieldOfView = Mathf.Lerp(75, 50, counter / (duration - 2));
                camera.fieldOfView = fieldOfView;
                cam.transform.position = Vector3.Lerp(new Vector3(-56.37f, 2.16f, -35.02f), new Vector3(-51.21f, 1.16f, -31.7f), counter / duration);
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(9.889001f, 140.24f, 1.259f), Quaternion.Euler(8.3f, 169.5f, .867f), counter / duration);
                break;

            case 4:
                // Unlike styles 3 and 5, the field of view widens here, from 45 to 60 over the
                // full duration.
                fieldOfView = Mathf.Lerp(45, 60, counter / (duration));
                camera.fieldOfView = fieldOfView;
                cam.transform.position = Vector3.Lerp(new Vector3(-46.59f, 2.88f, -41.76f), new Vector3(-47.9f, 3.1f, -35.0323f), counter / duration);
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(4.4f, 280.827f, 0), Quaternion.Euler(29.7f, -112.9f, -0.3f), counter / duration);
                break;

            case 5:
                // Like style 3, the zoom uses duration - 2 and so ends before the camera stops
                // moving.
                fieldOfView = Mathf.Lerp(49, 30, counter / (duration - 2));
                camera.fieldOfView = fieldOfView;
                cam.transform.position = Vector3.Lerp(new Vector3(-15.4f, 2.7f, -23.24f), new Vector3(-11.3f, 3.2f, -17.48f), counter / duration);
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(-1.5f, -58.19f, 0), Quaternion.Euler(16.56f, -80.1f, 0), counter / duration);
                break;

            case 6:
                // Zooms over the full run: with duration 6, the field of view is 37 at 3 seconds.
                fieldOfView = Mathf.Lerp(49, 25, counter / (duration));
                camera.fieldOfView = fieldOfView;
                cam.transform.position = Vector3.Lerp(new Vector3(-18.1f, 2.8f, 3), new Vector3(-14.35f, 1.67f, -6.64f), counter / duration);
                cam.transform.rotation = Quaternion.Slerp(Quaternion.Euler(3.483f, -168f, 0), Quaternion.Euler(5.59f, -152.5f, .89f), counter / duration);
                break;
        }
    }

    public int SwitchVariation() {
        // Unity's int Random.Range excludes the upper bound, so this returns 1, 2 or 3.
        return Random.Range(1, 4);
    }
}
