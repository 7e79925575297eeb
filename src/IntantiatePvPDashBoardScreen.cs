/*
 * Awake registers the static instance, clears the flag and immediately instantiates the dashboard
 * prefab under parentTransform. The clone is kept in pvpDashboardClone and also handed to
 * LoadGameMenu.instance. Its first child is active only when PvPManager.instance reports that the
 * user is playing PvP mode. Both LoadGameMenu.instance and PvPManager.instance must exist before
 * this Awake runs.
 */
using System;
using UnityEngine;

public class IntantiatePvPDashBoardScreen : MonoBehaviour
{
    public static IntantiatePvPDashBoardScreen instance;

    public GameObject pvpDashBoardScreenPrefab;

    public GameObject parentTransform;

    private bool instantiateOnlyOnce;

    public GameObject pvpDashboardClone;

    private void Awake()
    {
        instance = this;
        instantiateOnlyOnce = false;
        InstantiatePrefab();
    }

    public void InstantiatePrefab()
    {
        if (!instantiateOnlyOnce)
        {
            pvpDashboardClone = UnityEngine.Object.Instantiate(pvpDashBoardScreenPrefab, parentTransform.transform);
            // Other code reaches the dashboard through this field on LoadGameMenu.
            LoadGameMenu.instance.pvpDashBoardScreen = pvpDashboardClone;
            // The active state is fixed at creation, and later calls do not update it.
            if (!PvPManager.instance.isUserPlayingPvPMode)
            {
                pvpDashboardClone.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                pvpDashboardClone.transform.GetChild(0).gameObject.SetActive(true);
            }
            instantiateOnlyOnce = true;
        }
    }
}
