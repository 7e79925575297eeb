/*
 * Shows the pause screen: StartCutScene switches to this scene's camera and has LoadGameScenes
 * load the pause screen, and UpdateCutScene calls its Update2 every frame. EndCutScene gives the
 * camera back.
 */
using UnityEngine;

public class PauseCutScene : CutScene {

    public static PauseCutScene instance;
    public GameObject cam;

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
        LoadGameScenes.instance.loadpauseScreen();
    }


    public override void UpdateCutScene() {

        LoadGameScenes.instance.Update2();
    }

    public override void EndCutScene() {
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }

    public override void resetCutscene() {
        Debug.Log("PauseCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
