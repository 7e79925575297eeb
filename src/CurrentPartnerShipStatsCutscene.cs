/*
 * Passes the partnership stats screen to LoadGameScenes: StartCutScene sets its partnershipScreen
 * flag and loads the stats, and every frame UpdateCutScene calls its Update2. No camera is
 * switched here, and EndCutScene only records that the scene was shown.
 */
using UnityEngine;

public class CurrentPartnerShipStatsCutscene : CutScene {
    public static CurrentPartnerShipStatsCutscene instance;
    public GameObject cam;
    void Awake() {
        instance = this;
    }
    void Start() {

        cutSceneEnded = false;
        canFinishCutScene = false;
    }
    public override void StartCutScene() {
        LoadGameScenes.instance.partnershipScreen = true;
        LoadGameScenes.instance.loadPartnershipStats();
    }

    public override void UpdateCutScene() {
        LoadGameScenes.instance.Update2();
    }

    public override void EndCutScene() {
        hasShownCutScene = true;
    }

    /// <summary>
    /// resetCutscene marks the scene ended and not yet shown, so it can be played again.
    /// </summary>
    public override void resetCutscene() {
        Debug.Log("CurrentPartnerShipStatsCutscene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
