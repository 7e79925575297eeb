using System;

/// <summary>
/// Reply of the contest history call: the player's past contests and the IDs of contests that
/// have ended since the campaign list was fetched.
/// </summary>
[Serializable]
public class CLContestHistoryData
{
    public CLContestHistoryResponse Result = new CLContestHistoryResponse();
}

[Serializable]
public class CLContestHistoryResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CLContestHistoryPayload payload = new CLContestHistoryPayload();
}

[Serializable]
public class CLContestHistoryPayload
{
    public ContestHistory[] contestHistory = new ContestHistory[0];
    public int[] endedContestId = new int[0];
}

[Serializable]
public class ContestHistory
{
    public int campaignID;
    public int contestID;
    public string contestName;
    public string leaderboardID;
    public DateTime startDateTime;
    public DateTime endDateTime;
    public int rank;
    public int totalWinnings;
    public int userWinnings;
    public string[] winningsPerRank;
    public string yourTeam;
    public string oppoTeam;
}
