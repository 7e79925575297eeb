/*
 * Serializable data classes for championship series state: a series pairs two teams with its
 * format and an ordered list of matches, and each match keeps per-team run-rate info and outcome
 * flags. A match finds a team's run-rate record by comparing names against a series' teams, so it
 * must be given the series it belongs to.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class SeriesTeams
{
    public string teamA;
    public string teamB;
}

[System.Serializable]
public class WTCConfig
{
    public string teamA;
    public string teamB;
    public string seriesName;
    public int seriesIndex;
    public int defautlMatchesIndex;
    public int defautlOverIndex;
    public WTCConfig(string teamA, string teamB, string seriesName, int seriesIndex, int defautlMatchesIndex, int defautlOverIndex)
    {
        this.teamA = teamA;
        this.teamB = teamB;
        this.seriesName = seriesName;
        this.seriesIndex = seriesIndex;
        this.defautlMatchesIndex = defautlMatchesIndex;
        this.defautlOverIndex = defautlOverIndex;
    }
}
[System.Serializable]
public class WTCMatch
{
    public bool isCompleted;
    public bool isLocked;
    public bool isActive;
    public bool isMatchWon;
    public bool isMatchTie;
    public bool isMatchDraw;
    public string result;
    public RunRateInfo rrInfoA;
    public RunRateInfo rrInfoB;
    public string winningTeam;
    /// <summary>
    /// Team A is checked first, so if both teams share a name rrInfoA is returned; a name matching
    /// neither logs an error and returns null, which callers must handle.
    /// </summary>
    public RunRateInfo getNetRunRateInfoForTeam(string teamName,WTCSeries series)
    {
        if (series.teamA.teamName == teamName)
        {
            return this.rrInfoA;
        }
        if (series.teamB.teamName == teamName)
        {
           return this.rrInfoB;
        }
        MyDebug._logError("NO SUCH TEAM IN THIS MATCH");
        return null;
    }
}

/// <summary>
/// One Test series of the championship between two teams, with its format and matches.
/// </summary>
[System.Serializable]
public class WTCSeries
{
    public WTCTeam teamA;
    public WTCTeam teamB;
    public int seriesIndex;
    public string seriesName;
    public bool isActive;
    public bool isCompleted;
    public bool isLocked = true;
    public bool isSeriestWon;
    public bool isSeriestTie;
    public bool isUserSeries;
    public string winningTeam = "";

    public int oversInMatch;
    public string difficulty = "EASY";
    public int totalMatches;
    public int currentMatchIndex;
    /// <summary>
    /// Starts as an empty list rather than null, so matches can be added without creating it first.
    /// </summary>
    public List<WTCMatch> seriesMatches = new List<WTCMatch>();
}
