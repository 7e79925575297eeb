using UnityEngine;

public class AdSpotName {
    /// <summary>
    /// These are the base break-point names. Each one is also a complete spot name on its own.
    /// </summary>
    public const string Pause = "Pause";
    public const string BatsmanOut = "BatsmanOut";
    public const string OverComplete = "OverComplete";
    public const string inningSummary = "inningSummary";
    public const string matchSummary = "matchSummary";
    public const string PauseECLMode = "PauseECLMode";
    public const string SixesInRow3 = "SixesInRow3";
    public const string WicketsInRow3 = "WicketsInRow3";
    public const string Completes50 = "Completes50";
    public const string Completes100 = "Completes100";

    /// <summary>
    /// These are mode suffixes. Each one is a base name plus one of them, so Pause + _Tour gives
    /// the same string as Pause_Tour. That rule holds only because both constants are spelled
    /// exactly the same.
    /// </summary>
    public const string _Tour = "_Tour";
    public const string _ECL = "_ECL";
    public const string _WTC = "_WTC";
    public const string _Quick = "_Quick";
    public const string _Test = "_Test";
    public const string _Career = "_Career";


    /// <summary>
    /// These are menu and flow screens that have no mode suffix.
    /// </summary>
    public const string TeamSelection = "TeamSelection";
    public const string MatchSettings = "MatchSettings";
    public const string StadiumSelection = "StadiumSelection";
    public const string Target = "Target";
    public const string BatsmanSelection = "BatsmanSelection";
    public const string BatsmanWalkin = "BatsmanWalkin";
    public const string BattingScorecard = "BattingScorecard";
    public const string TossSelection = "TossSelection";
    public const string ResumeSavedGame = "ResumeSavedGame";

    public const string TournamentSetup = "TournamentSetup";
    public const string MatchList = "MatchList";
    public const string ResetTournamentData = "ResetTournamentData";

    public const string SessionBreak = "SessionBreak";
    public const string DayBreak = "DayBreak";

    public const string InningsBreak = "InningsBreak";
    public const string MatchResult = "MatchResult";
    public const string ExitECLMode = "ExitECLMode";
    public const string PlayAgainECLMode = "PlayAgainECLMode";
    public const string PauseExitECLMode = "PauseExitECLMode";
    public const string RestartECLMode = "RestartECLMode";
    public const string SaveAndExit = "SaveAndExit";




    /// <summary>
    /// The Tour spots use the base names with _Tour added. The Quick and Test groups below follow
    /// the same list, and each ends with SaveAndExit and ResumeSavedGame.
    /// </summary>
    public const string Pause_Tour = "Pause_Tour";
    public const string BatsmanOut_Tour = "BatsmanOut_Tour";
    public const string OverComplete_Tour = "OverComplete_Tour";
    public const string inningSummary_Tour = "inningSummary_Tour";
    public const string matchSummary_Tour = "matchSummary_Tour";
    public const string SixesInRow3_Tour = "SixesInRow3_Tour";
    public const string WicketsInRow3_Tour = "WicketsInRow3_Tour";
    public const string Completes50_Tour = "Completes50_Tour";
    public const string Completes100_Tour = "Completes100_Tour";
    public const string Target_Tour = "Target_Tour";
    public const string BatsmanSelection_Tour = "BatsmanSelection_Tour";
    public const string BatsmanWalkin_Tour = "BatsmanWalkin_Tour";
    public const string BattingScorecard_Tour = "BattingScorecard_Tour";
    public const string TossSelection_Tour = "TossSelection_Tour";
    public const string SaveAndExit_Tour = "SaveAndExit_Tour";
    public const string ResumeSavedGame_Tour = "ResumeSavedGame_Tour";


    public const string Pause_Quick = "Pause_Quick";
    public const string BatsmanOut_Quick = "BatsmanOut_Quick";
    public const string OverComplete_Quick = "OverComplete_Quick";
    public const string inningSummary_Quick = "inningSummary_Quick";
    public const string matchSummary_Quick = "matchSummary_Quick";
    public const string SixesInRow3_Quick = "SixesInRow3_Quick";
    public const string WicketsInRow3_Quick = "WicketsInRow3_Quick";
    public const string Completes50_Quick = "Completes50_Quick";
    public const string Completes100_Quick = "Completes100_Quick";
    public const string Target_Quick = "Target_Quick";
    public const string BatsmanSelection_Quick = "BatsmanSelection_Quick";
    public const string BatsmanWalkin_Quick = "BatsmanWalkin_Quick";
    public const string BattingScorecard_Quick = "BattingScorecard_Quick";
    public const string TossSelection_Quick = "TossSelection_Quick";
    public const string SaveAndExit_Quick = "SaveAndExit_Quick";
    public const string ResumeSavedGame_Quick = "ResumeSavedGame_Quick";

