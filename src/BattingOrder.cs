/*
 * Shows the PvPManager's selected cards as player names in batting order and lets the user reorder
 * them with two taps. InitBattingOrder fills each name slot from selectedCards and blanks the
 * slots past the end of that list. OnSlotClick keeps the first tapped index in firstSelected and
 * lights its glow. The second tap swaps the two entries in selectedCards itself, clears the
 * selection and glows, then redraws the names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The batting order screen: the selected eleven in batting order (the order of selectedCards).
/// Tapping one slot and then another swaps the two players; the first tap glows.
/// </summary>
public class BattingOrder : MonoBehaviour
{
    public static BattingOrder instance;

    public Text[] playerNames;
    public GameObject[] glows;
    int firstSelected = -1;

    private void Awake()
    {
        instance = this;
    }

    public void InitBattingOrder()
    {
        for (int i = 0; i < playerNames.Length; i++)
        {
            if (i < PvPManager.instance.selectedCards.Count)
            {
                string keyname = PvPManager.instance.selectedCards[i];
                PlayerInfo pInfo = PvPManager.instance.getPlayerInfoFromKeyName(keyname);
                // The captain's name gets "(C)" appended.
                playerNames[i].text = pInfo.fullName.ToUpper() + (keyname == PvPManager.instance.teamCaptain ? "(C)" : "");
            }
            else
            {
                playerNames[i].text = "";
            }
        }
    }

    public void resetEnableGLow()
    {
        firstSelected = -1;
        for (int i = 0; i < glows.Length; i++)
            glows[i].SetActive(false);
    }

    public void OnSlotClick(int index)
    {
        // Taps past the list are ignored, so both indices always address real entries.
        if (index >= PvPManager.instance.selectedCards.Count)
            return;
        if (firstSelected < 0)
        {
            firstSelected = index;
            glows[index].SetActive(true);
            return;
        }
        // Tapping the same slot twice swaps the entry with itself, which leaves the order
        // unchanged and only ends the selection.
        string moved = PvPManager.instance.selectedCards[firstSelected];
        PvPManager.instance.selectedCards[firstSelected] = PvPManager.instance.selectedCards[index];
        PvPManager.instance.selectedCards[index] = moved;
        // Reset comes first so the next tap starts a new pair, then the redraw shows the swapped
        // names.
        resetEnableGLow();
        InitBattingOrder();
    }
}
