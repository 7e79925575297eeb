/// <summary>
/// Cash league attributes of the match start analytics event.
/// </summary>
public class ECLMatchEventAttributes
{
    /// <summary>
    /// Prize pool and wallet balance are kept as the strings they arrive as; only the rank is a
    /// number.
    /// </summary>
    public string prize_pool;
    public int user_rank;
    public string campaign_name;
    public string wallet_balance;
    public bool is_replay;

    /// <summary>
    /// Each argument is copied unchanged into its field; nothing is checked, so a null string stays
    /// null.
    /// </summary>
    public ECLMatchEventAttributes(string prizePool, int userRank, string campaignName, string walletBalance, bool isReplay)
    {
        prize_pool = prizePool;
        user_rank = userRank;
        campaign_name = campaignName;
        wallet_balance = walletBalance;
        is_replay = isReplay;
    }
}

/// <summary>
/// Attributes of the match end analytics event.
/// </summary>
public class MatchEndEvent
{
    /// <summary>
    /// Every count here, such as runs, balls, boundaries and shot directions, is a string, so
    /// callers format the numbers themselves; advance_controls is the only bool.
    /// </summary>
    public string result;
    public string total_runs;
    public string difficulty;
    public string balls;
    public string fours;
    public string sixes;
    public string threes;
    public string twos;
    public string ones;
    public string up_shots;
    public string down_shots;
    public string left_shots;
    public string right_shots;
    public string player_team;
    public string opponent_team;
    public string overs;
    public bool advance_controls;
    public string game_mode;
    public string match_key;

    /// <summary>
    /// The nineteen parameters follow the field order, and eighteen are strings, so two swapped
    /// arguments still compile; callers must keep this order.
    /// </summary>
    public MatchEndEvent(string result, string totalRuns, string difficulty, string balls, string fours, string sixes,
        string threes, string twos, string ones, string upShots, string downShots, string leftShots, string rightShots,
        string playerTeam, string opponentTeam, string overs, bool advanceControls, string gameMode, string matchKey)
    {
        // this. is needed only where a parameter has the same name as its field.
        this.result = result;
        total_runs = totalRuns;
        this.difficulty = difficulty;
        this.balls = balls;
        this.fours = fours;
        this.sixes = sixes;
        this.threes = threes;
        this.twos = twos;
        this.ones = ones;
        up_shots = upShots;
        down_shots = downShots;
        left_shots = leftShots;
        right_shots = rightShots;
        player_team = playerTeam;
        opponent_team = opponentTeam;
        this.overs = overs;
        advance_controls = advanceControls;
        game_mode = gameMode;
        match_key = matchKey;
    }
}
