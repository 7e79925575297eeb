/*
 * One participant's team setup and branding; MpTournament indexes these by user_id and reads
 * is_bot.
 */
using Nakama.TinyJson;
using System;
using System.Collections.Generic;

[Serializable]
public class StrategyMP
{
	public List<string> bowling_order;
	public List<int> field_arrangement;
	public List<string> team;
	public string user_id;
    public string team_logo;
    public string team_name;
    public bool is_bot;
}
