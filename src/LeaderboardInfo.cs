/// <summary>
/// The top players by stars, and the asking player's own entry.
/// </summary>
[System.Serializable]
public class LeaderboardInfo
{
    public LederboardElement[] leaderboard;
    public LederboardElement userRank;
}
