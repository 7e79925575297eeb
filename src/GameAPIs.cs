/*
 * Keeps every server endpoint as a public static string, each one the base address joined to a
 * fixed path when the class is first used. The joins run in declaration order. Callers read these
 * fields directly, so each URL stays fixed for the run once the class has loaded. The endpoints
 * fall into a PvP career group and a cash league group, and the partner, version and package
 * values sit beside them.
 */
using UnityEngine;

/// <summary>
/// The game server's addresses and the metadata sent with every request. Every URL is built from
/// one base address; the web stand-in keeps only a URL's path and query and sends it to the
/// machine's own server.
/// </summary>
public static class GameAPIs
{
    /// <summary>
    /// Must stay declared above every URL field, because static initializers run top to bottom and
    /// a URL built before this is set would get only its path. Assigning a new value at runtime
    /// does not rebuild the URLs already joined.
    /// </summary>
    public static string baseURL = "https://api.gameserver.example/";

    public static string partnerNameVal = "googleplay";
    public static string versionNumberVal = "1";
    /// <summary>
    /// Both read Unity's Application once, at class load: the version string and the package
    /// identifier from the build's player settings.
    /// </summary>
    public static string versionNameVal = Application.version;
    public static string packageNameVal = Application.identifier;
    /// <summary>
    /// Seconds, as UnityWebRequest.timeout expects.
    /// </summary>
    public static int requestTime = 30;

    // PvP career
    public static string pvpUserRegistration = baseURL + "pvp/register";
    public static string pvpLogin = baseURL + "pvp/login";
    public static string pvpGamedata = baseURL + "pvp/gameData";
    public static string pvpMatchMaking = baseURL + "pvp/matchMaking";
    public static string pvpgetCardCollection = baseURL + "pvp/cardCollection";
    public static string pvpGetAllLeagues = baseURL + "pvp/leagues";
    public static string pvpCricketBags = baseURL + "pvp/cricketBags";
    public static string pvpCoinpack = baseURL + "pvp/coinPacks";
    public static string pvpBuyCoin = baseURL + "pvp/buyCoins";
    public static string pvpBuyCricketBag = baseURL + "pvp/buyCricketBag";
    public static string pvpLeaderboard = baseURL + "pvp/leaderboard";
    public static string pvpStats = baseURL + "pvp/stats";
    public static string pvpHistory = baseURL + "pvp/history";
    public static string pvpUpdateEnergy = baseURL + "pvp/updateEnergy";
    public static string pvpPostMatchResults = baseURL + "pvp/matchResult";
    public static string pvpTeamUpdate = baseURL + "pvp/updateTeam";
    public static string pvpCardUpgrade = baseURL + "pvp/upgradeCard";
    public static string pvpGetReferralInfo = baseURL + "pvp/referralInfo";
    public static string pvpReferralReceiver = baseURL + "pvp/referralReceiver";
    public static string pvpGetReferralBonus = baseURL + "pvp/referralBonus";

    // Cash league
    public static string eclLocking = baseURL + "cashleague/locking";
    /// <summary>
    /// Unlike the PvP group, these names share no prefix, so a cash league endpoint is best found
    /// by its path rather than by its field name.
    /// </summary>
    public static string accessCode = baseURL + "cashleague/accessCode";
    public static string loginURL = baseURL + "cashleague/login";
    public static string checkPinURL = baseURL + "cashleague/checkPin";
    public static string setPinURL = baseURL + "cashleague/setPin";
    public static string forgotPinURL = baseURL + "cashleague/forgotPin";
    public static string walletURL = baseURL + "cashleague/wallet";
    public static string tournamentHistoryURL = baseURL + "cashleague/tournamentHistory";
    public static string transactionHistoryURL = baseURL + "cashleague/transactionHistory";
    public static string hallOfFameURL = baseURL + "cashleague/hallOfFame";
    public static string verifyUPI = baseURL + "cashleague/verifyUPI";
    public static string verifyStatusUPI = baseURL + "cashleague/verifyUPIStatus";
    public static string initiatePayment = baseURL + "cashleague/initiatePayment";
    public static string initiatePaymentStatus = baseURL + "cashleague/initiatePaymentStatus";
    public static string campaignURL = baseURL + "cashleague/campaigns";
    public static string scorePost = baseURL + "cashleague/scorePost";
    public static string leaderboard = baseURL + "cashleague/leaderboard";
    /// <summary>
    /// The name is spelled as its callers use it, so renaming it means changing every use; it
    /// reaches a different path from pvpGetReferralInfo, which serves the PvP side.
    /// </summary>
    public static string getRefferalInfo = baseURL + "cashleague/referralInfo";
    public static string getReferralHistory = baseURL + "cashleague/referralHistory";
    public static string updateReferralReward = baseURL + "cashleague/updateReferralReward";
    public static string contestRewardNotification = baseURL + "cashleague/contestRewardNotification";
    public static string updateRewardNotification = baseURL + "cashleague/updateRewardNotification";
}
