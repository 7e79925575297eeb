/*
 * Models tournament groups and their matches, builds fixtures, and computes standings (points,
 * wins, losses, ties, played and net run rate) from the shared match list in
 * TournamentManager.instance.currentTournamentConfig.matcheData. MatchData.simulate writes a
 * random result into that shared list at a given index and then calls updateAllValues on both
 * teams; each team rescans every completed match by name to rebuild its totals.
 * Group.updateAllValues refreshes every team and ranks them by points into an MSortedList, which
 * getTeamRanked then reads, so updateAllValues has to run before any ranking lookup. GroupMatch
 * keeps a similar result record but compares teams by reference, while MatchData compares them by
 * name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Group
{
    [HideInInspector] public GroupMatch[] matches;
    /// <summary>
    /// Maps group numbers 0 to 5 onto the letters A to F for getGroupIndexInString.
    /// </summary>
    private string[] stringIndex = new string[] { "A", "B", "C", "D", "E", "F" };

    /// <summary>
    /// Filled only by createQtrGroup, which fills it in parallel with teams, so team[i] is the Team
    /// that teams[i] was built from.
    /// </summary>
    public List<Team> team;


    public string groupName;
    public List<GroupTeam> teams;
    /// <summary>
    /// Each generate* call replaces this fixture, and simulateTillMatch indexes into its
    /// matcheData.
    /// </summary>
    public MatchFixture matchFixture;
    public bool isUserGroup;
    /// <summary>
    /// Stays null until updateAllValues runs, so calling getTeamRanked before that throws a
    /// NullReferenceException.
    /// </summary>
    private MSortedList sortedTeamList;
    /// <summary>
    /// Caches the letter returned by the most recent getGroupIndexInString call.
    /// </summary>
    private string index;

    /// <summary>
    /// Replaces any earlier fixture. The MatchFixture constructor builds the schedule from the team
    /// list, the group number and the pair match count.
    /// </summary>
    public void generateMatches(int pairMatchCount, int grpNo, List<GroupTeam> teamsList)
    {
        matchFixture = new MatchFixture(teamsList, grpNo, pairMatchCount);
    }

    public void generateQtrMatches(List<GroupTeam> groupA, List<GroupTeam> groupB)
    {
        matchFixture = new MatchFixture(groupA, groupB);
    }

    public void generateSemiFinalMatches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group);
    }

    /// <summary>
    /// Each qualifier and eliminator method sets exactly one of the three flags to true, and that
    /// flag picks the stage in the MatchFixture constructor.
    /// </summary>
    public void generateQualifier1Matches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group, true, false,false);
    }
    public void generateEliminatorMatches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group, false, true,false);
    }

    public void generateQualifier2Matches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group, false, false, true);
    }

    /// <summary>
    /// Uses the same single-list constructor as generateSemiFinalMatches.
    /// </summary>
    public void generateQualifierEliminatorMatches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group);
    }

    public void generateFinalMatches(List<GroupTeam> group)
    {
        matchFixture = new MatchFixture(group, true);
    }

    /// <summary>
    /// Passes rank straight to MSortedList.getObject, which reads the list built by the most recent
    /// updateAllValues.
    /// </summary>
    public GroupTeam getTeamRanked(int rank)
    {
        return (GroupTeam)sortedTeamList.getObject(rank);
    }

    /// <summary>
    /// Rebuilds the ranking from scratch. Each team first recomputes its totals from the
    /// tournament-wide match list, and is then inserted with its points as the sort key. Capacity
    /// is one more than the team count.
    /// </summary>
    public void updateAllValues()
    {
        sortedTeamList = new MSortedList(teams.Count + 1);
        for (int a = 0; a < teams.Count; a++)
        {
            teams[a].updateAllValues();
            sortedTeamList.Add(teams[a].points, teams[a]);
        }
    }

    /// <summary>
    /// The same index selects the match from this fixture's matcheData and is also passed to
    /// simulate, which writes to currentTournamentConfig.matcheData[index]. Both lists must hold
    /// the same match at that position for the result to land on the selected match.
    /// </summary>
    public void simulateTillMatch(int index)
    {
        matchFixture.matcheData[index].simulate(index);
    }
    /// <summary>
    /// Builds only the GroupTeam entries from the names given. groupName and matchFixture are left
    /// unset.
    /// </summary>
    public static Group createGroup(string[] teams, int pairMatchCount)
    {
        Group newG = new Group();
        newG.teams = new List<GroupTeam>();
        for (int a = 0; a < teams.Length; a++)
        {
            newG.teams.Add(new GroupTeam(teams[a]));
        }

        return newG;
    }

    /// <summary>
    /// Wraps each Team's name in a GroupTeam, names the group by its number, and generates its
    /// fixture right away. For example, grpNo 1 gives "Group B".
    /// </summary>
    public static Group createGroup(List<Team> teams, int grpNo, int pairMatchCount)
    {
        Group newG = new Group();
        newG.teams = new List<GroupTeam>();
        newG.groupName = "Group " + newG.getGroupIndexInString(grpNo);
        for (int a = 0; a < teams.Count; a++)
        {
            newG.teams.Add(new GroupTeam(teams[a].teamName));
        }
        newG.generateMatches(pairMatchCount, grpNo, newG.teams);


        return newG;
    }



    /// <summary>
    /// Keeps both the GroupTeam entries and the original Team objects, and builds no fixture. A
    /// generate* call has to follow before matches exist.
    /// </summary>
    public static Group createQtrGroup(List<Team> teams, int grpNo)
    {
        Group newG = new Group();
        newG.teams = new List<GroupTeam>();
        newG.team = new List<Team>();
        newG.groupName = "Group " + newG.getGroupIndexInString(grpNo); ;
        for (int a = 0; a < teams.Count; a++)
        {
            newG.teams.Add(new GroupTeam(teams[a].teamName));
            newG.team.Add(teams[a]);
        }

        return newG;
    }

    /// <summary>
    /// Numbers 0 to 5 map to "A" to "F", and numbers above 6 fall back to "A". For example, 3 gives
    /// "D" and 9 gives "A". The result is also stored in the index field.
    /// </summary>
    public string getGroupIndexInString(int aIndex)
    {
        if (aIndex > 6)
        {
            index = "A";
        }
        else
        {
            index = stringIndex[aIndex];
        }
        return index;
    }

    public static void serilizeGroup(string name, Group g)
    {
    }

    /// <summary>
    /// Reads the JSON text saved in PlayerPrefs under name and parses it with JsonUtility. That
    /// only fills serializable fields, so sortedTeamList is not restored and updateAllValues must
    /// run before getTeamRanked.
    /// </summary>
    public static Group deserilizeGroup(string name)
    {
        return UnityEngine.JsonUtility.FromJson<Group>(UnityEngine.PlayerPrefs.GetString(name));
    }

}
/// <summary>
/// A group-stage result record. It builds its run-rate data from the teams' innings and identifies
/// teams by object reference.
/// </summary>
[Serializable]
public class GroupMatch
{
    public int matchId;
    public GroupTeam TeamA;
    public GroupTeam TeamB;
    public bool isCompleted = false;
    public bool isTied = false;
    public GroupTeam winningTeam;
    public RunRateInfo rrInfoA;
    public RunRateInfo rrInfoB;


    public GroupMatch(GroupTeam TeamA, GroupTeam TeamB)
    {
        this.TeamA = TeamA;
        this.TeamB = TeamB;
    }

    /// <summary>
    /// Finds which Team object belongs to this match's TeamA by name, then builds TeamA's run-rate
    /// data from that Team's first innings: runs conceded and balls bowled come from
    /// bowlingInnings1, and runs scored and balls faced come from battingInnings1.
    /// </summary>
    public void setResult(bool isTied, bool teamAWon, Team teamA, Team teamB)
    {
        this.isTied = isTied;
        Team tempT;

        // Any name mismatch treats teamB as TeamA's side, without checking that teamB's name
        // actually matches.
        if (teamA.teamName == TeamA.teamName)
        {
            tempT = teamA;
        }
        else
        {
            tempT = teamB;
        }
        rrInfoA = new RunRateInfo(tempT.bowlingInnings1.overManager.totalRuns, tempT.battingInnings1.overManager.totalRuns, tempT.battingInnings1.overManager.TotalBallsBowled, tempT.bowlingInnings1.overManager.TotalBallsBowled);


        // TeamB's figures are TeamA's figures mirrored, so the two sides always add up to the same
        // match totals.
        rrInfoB = RunRateInfo.getRunRateInfoForOpponent(rrInfoA);
        if (!isTied)
        {
            if (teamAWon)
            {
                winningTeam = TeamA;
            }
            else
            {
                winningTeam = TeamB;
            }
        }
        else
        {
            // With no winner, pointsEarned still gives each side 1 because it checks isTied first.
            winningTeam = null;
        }
    }

    /// <summary>
    /// Gives 1 point to each side of a tie, 2 to the winner, and 0 otherwise. The winner check is
    /// by reference, so only the exact GroupTeam object stored as winningTeam gets 2.
    /// </summary>
    public int pointsEarned(GroupTeam t)
    {
        if (isTied)
        {
            return 1;
        }
        else if (t == winningTeam)
        {
            return 2;
        }
        else return 0;
    }

    /// <summary>
    /// Compares by reference and returns null for a team that is not one of this match's two
    /// objects.
    /// </summary>
    public RunRateInfo getNetRunRateInfoForTeam(GroupTeam t)
    {
        if (t == TeamA)
        {
            return rrInfoA;
        }
        else if (t == TeamB)
        {
            return rrInfoB;
        }
        else return null;
    }
}
/// <summary>
/// One team's standings row. Every value is recomputed from the tournament-wide match list rather
/// than being updated one match at a time.
/// </summary>
[Serializable]
public class GroupTeam
{
    public string teamName;
    /// <summary>
    /// Measured in runs per ball rather than per over, and rounded to 3 decimals.
    /// </summary>
    public double nrr;
    public int points = 0;
    public int ties = 0;
    public int wins = 0;
    public int losses = 0;
    public int played = 0;

    public GroupTeam()
    {
    }

    public GroupTeam(string teamName)
    {
        this.teamName = teamName;
    }

    /// <summary>
    /// Each of the three steps is an independent full rescan, so the order does not affect the
    /// results.
    /// </summary>
    public void updateAllValues()
    {
        updateWinsLossesTiesPlayed();
        updatePoints();
        updateNRR();
    }

    /// <summary>
    /// Adds pointsEarned for every completed match in which this name appears as TeamA or TeamB.
    /// For example, a win, a tie and a loss give 2 + 1 + 0 = 3.
    /// </summary>
    private void updatePoints()
    {
        points = 0;
        for (int a = 0; a < TournamentManager.instance.currentTournamentConfig.matcheData.Count; a++)
        {
            if (TournamentManager.instance.currentTournamentConfig.matcheData[a].isMatchCompleted)
            {
                if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName)
                {
                    if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName)
                    {
                        // Passes the match's own GroupTeam, which MatchData.pointsEarned compares
                        // by name.
                        points += TournamentManager.instance.currentTournamentConfig.matcheData[a].pointsEarned(TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA);
                    }
                    else
                    {
                        points += TournamentManager.instance.currentTournamentConfig.matcheData[a].pointsEarned(TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds up raw runs and balls across all completed matches and divides once at the end, rather
    /// than averaging each match's rate. For example, 300 scored off 240 balls and 290 conceded off
    /// 240 balls gives 1.25 - 1.2083 = 0.0417, which rounds to 0.042. With no completed matches
    /// both divisions are 0/0 in float, so nrr becomes NaN.
    /// </summary>
    private void updateNRR()
    {
        float runsGiven = 0, runsScored = 0, ballsFaced = 0, ballsDelivered = 0;
        for (int a = 0; a < TournamentManager.instance.currentTournamentConfig.matcheData.Count; a++)
        {
            if (TournamentManager.instance.currentTournamentConfig.matcheData[a].isMatchCompleted)
            {
                if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName)
                {
                    if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName)
                    {
                        RunRateInfo rri = TournamentManager.instance.currentTournamentConfig.matcheData[a].getNetRunRateInfoForTeam(TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA);
                        // Matches without run-rate data add nothing to the totals.
                        if (rri != null)
                        {
                            runsGiven += rri.runsGiven;
                            runsScored += rri.runsScored;
                            ballsFaced += rri.ballsFaced;
                            ballsDelivered += rri.ballsDelivered;
                        }
                    }
                    else
                    {
                        RunRateInfo rri = TournamentManager.instance.currentTournamentConfig.matcheData[a].getNetRunRateInfoForTeam(TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB);
                        if (rri != null)
                        {
                            runsGiven += rri.runsGiven;
                            runsScored += rri.runsScored;
                            ballsFaced += rri.ballsFaced;
                            ballsDelivered += rri.ballsDelivered;
                        }
                    }
                }
            }
        }
        // The float result is widened to double for Math.Round.
        nrr = Math.Round((runsScored / ballsFaced) - (runsGiven / (ballsDelivered)), 3);
    }

    /// <summary>
    /// Resets all four counters and then recounts them from every completed match.
    /// </summary>
    private void updateWinsLossesTiesPlayed()
    {
        wins = 0;
        losses = 0;
        ties = 0;
        played = 0;
        for (int a = 0; a < TournamentManager.instance.currentTournamentConfig.matcheData.Count; a++)
        {
            if (TournamentManager.instance.currentTournamentConfig.matcheData[a].isMatchCompleted)
            {
                if (TournamentManager.instance.currentTournamentConfig.matcheData[a].isMatchCompleted)
                {
                    if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName)
                    {
                        played++;
                        // For the user's team the running count is written to PlayerPrefs on every
                        // increment, so the stored value ends equal to the final played total.
                        if (teamName == TournamentManager.instance.currentTournamentConfig.userTeam.teamName)
                        {
                            PlayerPrefs.SetInt("UserMatchPlayedCount", played);
                        }
                    }
                }
                // This chain runs for every completed match, including ones this team did not
                // play. It dereferences winningTeam on each non-tied match, so each of those needs
                // a winner set.
                if (TournamentManager.instance.currentTournamentConfig.matcheData[a].isTied)
                {
                    if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName)
                        ties++;
                }
                else if (TournamentManager.instance.currentTournamentConfig.matcheData[a].winningTeam.teamName == teamName)
                {
                    if (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName)
                        wins++;

                }
                else if (!TournamentManager.instance.currentTournamentConfig.matcheData[a].isTied && (TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamA.teamName == teamName || TournamentManager.instance.currentTournamentConfig.matcheData[a].TeamB.teamName == teamName) && TournamentManager.instance.currentTournamentConfig.matcheData[a].isMatchCompleted)
                {
                    losses++;
                }
            }
        }
    }

    /// <summary>
    /// Looks up the full Team by calling getTeamFromShortName with teamName on the AllTeamData.atd
    /// instance.
    /// </summary>
    public Team getTeam()
    {
        return AllTeamData.atd.getTeamFromShortName(teamName);
    }
}
/// <summary>
/// Run and ball totals for one match, seen from one side's point of view.
/// </summary>
[Serializable]
public class RunRateInfo
{
    public float runsGiven;
    public float runsScored;
    public float ballsFaced;
    public float ballsDelivered;


    public RunRateInfo()
    {
    }

    public RunRateInfo(float runsGiven, float runsScored, float ballsFaced, float ballsDelivered)
    {
        this.runsGiven = runsGiven;
        this.runsScored = runsScored;
        this.ballsFaced = ballsFaced;
        this.ballsDelivered = ballsDelivered;
    }

    /// <summary>
    /// Swaps the runs and balls to give the other side's view. For example, scored 150 off 120
    /// balls and conceded 140 off 114 becomes scored 140 off 114 balls and conceded 150 off 120.
    /// </summary>
    public static RunRateInfo getRunRateInfoForOpponent(RunRateInfo rri)
    {
        return new RunRateInfo(rri.runsScored, rri.runsGiven, rri.ballsDelivered, rri.ballsFaced);
    }
}

/// <summary>
/// One entry of the tournament-wide match list. It identifies teams by name and is the record the
/// standings scan.
/// </summary>
[Serializable]
public class MatchData
{
    public GroupTeam TeamA;
    public GroupTeam TeamB;
    public bool isUserMatch = false;
    public bool isMatchActive = false;
    public bool isMatchCompleted = false;
    public bool isMatchUnlocked = false;
    public string momPLayerName;
    public int momPoints;

    public bool isTied = false;

    public GroupTeam winningTeam;

    public RunRateInfo rrInfoA;

    public RunRateInfo rrInfoB;


    public MatchData()
    {
    }
    public MatchData(GroupTeam aTeam, GroupTeam bTeam)
    {
        TeamA = aTeam;
        TeamB = bTeam;
    }

    public MatchData(GroupTeam aTeam, Team tTeamA)
    {
        TeamA = aTeam;
    }

    /// <summary>
    /// Stores the run-rate objects exactly as passed in and sets winningTeam from teamAWon. A tie
    /// clears the winner.
    /// </summary>
    public void setResult(bool isTied, bool teamAWon, Team teamA, Team teamB, RunRateInfo rrfA, RunRateInfo rrfB)
    {
        this.isTied = isTied;
        if (teamA.teamName == TeamA.teamName)
        {
        }
        else
        {
        }

        rrInfoA = rrfA;
        rrInfoB = rrfB;

        if (!isTied)
        {
            if (teamAWon)
            {
                winningTeam = TeamA;
            }
            else
            {
                winningTeam = TeamB;
            }
        }
        else
        {
            winningTeam = null;
        }
    }

    /// <summary>
    /// Writes the simulated result to currentTournamentConfig.matcheData[index] rather than to this
    /// object, then refreshes both teams' standings.
    /// </summary>
    public void simulate(int index)
    {
        // This is set before the standings refresh so that the rescan counts this match.
        TournamentManager.instance.currentTournamentConfig.matcheData[index].isMatchCompleted = true;

        // Range(0, 10) returns 0 to 9, and only 6 to 9 pass, so team A wins 4 times in 10.
        bool didTeamAWon = UnityEngine.Random.Range(0, 10) > 5;
        // Runs are the overs multiplied by a random 10 to 25, truncated. For example, 20 overs and
        // 12.34 give 246 runs, and 20 overs give 120 balls.
        float teamARuns = (int)(TournamentManager.instance.currentTournamentConfig.oversInMatch * UnityEngine.Random.Range(10.0f, 25.0f));
        int teamABalls = TournamentManager.instance.currentTournamentConfig.oversInMatch * 6;
        float teamBRuns = (int)(TournamentManager.instance.currentTournamentConfig.oversInMatch * UnityEngine.Random.Range(10.0f, 25.0f));
        int teamBBalls = TournamentManager.instance.currentTournamentConfig.oversInMatch * 6;

        // The margin is 1 to 9 runs, because the integer upper bound is exclusive.
        int diff = UnityEngine.Random.Range(1, 10);
        // Team A's runs conceded are its own runs minus the margin when it wins and plus the
        // margin when it loses. For example, 246 and a margin of 4 give 242 conceded after a win.
        RunRateInfo rrfA = new RunRateInfo(didTeamAWon ? teamARuns - diff : teamARuns + diff, teamARuns, teamABalls, teamBBalls);
        RunRateInfo rrfB = RunRateInfo.getRunRateInfoForOpponent(rrfA);

        // Both branches store A's figures and their mirror and pass isTied as false, so a
        // simulated match never ties.
        if (didTeamAWon)
        {
            TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoA = rrfA;
            TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoB = RunRateInfo.getRunRateInfoForOpponent(rrfA);
            TournamentManager.instance.currentTournamentConfig.matcheData[index].setResult(false, didTeamAWon, TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamA.getTeam(), TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamB.getTeam(), TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoA, TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoB);

        }
        else
        {
            RunRateInfo rrfBv2 = RunRateInfo.getRunRateInfoForOpponent(rrfA);
            TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoA = rrfA;
            TournamentManager.instance.currentTournamentConfig.matcheData[index].rrInfoB = RunRateInfo.getRunRateInfoForOpponent(rrfA);
            TournamentManager.instance.currentTournamentConfig.matcheData[index].setResult(false, didTeamAWon, TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamA.getTeam(), TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamB.getTeam(), rrfA, rrfB);
        }


        // Only the two teams in this match are refreshed. Other teams keep their earlier totals
        // until their own updateAllValues runs.
        TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamA.updateAllValues();
        TournamentManager.instance.currentTournamentConfig.matcheData[index].TeamB.updateAllValues();
    }

    /// <summary>
    /// Compares by name. Outside a tie, winningTeam must be set or the name lookup throws.
    /// </summary>
    public int pointsEarned(GroupTeam t)
    {
        if (isTied)
        {
            return 1;
        }
        else if (t.teamName == winningTeam.teamName)
        {
            return 2;
        }
        else return 0;
    }

    /// <summary>
    /// Matches by name, so a separately created GroupTeam with the same name still gets its side's
    /// data. Any other name gets null.
    /// </summary>
    public RunRateInfo getNetRunRateInfoForTeam(GroupTeam t)
    {
        if (t.teamName == TeamA.teamName)
        {
            return rrInfoA;
        }
        else if (t.teamName == TeamB.teamName)
        {
            return rrInfoB;
        }
        else return null;
    }

}