    public const string Pause_Test = "Pause_Test";
    public const string BatsmanOut_Test = "BatsmanOut_Test";
    public const string OverComplete_Test = "OverComplete_Test";
    public const string inningSummary_Test = "inningSummary_Test";
    public const string matchSummary_Test = "matchSummary_Test";
    public const string SixesInRow3_Test = "SixesInRow3_Test";
    public const string WicketsInRow3_Test = "WicketsInRow3_Test";
    public const string Completes50_Test = "Completes50_Test";
    public const string Completes100_Test = "Completes100_Test";
    public const string Target_Test = "Target_Test";
    public const string BatsmanSelection_Test = "BatsmanSelection_Test";
    public const string BatsmanWalkin_Test = "BatsmanWalkin_Test";
    public const string BattingScorecard_Test = "BattingScorecard_Test";
    public const string TossSelection_Test = "TossSelection_Test";
    public const string SaveAndExit_Test = "SaveAndExit_Test";
    public const string ResumeSavedGame_Test = "ResumeSavedGame_Test";

    /// <summary>
    /// The ECL spots have no SaveAndExit or ResumeSavedGame entry. The ECL-specific exits and
    /// restarts are the unsuffixed ...ECLMode names above.
    /// </summary>
    public const string Pause_ECL = "Pause_ECL";
    public const string BatsmanOut_ECL = "BatsmanOut_ECL";
    public const string OverComplete_ECL = "OverComplete_ECL";
    public const string inningSummary_ECL = "inningSummary_ECL";
    public const string matchSummary_ECL = "matchSummary_ECL";
    public const string SixesInRow3_ECL = "SixesInRow3_ECL";
    public const string WicketsInRow3_ECL = "WicketsInRow3_ECL";
    public const string Completes50_ECL = "Completes50_ECL";
    public const string Completes100_ECL = "Completes100_ECL";
    public const string Target_ECL = "Target_ECL";
    public const string BatsmanSelection_ECL = "BatsmanSelection_ECL";
    public const string BatsmanWalkin_ECL = "BatsmanWalkin_ECL";
    public const string BattingScorecard_ECL = "BattingScorecard_ECL";
    public const string TossSelection_ECL = "TossSelection_ECL";

    /// <summary>
    /// These two use a _CT suffix, which has no matching mode constant above, so they cannot be
    /// built from a base name plus a suffix.
    /// </summary>
    public const string AbandonedSeries_CT = "AbandonedSeries_CT";
    public const string ResetTour_CT = "ResetTour_CT";

    /// <summary>
    /// The Career group has no Completes100, Target, SaveAndExit or ResumeSavedGame entries. It
    /// adds PauseExit_Career instead.
    /// </summary>
    public const string Pause_Career = "Pause_Career";
    public const string BatsmanOut_Career = "BatsmanOut_Career";
    public const string OverComplete_Career = "OverComplete_Career";
    public const string inningSummary_Career = "inningSummary_Career";
    public const string matchSummary_Career = "matchSummary_Career";
    public const string SixesInRow3_Career = "SixesInRow3_Career";
    public const string WicketsInRow3_Career = "WicketsInRow3_Career";
    public const string Completes50_Career = "Completes50_Career";

    public const string BatsmanSelection_Career = "BatsmanSelection_Career";
    public const string BatsmanWalkin_Career = "BatsmanWalkin_Career";
    public const string BattingScorecard_Career = "BattingScorecard_Career";
    public const string TossSelection_Career = "TossSelection_Career";
    public const string PauseExit_Career = "PauseExit_Career";

    /// <summary>
    /// The WTC group has the same set as Career, plus SaveAndExit_WTC and ResumeSavedGame_WTC. Any
    /// string used to look up a spot must match these values exactly, because the index key is
    /// built from the name.
    /// </summary>
    public const string Pause_WTC = "Pause_WTC";
    public const string BatsmanOut_WTC = "BatsmanOut_WTC";
    public const string OverComplete_WTC = "OverComplete_WTC";
    public const string inningSummary_WTC = "inningSummary_WTC";
    public const string matchSummary_WTC = "matchSummary_WTC";
    public const string SixesInRow3_WTC = "SixesInRow3_WTC";
    public const string WicketsInRow3_WTC = "WicketsInRow3_WTC";
    public const string Completes50_WTC = "Completes50_WTC";
    public const string BatsmanSelection_WTC = "BatsmanSelection_WTC";
    public const string BatsmanWalkin_WTC = "BatsmanWalkin_WTC";
    public const string BattingScorecard_WTC = "BattingScorecard_WTC";
    public const string TossSelection_WTC = "TossSelection_WTC";
    public const string PauseExit_WTC = "PauseExit_WTC";

    public const string SaveAndExit_WTC = "SaveAndExit_WTC";
    public const string ResumeSavedGame_WTC = "ResumeSavedGame_WTC";

}
