/*
 * Awake publishes this component through the static instance and caches its transform.
 * InstantiatePrefab adds the settings prefab as a child only once per component and keeps local
 * placement. Repeated calls leave the existing copy alone.
 */
using System;
using UnityEngine;

public class InstantiateSettingScreen : MonoBehaviour
{
    public GameObject settingScreenPrefab;

    private RectTransform targetPosition;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateSettingScreen instance;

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
            UnityEngine.Object.Instantiate(settingScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
