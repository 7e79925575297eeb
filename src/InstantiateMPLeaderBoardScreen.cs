/*
 * Awake records this component as the static instance and caches its transform. On the first call,
 * InstantiatePrefab creates the leaderboard prefab as a child. Every call then logs an error-level
 * message and forwards the tournament and tab number to MPLeaderBoardScreen.instance.show.
 */
using System;
using UnityEngine;

public class InstantiateMPLeaderBoardScreen : MonoBehaviour
{
    public GameObject mpLeaderBoardScreenPrefab;

    private Transform targetPositionTransform;

    private bool instantiateOnlyOnce;

    public static InstantiateMPLeaderBoardScreen instance;

    private void Awake()
    {
        instance = this;
        targetPositionTransform = base.transform;
    }

    public void InstantiatePrefab(MpTournament mpTournament, int tabNumber)
    {
        if (!instantiateOnlyOnce)
        {
            UnityEngine.Object.Instantiate(mpLeaderBoardScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        Debug.LogError("InstantiateMPLeaderBoardScreen InstantiatePrefab");
        // This runs even when the prefab already exists, so MPLeaderBoardScreen.instance must be
        // set by this point.
        MPLeaderBoardScreen.instance.show(mpTournament, tabNumber);
    }
}
