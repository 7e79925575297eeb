/*
 * Creates the stadium selection prefab under this object on the first call, then shows the screen
 * on every call. Awake sets the static instance and caches the transform. The hide and show
 * methods forward to StadiumSelectionScreen.instance.
 */
using System;
using UnityEngine;

public class InstantiateStadiumSelection : MonoBehaviour
{
    public GameObject stadiumSelectionPrefab;

    private RectTransform targetPosition;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateStadiumSelection instance;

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
            UnityEngine.Object.Instantiate(stadiumSelectionPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        // Runs on every call, so the screen is shown again whether or not the prefab was just
        // created.
        show();
    }

    public void hide()
    {
        // Needs StadiumSelectionScreen.instance to be set.
        StadiumSelectionScreen.instance.hide();
    }

    public void show()
    {
        StadiumSelectionScreen.instance.show();
    }
}
