using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tournament's match list and points table. Each card is one match of the stages made so far;
/// the user's next match is the one open to play, and the other teams' matches before it are
/// simulated when it starts. The table ranks every group by points with wins, losses, ties and net
/// run rate.
/// </summary>
public class TournamentMatchSelectionScrollView : MonoBehaviour
{
    public static TournamentMatchSelectionScrollView instance;

    /// <summary>
    /// When false the list shows the user's next match without opening it.
    /// </summary>
    public static bool activateUserMatch = true;

    public bool hasSavedData;

    public GameObject item;
    public RectTransform scrollContent;
    public float itemHeight = 110f;

    [Header("Points Table")]
    public GameObject PointsTable;
    public GameObject PoolContent;
    public GameObject teamPoint;

    [Header("Stages")]
    public GameObject stagesPanel;
    public Text stageText;
    public Text resultText;

    public List<TournamentMatch> matchViews = new List<TournamentMatch>();

    /// <summary>
    /// Tournament matches are limited-overs matches of their own mode (the match scene shows the
    /// tournament's name for it), over the tournaments' over limits.
    /// </summary>
    public static GameMode tournamentMode = new GameMode("TournamentBlitz", Mode.FULLGAME, new Mode[] { Mode.FULLGAME }, 0,
        new int[] { 2, 5, 10, 20 }, 0, new int[] { 1, 1, 2, 4 },
        new int[] { 3, 5, 10, 10 }, new int[] { 1, 1, 1, 2 }, new int[] { 0, 1, 1, 1 },
        new int[] { 1, 1, 1, 2 }, new int[] { 0, 1, 1, 2 }, new int[] { 0, 1, 1, 2 }, true);

    void Awake()
    {
        instance = this;
    }

    CurrentTournamentConfig config
    {
        get { return TournamentManager.instance.currentTournamentConfig; }
    }

    public void ClearOldElement()
    {
        for (int i = scrollContent.childCount - 1; i >= 0; i--)
        {
            Destroy(scrollContent.GetChild(i).gameObject);
        }
        matchViews.Clear();
    }

    /// <summary>
    /// Builds one card per match made so far (count is the number of matches the tournament will
    /// have, which sizes the list), opens the user's next match and refreshes the table.
    /// </summary>
    public void InitializeList(int count)
    {
        ClearOldElement();
        config.userGroupNumber = config.findUserGroup();
        if (!config.isTournamentWon)
        {
            config.isTournamentActive = true;
        }
        TournamentManager.instance.isTournamentModeActive = true;
        PlayerPrefs.SetString("LastPLayedTournament", config.name);

        int next = config.advanceToUserMatch();
        List<MatchData> all = config.getAllMatches();
        for (int i = 0; i < all.Count; i++)
        {
            MatchData md = all[i];
            GameObject element = Instantiate(item, scrollContent);
            element.SetActive(true);
            element.name = "Match " + (i + 1);
            TournamentMatch view = element.GetComponent<TournamentMatch>();
            view.index = i;
            view.isUserMatch = config.isUserMatch(md);
            view.isMatchCompleted = md.isMatchCompleted;
            view.isMatchUnlocked = md.isMatchCompleted || (i == next && activateUserMatch && !config.isUserEliminated);
            view.isMatchActive = i == next && view.isMatchUnlocked;
            md.isUserMatch = view.isUserMatch;
            md.isMatchUnlocked = view.isMatchUnlocked;
            md.isMatchActive = view.isMatchActive;

            // The user's team is always shown on the left.
            bool userIsB = view.isUserMatch && md.TeamB.teamName == config.userTeam.teamName;
            GroupTeam left = userIsB ? md.TeamB : md.TeamA;
            GroupTeam right = userIsB ? md.TeamA : md.TeamB;
            view.userTeamText.text = left.teamName;
            view.matchTeamText.text = right.teamName;
            view.userTeamImage.sprite = Resources.Load<Sprite>("Flags/" + left.teamName);
            view.matchTeamImage.sprite = Resources.Load<Sprite>("Flags/" + right.teamName);
            view.groupName.text = i < config.matcheData.Count ? groupOf(md) : config.getStageName(i);
            if (md.isMatchCompleted)
            {
                view.winningTeamText.text = md.isTied || md.winningTeam == null ? "MATCH TIED" : md.winningTeam.teamName + " WON";
            }
            else
            {
                view.winningTeamText.text = "";
            }

            if (i < config.tournamentMatches.Count)
            {
                view.momPLayerName = config.tournamentMatches[i].momPLayerName;
                view.momPoints = config.tournamentMatches[i].momPoints;
                config.tournamentMatches[i].setData(view);
            }
            else
            {
                TournamentManager.instance.addMatchInConfig(view);
            }
            matchViews.Add(view);
        }
        scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, Mathf.Max(count, all.Count) * itemHeight);

