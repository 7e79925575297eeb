using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The team strategy: the batting order, the bowling order and each bowler's field plan (chosen on
/// FieldViewMainMenu's radar). Confirming writes the orders into the team and the opening bowler's
/// plan into the match.
/// </summary>
public class TeamStrategyScreen : MonoBehaviour
{
    public static TeamStrategyScreen instance;

    public GameObject batsmanReOrderPanelGO;
    public GameObject bowlersReOrderPanelGO;
    public GameObject confirmTeamGO;
    public Image ftueBG;
    public Transform ftueParentLeft;
    public Transform ftueParentRight;
    public Transform myParentTransform;

    /// <summary>
    /// A bowler of the strategy and the field arrangement set for him.
    /// </summary>
    [Serializable]
    public class StrategyBowler
    {
        public string keyName;
        public string name;
        public int fieldPlan;

        public void setFieldPLan(int arrangementIndex)
        {
            fieldPlan = arrangementIndex;
        }
    }

    public Team team;
    public List<PlayerInfo> battingOrder = new List<PlayerInfo>();
    public List<StrategyBowler> bowlers = new List<StrategyBowler>();
    public StrategyBowler selectedBowler;

    UnityAction onConfirm;
    // The multiplayer team's strategy, whose steps the multiplayer guide shows.
    bool isMultiplayerTeam;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the strategy of this team: its roster order and its bowlers, each with the field
    /// arrangement the field manager starts with.
    /// </summary>
    public void show(Team team, UnityAction onConfirm, bool isMultiplayerTeam = false)
    {
        this.team = team;
        this.onConfirm = onConfirm;
        this.isMultiplayerTeam = isMultiplayerTeam;
        battingOrder = new List<PlayerInfo>(team.rosterPlayerInfos);
        bowlers.Clear();
        foreach (string keyName in team.bowlingOrder)
        {
            PlayerInfo p = Array.Find(team.rosterPlayerInfos, x => x.keyName == keyName);
            if (p == null) continue;
            StrategyBowler b = new StrategyBowler();
            b.keyName = p.keyName;
            b.name = p.name;
            b.fieldPlan = FieldManagerMainMenu.fm.activeIndex;
            bowlers.Add(b);
        }
        selectedBowler = bowlers.Count > 0 ? bowlers[0] : null;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks the bowler whose field plan is shown on the radar; hiding the radar saves the plan
    /// to him.
    /// </summary>
    public void selectBowler(int index)
    {
        selectedBowler = bowlers[index];
        FieldViewMainMenu.instance.showFieldRadar(selectedBowler.fieldPlan);
        if (isMultiplayerTeam)
        {
            MpMainMenuFTUE.instance.fieldSelectionBtnClicked();
        }
    }

    /// <summary>
    /// A batsman dragged from one place of the batting order and dropped at another.
    /// </summary>
    public void moveBatsman(int from, int to)
    {
        PlayerInfo p = battingOrder[from];
        battingOrder.RemoveAt(from);
        battingOrder.Insert(to, p);
        if (isMultiplayerTeam && !MpMainMenuFTUE.instance.mpTSBatsman_OnlyOnce)
        {
            MpMainMenuFTUE.instance.mpTSBatsman_OnlyOnce = true;
            MpMainMenuFTUE.instance.batsmanReorderingDone();
            MpMainMenuFTUE.instance.showFieldSelectionBtn();
        }
    }

    /// <summary>
    /// A bowler dragged from one place of the bowling order and dropped at another.
    /// </summary>
    public void moveBowler(int from, int to)
    {
        StrategyBowler b = bowlers[from];
        bowlers.RemoveAt(from);
        bowlers.Insert(to, b);
        if (isMultiplayerTeam)
        {
            MpMainMenuFTUE.instance.fieldSelectionBtnClicked();
        }
    }

    public void confirmTeam()
    {
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
        // The captain keeps his place as captain wherever he now bats.
        PlayerInfo captain = team.captainPlayerInfo;
        team.rosterPlayerInfos = battingOrder.ToArray();
        team.captainIndex = Array.IndexOf(team.rosterPlayerInfos, captain);
        string[] order = new string[bowlers.Count];
        for (int i = 0; i < bowlers.Count; i++)
        {
            order[i] = bowlers[i].keyName;
        }
        team.bowlingOrder = order;
        if (bowlers.Count > 0)
        {
            Match.mmd.currentFeildArrangement = bowlers[0].fieldPlan;
        }
        gameObject.SetActive(false);
        if (isMultiplayerTeam)
        {
            MpMainMenuFTUE.instance.setStrategyClicked();
        }
        if (onConfirm != null)
        {
            onConfirm();
        }
    }
}
