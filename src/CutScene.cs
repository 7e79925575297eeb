/*
 * Declares the abstract cut scene contract: start, per-frame update, end and reset hooks, plus
 * state flags the manager reads.
 */
using UnityEngine;

public abstract class CutScene : MonoBehaviour
{
	public bool canFinishCutScene;

	public bool cutSceneEnded;

	public bool hasShownCutScene;

	public abstract void UpdateCutScene();

	public abstract void StartCutScene();

	public abstract void EndCutScene();

	public abstract void resetCutscene();
}
