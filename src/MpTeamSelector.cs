using Nakama;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The multiplayer team selector: the team's name, its logo and its XI from the bundled multiplayer players, picked by hand
/// or with auto select under minMaxCriteria's limits; confirming opens the strategy screen, and setting the strategy saves
/// the team. It opens on the saved team (the default strategy until one is saved). The parts the first-time guide lifts
/// above its backdrop and the places it remembers to put them back are here too.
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

    public InputField teamNameInput;
    public Image teamLogo;
    public LogoSelectorDialog logoSelectorDialog;
    public Text selectedCountText;
    /// <summary>
    /// A row of the player list (a Button with a Text); one is made for each player of the pool.
    /// </summary>
    public GameObject playerItem;

    public List<PlayerInfo> players = new List<PlayerInfo>();
    public List<PlayerInfo> selectedPlayers = new List<PlayerInfo>();
    public TeamStrategy teamStrategy;
    List<Text> playerTexts = new List<Text>();

    /// <summary>
    /// Brings the rules panel to the front of its parent before the guide shows it.
    /// </summary>
    public void teamSelectionCriteriaForFTUE()
    {
        teamSelectionCriteria.transform.SetAsLastSibling();
    }

    public void show()
    {
        gameObject.SetActive(true);
        if (players.Count == 0)
        {
            players.AddRange(AllPlayerData.apd.allMPPlayerInfo);
            for (int i = 0; i < players.Count; i++)
            {
                GameObject item = Instantiate(playerItem, selectPlayerGO.transform);
                int index = i;
                item.GetComponent<Button>().onClick.AddListener(() => selectPlayer(index));
                playerTexts.Add(item.GetComponentInChildren<Text>());
                playerTexts[i].text = players[i].name + " (" + players[i].role + ")";
            }
            teamNameInput.onEndEdit.AddListener(editTeamName);
        }
        teamNameInput.text = NkSessionMgr.mgr.profile.team_name;
        teamLogo.sprite = LogoUtil.getLogo(NkSessionMgr.mgr.profile.team_logo);
        DataStorage.fetchTeamAndStrategy(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, delegate (TeamStrategy strategy)
        {
            teamStrategy = strategy ?? TeamStrategy.getDefaultStrategy();
            selectedPlayers.Clear();
            foreach (string keyName in teamStrategy.team)
            {
                selectedPlayers.Add(players.Find(x => x.keyName == keyName));
            }
            refreshSelection();
        }, error => MyDebug._logError("MpTeamSelector: fetchTeamAndStrategy " + error.Message));
        MpMainMenuFTUE.instance.showEditTeam();
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void editTeamName(string teamName)
    {
        DataStorage.updateUserName(NkSessionMgr.mgr._client, teamName, delegate (bool done)
        {
            NkSessionMgr.mgr.profile.team_name = teamName;
            NkSessionMgr.mgr.profile.Dirty();
        }, delegate (INError error)
        {
            NotificationMessage.nm.ComeAndShow("TEAM NAME NOT SAVED: " + error.Message.ToUpper());
        });
        MpMainMenuFTUE.instance.editTeamDone();
        MpMainMenuFTUE.instance.showSelectLogo();
    }

    public void editLogoBtn()
    {
        string current = NkSessionMgr.mgr.profile.team_logo;
        logoSelectorDialog.show(logoSelected, string.IsNullOrEmpty(current) ? LogoUtil.getLogos()[0].name : current);
    }

    void logoSelected(string logoName)
    {
        DataStorage.updateTeamLogo(NkSessionMgr.mgr._client, logoName, delegate (bool done)
        {
            NkSessionMgr.mgr.profile.team_logo = logoName;
            NkSessionMgr.mgr.profile.Dirty();
            teamLogo.sprite = LogoUtil.getLogo(logoName);
        }, error => NotificationMessage.nm.ComeAndShow("TEAM LOGO NOT SAVED"));
        MpMainMenuFTUE.instance.logoSelectionDone();
        MpMainMenuFTUE.instance.showSelectPlayers();
    }

    static int count(List<PlayerInfo> team, string role)
    {
        return team.FindAll(p => p.role == role).Count;
    }

    // A role's limits: keepers, batsmen, bowlers, all-rounders.
    static readonly string[] roles = { "KEEPER", "BATSMAN", "BOWLER", "ALL_ROUNDER" };
    static int[] minimums { get { return new[] { minMaxCriteria.minWicketKeeper, minMaxCriteria.minBatsman, minMaxCriteria.minBowler, minMaxCriteria.minAllRounder }; } }
    static int[] maximums { get { return new[] { minMaxCriteria.maxWicketKeeper, minMaxCriteria.maxBatsman, minMaxCriteria.maxBowler, minMaxCriteria.maxAllRounder }; } }

    /// <summary>
    /// Null when the player can join the XI: it stays within eleven and each role's maximum, and the places left still hold
    /// every role's minimum. Else the reason he is refused.
    /// </summary>
    string refusal(PlayerInfo player)
    {
        List<PlayerInfo> next = new List<PlayerInfo>(selectedPlayers) { player };
        if (next.Count > minMaxCriteria.teamSize)
            return "YOU CAN SELECT ONLY " + minMaxCriteria.teamSize + " PLAYERS";
        int missing = 0;
        for (int r = 0; r < roles.Length; r++)
        {
            if (count(next, roles[r]) > maximums[r])
                return "YOU CAN SELECT MAXIMUM " + maximums[r] + " " + roles[r];
            missing += Mathf.Max(0, minimums[r] - count(next, roles[r]));
        }
        return missing > minMaxCriteria.teamSize - next.Count ? "YOU HAVE TO SELECT THE MINIMUM OF EACH ROLE" : null;
    }

    /// <summary>
    /// A tap on a player of the list: a picked one leaves the XI, another joins it unless the rules refuse him.
    /// </summary>
    public void selectPlayer(int index)
    {
        PlayerInfo player = players[index];
        if (selectedPlayers.Remove(player))
        {
            refreshSelection();
            return;
        }
        string reason = refusal(player);
        if (reason != null)
        {
            NotificationMessage.nm.ComeAndShow(reason);
            return;
        }
        selectedPlayers.Add(player);
        refreshSelection();
        if (minMaxCriteria.isTeamOk(selectedPlayers.ToArray()))
        {
            MpMainMenuFTUE.instance.playerSelectionDone();
            MpMainMenuFTUE.instance.showConfirmTeam();
        }
    }

    /// <summary>
    /// Picks a new XI: the best players (by batting and bowling skill) that the rules let in.
    /// </summary>
    public void autoSelect()
    {
        selectedPlayers.Clear();
        List<PlayerInfo> best = new List<PlayerInfo>(players);
        best.Sort((a, b) => (b.battingSkill + b.bowlingSkill).CompareTo(a.battingSkill + a.bowlingSkill));
        foreach (PlayerInfo p in best)
        {
            if (refusal(p) == null)
                selectedPlayers.Add(p);
        }
        refreshSelection();
        MpMainMenuFTUE.instance.autoSelectionDone();
        MpMainMenuFTUE.instance.playerSelectionDone();
        MpMainMenuFTUE.instance.showConfirmTeam();
    }

    void refreshSelection()
    {
        selectedCountText.text = selectedPlayers.Count + "/" + minMaxCriteria.teamSize + "  WK " + count(selectedPlayers, "KEEPER") + "  BAT "
            + count(selectedPlayers, "BATSMAN") + "  BOWL " + count(selectedPlayers, "BOWLER") + "  AR " + count(selectedPlayers, "ALL_ROUNDER");
    }

    /// <summary>
    /// A full XI goes on to the strategy screen, batting in its order, its bowlers and all-rounders bowling in the saved order
    /// (new ones after), each with his saved field plan.
    /// </summary>
    public void confirmTeam()
    {
        if (!minMaxCriteria.isTeamOk(selectedPlayers.ToArray()))
        {
            NotificationMessage.nm.ComeAndShow("PICK YOUR XI: " + selectedCountText.text);
            return;
        }
        MpMainMenuFTUE.instance.confirmTeamDone();
        List<string> bowlingOrder = teamStrategy.bowling_order.FindAll(k => selectedPlayers.Exists(p => p.keyName == k));
        foreach (PlayerInfo p in selectedPlayers)
        {
            if ((p.role == "BOWLER" || p.role == "ALL_ROUNDER") && !bowlingOrder.Contains(p.keyName))
                bowlingOrder.Add(p.keyName);
        }
        string teamName = NkSessionMgr.mgr.profile.team_name;
        Team team = new Team(teamName, teamName, selectedPlayers.ToArray(), bowlingOrder.ToArray(), null, null, 0, 0, 0, 0, 0);
        InstantiateTeamStrategyScreen.instance.InstantiatePrefab();
        TeamStrategyScreen.instance.show(team, saveTeamAndStrategy, true);
        foreach (TeamStrategyScreen.StrategyBowler bowler in TeamStrategyScreen.instance.bowlers)
        {
            int i = teamStrategy.bowling_order.IndexOf(bowler.keyName);
            if (i >= 0)
                bowler.fieldPlan = teamStrategy.field_arrangement[i];
        }
        if (!MpMainMenuFTUE.instance.mpTSBatsman_OnlyOnce)
        {
            MpMainMenuFTUE.instance.showBatsmanReordering();
        }
    }

    void saveTeamAndStrategy()
    {
        TeamStrategyScreen strategyScreen = TeamStrategyScreen.instance;
        selectedPlayers = new List<PlayerInfo>(strategyScreen.battingOrder);
        teamStrategy = new TeamStrategy()
        {
            team = selectedPlayers.ConvertAll(p => p.keyName),
            bowling_order = strategyScreen.bowlers.ConvertAll(b => b.keyName),
            field_arrangement = strategyScreen.bowlers.ConvertAll(b => b.fieldPlan)
        };
        DataStorage.updateTeamAndStrategy(NkSessionMgr.mgr._client, teamStrategy.bowling_order, teamStrategy.team, teamStrategy.field_arrangement,
            error => NotificationMessage.nm.ComeAndShow("TEAM NOT SAVED: " + error.Message.ToUpper()));
        hide();
        MpMainMenuFTUE.instance.showJoinBtnRoom();
    }
}
