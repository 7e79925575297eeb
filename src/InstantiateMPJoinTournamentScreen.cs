using UnityEngine;

public class InstantiateMPJoinTournamentScreen : MonoBehaviour
{
    public GameObject mpJoinTournamentScreenPrefab;

    private Transform targetPositionTransform;

    private MpJoinTournamentScreen screen;

    public static InstantiateMPJoinTournamentScreen instance;

    private void Awake()
    {
        instance = this;
        targetPositionTransform = base.transform;
    }

    /// <summary>
    /// The search screen is created on the first call; every call returns that one screen.
    /// </summary>
    public MpJoinTournamentScreen InstantiatePrefab()
    {
        if (screen == null)
        {
            GameObject go = Instantiate(mpJoinTournamentScreenPrefab, targetPositionTransform, false);
            screen = go.GetComponentInChildren<MpJoinTournamentScreen>(true);
        }
        return screen;
    }
}
