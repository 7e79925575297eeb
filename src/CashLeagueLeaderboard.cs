using System;
using System.Collections.Generic;

/// <summary>
/// Reply of the leaderboard call: the top rows and the rows around the player (row 1 is the
/// player, rows 0 and 2 the neighbours above and below).
/// </summary>
[Serializable]
public class CashLeagueLeaderboard
{
    public CashLeagueLeaderboardRootData Result = new CashLeagueLeaderboardRootData();
}

[Serializable]
public class CashLeagueLeaderboardData
{
    public List<LeaderboardDataItem> leaderboardData = new List<LeaderboardDataItem>();
    public List<LeaderboardUserData> leaderboardUserData = new List<LeaderboardUserData>();
}

/// <summary>
/// One row of a leaderboard; the rank comes as a string.
/// </summary>
[Serializable]
public class LeaderboardDataItem
{
    public string rank;
    public string name;
    public int score;
    public int point;
}

/// <summary>
/// The cached weekly and monthly leaderboards.
/// </summary>
[Serializable]
public class WeeklyMonthlyLeaderBoard
{
    public CashLeagueLeaderboard weeklyLeaderboard = new CashLeagueLeaderboard();
    public CashLeagueLeaderboard monthlyLeaderboard = new CashLeagueLeaderboard();
}

/// <summary>
/// Reply of the score post: the contest's leaderboard after the score counted, with the rows
/// around the player and their winnings.
/// </summary>
[Serializable]
public class CashLeagueScorePost
{
    public CashLeagueScorePostResponse Result = new CashLeagueScorePostResponse();
}

[Serializable]
public class CashLeagueScorePostResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueScorePostData payload = new CashLeagueScorePostData();
}

[Serializable]
public class CashLeagueScorePostData
{
    public LeaderboardDataItem[] leaderboardData = new LeaderboardDataItem[0];
    public LeaderboardUserData[] leaderboardUserData = new LeaderboardUserData[0];
}
