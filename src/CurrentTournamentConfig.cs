using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tournament being played: the config of its card, the user's choices, the groups and every
/// stage's matches with their results. TournamentManager saves it as JSON under "newTempTour_" plus
/// its name.
/// </summary>
[Serializable]
public class CurrentTournamentConfig
{
    public string type;
    public string name;
    public string imageName;
    public string description;
    public string unlockedDescription;
    public bool lockedUnlockedStatus;
    public int noOfGroups;
    public int pairMatchCount = 1;
    public int noOfStages;
    public int tourPlayAgainCount;
    public int matchesCount;
    public int[] overLimit;
    public string touramentId;

    public bool isTournamentActive;
    public bool isTournamentWon;
    public bool isPurchased;

    public Team userTeam;
    public string difficulty;
    public int oversInMatch;
    public StadiumName selectedStadiumName;
    public PitchType stadiumPitchCondition;
    public MatchTime stadiumMatchCondition;

    public string[] tournamentTeamNames;
    public List<Team> tournamentTeams = new List<Team>();
    public List<Team> tempTeams = new List<Team>();
    public List<TournamentMatchData> tournamentMatches = new List<TournamentMatchData>();

    public int userGroupNumber;
    public int currentMatchIndex;
    public int currentStage;

    public bool activateQtrFinals;
    public bool isQtrGenerated;
    public bool activateSemiFinals;
    public bool isSemiFinalsGenerated;
    public bool activateFinals;
    public bool isFinalsGenerated;
    public Group[] tournamentPoolGroup;
    public List<Group> tournamentQtrGroup = new List<Group>();
    public Group tournamentSemiGroup;
    public Group tournamentFinalTeamGroup;
    public List<MatchData> matcheData = new List<MatchData>();
    public List<MatchData> qtrMatcheData = new List<MatchData>();
    public List<MatchData> semiFinalMatcheData = new List<MatchData>();
    public MatchData finalMatcheData;

    public bool isActiveQualifier1;
    public bool isQualifierGenerator1;
    public Group tournamentQualifierGroup1;
    public List<MatchData> Qaulifier1MatchData = new List<MatchData>();

    public bool isActiveQualifier2;
    public bool isQualifierGenerator2;
    public Group tournamentQualifierGroup2;
    public List<MatchData> Qaulifier2MatchData = new List<MatchData>();

    public bool isActiveEliminator;
    public bool isEliminatorGenerator;
    public Group tournamentEliminatorGroup;
    public List<MatchData> EliminatorMatchData = new List<MatchData>();

    public List<string> matches = new List<string>();
    public List<TeamPointData> teamPoints = new List<TeamPointData>();
    public List<GroupTeamPoints> groupTeamPoints = new List<GroupTeamPoints>();

    /// <summary>
    /// Set when the user's team is out of the tournament (not qualified or beaten in a knockout).
    /// </summary>
    public bool isUserEliminated;

