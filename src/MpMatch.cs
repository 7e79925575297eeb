/*
 * One tournament match of a user against an AI side, with runs and balls for each. MpTournament
 * treats result notplayed as unplayed and reads leaderboard_updated as played.
 */
using Nakama.TinyJson;
using System;
using UnityEngine;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

[Serializable]
public class MpMatch
{
	public string ai_id;
	public int ai_balls_delivered;
	public int ai_runs_scored;
	public int expires_on;
	public int finished_on;
	public bool leaderboard_updated;
	public string match_id;
	public string match_type;
	public string result;
	public string status;
	public string user_id;
	public int user_balls_delivered;
	public int user_runs_scored;
}
