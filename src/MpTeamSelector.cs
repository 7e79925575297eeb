using UnityEngine;

/// <summary>
/// The multiplayer team selector screen's parts that the first-time guide lifts above its
/// backdrop (team name, logo, player picks, auto select, confirm, the selection rules), and the
/// places it remembers to put them back.
/// </summary>
public class MpTeamSelector : MonoBehaviour
{
    public GameObject ftueBG;
    public Transform ftueParentLeft;
    public Transform ftueParentRight;
    public Transform myParentTransform;
    public Transform myParentTransform2;
    public GameObject editNameGO;
    public GameObject editLogoGO;
    public GameObject selectPlayerGO;
    public GameObject autoSelectGO;
    public GameObject confirmTeamGO;
    public GameObject teamSelectionCriteria;

    /// <summary>
    /// Brings the rules panel to the front of its parent before the guide shows it.
    /// </summary>
    public void teamSelectionCriteriaForFTUE()
    {
        teamSelectionCriteria.transform.SetAsLastSibling();
    }
}