    /// <summary>
    /// Takes the card's config and saved state. A card with no groups yet starts a fresh group stage
    /// from its teams.
    /// </summary>
    public void setData(Tournament t)
    {
        type = t.type;
        name = t.name;
        imageName = t.imageName;
        description = t.description;
        unlockedDescription = t.unlockedDescription;
        lockedUnlockedStatus = t.lockedUnlockedStatus;
        noOfGroups = t.noOfGroups;
        pairMatchCount = t.pairMatchCount;
        noOfStages = t.noOfStages;
        tourPlayAgainCount = t.tourPlayAgainCount;
        matchesCount = t.matchesCount;
        overLimit = t.overLimit;
        touramentId = t.touramentId;
        isTournamentActive = t.isTournamentActive;
        isTournamentWon = t.isTournamentWon;
        isPurchased = t.isPurchased;
        difficulty = t.difficulty;
        oversInMatch = t.oversInMatch;
        selectedStadiumName = t.selectedStadiumName;
        stadiumPitchCondition = t.stadiumPitchCondition;
        stadiumMatchCondition = t.stadiumMatchCondition;
        tournamentTeamNames = t.tournamentTeamNames;
        tournamentTeams = new List<Team>(t.tournamentTeams);
        if (t.userTeam != null && !string.IsNullOrEmpty(t.userTeam.teamName))
            userTeam = t.userTeam;

        // A card with no groups, or whose last run was lost, starts a new run.
        if (t.tournamentPoolGroup == null || t.tournamentPoolGroup.Length == 0 || t.matcheData == null || t.matcheData.Count == 0 || PlayerPrefs.GetInt(t.name.ToUpper()) == 1)
        {
            createGroupStage(t.tournamentTeams, t.noOfGroups, t.pairMatchCount);
            return;
        }
        isUserEliminated = false;
        currentStage = t.currentStage;
        tournamentPoolGroup = t.tournamentPoolGroup;
        tournamentQtrGroup = t.tournamentQtrGroup;
        tournamentSemiGroup = t.tournamentSemiGroup;
        tournamentFinalTeamGroup = t.tournamentFinalTeamGroup;
        matcheData = t.matcheData;
        qtrMatcheData = t.qtrMatcheData;
        semiFinalMatcheData = t.semiMatcheData;
        finalMatcheData = t.finalMatcheData;
        activateQtrFinals = t.activateQtrFinals;
        isQtrGenerated = t.isQtrGenerated;
        activateSemiFinals = t.activateSemiFinals;
        isSemiFinalsGenerated = t.isSemiFinalsGenerated;
        activateFinals = t.activateFinals;
        isFinalsGenerated = t.isFinalsGenerated;
        isActiveQualifier1 = t.isActiveQualifier1;
        isQualifierGenerator1 = t.isQualifierGenerator1;
        tournamentQualifierGroup1 = t.tournamentQualifierGroup1;
        Qaulifier1MatchData = t.Qaulifier1MatchData;
        isActiveQualifier2 = t.isActiveQualifier2;
        isQualifierGenerator2 = t.isQualifierGenerator2;
        tournamentQualifierGroup2 = t.tournamentQualifierGroup2;
        Qaulifier2MatchData = t.Qaulifier2MatchData;
        isActiveEliminator = t.isActiveEliminator;
        isEliminatorGenerator = t.isEliminatorGenerator;
        tournamentEliminatorGroup = t.tournamentEliminatorGroup;
        EliminatorMatchData = t.EliminatorMatchData;
        matches = t.matches;
        teamPoints = t.teamPoints;
        groupTeamPoints = t.groupTeamPoints;
        tournamentMatches = t.tournamentMatches;
    }

