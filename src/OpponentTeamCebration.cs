/*
 * Plays the opposing team's celebration: StartCutScene makes this GameObject active, switches to
 * its camera, sets the Animator speed to 1 and plays the legacy Animation. Both components must be
 * on this same GameObject. EndCutScene gives the camera back.
 */
using UnityEngine;

public class OpponentTeamCebration : CutScene {
    public static OpponentTeamCebration instance;
    public GameObject cam;

    void Awake() {
        instance = this;
    }

    void Start() {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    void playPalInCamera() {

        // If the Animator's speed were left at 0 from an earlier run, the celebration would not
        // move, so it is set back to 1 here.
        GetComponent<Animator>().speed = 1;
        GetComponent<Animation>().Play();
    }

    public override void StartCutScene() {
        cutSceneEnded = false;
        gameObject.SetActive(true);
        CamManager.cm.activateCutSceneCam(cam);
        playPalInCamera();
    }

    public override void UpdateCutScene() {
    }

    public override void EndCutScene() {
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }
    public override void resetCutscene() {
        Debug.Log("OpponentTeamCebrationd: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
