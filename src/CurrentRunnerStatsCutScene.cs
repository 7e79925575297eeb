/*
 * Switches to this scene's own camera and has LoadGameScenes load the runner stats. UpdateCutScene
 * does nothing, and in this class only resetCutscene sets cutSceneEnded to true.
 */
using UnityEngine;
public class CurrentRunnerStatsCutScene : CutScene {

    public static CurrentRunnerStatsCutScene instance;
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
        LoadGameScenes.instance.loadRunnerstats();
    }


    public override void UpdateCutScene() {

    }

    public override void EndCutScene() {
        // This releases the camera taken in StartCutScene, so the two calls must stay paired.
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }

    public override void resetCutscene() {
        Debug.Log("CurrentRunnerStatsCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
