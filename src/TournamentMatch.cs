using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One match card of the tournament's match list: the two teams, the stage or group, and the result
/// once played. Only the user's next match can be tapped, and it starts that match.
/// </summary>
public class TournamentMatch : MonoBehaviour
{
    public Image userTeamImage;
    public Image matchTeamImage;
    public Text userTeamText;
    public Text matchTeamText;
    public Text groupName;
    public Text winningTeamText;
    public Text statusText;
    public Button btn;

    public int index;
    public bool isUserMatch;
    public bool isMatchUnlocked;
    public bool isMatchActive;
    public bool isMatchCompleted;
    public string momPLayerName;
    public int momPoints;

    void Start()
    {
        if (btn != null)
        {
            btn.onClick.AddListener(selectMatch);
        }
        refreshUI();
    }

    public void selectMatch()
    {
        if (isUserMatch && isMatchUnlocked && !isMatchCompleted)
        {
            TournamentMatchSelectionScrollView.instance.PlayMatch(index);
        }
    }

    public void refreshUI()
    {
        if (isMatchCompleted)
        {
            statusText.text = "COMPLETED";
        }
        else if (isMatchActive)
        {
            statusText.text = "PLAY";
        }
        else if (isUserMatch && !isMatchUnlocked)
        {
            statusText.text = "LOCKED";
        }
        else
        {
            statusText.text = isUserMatch ? "UPCOMING" : "";
        }
    }
}
