/// <summary>
/// The PvP screen on top, so the dashboard knows where the player is (and where back leads).
/// </summary>
public enum screenName
{
    NONE,
    PLAYERSCREEN,
    PLAYERSCROLLVIEW,
    CAPTAINSELECTION,
    BATTINGORDERSCREEN,
    BOWLINGORDERSCREEN,
    CARDCOLLECTION,
    STORE,
    MATCHMAKING,
    LEAGUE,
    LEADERBOARD,
    REFERRAL,
}
