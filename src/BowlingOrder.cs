/*
 * Shows PvPManager's selectedBowlerCards as names in bowling order and reorders them with two
 * taps. InitBowlingOrder clears any pending tap and fills the names. updateCardStatus shows one
 * slot per listed bowler and lights only the glow of the pending tap. OnSlotClick stores the first
 * tap, and on the second swaps the two entries in the list itself and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bowling order screen: the selected bowlers and all-rounders (selectedBowlerCards) in the
/// order they bowl. Tapping one slot and then another swaps them; slots beyond the bowlers picked
/// are hidden.
/// </summary>
public class BowlingOrder : MonoBehaviour
{
    public static BowlingOrder instance;

    public Text[] playerNames;
    public GameObject[] slots;
    public GameObject[] glows;
    int firstSelected = -1;

    private void Awake()
    {
        instance = this;
    }

    public void InitBowlingOrder()
    {
        firstSelected = -1;
        for (int i = 0; i < playerNames.Length; i++)
        {
            if (i < PvPManager.instance.selectedBowlerCards.Count)
                playerNames[i].text = PvPManager.instance.getPlayerInfoFromKeyName(PvPManager.instance.selectedBowlerCards[i]).fullName.ToUpper();
            else
                playerNames[i].text = "";
        }
    }

    public void updateCardStatus()
    {
        for (int i = 0; i < slots.Length; i++)
            slots[i].SetActive(i < PvPManager.instance.selectedBowlerCards.Count);
        for (int i = 0; i < glows.Length; i++)
            glows[i].SetActive(i == firstSelected);
    }

    public void OnSlotClick(int index)
    {
        // Taps on hidden slots past the list are ignored.
        if (index >= PvPManager.instance.selectedBowlerCards.Count)
            return;
        if (firstSelected < 0)
        {
            firstSelected = index;
            updateCardStatus();
            return;
        }
        string moved = PvPManager.instance.selectedBowlerCards[firstSelected];
        PvPManager.instance.selectedBowlerCards[firstSelected] = PvPManager.instance.selectedBowlerCards[index];
        PvPManager.instance.selectedBowlerCards[index] = moved;
        // InitBowlingOrder resets firstSelected to -1, so the updateCardStatus after it turns
        // every glow off. In the reverse order the first glow would stay lit.
        InitBowlingOrder();
        updateCardStatus();
    }
}
