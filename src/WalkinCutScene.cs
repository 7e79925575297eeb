/*
 * A placeholder cutscene whose start, update and end do nothing; only reset marks it as ended and
 * not yet shown.
 */
using UnityEngine;

public class WalkinCutScene : CutScene
{
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {

    }

    public override void UpdateCutScene()
    {

    }

    public override void EndCutScene()
    {

    }

    public override void resetCutscene()
    {
        Debug.Log("WalkinCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
