/*
 * Shows the toss screen through its own camera: StartCutScene switches to that camera, shows the
 * screen and asks Toss_Controller to prepare it, while UpdateCutScene does nothing. EndCutScene
 * plays the exit trigger when no first-time tutorial is running, restores the camera and hides the
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TossCutScene : CutScene {

    public static TossCutScene instance;

    public GameObject cam;
    public GameObject tossScreen;
    public Animator showAnim;

    // Use this for initialization
    void Awake() {
        instance = this;
    }

    void Start() {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene() {
        cutSceneEnded = false;
        CamManager.cm.activateCutSceneCam(cam);
        tossScreen.SetActive(true);
        Toss_Controller.instance.prepareToShow();
    }

    public override void UpdateCutScene() {
    }

    public override void EndCutScene() {
        // With no braces, the tutorial check covers only the trigger on the next line; the camera
        // and screen steps run every time.
        if(!TutorialManager.IsFTUEActive)
        showAnim.SetTrigger(AnHash.Going);
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
        tossScreen.SetActive(false);
    }

    public override void resetCutscene() {
        Debug.Log("TossCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    /// <summary>
    /// Two forms of the same delayed hide, one as a Unity coroutine and one for MEC Timing, both
    /// waiting two seconds.
    /// </summary>
    IEnumerator deactivateInFewSeconds() {
        yield return new WaitForSeconds(2);
        tossScreen.SetActive(false);
    }

    IEnumerator<float> _deactivateInFewSeconds() {
        yield return MEC.Timing.WaitForSeconds(2);
        tossScreen.SetActive(false);
    }
}
