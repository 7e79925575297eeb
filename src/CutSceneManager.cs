/*
 * Queues cut scenes and plays them one at a time from CutSceneManagerUpdate, which its owner must
 * call repeatedly. Start makes the EmptyCutScene instance the first active scene. addCutScene
 * appends a scene and re-enables processing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutSceneManager : MonoBehaviour
{
	public CutScene activeCutScene;

	public static CutSceneManager csm;

	public List<CutScene> cutScenes = new List<CutScene>(10);

	public bool scenesAvailableToShow;

	private bool finishedPresentingCutScenes;

	private void Awake()
	{
		csm = this;
	}

	private void Start()
	{
		activeCutScene = EmptyCutScene.instance;
		activeCutScene.canFinishCutScene = true;
	}

	public void addCutScene(CutScene cs)
	{
		cutScenes.Add(cs);
		scenesAvailableToShow = true;
	}

	public void CutSceneManagerUpdate()
	{
		if (!scenesAvailableToShow)
		{
			return;
		}
		// With no active scene, the next queued scene is dequeued and started. An empty queue
		// stops processing until addCutScene sets the flag again.
		if (activeCutScene == null)
		{
			if (cutScenes.Count > 0)
			{
				activeCutScene = cutScenes[0];
				cutScenes.RemoveAt(0);
				activeCutScene.StartCutScene();
			}
			else
			{
				finishedPresentingCutScenes = true;
				scenesAvailableToShow = false;
			}
		}
		if (!(activeCutScene != null))
		{
			return;
		}
		// A finished scene is ended and cleared, and the recursive call starts the next queued
		// scene in the same update.
		if (activeCutScene.cutSceneEnded)
		{
			activeCutScene.EndCutScene();
			activeCutScene = null;
			CutSceneManagerUpdate();
		}
		else
		{
			activeCutScene.UpdateCutScene();
		}
	}

	public void resetCutScenesAndManager(bool forcefullyEndActiveCutScene)
	{
		// Queued scenes are always dropped. The active scene is ended only when forced; otherwise
		// it stays active.
		cutScenes.Clear();
		if (forcefullyEndActiveCutScene && activeCutScene != null)
		{
			activeCutScene.cutSceneEnded = true;
			activeCutScene.EndCutScene();
			activeCutScene = null;
		}
	}

	public bool containsInQueue(CutScene cs)
	{
		return activeCutScene == cs || cutScenes.Contains(cs);
	}
}
