using System;

/// <summary>
/// A tournament match's result for the server's leaderboard: the result for the match's player ("win", "lose" or "tie"), both
/// innings' runs and balls, and the player's boundaries, milestones and wickets for the career stats.
/// </summary>
[Serializable]
public class PostToLeaderboard
{
    public string tournament_id;
    public string match_id;
    public string result;
    public int user_runs_scored;
    public int user_balls_delivered;
    public int ai_runs_scored;
    public int ai_balls_delivered;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;
    public bool is_forfeited;

    /// <summary>
    /// A match the player started and left: it counts as lost, with nothing scored.
    /// </summary>
    public static PostToLeaderboard getNewForfeitedInstance(MpMatch match, string tournamentId)
    {
        return new PostToLeaderboard { tournament_id = tournamentId, match_id = match.match_id, result = "lose", is_forfeited = true };
    }
}
