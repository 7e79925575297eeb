/*
 * Awake stores this component in the static instance and caches its own transform as the parent.
 * InstantiatePrefab clones the free-coin panel prefab under that parent on its first call and
 * keeps the local layout. Later calls on the same component do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class InstantiateFreeCoinPanel : MonoBehaviour
{
    public GameObject freeCoinPanelPrefab;

    private RectTransform targetPosition;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateFreeCoinPanel instance;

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
            // Passing false makes the clone keep its prefab-relative placement inside the parent.
            UnityEngine.Object.Instantiate(freeCoinPanelPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
