using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the Test championship: every team meets every other in one series, a match won is worth
/// 12 points, a tie 6 and a draw 4, and the two best of the table play the final series. The tour
/// is saved as JSON in PlayerPrefs under key, the same text the cloud save keeps.
/// </summary>
public class WTCManager : MonoBehaviour
{
    public static WTCManager instance;
    public static string key = "wtcTourData";

    public const int pointsForWin = 12;
    public const int pointsForTie = 6;
    public const int pointsForDraw = 4;

    public WTCTour wtcTour = new WTCTour();
    public Team userTeam;
    public bool hasSaveData;
    public bool isUserPlayingWTCMode;

    public int[] allowedMatches = new int[] { 2, 3, 4, 5 };
    public int defaultMatchIndex = 0;
    public string[] wtcTeamNames = new string[] { "IND", "AUS", "ENG", "NZL", "PAK", "SAF", "SLK", "WIN", "BAN" };

    void Awake()
    {
        instance = this;
        loadSavedTourData();
    }

    /// <summary>
    /// A new championship for the user's team: all series of the league in rounds, the final last
    /// with its teams still to come. The user's first series is open.
    /// </summary>
    public void startNewTour(string userTeamName)
    {
        wtcTour = new WTCTour();
        wtcTour.userTeamName = userTeamName;
        userTeam = AllTeamData.atd.getTestTeamFromShortName(userTeamName);
        foreach (string t in wtcTeamNames)
            wtcTour.wtcTeams.Add(new WTCTeam(t));

        List<string> rotation = new List<string>(wtcTeamNames);
        if (rotation.Count % 2 == 1)
            rotation.Add(null);
        int n = rotation.Count;
        for (int round = 0; round < n - 1; round++)
        {
            for (int i = 0; i < n / 2; i++)
            {
                if (rotation[i] != null && rotation[n - 1 - i] != null)
                    addSeries(rotation[i], rotation[n - 1 - i]);
            }
            string last = rotation[n - 1];
            rotation.RemoveAt(n - 1);
            rotation.Insert(1, last);
        }
        addSeries("", "");
        foreach (WTCSeries s in wtcTour.wtcSeries)
        {
            if (s.teamA.teamName == userTeamName || s.teamB.teamName == userTeamName)
            {
                s.isUserSeries = true;
                s.isLocked = false;
                break;
            }
        }
        simulateOtherSeries();
        updatePointsTable();
        hasSaveData = true;
        saveWtcTour(false);
    }

    void addSeries(string a, string b)
    {
        WTCSeries s = new WTCSeries();
        s.teamA = new WTCTeam(a);
        s.teamB = new WTCTeam(b);
        s.seriesIndex = wtcTour.wtcSeries.Count;
        s.seriesName = "SERIES " + (s.seriesIndex + 1);
        s.totalMatches = allowedMatches[defaultMatchIndex];
        s.seriesMatches = GetMatchList(s.totalMatches);
        s.seriesMatches[0].isLocked = false;
        wtcTour.wtcSeries.Add(s);
    }

    public List<WTCMatch> GetMatchList(int totalMatches)
    {
        List<WTCMatch> list = new List<WTCMatch>();
        for (int i = 0; i < totalMatches; i++)
        {
            WTCMatch m = new WTCMatch();
            m.isLocked = true;
            m.result = "";
            list.Add(m);
        }
        return list;
    }

    /// <summary>
    /// Saves the tour; true marks the cloud copy as behind until the cloud save commits it.
    /// </summary>
    public void saveWtcTour(bool syncWithCloud)
    {
        if (syncWithCloud)
            wtcTour.hasNonSavedData = true;
        PlayerPrefs.SetString(key, JsonUtility.ToJson(wtcTour));
        // The cloud copy is written from the saved text while the player is signed in; its reply clears the flag.
        if (syncWithCloud && PlayServicesScript.instance != null && Social.localUser.authenticated)
            PlayServicesScript.instance.OpenSavedGame(Social.localUser.id, true);
    }

