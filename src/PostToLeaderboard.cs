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

    /// <summary>
    /// The finished match from its innings: the player's side's runs and the balls it faced, the opponent's, and the player's
    /// side's fours, sixes, fifties, hundreds and wickets.
    /// </summary>
    public static PostToLeaderboard getNewInstance(Match m, string result)
    {
        PostToLeaderboard post = new PostToLeaderboard { tournament_id = m.mpTournament.tournament_id, match_id = m.mpMatch.match_id, result = result };
        foreach (Innings i in m.allInnings)
        {
            if (i == null || !i.isStarted) continue;
            if (i.battingTeam == m.yourTeam)
            {
                post.user_runs_scored += i.overManager.totalRuns;
                post.user_balls_delivered += i.overManager.TotalBallsBowled;
            }
            else
            {
                post.ai_runs_scored += i.overManager.totalRuns;
                post.ai_balls_delivered += i.overManager.TotalBallsBowled;
            }
        }
        foreach (Player p in m.yourTeam.rosterPlayers)
        {
            foreach (PlayerInningData d in p.inningPairData)
            {
                post.no_of_4s += d.foursHit;
                post.no_of_6s += d.sixesHit;
                post.no_of_50s += d.runsScored >= 50 && d.runsScored < 100 ? 1 : 0;
                post.no_of_100s += d.runsScored >= 100 ? 1 : 0;
                post.no_of_wkts += d.wicketsTaken;
            }
        }
        return post;
    }
}
