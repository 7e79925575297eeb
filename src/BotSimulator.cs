using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the bots' tournament matches. A bot's matches fall due one after another across the tournament (its k-th match at
/// start + k * duration / players, by server time); each due match is simulated and posted to the leaderboard, and the
/// player's tournament list is drawn again with the posted result.
/// </summary>
public static class BotSimulator
{
    public static void refreshTournaments(List<MpTournament> tournaments)
    {
        long now = ServerTime.instance.serverTimeEpoc / 1000;
        foreach (MpTournament tournament in tournaments.ToArray())
        {
            if (tournament.HasTournamentFnished())
            {
                continue;
            }
            long slot = (tournament.ends_at - tournament.start_at) / tournament.config.no_of_user;
            foreach (StrategyMP strategy in tournament.strategy)
            {
                if (!strategy.is_bot)
                {
                    continue;
                }
                int k = 0;
                foreach (MpMatch match in tournament.matches)
                {
                    if (match.user_id != strategy.user_id)
                    {
                        continue;
                    }
                    k++;
                    if (tournament.start_at + k * slot > now)
                    {
                        break;
                    }
                    if (!match.leaderboard_updated)
                    {
                        postSimulatedMatch(tournaments, tournament, match);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both innings score between 4 and 10 an over over the room's overs; the higher score wins.
    /// </summary>
    private static void postSimulatedMatch(List<MpTournament> tournaments, MpTournament tournament, MpMatch match)
    {
        int overs = tournament.config.no_of_overs;
        PostToLeaderboard post = new PostToLeaderboard
        {
            tournament_id = tournament.tournament_id,
            match_id = match.match_id,
            user_runs_scored = Random.Range(overs * 4, overs * 10 + 1),
            user_balls_delivered = overs * 6,
            ai_runs_scored = Random.Range(overs * 4, overs * 10 + 1),
            ai_balls_delivered = overs * 6,
        };
        post.result = post.user_runs_scored > post.ai_runs_scored ? "win" : post.user_runs_scored < post.ai_runs_scored ? "lose" : "tie";
        MyDebug._log("BotSimulator:: " + match.user_id + " vs " + match.ai_id + " " + post.user_runs_scored + "-" + post.ai_runs_scored);
        GameRPCs.instance.RPC_PostToLeaderboard(NkSessionMgr.mgr._client, post, (MpTournament updated) =>
        {
            for (int i = 0; i < tournaments.Count; i++)
            {
                if (tournaments[i].tournament_id == updated.tournament_id)
                {
                    tournaments[i] = updated;
                }
            }
            MPUserTournamentStatus.instance.generateView();
        }, (error) =>
        {
            MyDebug._logError("BotSimulator:: post error " + error.Message);
        }, null);
    }
}