    public void loadSavedTourData()
    {
        if (!PlayerPrefs.HasKey(key))
        {
            hasSaveData = false;
            return;
        }
        wtcTour = JsonUtility.FromJson<WTCTour>(PlayerPrefs.GetString(key));
        hasSaveData = true;
        if (AllTeamData.atd != null)
            userTeam = AllTeamData.atd.getTestTeamFromShortName(wtcTour.userTeamName);
        if (wtcTour.selectedSeries != null && wtcTour.selectedSeries.seriesIndex < wtcTour.wtcSeries.Count && wtcTour.selectedSeries.teamA != null && !string.IsNullOrEmpty(wtcTour.selectedSeries.teamA.teamName))
            wtcTour.selectedSeries = wtcTour.wtcSeries[wtcTour.selectedSeries.seriesIndex];
    }

    /// <summary>
    /// Compares the cloud's copy with this one: true when this one has played further (so it is
    /// the one to write), false when the cloud's is newer or level (so it is read).
    /// </summary>
    public bool CheckProgressToReadOrWrite(string cloudData)
    {
        WTCTour cloud;
        try
        {
            cloud = JsonUtility.FromJson<WTCTour>(cloudData);
        }
        catch (System.Exception)
        {
            return true;
        }
        if (cloud == null)
            return true;
        return wtcTour.progress > cloud.progress;
    }

    /// <summary>
    /// The result of the selected series' current match (userWon counts for the user's team). The
    /// next match opens, or the series ends and the table, the other series and the final move on.
    /// </summary>
    public void setMatchResult(bool isTie, bool isDraw, bool userWon)
    {
        WTCSeries s = wtcTour.selectedSeries;
        bool userIsA = s.teamA.teamName == wtcTour.userTeamName;
        recordMatch(s, s.currentMatchIndex, isTie, isDraw, userIsA ? userWon : !userWon);
        if (s.isCompleted)
        {
            simulateOtherSeries();
            openNextUserSeries();
        }
        updatePointsTable();
        saveWtcTour(true);
    }

    void recordMatch(WTCSeries s, int index, bool isTie, bool isDraw, bool teamAWon)
    {
        WTCMatch m = s.seriesMatches[index];
        m.isCompleted = true;
        m.isActive = false;
        m.isMatchTie = isTie;
        m.isMatchDraw = isDraw && !isTie;
        m.isMatchWon = !isTie && !isDraw && teamAWon;
        m.winningTeam = isTie || isDraw ? "" : (teamAWon ? s.teamA.teamName : s.teamB.teamName);
        m.result = isTie ? "tie" : (isDraw ? "draw" : m.winningTeam + " won");
        wtcTour.progress++;
        if (index + 1 < s.seriesMatches.Count)
        {
            s.currentMatchIndex = index + 1;
            s.seriesMatches[index + 1].isLocked = false;
            s.isActive = true;
            return;
        }
        s.isActive = false;
        s.isCompleted = true;
        int winsA = s.seriesMatches.FindAll(x => x.winningTeam == s.teamA.teamName).Count;
        int winsB = s.seriesMatches.FindAll(x => x.winningTeam == s.teamB.teamName).Count;
        s.isSeriestTie = winsA == winsB;
        s.winningTeam = winsA > winsB ? s.teamA.teamName : (winsB > winsA ? s.teamB.teamName : "");
        s.isSeriestWon = !s.isSeriestTie && s.winningTeam == wtcTour.userTeamName;
        if (s.seriesIndex == wtcTour.wtcSeries.Count - 1)
            wtcTour.isTourCompleted = true;
    }

    /// <summary>
    /// The other teams' series up to the user's next one are played out, as the league's rounds go.
    /// </summary>
    public void simulateOtherSeries()
    {
        int last = wtcTour.wtcSeries.Count - 1;
        for (int i = 0; i < last; i++)
        {
            WTCSeries s = wtcTour.wtcSeries[i];
            if (s.isCompleted)
                continue;
            if (s.teamA.teamName == wtcTour.userTeamName || s.teamB.teamName == wtcTour.userTeamName)
                break;
            if (s.seriesMatches.Count == 0)
                s.seriesMatches = GetMatchList(s.totalMatches);
            for (int m = 0; m < s.seriesMatches.Count; m++)
            {
                int roll = Random.Range(0, 10);
                recordMatch(s, m, false, roll < 2, roll >= 6);
            }
        }
    }

