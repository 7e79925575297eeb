/// <summary>
/// Serializable per-match batting and bowling tallies, plus a status string and the match id.
/// </summary>
[System.Serializable]
public class MatchResultRequest
{
    public int runsScored;
    public int ballsFaced;
    public int noOf4s;
    public int noOf6s;
    public int noOf50s;
    public int noOf100s;
    public int noOfWkts;
    public string status;
    public string match_id;
}
