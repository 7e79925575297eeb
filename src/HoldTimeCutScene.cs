/*
 * A cut scene that ends after holdTime seconds of manager updates. StartCutScene zeroes the timer,
 * each update adds the frame time, and ending marks the scene as shown.
 */
using UnityEngine;

public class HoldTimeCutScene : CutScene
{
	public static HoldTimeCutScene instance;

	public float holdTime = 4f;

	public float t;

	public void Awake()
	{
		instance = this;
	}

	public void Start()
	{
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene()
	{
		t = 0f;
	}

	public override void UpdateCutScene()
	{
		t += Time.deltaTime;
		// The comparison is strict, so with holdTime 4 the scene ends on the first update after
		// more than 4 seconds have built up.
		if (t > holdTime)
		{
			cutSceneEnded = true;
		}
	}

	public override void EndCutScene()
	{
		hasShownCutScene = true;
	}

	public override void resetCutscene()
	{
		Debug.Log("HoldTimeCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
		t = 0f;
	}
}