    void openNextUserSeries()
    {
        int last = wtcTour.wtcSeries.Count - 1;
        for (int i = 0; i < last; i++)
        {
            WTCSeries s = wtcTour.wtcSeries[i];
            if (!s.isCompleted)
            {
                if (s.teamA.teamName == wtcTour.userTeamName || s.teamB.teamName == wtcTour.userTeamName)
                {
                    s.isUserSeries = true;
                    s.isLocked = false;
                }
                return;
            }
        }
        // The league is over: the two best meet in the final.
        updatePointsTable();
        WTCSeries final = wtcTour.wtcSeries[last];
        if (string.IsNullOrEmpty(final.teamA.teamName))
        {
            final.teamA = new WTCTeam(wtcTour.wtcTeams[0].teamName);
            final.teamB = new WTCTeam(wtcTour.wtcTeams[1].teamName);
            final.isUserSeries = final.teamA.teamName == wtcTour.userTeamName || final.teamB.teamName == wtcTour.userTeamName;
            final.isLocked = false;
            if (!final.isUserSeries)
            {
                for (int m = 0; m < final.seriesMatches.Count; m++)
                    recordMatch(final, m, false, false, Random.Range(0, 2) == 0);
            }
        }
    }

    /// <summary>
    /// Rebuilds the table from the league's played matches (the final is not counted) and orders it
    /// by points, then by matches won.
    /// </summary>
    public void updatePointsTable()
    {
        Dictionary<string, WTCTeam> byName = new Dictionary<string, WTCTeam>();
        foreach (WTCTeam t in wtcTour.wtcTeams)
        {
            t.seriesPlayed = t.seriesWins = t.seriesLosses = t.seriesTies = t.played = t.wins = t.losses = t.ties = t.points = 0;
            byName[t.teamName] = t;
        }
        for (int i = 0; i < wtcTour.wtcSeries.Count - 1; i++)
        {
            WTCSeries s = wtcTour.wtcSeries[i];
            WTCTeam a, b;
            if (!byName.TryGetValue(s.teamA.teamName, out a) || !byName.TryGetValue(s.teamB.teamName, out b))
                continue;
            foreach (WTCMatch m in s.seriesMatches)
            {
                if (!m.isCompleted)
                    continue;
                a.played++;
                b.played++;
                if (m.isMatchTie)
                {
                    a.ties++; b.ties++;
                    a.points += pointsForTie; b.points += pointsForTie;
                }
                else if (m.isMatchDraw)
                {
                    a.points += pointsForDraw; b.points += pointsForDraw;
                }
                else
                {
                    WTCTeam w = m.winningTeam == a.teamName ? a : b;
                    WTCTeam l = w == a ? b : a;
                    w.wins++; l.losses++;
                    w.points += pointsForWin;
                }
            }
            if (s.isCompleted)
            {
                a.seriesPlayed++;
                b.seriesPlayed++;
                if (s.isSeriestTie)
                {
                    a.seriesTies++; b.seriesTies++;
                }
                else
                {
                    byName[s.winningTeam].seriesWins++;
                    (s.winningTeam == a.teamName ? b : a).seriesLosses++;
                }
            }
        }
        wtcTour.wtcTeams.Sort((x, y) => x.points != y.points ? y.points.CompareTo(x.points) : y.wins.CompareTo(x.wins));
        for (int i = 0; i < wtcTour.wtcTeams.Count; i++)
            wtcTour.wtcTeams[i].rank = i + 1;
    }
}

/// <summary>
/// One team's line of the championship table.
/// </summary>
[System.Serializable]
public class WTCTeam
{
    public string teamName;
    public int rank;
    public int seriesPlayed;
    public int seriesWins;
    public int seriesLosses;
    public int seriesTies;
    public int played;
    public int wins;
    public int losses;
    public int ties;
    public int points;

    public WTCTeam()
    {
    }

    public WTCTeam(string teamName)
    {
        this.teamName = teamName;
    }
}

/// <summary>
/// The whole championship as it is saved: its teams, its series (the final last) and the series
/// being played.
/// </summary>
[System.Serializable]
public class WTCTour
{
    public string userTeamName;
    public List<WTCTeam> wtcTeams = new List<WTCTeam>();
    public List<WTCSeries> wtcSeries = new List<WTCSeries>();
    public WTCSeries selectedSeries;
    public bool isTourActive;
    public bool isTourCompleted;
    public bool hasNonSavedData;
    /// <summary>
    /// Matches played so far in the whole championship; the copy with more is the newer.
    /// </summary>
    public int progress;
}
