/*
 * Shows the summary of the current innings on the day-status summary, with screenToShow choosing
 * between session screens 1 to 3 and the innings-over screen 4; the default is -1. UpdateCutScene
 * does nothing, so the scene ends only when EndCutSceneFromOutside or resetCutscene sets
 * cutSceneEnded.
 */
using UnityEngine;


public class InningDayCutScene : CutScene {
    public static InningDayCutScene instance;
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
        // The current innings is looked up in allInnings by its own inningIndex, so that index
        // must match its position in the list.
        InningSummary.dayStatusInstance.showInningSummary(Match.mmd.allInnings[Match.mmd.currentInnings.inningIndex], screenToShow);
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
