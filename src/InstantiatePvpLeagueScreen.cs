/*
 * Clones the league prefab under parentTransform as soon as this component wakes, printing a
 * message. The flag stops any later call from creating a second copy.
 */
using System;
using UnityEngine;

public class InstantiatePvpLeagueScreen : MonoBehaviour
{
    public GameObject pvpLeagueScreenPrefab;

    public GameObject parentTransform;

    private bool instantiateOnlyOnce;

    private void Awake()
    {
        InstantiatePrefab();
    }

    public void InstantiatePrefab()
    {
        if (!instantiateOnlyOnce)
        {
            MonoBehaviour.print("Instantiate League Prefab");
            UnityEngine.Object.Instantiate(pvpLeagueScreenPrefab, parentTransform.transform);
            instantiateOnlyOnce = true;
        }
    }
}
