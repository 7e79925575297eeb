/*
 * Client view of one tournament: its config, time window, leaderboard, matches, opponents and each
 * participant's strategy. The query methods scan these lists in order. getStrategy builds a
 * user-id dictionary on first use and reuses it, and getTotalBotMatches relies on it to decide
 * whether each match's user is a bot. HasTournamentFnished compares the end time against
 * ServerTime.
 */
using Nakama.TinyJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

/// <summary>
/// Class for MpTournament
/// </summary>
[Serializable]
public class MpTournament
{
	public Config config;
	public long ends_at;
	public List<Leaderboard> leaderboard;
	public List<MpMatch> matches;
	public List<string> opponents;
	public long start_at;
	public List<StrategyMP> strategy;
	public string tournament_id;

	/// <summary>
	/// Not serialized, so it is null after deserialization and is rebuilt from strategy on the
	/// first getStrategy call; later edits to strategy do not show up in it.
	/// </summary>
	[NonSerialized]
	private Dictionary<string, StrategyMP> _strategyDic;

	/// <summary>
	/// Throws if userId has no strategy entry, or if strategy holds a duplicate user_id while the
	/// dictionary is being built.
	/// </summary>
	public StrategyMP getStrategy(string userId)
	{
		if (_strategyDic == null)
		{
			_strategyDic = new Dictionary<string, StrategyMP>();
			this._strategyDic.Clear();
			for (int i = 0; i < strategy.Count; i++)
			{
				_strategyDic.Add(strategy[i].user_id, strategy[i]);
			}
		}
		Debug.LogError("return at userId --> " + userId); return _strategyDic[userId];
	}

	public Leaderboard getLeaderboardEntry(string userId)
	{
		for (int i = 0; i < leaderboard.Count; i++)
		{
			if (leaderboard[i].user_id == userId) { return leaderboard[i]; }
		}
		return null;
	}
	/// <summary>
	/// Every match's user_id must have a strategy entry. With onlyPlayed set, only bot matches
	/// whose leaderboard_updated is true are counted.
	/// </summary>
	public int getTotalBotMatches(bool onlyPlayed = false)
	{
		int total = 0;
		for (int i = 0; i < matches.Count; i++)
		{
			if (getStrategy(matches[i].user_id).is_bot)
			{
				if (onlyPlayed)
				{
					if (matches[i].leaderboard_updated)
					{
						total++;
					}
				}
				else
				{
					total++;
				}
			}
		}
		return total;
	}
	/// <summary>
	/// The rank is the 1-based position in leaderboard list order, and 0 when the user is absent.
	/// </summary>
	public int getRank(string userId)
	{
		int rank = 0;
		for (int i = 0; i < leaderboard.Count; i++)
		{
			if (leaderboard[i].user_id == userId) { rank = i + 1; }
		}
		return rank;
	}

	public int getLeftMatches(string userId)
	{
		int count = 0;
		for (int i = 0; i < matches.Count; i++)
		{
			if (matches[i].result == "notplayed") { count++; }
		}
		return count;
	}

	public bool isAnyMatchPlayed()
	{
		for (int i = 0; i < matches.Count; i++)
		{
			if (matches[i].result != "notplayed")
			{
				return true;
			}
		}
		return false;
	}

	public MpMatch getMatch(string matchId)
	{
		foreach (MpMatch m in this.matches)
		{
			if (m.match_id == matchId) { return m; }
		}
		return null;
	}

	public bool HasTournamentFnished()
	{
        // ends_at is multiplied by 1000 before the comparison. The tournament counts as finished
        // once that value is no longer ahead of serverTimeEpoc, including exactly at the end time.
        if(ends_at * 1000 - ServerTime.instance.serverTimeEpoc > 0)
        {
            return false;
        }
        return true;
    }
}
