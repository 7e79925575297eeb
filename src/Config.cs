/*
 * Tournament settings held as plain serializable data: entry fee, user count, overs, per-bowler
 * limit, timeouts, pot and a list of winning amounts. MpTournamentConfig wraps a list of these.
 * SetupMatchmakeListener reads name and no_of_user to work out how many bots to add and to tag the
 * join request.
 */
using Nakama.TinyJson;
using System;
using System.Collections.Generic;

[Serializable]
public class Config
{
	public BowlingSequence bowling_seq;
	public string difficulty;
	public int entry_fee;
	public bool isenabled;
	public int mode;
	public string name;
	public int no_of_overs;
	public int over_limit_per_bowler;
	public int no_of_user;
	public int rematch_timeout;
	public int total_pot;
	public int tournament_duration;
	public int waiting_duration;
	public List<int> winning_amount;
	public Config()
	{
	}

	/// <summary>
	/// Leaves bowling_seq, difficulty, mode, no_of_overs and over_limit_per_bowler at their
	/// defaults.
	/// </summary>
	public Config(int entry_fee, bool isenabled, string name, int no_of_user, int rematch_timeout, int total_pot, int tournament_duration, int waiting_duration, List<int> winning_amount)
	{
		this.entry_fee = entry_fee;
		this.isenabled = isenabled;
		this.name = name;
		this.no_of_user = no_of_user;
		this.rematch_timeout = rematch_timeout;
		this.total_pot = total_pot;
		this.tournament_duration = tournament_duration;
		this.waiting_duration = waiting_duration;
		this.winning_amount = winning_amount;
	}

	
	/// <summary>
	/// Fixed four-user sample: an entry fee of 10000 each, a pot of 40000, and four winning amounts
	/// running from 20000 down to 5000.
	/// </summary>
	public static Config getTestConfig()
	{
		return new Config (10000, true, "Classic", 4, 10, 40000, 36000, 60, new List<int> { 20000, 15000, 10000, 5000 });
	}

}

[Serializable]
public class MpTournamentConfig
{
	public List<Config> tournament_config;
}



/* ********************************************************** */
/* T O U R N A M E N T    C O N F I G    S T R U C T U R E (end)*/
/* ********************************************************** */
