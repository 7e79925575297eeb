using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One batsman in the choose-next-batsman list: the player at index in the batting order of the
/// current innings, with his runs, or OUT once dismissed.
/// </summary>
public class PlayerSelectionBtn : MonoBehaviour
{
    public Player p;
    public Text playerNameText;
    public Text statusText;
    public Button button;

    public void MyAwake()
    {
        if (button == null)
            button = GetComponent<Button>();
    }

    public void refreshData(int index)
    {
        p = Match.mmd.currentInnings.battingTeam.rosterPlayers[index];
        playerNameText.text = p.info.name.ToUpper();
        statusText.text = p.isOut ? "OUT" : p.currentData.runsScored.ToString();
        button.interactable = !p.isOut;
    }
}
