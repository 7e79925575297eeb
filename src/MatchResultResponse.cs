/// <summary>
/// The server's answer to a posted match result: the result ("win", "lost" or "tie"), the wallet
/// after the match, what the match gave, and the league change it caused (isAvailable when the
/// player moved to leagueName).
/// </summary>
[System.Serializable]
public class MatchResultResponse
{
    public bool isRewardAvalable;
    public string matchResult;
    public MatchWallet wallet;
    public MatchReward matchReward;
    public LeagueReward leagueReward;
    public int stars;
}

[System.Serializable]
public class MatchWallet
{
    public int coin;
}

[System.Serializable]
public class MatchReward
{
    public int coin;
    public int stars;
}

[System.Serializable]
public class LeagueReward
{
    public bool isAvailable;
    public string leagueName;
    public LeagueRewardInfo reward;
}

[System.Serializable]
public class LeagueRewardInfo
{
    public int energy;
    public int coins;
    public string unlockedCardsInfo;
}
