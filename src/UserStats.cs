/// <summary>
/// Serializable lifetime totals for a user: match counts by outcome, plus runs, fours, sixes,
/// wickets, fifties and hundreds.
/// </summary>
[System.Serializable]
public class UserStats
{

    public int totalMatches;
    public int winMatches;
    public int loseMatches;
    public int tieMatches;
    public int totalRunsScored;
    public int totalFours;
    public int totalSixes;
    public int totalWickets;
    public int noOf100s;
    public int noOf50s;



}
