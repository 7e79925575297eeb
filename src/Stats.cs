/*
 * Plain serializable records for a user's career numbers. Stats starts every counter at zero with
 * an empty recent_form list, so a fresh UserHistory serializes with values rather than nulls.
 * JsonHelper turns string or int lists into JSON array text by appending each element to an
 * array-typed JSONObject and returning its string form; a null list throws in the loop.
 */
using Nakama.TinyJson;
using System;
using System.Collections.Generic;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

[Serializable]
public class Stats
{
	public int games_won;
	public int no_of_100s;
	public int no_of_4s;
	public int no_of_50s;
	public int no_of_6s;
	public int no_of_wkts;
	public List<string> recent_form;
	public int temp_winning_streak;
	public int total_games_played;
	public int total_tournaments_played;
	public int total_winnings;
	public int tournaments_won;
	public int winning_streak;

	public Stats()
	{
		this.games_won = 0;
		this.no_of_100s = 0;
		this.no_of_4s = 0;
		this.no_of_50s = 0;
		this.no_of_6s = 0;
		this.no_of_wkts = 0;
		this.recent_form = new List<string>();
		this.temp_winning_streak = 0;
		this.total_games_played = 0;
		this.total_tournaments_played = 0;
		this.total_winnings = 0;
		this.tournaments_won = 0;
		this.winning_streak = 0;
	}
}
[Serializable]
public class UserHistory
{
	public Stats stats;
	
	public UserHistory()
	{
		stats = new Stats();
	}

	/// <summary>
	/// Returns a new instance on each call, so callers never share a Stats object.
	/// </summary>
	public static UserHistory getEmpty()
	{
		return new UserHistory();
	}
}


public class JsonHelper
{
public static string listToJson(List<string> list)
{
	JSONObject jsonArray = new JSONObject(JSONObject.Type.ARRAY);

	foreach (var v in list)
	{
		jsonArray.Add(v);
	}
	return jsonArray.ToString();
}

public static string listToJson(List<int> list)
{
	JSONObject jsonArray = new JSONObject(JSONObject.Type.ARRAY);

	foreach (var v in list)
	{
		jsonArray.Add(v);
	}
	return jsonArray.ToString();
}
}
