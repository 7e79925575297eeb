/*
 * A cutscene with no start or per-frame work: ending it only records that it was shown, and
 * resetting it marks it ended and not shown so it can run again.
 */
using UnityEngine;

public class HUDAnimations : CutScene {

    public static HUDAnimations instance;

    void Awake() {
        instance = this;
    }

    void Start() {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene() {

    }

    public override void UpdateCutScene() {

    }

    public override void EndCutScene() {
        hasShownCutScene = true;
    }

    public override void resetCutscene() {
        Debug.Log("HUDAnimations: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
