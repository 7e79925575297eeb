/*
 * A cut scene that counts as ended from Awake, so the manager ends it on its first processed
 * update, and ending it shows the tutorial pop-up.
 */
using UnityEngine;

public class EmptyCutScene : CutScene
{
	public static EmptyCutScene instance;

	public void Awake()
	{
		instance = this;
		cutSceneEnded = true;
	}

	public override void StartCutScene()
	{
	}

	public override void UpdateCutScene()
	{
	}

	public override void EndCutScene()
	{
		TutorialManager.instance.showPopUp();
	}

	public override void resetCutscene()
	{
		Debug.Log("EmptyCutScene: resetCutscene()");
		cutSceneEnded = true;
	}
}
