/// <summary>
/// The PvP team rules: a team is eleven players, and each role must be picked at least its minimum
/// and at most its maximum number of times. The team screen (CardElement) shows the same limits.
/// </summary>
public static class minMaxCriteria
{
    public const int teamSize = 11;

    public static int minWicketKeeper = 1;
    public static int maxWicketKeeper = 2;
    public static int minBatsman = 3;
    public static int maxBatsman = 5;
    public static int minBowler = 3;
    public static int maxBowler = 5;
    public static int minAllRounder = 1;
    public static int maxAllRounder = 4;

    static int countRole(PlayerInfo[] players, string role)
    {
        int count = 0;
        if (players == null)
            return 0;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != null && players[i].role == role)
                count++;
        }
        return count;
    }

    static bool inRange(int count, int min, int max)
    {
        return count >= min && count <= max;
    }

    public static bool isWicketKeeperOK(PlayerInfo[] players)
    {
        return inRange(countRole(players, "KEEPER"), minWicketKeeper, maxWicketKeeper);
    }

    public static bool isBatsmanOK(PlayerInfo[] players)
    {
        return inRange(countRole(players, "BATSMAN"), minBatsman, maxBatsman);
    }

    public static bool isBowlerOK(PlayerInfo[] players)
    {
        return inRange(countRole(players, "BOWLER"), minBowler, maxBowler);
    }

    public static bool isAllRounderOK(PlayerInfo[] players)
    {
        return inRange(countRole(players, "ALL_ROUNDER"), minAllRounder, maxAllRounder);
    }

    public static bool isTeamOk(PlayerInfo[] players)
    {
        return players != null && players.Length == teamSize
            && isWicketKeeperOK(players) && isBatsmanOK(players) && isBowlerOK(players) && isAllRounderOK(players);
    }
}
