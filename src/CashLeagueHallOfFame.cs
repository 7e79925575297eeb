using System;

/// <summary>
/// Reply of the hall of fame call: the players with the highest all-time winnings and the
/// player's own standing.
/// </summary>
[Serializable]
public class CashLeagueHallOfFame
{
    public CashLeagueHallOfFameResponse Result = new CashLeagueHallOfFameResponse();
}

[Serializable]
public class CashLeagueHallOfFameResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueHallOfFameData payload = new CashLeagueHallOfFameData();
}

[Serializable]
public class CashLeagueHallOfFameData
{
    public HallOfFame[] fameHistory = new HallOfFame[0];
    public UserStatsHOF userStats;
}

[Serializable]
public class HallOfFame
{
    public string googleplayProfileName;
    public string walletAllTimeBalance;
}

[Serializable]
public class UserStatsHOF
{
    public string name;
    public int rank;
    public string walletAllTimeBalance;
}
