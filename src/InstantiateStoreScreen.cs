/*
 * Awake exposes this component as the static instance and caches its transform. The first
 * InstantiatePrefab call clones the store prefab as a child with local placement. The flag then
 * blocks any further copies.
 */
using System;
using UnityEngine;

public class InstantiateStoreScreen : MonoBehaviour
{
    public GameObject storeScreenPrefab;

    private RectTransform targetPosition;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateStoreScreen instance;

    private void Awake()
    {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = base.transform;
    }

    public void InstantiatePrefab()
    {
        if (!instantiateOnlyOnce)
        {
            UnityEngine.Object.Instantiate(storeScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