    /// <summary>
    /// A fresh run: the teams are dealt in their listed order into noOfGroups groups of equal size,
    /// each group gets its round robin, and the group matches are played in turn across the groups.
    /// </summary>
    public void createGroupStage(List<Team> teams, int noOfGroups, int pairMatchCount)
    {
        this.noOfGroups = Mathf.Max(1, noOfGroups);
        this.pairMatchCount = pairMatchCount;
        currentStage = 1;
        currentMatchIndex = 0;
        isTournamentWon = false;
        isUserEliminated = false;
        activateQtrFinals = isQtrGenerated = activateSemiFinals = isSemiFinalsGenerated = activateFinals = isFinalsGenerated = false;
        isActiveQualifier1 = isQualifierGenerator1 = isActiveQualifier2 = isQualifierGenerator2 = isActiveEliminator = isEliminatorGenerator = false;
        tournamentQtrGroup = new List<Group>();
        tournamentSemiGroup = null;
        tournamentFinalTeamGroup = null;
        tournamentQualifierGroup1 = tournamentQualifierGroup2 = tournamentEliminatorGroup = null;
        qtrMatcheData = new List<MatchData>();
        semiFinalMatcheData = new List<MatchData>();
        finalMatcheData = null;
        Qaulifier1MatchData = new List<MatchData>();
        Qaulifier2MatchData = new List<MatchData>();
        EliminatorMatchData = new List<MatchData>();
        tournamentMatches = new List<TournamentMatchData>();

        int perGroup = Mathf.CeilToInt(teams.Count / (float)this.noOfGroups);
        tournamentPoolGroup = new Group[this.noOfGroups];
        for (int g = 0; g < this.noOfGroups; g++)
        {
            List<Team> groupTeams = teams.GetRange(Mathf.Min(g * perGroup, teams.Count), Mathf.Max(0, Mathf.Min(perGroup, teams.Count - g * perGroup)));
            tournamentPoolGroup[g] = Group.createGroup(groupTeams, g, pairMatchCount);
        }

        matcheData = new List<MatchData>();
        for (int round = 0; ; round++)
        {
            bool added = false;
            for (int g = 0; g < tournamentPoolGroup.Length; g++)
            {
                List<MatchData> fixture = tournamentPoolGroup[g].matchFixture.matcheData;
                if (round < fixture.Count)
                {
                    matcheData.Add(fixture[round]);
                    added = true;
                }
            }
            if (!added)
                break;
        }
        matches = new List<string>();
        foreach (MatchData md in matcheData)
            matches.Add(md.TeamA.teamName + " v " + md.TeamB.teamName);
        teamPoints = new List<TeamPointData>();
        groupTeamPoints = new List<GroupTeamPoints>();
        // A new run clears the lost mark that the card reads under its upper-case name.
        if (!string.IsNullOrEmpty(name))
            PlayerPrefs.DeleteKey(name.ToUpper());
    }

    bool isLeague()
    {
        return type == "LEAGUE";
    }

    /// <summary>
    /// Every match generated so far, in playing order; a card's index is its place here.
    /// </summary>
    public List<MatchData> getAllMatches()
    {
        List<MatchData> all = new List<MatchData>(matcheData);
        all.AddRange(qtrMatcheData);
        all.AddRange(Qaulifier1MatchData);
        all.AddRange(EliminatorMatchData);
        all.AddRange(Qaulifier2MatchData);
        all.AddRange(semiFinalMatcheData);
        if (activateFinals && finalMatcheData != null && finalMatcheData.TeamA != null)
            all.Add(finalMatcheData);
        return all;
    }

    public string getStageName(int index)
    {
        int n = matcheData.Count;
        if (index < n) return tournamentPoolGroup.Length > 1 ? "GROUP STAGE" : "LEAGUE STAGE";
        if (index < (n += qtrMatcheData.Count)) return "QUARTER FINAL";
        if (index < (n += Qaulifier1MatchData.Count)) return "QUALIFIER 1";
        if (index < (n += EliminatorMatchData.Count)) return "ELIMINATOR";
        if (index < (n += Qaulifier2MatchData.Count)) return "QUALIFIER 2";
        if (index < (n += semiFinalMatcheData.Count)) return "SEMI FINAL";
        return "FINAL";
    }

    public bool isUserMatch(MatchData md)
    {
        return userTeam != null && md.TeamA != null && md.TeamB != null && (md.TeamA.teamName == userTeam.teamName || md.TeamB.teamName == userTeam.teamName);
    }

    /// <summary>
    /// The group that holds the user's team (0 when the team is in none).
    /// </summary>
    public int findUserGroup()
    {
        for (int g = 0; g < tournamentPoolGroup.Length; g++)
        {
            foreach (GroupTeam gt in tournamentPoolGroup[g].teams)
            {
                if (userTeam != null && gt.teamName == userTeam.teamName)
                    return g;
            }
        }
        return 0;
    }

