using UnityEngine;

/// <summary>
/// Creates the multiplayer team selector screen from its prefab the first time it is asked for,
/// and hands back the same screen after that.
/// </summary>
public class InstantiateMpTeamSelector : MonoBehaviour
{
    public static InstantiateMpTeamSelector instance;

    public GameObject mpTeamSelectorPrefab;
    public GameObject parentTransform;
    private MpTeamSelector mpTeamSelector;

    private void Awake()
    {
        instance = this;
    }

    public MpTeamSelector InstantiatePrefab()
    {
        if (mpTeamSelector == null)
            mpTeamSelector = Instantiate(mpTeamSelectorPrefab, parentTransform.transform).GetComponent<MpTeamSelector>();
        return mpTeamSelector;
    }
}
