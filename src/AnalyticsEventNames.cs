/// <summary>
/// Holds the event-name strings used as analytics event identifiers, one public constant per event.
/// They cover sessions, screens, match and tournament starts and ends, career and wallet flows,
/// ads, sharing and failure detection. Being const, each value is compiled into every caller, so
/// changing a string means rebuilding them. Most values equal their constant's name; where they
/// differ, only the string value matters to anything comparing it.
/// </summary>
public static class AnalyticsEventNames
{
    public const string First_EPIC_screen_Open = "First_EPIC_screen_Open";
    /// <summary>
    /// The name has a lowercase s but the value is "Start_Session", matching End_Session.
    /// </summary>
    public const string Start_session = "Start_Session";
    public const string End_Session = "End_Session";
    public const string Store_Screen = "Store_Screen";
    /// <summary>
    /// The value is "Homescreen" with no underscore, unlike the constant name.
    /// </summary>
    public const string Home_Screen = "Homescreen";
    public const string Custom_Tour_Start = "Custom_Tour_Start";
    public const string Custom_Tour_End = "Custom_Tour_End";
    public const string Tournament_Start = "Tournament_Start";
    public const string Tournament_End = "Tournament_End";
    public const string Test_Match_start = "Test_Match_start";
    public const string Test_Match_Inning = "Test_Match_Inning";
    public const string Test_Match_End = "Test_Match_End";
    public const string Match_start = "Match_start";
    public const string Match_End = "Match_End";
    public const string Pause = "Pause";
    public const string Fielding = "Fielding";
    public const string Review_Rating = "Review_Rating";
    public const string EpicCareer_Homescreen = "EpicCareer_Homescreen";
    public const string EpicCareer_FTUE = "EpicCareer_FTUE";
    public const string EpicCareer_TeamCreation = "EpicCareer_TeamCreation";
    public const string EpicCareer_Store = "EpicCareer_Store";
    public const string EpicCareer_CardUpgrade = "EpicCareer_CardUpgrade";
    public const string Ads_Event = "Ads_Event";
    public const string Google_play_services = "Google_play_services";
    public const string Tutorial = "Tutorial";
    public const string ECL_Homescreen = "ECL_Homescreen";
    public const string ECL_Wallet = "ECL_Wallet";
    public const string ECL_Wallet_Withdraw = "ECL_Wallet_Withdraw";
    public const string Social_Sharing = "Social_Sharing";
    public const string ECL_Referral_Sent = "ECL_Referral_Sent";
    public const string Failure_Detection = "Failure_Detection";
    public const string ECL_Lock_Usage = "ECL_Lock_Usage";
    public const string ECL_Wallet_PIN_Check = "ECL_Wallet_PIN_Check";
    /// <summary>
    /// A separate event from ECL_Wallet_Withdraw; the two strings differ only in their ending.
    /// </summary>
    public const string ECL_Wallet_Withdrawal = "ECL_Wallet_Withdrawal";

}
