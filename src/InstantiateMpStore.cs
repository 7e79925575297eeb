/*
 * Builds the multiplayer store screen from its prefab as a child of this object, then shows it
 * through MPStoreScreen's static instance, which must be set by the time show() runs.
 */
using UnityEngine;

public class InstantiateMpStore : MonoBehaviour
{
    public GameObject mpStoreScreenPrefab;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateMpStore instance;

    private void Awake()
    {
        instance = this;
        targetPositionTransform = base.transform;
    }

    /// <summary>
    /// The multiplayer store is created once and shown on every call.
    /// </summary>
    public void InstantiatePrefab()
    {
        if (!instantiateOnlyOnce)
        {
            Instantiate(mpStoreScreenPrefab, targetPositionTransform, false);
            // The created object is not kept, so this flag alone stops a second copy.
            instantiateOnlyOnce = true;
        }
        MPStoreScreen.instance.show();
    }
}