    /// <summary>
    /// The index of the user's next match to play, or -1 when none is left.
    /// </summary>
    public int getNextUserMatchIndex()
    {
        List<MatchData> all = getAllMatches();
        for (int i = 0; i < all.Count; i++)
        {
            if (isUserMatch(all[i]) && !all[i].isMatchCompleted)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Plays out every other team's match that comes before index, moving the stages on as they end.
    /// </summary>
    public void simulateMatchesBefore(int index)
    {
        for (int i = 0; i < index && i < getAllMatches().Count; i++)
        {
            MatchData md = getAllMatches()[i];
            if (!md.isMatchCompleted && !isUserMatch(md))
                simulateMatch(i);
        }
    }

    void simulateMatch(int i)
    {
        if (i < matcheData.Count)
            matcheData[i].simulate(i);
        else
            simulateKnockout(getAllMatches()[i]);
        updateStages();
    }

    /// <summary>
    /// When the user's team has no match to play yet (its group matches done while others are
    /// left, or it is out), the other matches are played out until one is its turn or the cup is
    /// decided. Returns the user's next match, -1 when there is none.
    /// </summary>
    public int advanceToUserMatch()
    {
        int next = getNextUserMatchIndex();
        while (next == -1 && isTournamentActive)
        {
            bool played = false;
            for (int i = 0; i < getAllMatches().Count; i++)
            {
                MatchData md = getAllMatches()[i];
                if (!md.isMatchCompleted && !isUserMatch(md))
                {
                    simulateMatch(i);
                    played = true;
                }
            }
            next = getNextUserMatchIndex();
            if (!played)
                break;
        }
        return next;
    }

    /// <summary>
    /// A knockout match is simulated as a group match is (MatchData.simulate): either side may win,
    /// 10 to 25 runs an over; it can't end in a tie.
    /// </summary>
    void simulateKnockout(MatchData md)
    {
        md.isMatchCompleted = true;
        bool didTeamAWon = UnityEngine.Random.Range(0, 10) > 5;
        float teamARuns = (int)(oversInMatch * UnityEngine.Random.Range(10.0f, 25.0f));
        int balls = oversInMatch * 6;
        int diff = UnityEngine.Random.Range(1, 10);
        RunRateInfo rrfA = new RunRateInfo(didTeamAWon ? teamARuns - diff : teamARuns + diff, teamARuns, balls, balls);
        md.setResult(false, didTeamAWon, md.TeamA.getTeam(), md.TeamB.getTeam(), rrfA, RunRateInfo.getRunRateInfoForOpponent(rrfA));
    }

    /// <summary>
    /// The result of the user's match at currentMatchIndex, with the run rates of the user's team
    /// read from its innings.
    /// </summary>
    public void setUserMatchResult(bool isTied, bool userWon)
    {
        Team user = Match.mmd.yourTeam;
        RunRateInfo rrUser = new RunRateInfo(user.bowlingInnings1.overManager.totalRuns, user.battingInnings1.overManager.totalRuns, user.battingInnings1.overManager.TotalBallsBowled, user.bowlingInnings1.overManager.TotalBallsBowled);
        setUserMatchResult(isTied, userWon, rrUser);
        if (!isTied && currentMatchIndex < tournamentMatches.Count)
        {
            TournamentManager.instance.getMomName(userWon ? Match.mmd.yourTeam : Match.mmd.opponentTeam);
        }
        TournamentManager.instance.saveCurrentTournamentConfig();
    }

    public void setUserMatchResult(bool isTied, bool userWon, RunRateInfo rrUser)
    {
        MatchData md = getAllMatches()[currentMatchIndex];
        bool userIsA = md.TeamA.teamName == userTeam.teamName;
        RunRateInfo rrA = userIsA ? rrUser : RunRateInfo.getRunRateInfoForOpponent(rrUser);
        md.isMatchCompleted = true;
        md.isMatchActive = false;
        md.setResult(isTied, userIsA ? userWon : !userWon, md.TeamA.getTeam(), md.TeamB.getTeam(), rrA, RunRateInfo.getRunRateInfoForOpponent(rrA));
        if (currentMatchIndex < tournamentMatches.Count)
            tournamentMatches[currentMatchIndex].isMatchCompleted = true;
        updateStages();
    }

    static bool allCompleted(List<MatchData> list)
    {
        if (list.Count == 0) return false;
        foreach (MatchData md in list)
            if (!md.isMatchCompleted) return false;
        return true;
    }

    /// <summary>
    /// A knockout that ends level goes to the higher-placed side, which is always TeamA.
    /// </summary>
    static GroupTeam winnerOf(MatchData md)
    {
        return md.isTied || md.winningTeam == null ? md.TeamA : (md.winningTeam.teamName == md.TeamA.teamName ? md.TeamA : md.TeamB);
    }

    static GroupTeam loserOf(MatchData md)
    {
        return winnerOf(md) == md.TeamA ? md.TeamB : md.TeamA;
    }

    static List<Team> teamsOf(List<GroupTeam> list)
    {
        List<Team> teams = new List<Team>();
        foreach (GroupTeam gt in list)
            teams.Add(gt.getTeam());
        return teams;
    }

    /// <summary>
    /// The teams that go through from the groups: the best `count` in all, as many from each group,
    /// listed rank by rank across the groups (A1, B1, A2, B2 …).
    /// </summary>
    List<GroupTeam> qualifiedFromGroups(int count)
    {
        int perGroup = Mathf.Max(1, count / tournamentPoolGroup.Length);
        List<GroupTeam> qualified = new List<GroupTeam>();
        foreach (Group g in tournamentPoolGroup)
            g.updateAllValues();
        for (int r = 0; r < perGroup; r++)
        {
            foreach (Group g in tournamentPoolGroup)
            {
                if (r < g.teams.Count)
                    qualified.Add(new GroupTeam(g.getTeamRanked(r).teamName));
            }
        }
        return qualified;
    }

    List<MatchData> knockout(List<GroupTeam> teams, int grpNo, out Group group, bool isFinal)
    {
        group = Group.createQtrGroup(teamsOf(teams), grpNo);
        if (isFinal)
            group.generateFinalMatches(group.teams);
        else
            group.generateSemiFinalMatches(group.teams);
        return group.matchFixture.matcheData;
    }

    /// <summary>
    /// Moves the tournament on when the stage in play is over: the groups send their best teams to
    /// the knockouts (quarter finals, semi finals, final as noOfStages gives, or a league's
    /// play-offs), each knockout sends its winners on, and the final decides the cup. The user's
    /// team going out ends the run as lost.
    /// </summary>
    public void updateStages()
    {
        if (currentStage == 1 && allCompleted(matcheData))
        {
            if (isLeague())
            {
                List<GroupTeam> top = qualifiedFromGroups(4);
                tournamentQualifierGroup1 = Group.createQtrGroup(teamsOf(top), 0);
                tournamentQualifierGroup1.generateQualifier1Matches(tournamentQualifierGroup1.teams);
                Qaulifier1MatchData = tournamentQualifierGroup1.matchFixture.matcheData;
                tournamentEliminatorGroup = Group.createQtrGroup(teamsOf(top), 1);
                tournamentEliminatorGroup.generateEliminatorMatches(tournamentEliminatorGroup.teams);
                EliminatorMatchData = tournamentEliminatorGroup.matchFixture.matcheData;
                isActiveQualifier1 = isQualifierGenerator1 = isActiveEliminator = isEliminatorGenerator = true;
                currentStage = 2;
                checkUserStillIn(top);
            }
            else
            {
                int qualifiers = 1 << Mathf.Max(1, noOfStages - 1);
                List<GroupTeam> top = qualifiedFromGroups(qualifiers);
                if (top.Count >= 8 && tournamentPoolGroup.Length >= 2)
                {
                    Group a = Group.createQtrGroup(teamsOf(top.FindAll(t => tournamentPoolGroup[0].teams.Exists(x => x.teamName == t.teamName))), 0);
                    Group b = Group.createQtrGroup(teamsOf(top.FindAll(t => tournamentPoolGroup[1].teams.Exists(x => x.teamName == t.teamName))), 1);
                    a.generateQtrMatches(a.teams, b.teams);
                    tournamentQtrGroup = new List<Group> { a, b };
                    qtrMatcheData = a.matchFixture.matcheData;
                    activateQtrFinals = isQtrGenerated = true;
                }
                else if (top.Count >= 4)
                {
                    semiFinalMatcheData = knockout(top, 0, out tournamentSemiGroup, false);
                    activateSemiFinals = isSemiFinalsGenerated = true;
                }
                else
                {
                    finalMatcheData = knockout(top, 0, out tournamentFinalTeamGroup, true)[0];
                    activateFinals = isFinalsGenerated = true;
                }
                currentStage = 2;
                checkUserStillIn(top);
            }
        }
        else if (activateQtrFinals && !isSemiFinalsGenerated && allCompleted(qtrMatcheData))
        {
            List<GroupTeam> winners = qtrMatcheData.ConvertAll(winnerOf);
            semiFinalMatcheData = knockout(winners, 0, out tournamentSemiGroup, false);
            activateSemiFinals = isSemiFinalsGenerated = true;
            currentStage++;
            checkUserStillIn(winners);
        }
        else if (isActiveQualifier1 && !isQualifierGenerator2 && allCompleted(Qaulifier1MatchData) && allCompleted(EliminatorMatchData))
        {
            List<GroupTeam> q2 = new List<GroupTeam> { loserOf(Qaulifier1MatchData[0]), winnerOf(EliminatorMatchData[0]) };
            tournamentQualifierGroup2 = Group.createQtrGroup(teamsOf(q2), 0);
            tournamentQualifierGroup2.generateQualifier2Matches(tournamentQualifierGroup2.teams);
            Qaulifier2MatchData = tournamentQualifierGroup2.matchFixture.matcheData;
            isActiveQualifier2 = isQualifierGenerator2 = true;
            currentStage++;
            checkUserStillIn(new List<GroupTeam> { winnerOf(Qaulifier1MatchData[0]), q2[0], q2[1] });
        }
        else if (!isFinalsGenerated && ((isSemiFinalsGenerated && allCompleted(semiFinalMatcheData)) || (isQualifierGenerator2 && allCompleted(Qaulifier2MatchData))))
        {
            List<GroupTeam> finalists = isQualifierGenerator2
                ? new List<GroupTeam> { winnerOf(Qaulifier1MatchData[0]), winnerOf(Qaulifier2MatchData[0]) }
                : semiFinalMatcheData.ConvertAll(winnerOf);
            finalMatcheData = knockout(finalists, 0, out tournamentFinalTeamGroup, true)[0];
            activateFinals = isFinalsGenerated = true;
            currentStage++;
            checkUserStillIn(finalists);
        }
        else if (isFinalsGenerated && finalMatcheData != null && finalMatcheData.isMatchCompleted && isTournamentActive)
        {
            isTournamentActive = false;
            isTournamentWon = !isUserEliminated && winnerOf(finalMatcheData).teamName == userTeam.teamName;
            if (isTournamentWon)
            {
                TournamentManager.instance.tournamentWonInLastMatch = true;
                PlayerPrefs.DeleteKey(name.ToUpper());
            }
            else
            {
                PlayerPrefs.SetInt(name.ToUpper(), 1);
            }
            return;
        }
        else
        {
            return;
        }
        // A stage was made: it may already be decided when the user is out.
        updateStages();
    }

    void checkUserStillIn(List<GroupTeam> goingThrough)
    {
        if (isUserEliminated || goingThrough.Exists(t => t.teamName == userTeam.teamName))
            return;
        isUserEliminated = true;
        PlayerPrefs.SetInt(name.ToUpper(), 1);
    }
}
