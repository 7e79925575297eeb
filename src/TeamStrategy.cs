/*
 * A user's team layout: squad names, bowling order and field arrangement, with getDefaultStrategy
 * supplying a fixed fallback.
 */
using Nakama.TinyJson;
using System;
using System.Collections.Generic;

[Serializable]
public class TeamStrategy
{
	public List<string> bowling_order;
	public List<int> field_arrangement;
	public List<string> team;

	/// <summary>
	/// Call This function to get a default strategy
	/// </summary>
	/// <returns></returns>
	public static TeamStrategy getDefaultStrategy()
	{
		// Builds new lists on each call so callers can edit the result. All five bowlers come from
		// the eleven-name team, and the field arrangement runs from 5 to 9.
		var team = new List<string>() { "ADevacich", "CKapugedera", "IKayes", "ARussell", "GHDockrell", "TJMurtagh", "MDowd", "WPSaha1", "CLynn", "TAhmed", "ENawaz" };
		var bowlingOrder = new List<string> { "GHDockrell", "TJMurtagh", "MDowd", "TAhmed", "ENawaz" };
		var fieldOrder = new List<int> { 5, 6, 7, 8, 9 };
		return new TeamStrategy() { bowling_order = bowlingOrder, team = team, field_arrangement = fieldOrder};
	}
}