        UpdatePointsTable();
        showResult();
        TournamentManager.instance.saveCurrentTournamentConfig();
    }

    string groupOf(MatchData md)
    {
        foreach (Group g in config.tournamentPoolGroup)
        {
            if (g.teams.Exists(t => t.teamName == md.TeamA.teamName))
                return g.groupName;
        }
        return "";
    }

    void showResult()
    {
        if (config.isTournamentWon)
        {
            resultText.text = config.userTeam.teamName + " WON THE " + config.name.ToUpper() + "\nMAN OF THE TOURNAMENT: " + TournamentManager.instance.getManOfTheTournament();
        }
        else if (config.isUserEliminated)
        {
            resultText.text = config.userTeam.teamName + " IS OUT OF THE " + config.name.ToUpper();
        }
        else
        {
            resultText.text = "";
        }
    }

    /// <summary>
    /// Shows the stage the tournament is in.
    /// </summary>
    public void DisplayStages()
    {
        stagesPanel.SetActive(true);
        List<MatchData> all = config.getAllMatches();
        int next = config.getNextUserMatchIndex();
        stageText.text = config.getStageName(next >= 0 ? next : all.Count - 1);
    }

    public void ClearOldPointsElement()
    {
        for (int i = PoolContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(PoolContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Ranks each group by points (ScheduleGenerator's rules) and lists its rows, group after group.
    /// </summary>
    public void UpdatePointsTable()
    {
        ClearOldPointsElement();
        config.teamPoints = new List<TeamPointData>();
        config.groupTeamPoints = new List<GroupTeamPoints>();
        foreach (Group g in config.tournamentPoolGroup)
        {
            g.updateAllValues();
            GroupTeamPoints gtp = new GroupTeamPoints();
            for (int r = 0; r < g.teams.Count; r++)
            {
                GroupTeam gt = g.getTeamRanked(r);
                TeamPointData data = new TeamPointData();
                data.teamRank = r + 1;
                data.teamName = gt.teamName;
                data.TeamFlag = Resources.Load<Sprite>("Flags/" + gt.teamName);
                data.matchesPlayed = gt.played;
                data.matchesWon = gt.wins;
                data.matchesLost = gt.losses;
                data.matchesTied = gt.ties;
                data.teamPoints = gt.points;
                data.netRunRate = gt.nrr;
                gtp.tempTeamPoints.Add(data);
                config.teamPoints.Add(data);

                GameObject row = Instantiate(teamPoint, PoolContent.transform);
                row.SetActive(true);
                TeamPoints view = row.GetComponent<TeamPoints>();
                view.teamRank.text = data.teamRank.ToString();
                view.TeamFlag.sprite = data.TeamFlag;
                view.teamName.text = data.teamName;
                view.matchesPlayed.text = data.matchesPlayed.ToString();
                view.matchesWon.text = data.matchesWon.ToString();
                view.matchesLost.text = data.matchesLost.ToString();
                view.matchesTied.text = data.matchesTied.ToString();
                view.teamPoints.text = data.teamPoints.ToString();
                view.netRunRate.text = double.IsNaN(data.netRunRate) ? "-" : data.netRunRate.ToString("0.000");
            }
            config.groupTeamPoints.Add(gtp);
        }
    }

    public void ShowPointsTable()
    {
        PointsTable.SetActive(true);
    }

    public void HidePointsTable()
    {
        PointsTable.SetActive(false);
    }

    /// <summary>
    /// Starts the user's match at index: the other teams' matches before it are simulated, the
    /// match is set up from the tournament's choices and the squad screen opens, which goes on to
    /// the stadium and the match.
    /// </summary>
    public void PlayMatch(int index)
    {
        config.simulateMatchesBefore(index);
        MatchData md = config.getAllMatches()[index];
        config.currentMatchIndex = index;
        TournamentManager.instance.selectedMatchIdentifier(matchViews[index], index);

        string opponent = md.TeamA.teamName == config.userTeam.teamName ? md.TeamB.teamName : md.TeamA.teamName;
        Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(config.userTeam.teamName);
        Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(opponent);
        Match.mmd.gameMode = tournamentMode;
        Match.mmd.noOfOvers = config.oversInMatch;
        Match.mmd.difficulty = config.difficulty;
        Match.mmd.gameMode.difficultyD = Difficulty.getDifficulty(Match.mmd.difficulty, Match.mmd.gameMode.allowedDifficulties);
        Match.mmd.gameMode.mode = Mode.FULLGAME;
        int overIndex = Mathf.Max(0, System.Array.IndexOf(Match.mmd.gameMode.allowedOvers, config.oversInMatch));
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[overIndex];
        Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[overIndex];
        Match.mmd.isMultiplayerMatch = false;
        Match.mmd.matchUniqueKey = MyMath.getUniqueKey();
        TournamentManager.instance.saveCurrentTournamentConfig();
        UpdatePointsTable();

        LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive(true);
        PlayerCustomization.pc.showSquadScreen(true, false, delegate () { loadGameScene(); }, false);
    }

    void loadGameScene()
    {
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }
}
