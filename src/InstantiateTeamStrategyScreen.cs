/*
 * Awake sets the static instance and caches this transform. InstantiatePrefab makes a single child
 * copy of the team strategy prefab, and later calls are ignored.
 */
using System;
using UnityEngine;

public class InstantiateTeamStrategyScreen : MonoBehaviour
{
    public GameObject teamStrategyScreenPrefab;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateTeamStrategyScreen instance;

    private void Awake()
    {
        instance = this;
        targetPositionTransform = base.transform;
    }

    public void InstantiatePrefab()
    {
        if (!instantiateOnlyOnce)
        {
            UnityEngine.Object.Instantiate(teamStrategyScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
