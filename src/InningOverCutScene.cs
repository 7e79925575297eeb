/*
 * Shows the innings summary for the innings before the current one, with screenToShow choosing
 * between session screens 1 to 3 and the innings-over screen 4. UpdateCutScene does nothing, so
 * the scene ends only when EndCutSceneFromOutside or resetCutscene sets cutSceneEnded.
 */
using UnityEngine;


public class InningOverCutScene : CutScene {
    public static InningOverCutScene instance;
    public int screenToShow = -1;
    public const int session1Screen = 1;
    public const int session2Screen = 2;
    public const int session3Screen = 3;
    public const int inningOverScreen = 4;
    public bool isRunning;
    void Awake() {
        instance = this;
    }

    void Start() {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene() {
        cutSceneEnded = false;
        // Using inningIndex - 1 selects the entry in allInnings just before the current innings.
        InningSummary.instance.showInningSummary(Match.mmd.allInnings[Match.mmd.currentInnings.inningIndex - 1], screenToShow);
    }

    public override void UpdateCutScene() {

    }

    public override void EndCutScene() {
        hasShownCutScene = true;
    }

    public override void resetCutscene() {
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    public void EndCutSceneFromOutside() {
        cutSceneEnded = true;
    }
}
