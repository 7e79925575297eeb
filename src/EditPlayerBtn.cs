using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's row in a squad list (quick match, PvP lineup): the player at index in team, with
/// the name, hand and role flags that the edit screen shows and changes. Tapping the row selects
/// it for editing.
/// </summary>
public class EditPlayerBtn : MonoBehaviour
{
    public int index;
    public Team team;
    public PlayerInfo p;
    public Image baseBar;
    public Text playerNameText;

    public string _shortname;
    public bool _isRightHanded;
    public bool _isRighthandedbowler;
    public bool _isBatsman;
    public bool _isBowler;
    public bool _isAllrounder;
    public bool _isWicketKeeper;
    public bool _isCaptain;

    /// <summary>
    /// Called by the squad screen before its first refresh.
    /// </summary>
    public void MyAwake()
    {
        if (baseBar == null)
            baseBar = GetComponent<Image>();
        if (playerNameText == null)
            playerNameText = GetComponentInChildren<Text>();
    }

    public void refreshData(int index, Team team)
    {
        this.index = index;
        this.team = team;
        p = team.rosterPlayerInfos[index];
        _shortname = p.name;
        _isRightHanded = p.isRightHanded;
        _isRighthandedbowler = p.isRightHandedBowler;
        _isBatsman = p.role == "BATSMAN";
        _isBowler = p.role == "BOWLER";
        _isAllrounder = p.role == "ALL_ROUNDER";
        _isWicketKeeper = p.role == "KEEPER";
        _isCaptain = team.captainPlayerInfo == p;
        playerNameText.text = (p.name + (_isCaptain ? " (C)" : "")).ToUpper();
    }

    public void OnClick()
    {
        if (PlayerCustomization.pc == null)
            return;
        PlayerCustomization.pc.selectedPlayer = this;
        for (int i = 0; i < PlayerCustomization.pc.yourteam.Length; i++)
            PlayerCustomization.pc.yourteam[i].baseBar.sprite = PlayerCustomization.pc.barDeselect;
        for (int i = 0; i < PlayerCustomization.pc.oppteam.Length; i++)
            PlayerCustomization.pc.oppteam[i].baseBar.sprite = PlayerCustomization.pc.barDeselect;
        baseBar.sprite = PlayerCustomization.pc.barSelect;
    }
}
