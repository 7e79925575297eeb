/*
 * AdConfig holds the serializable ad timing settings and a list of named ad spots, each built from
 * a name and a pattern string. getDefaultAdConfig builds a fresh config with fixed values.
 * Initialise must run before adAfterTime is read: it calls initialise on each spot and on
 * gameAdPattern, then splits inTime evenly across the entries of gameAdPattern.adPatternArr.
 * getAdSpot looks a spot up by name and returns null if none matches.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// The class is marked serializable so its public fields can be stored and loaded; adAfterTime is
/// excluded below, so a loaded copy holds 0 there until Initialise recomputes it.
/// </summary>
[Serializable]
public class AdConfig
{
	/// <summary>
	/// Must be non-null before getAdSpot or Initialise runs, because a foreach over a null list
	/// throws NullReferenceException.
	/// </summary>
	public List<AdSpot> spots;
	public bool enableRVTimeLapseTracking;
	public float minTimeBetweenAds;
	public float maxTimeBetweenAds;
	public float inTime;
	/// <summary>
	/// Must be non-null before Initialise, which calls initialise on it and reads its adPatternArr
	/// count.
	/// </summary>
	public AdSpot gameAdPattern;
	/// <summary>
	/// Not set by either constructor, so default configs leave this at 0.
	/// </summary>
	public float minTimeBetweenVideoAds;
	public float minTimeBetweenInterstatialAds;
	/// <summary>
	/// The default config sets this to 2, OneWin to 1.5, and every other multiplier to 1.
	/// </summary>
	public float NoWin_InTimeMultiplier;
	public float OneWin_InTimeMultiplier;
	public float Normal_InTimeMultiplier;
	public float ECL_InTimeMultiplier;
	public float Test_InTimeMultiplier;
	public float Quick_InTimeMultiplier;
	public float Tour_InTimeMultiplier;
	public float Career_InTimeMultiplier;
	public float WTC_InTimeMultiplier;
	[NonSerialized]
	public float adAfterTime;
	
	/// <summary>
	/// Leaves every field at its type default, with spots and gameAdPattern null, until they are
	/// assigned.
	/// </summary>
	public AdConfig ()
	{
	}
	/// <summary>
	/// The parameter order differs from the field order, with enableRVTimeLapseTracking last, so
	/// callers must match the arguments by position. The spots list reference is stored as given,
	/// so later changes to that list show up here.
	/// </summary>
	public AdConfig (float minTimeBetweenAds, float maxTimeBetweenAds, float inTime, AdSpot gameAdPattern, List<AdSpot> spots,
		float NoWin_InTimeMultiplier, float OneWin_InTimeMultiplier, float Normal_InTimeMultiplier, float ECL_InTimeMultiplier,
		float Test_InTimeMultiplier, float Quick_InTimeMultiplier, float Tour_InTimeMultiplier, float Career_InTimeMultiplier, float WTC_InTimeMultiplier,bool enableRVTimeLapseTracking)
	{
		this.minTimeBetweenAds = minTimeBetweenAds;
		this.maxTimeBetweenAds = maxTimeBetweenAds;
		this.inTime = inTime;
		this.gameAdPattern = gameAdPattern;
		this.spots = spots;

		this.NoWin_InTimeMultiplier = NoWin_InTimeMultiplier;
		this.OneWin_InTimeMultiplier = OneWin_InTimeMultiplier;
		this.Normal_InTimeMultiplier = Normal_InTimeMultiplier;
		this.ECL_InTimeMultiplier = ECL_InTimeMultiplier;
		this.Test_InTimeMultiplier = Test_InTimeMultiplier;
		this.Quick_InTimeMultiplier = Quick_InTimeMultiplier;
		this.Tour_InTimeMultiplier = Tour_InTimeMultiplier;
		this.Career_InTimeMultiplier = Career_InTimeMultiplier;
		this.WTC_InTimeMultiplier = WTC_InTimeMultiplier;
		this.enableRVTimeLapseTracking = enableRVTimeLapseTracking;

	}

	/// <summary>
	/// Linear scan using ordinal, case-sensitive string equality. If names repeat, the first match
	/// in list order wins.
	/// </summary>
	public AdSpot getAdSpot(string adSpotName)
	{
		foreach(var adSpot in spots)
		{
			if(adSpotName == adSpot.name)
			{
				return adSpot;
			}
		}

		// A missing name is logged rather than thrown, so callers must handle the null return.
		MyDebug._aLogError("NO SUCH AD SPOT FOUND ", adSpotName);
		return null;
	}

	/// <summary>
	/// adAfterTime is not set by any constructor, so this call is the only place shown here that
	/// derives it.
	/// </summary>
	public void Initialise()
	{
		foreach(var adSpot in spots)
		{
			adSpot.initialise();
		}

		gameAdPattern.initialise();

		// The zero-count guard sets adAfterTime to 0 instead of dividing by zero, which for floats
		// would give Infinity. For example, with inTime 240 and an adPatternArr of 3 entries,
		// adAfterTime is 80.
		if(gameAdPattern.adPatternArr.Count > 0)
			adAfterTime = inTime / gameAdPattern.adPatternArr.Count;
		else
			adAfterTime = 0;
	}

	/// <summary>
	/// Each call builds a new instance with new AdSpot objects, so changes made to one returned
	/// config never reach another.
	/// </summary>
	public static AdConfig getDefaultAdConfig()
	{
		// Positionally, minTimeBetweenAds is 30, maxTimeBetweenAds is 300 and inTime is 240,
		// followed by gameAdPattern and the spot list. The nine numbers after the list fill the
		// multipliers in parameter order, and the final false turns off enableRVTimeLapseTracking.
		return new AdConfig(30,300,240,new AdSpot("GameAdPattern","I.V.I"),new List<AdSpot>{new AdSpot("MainMenu","D"),new AdSpot("Pause","I"),new AdSpot("BatsmanOut","D"), 
			new AdSpot("OverComplete","0.VI.0.I"),new AdSpot("inningSummary","VI"),new AdSpot("matchSummary","D"),new AdSpot("PlayAgainECLMode","IV"),
			new AdSpot("RestartECLMode","IV"), new AdSpot("PauseExitECLMode","IV"),new AdSpot("ExitECLMode","IV"), new AdSpot("PauseECLMode","D"),new AdSpot("SixesInRow3","D"), 
			new AdSpot("WicketsInRow3","D"),new AdSpot("Completes50","D"),new AdSpot("Completes100","D"),new AdSpot("TeamSelection","D"),new AdSpot("MatchSettings","D"),
			new AdSpot("StadiumSelection","D"),new AdSpot("Target","D"),new AdSpot("BatsmanSelection","D"),
			new AdSpot("BatsmanWalkin","D"),new AdSpot("BattingScorecard","D"),new AdSpot("TossSelection","D"),new AdSpot("ResumeSavedGame","0.IV"),
			new AdSpot("TournamentSetup","D"),new AdSpot("MatchList","D"),new AdSpot("ResetTournamentData","D"),new AdSpot("SessionBreak","D"),new AdSpot("DayBreak","IV"),new AdSpot("SaveAndExit","D"),

			new AdSpot("Pause_Tour","I"),new AdSpot("BatsmanOut_Tour","D"), new AdSpot("OverComplete_Tour","IV"),new AdSpot("inningSummary_Tour","IV"),new AdSpot("matchSummary_Tour","IV"),
			new AdSpot("SixesInRow3_Tour","D"), new AdSpot("WicketsInRow3_Tour","D"),new AdSpot("Completes50_Tour","D"),new AdSpot("Completes100_Tour","D"),new AdSpot("Target_Tour","D"),
			new AdSpot("BatsmanSelection_Tour","D"), new AdSpot("BatsmanWalkin_Tour","D"),new AdSpot("BattingScorecard_Tour","D"),new AdSpot("TossSelection_Tour","D"),new AdSpot("SaveAndExit_Tour","IV"),
			new AdSpot("ResumeSavedGame_Tour","0.IV"),

			new AdSpot("Pause_ECL","D"),new AdSpot("BatsmanOut_ECL","D"), new AdSpot("OverComplete_ECL","IV"),new AdSpot("inningSummary_ECL","D"),new AdSpot("matchSummary_ECL","D"),
			new AdSpot("SixesInRow3_ECL","D"), new AdSpot("WicketsInRow3_ECL","D"),new AdSpot("Completes50_ECL","D"),new AdSpot("Completes100_ECL","D"),new AdSpot("Target_ECL","D"),
			new AdSpot("BatsmanSelection_ECL","D"), new AdSpot("BatsmanWalkin_ECL","D"),new AdSpot("BattingScorecard_ECL","D"),new AdSpot("TossSelection_ECL","D"),
		
			new AdSpot("Pause_Test","I"),new AdSpot("BatsmanOut_Test","D"), new AdSpot("OverComplete_Test","IV"),new AdSpot("inningSummary_Test","IV"),new AdSpot("matchSummary_Test","IV"),
			new AdSpot("SixesInRow3_Test","D"), new AdSpot("WicketsInRow3_Test","D"),new AdSpot("Completes50_Test","D"),new AdSpot("Completes100_Test","D"),new AdSpot("Target_Test","D"),
			new AdSpot("BatsmanSelection_Test","D"), new AdSpot("BatsmanWalkin_Test","D"),new AdSpot("BattingScorecard_Test","D"),new AdSpot("TossSelection_Test","D"),new AdSpot("SaveAndExit_Test","IV"),
			new AdSpot("ResumeSavedGame_Test","0.IV"),

			new AdSpot("Pause_Quick","I"),new AdSpot("BatsmanOut_Quick","D"), new AdSpot("OverComplete_Quick","IV"),new AdSpot("inningSummary_Quick","IV"),new AdSpot("matchSummary_Quick","IV"),
			new AdSpot("SixesInRow3_Quick","D"), new AdSpot("WicketsInRow3_Quick","D"),new AdSpot("Completes50_Quick","D"),new AdSpot("Completes100_Quick","D"),new AdSpot("Target_Quick","D"),
			new AdSpot("BatsmanSelection_Quick","D"), new AdSpot("BatsmanWalkin_Quick","D"),new AdSpot("BattingScorecard_Quick","D"),new AdSpot("TossSelection_Quick","D"),new AdSpot("SaveAndExit_Quick","IV"),
			new AdSpot("ResumeSavedGame_Quick","0.IV"),

			new AdSpot("AbandonedSeries_CT","IV"),new AdSpot("ResetTour_CT","IV"),

			new AdSpot("Pause_Career","I"),new AdSpot("BatsmanOut_Career","D"), new AdSpot("OverComplete_Career","IV"),new AdSpot("inningSummary_Career","D"),new AdSpot("matchSummary_Career","IV"),
			new AdSpot("SixesInRow3_Career","D"), new AdSpot("WicketsInRow3_Career","D"),new AdSpot("Completes50_Career","D"),
			new AdSpot("BatsmanSelection_Career","D"), new AdSpot("BatsmanWalkin_Career","D"),new AdSpot("BattingScorecard_Career","D"),new AdSpot("TossSelection_Career","D"),new AdSpot("PauseExit_Career","IV"),
			
			new AdSpot("Pause_WTC","I"),new AdSpot("BatsmanOut_WTC","D"), new AdSpot("OverComplete_WTC","IV"),new AdSpot("inningSummary_WTC","D"),new AdSpot("matchSummary_WTC","IV"),
			new AdSpot("SixesInRow3_WTC","D"), new AdSpot("WicketsInRow3_WTC","D"),new AdSpot("Completes50_WTC","D"),
			new AdSpot("BatsmanSelection_WTC","D"), new AdSpot("BatsmanWalkin_WTC","D"),new AdSpot("BattingScorecard_WTC","D"),new AdSpot("TossSelection_WTC","D"),new AdSpot("PauseExit_WTC","IV")},

			2,1.5f,1,1,1,1,1,1,1,false
		);
	}
}
