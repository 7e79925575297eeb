using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match cameras: the main camera, and the cut-scene cameras that take over from it while a
/// cut scene, replay or review runs. Activations nest: deactivating one gives the view back to the
/// one active before it, the main camera last.
/// </summary>
public class CamManager : MonoBehaviour
{
	public static CamManager cm;

	public Camera mainCamera;
	public Camera currentMainCamera;
	public Camera umpireCam;
	public GameObject transitionScreen;

	private readonly List<GameObject> activeCutSceneCams = new List<GameObject>();

	void Awake()
	{
		cm = this;
	}

	void Start()
	{
		currentMainCamera = mainCamera;
	}

	public void activateCutSceneCam(GameObject cam)
	{
		activeCutSceneCams.Remove(cam);
		activeCutSceneCams.Add(cam);
		cam.SetActive(true);
		mainCamera.gameObject.SetActive(false);
		Camera c = cam.GetComponentInChildren<Camera>();
		if (c != null)
			currentMainCamera = c;
	}

	public void deactivateCutSceneCam(GameObject cam)
	{
		activeCutSceneCams.Remove(cam);
		activeCutSceneCams.RemoveAll(c => c == null);
		cam.SetActive(false);
		currentMainCamera = mainCamera;
		for (int i = activeCutSceneCams.Count - 1; i >= 0; i--)
		{
			Camera c = activeCutSceneCams[i].GetComponentInChildren<Camera>();
			if (c != null)
			{
				currentMainCamera = c;
				break;
			}
		}
		if (activeCutSceneCams.Count == 0)
			mainCamera.gameObject.SetActive(true);
	}
}
