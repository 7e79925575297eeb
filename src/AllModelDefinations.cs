/*
 * Keeps one cache of ModelDefination objects keyed by name that survives scene loads. Each entry
 * is cloned from the customizedMD template under this object's transform and built from a look
 * config. Awake destroys any later duplicate so the static amd stays on the first instance.
 * createAllCaptainsMD starts a coroutine that waits for the mesh-loading handler and then builds
 * one entry per team captain. getModelDefination returns a cached entry, or builds and caches one
 * on first request, so both paths fill the same cachedModelDefinations.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class AllModelDefinations : MonoBehaviour
{
	public static AllModelDefinations amd;

	public ModelDefination deRefrencedDefination;

	public ModelDefination customizedMD;

	public StringModelDefinitionDictionary cachedModelDefinations;

	public void Awake()
	{
		// A second instance destroys itself and its whole GameObject, leaving the first one
		// registered in amd.
		if (amd)
		{
			if (amd != this)
			{
				Object.Destroy(this);
				Object.DestroyImmediate(base.gameObject);
			}
		}
		else
		{
			// Keeps the object across scene loads. The hierarchy capacity is raised because every
			// cached definition is created as a child of this transform.
			Object.DontDestroyOnLoad(this);
			amd = this;
			base.transform.hierarchyCapacity = 2000;
		}
	}

	public void createAllCaptainsMD()
	{
		Timing.RunCoroutine(_loadCaptainsMds());
	}

	private IEnumerator<float> _loadCaptainsMds()
	{
		// Captain models are built from meshes loaded by the customization handler, so building
		// waits until that coroutine completes.
		yield return Timing.WaitUntilDone(ModelCustomizationHandler.instance._loadAllMeshesHandler);
		for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
		{
			// Captains already cached under their key are skipped, so a repeated call adds only
			// the missing entries.
			if (!cachedModelDefinations.ContainsKey(AllTeamData.atd.allTeams[i].captainPlayerInfo.keyName))
			{
				ModelDefination modelDefination = Object.Instantiate(customizedMD, base.transform, worldPositionStays: false).GetComponent<ModelDefination>();
				modelDefination.name = AllTeamData.atd.allTeams[i].captainPlayerInfo.keyName;
				// The last character of the key picks the flag: a key such as "cap1" passes true,
				// and any other ending passes false.
				if (modelDefination.name.Substring(modelDefination.name.Length - 1, 1).Equals("1"))
				{
					modelDefination.createModelDefinitionFromConfig(AllTeamData.atd.allTeams[i].captainPlayerInfo.modelConfig, true);
				}
				else
				{
					modelDefination.createModelDefinitionFromConfig(AllTeamData.atd.allTeams[i].captainPlayerInfo.modelConfig, false);
				}
				cachedModelDefinations.Add(AllTeamData.atd.allTeams[i].captainPlayerInfo.keyName, modelDefination);
			}
		}
	}

	public ModelDefination getModelDefination(string keyName, Dictionary<string, ModelLookConfig> lookConfig, string modeName = null)
	{
		// A mode name extends the cache key, e.g. "cap" with mode "test" becomes "cap_test", so
		// one key can hold a separate definition per mode.
		if (modeName != null)
		{
			keyName = keyName + "_" + modeName;
		}
		// On a cache hit lookConfig is ignored, so passing a different config for a key that is
		// already cached changes nothing.
		if (cachedModelDefinations.ContainsKey(keyName))
		{
			return cachedModelDefinations[keyName];
		}
		ModelDefination component = Object.Instantiate(customizedMD, base.transform, worldPositionStays: false).GetComponent<ModelDefination>();
		component.name = keyName;
		// Definitions built on demand always pass false, unlike the captain path, which checks the
		// trailing "1".
		component.createModelDefinitionFromConfig(lookConfig, false);
		cachedModelDefinations.Add(keyName, component);
		return component;
	}

	public void deRefrenceAllDefinations()
	{
	}
}
