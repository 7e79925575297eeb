/*
 * Holds fixed JSON documents as public static strings for campaigns, contests, leaderboards,
 * account, PIN, wallet, payment, referral and history data. There are no methods, so other code
 * reads each field straight through the class name and parses it. Two envelope shapes appear: some
 * wrap the body in a Result object carrying success, an error code, an error message and a
 * payload, while others put success, code and errorMessage at the top level. Every field is static
 * and writable, so an assignment anywhere replaces the text for all readers at once.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares only static fields and no Unity callbacks, so reading
/// the data needs no instance in a scene. Unity's serializer skips static fields, so none of these
/// appear in the Inspector, and scene or prefab data cannot override them. Values come only from
/// these initializers or from runtime assignment.
/// </summary>
public class CashLeagueDummyData : MonoBehaviour
{

    /// <summary>
    /// Result envelope whose payload has three totals plus a ReferralHistory list of five entries.
    /// The totals are separate fields, not sums of the list: the five referralRewardAmount values
    /// add up to 45, while totalCash reads 100, so a screen should show the total fields rather
    /// than compute them. The + pieces form one string, and the breaks fall inside keys and values;
    /// for example, the reward type pieces join into cash-ticket, so a text search for a whole key
    /// can miss it. The createTime values here have no space between date and time, unlike those in
    /// referralHistory.
    /// </summary>
    public static string referralHistory2 = "{\"Result\":{\"success\":true,\"errorCode\":298,\"errorMsg\":\"ifAny\"," +
        "\"payload\":{\"totalCash\":100,\"totalTickets\":100,\"totalReferrals\":5,\"ReferralHistory\":[" +
        "{\"referredUserID\":\"Alex\",\"createTime\":\"2019-09-2011:44:03.00000\",\"referralRewardType\":\"cash-" +
        "ticket\",\"referralRewardAmount\":5},{\"referredUserID\":\"Sam\",\"createTime\":\"2019-09-2011:44:03." +
        "00000\",\"referralRewardType\":\"cash-ticket\",\"referralRewardAmount\":10},{\"referredUserID\":\"Robin\"" +
        ",\"createTime\":\"2019-09-2011:44:03.00000\",\"referralRewardType\":\"cash-ticket\",\"referralRewardAmount" +
        "\":10},{\"referredUserID\":\"TERRY\",\"createTime\":\"2019-09-2011:44:03.00000\",\"referralRewardType\":\"" +
        "cash-ticket\",\"referralRewardAmount\":10},{\"referredUserID\":\"JORDAN\",\"createTime\":\"2019-09-2011:44:" +
        "03.00000\",\"referralRewardType\":\"cash-ticket\",\"referralRewardAmount\":10}]}}}";

    /// <summary>
    /// Result envelope with errorCode 201 whose payload.allWeeklyMonthlyData holds a
    /// weeklyCampaigns array and a monthlyCampaigns array of one contest each. Both contests share
    /// campaignID 8 and differ by contestID, so campaignID alone does not identify a contest. The
    /// weekly key is spelled weeklyCampaigns here but weekelyCampaigns in campaignResponse1. Under
    /// a case- and spelling-exact parser, one model class will not fill from both documents.
    /// </summary>
    public static string weeklyMonthlyContest = "{\"Result\":{\"success\":true,\"errorMsg\":\"Data fetched " +
        "successfully.\",\"errorCode\":201,\"payload\":{\"allWeeklyMonthlyData\":{\"weeklyCampaigns\":" +
        "[{\"campaignID\":8,\"contestID\":50,\"leaderboardID\":\"abcd1232\",\"contestName\":\"Weekly Contest\"," +
        "\"maxParticipants\":12,\"entryFee\":0,\"status\":\"Active\",\"campaignName\":\"Weekly Monthly Contest\"," +
        "\"campaignMode\":\"Aggregation\",\"campaignRules\":\"Highest\",\"startDateTime\":\"2019-09-08 13:09:13\"," +
        "\"endDateTime\":\"2019-09-10 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\"," +
        "\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty\"" +
        ":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\"" +
        ":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500" +
        "\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\",\"Rank 102 - 1001 : 50\",\"Rank 1002 - 5001 : 25\",\"Rank 5002 - 10001" +
        " : 5\",\"Rank 10002 - 100001 : 2\"]}],\"monthlyCampaigns\":[{\"campaignID\":8,\"contestID\":55,\"leaderboardID\":\"abcd43241232" +
        "\",\"contestName\":\"Monthly Monthly Contest\",\"maxParticipants\":12,\"entryFee\":0,\"status\":\"Active\",\"campaignName\":" +
        "\"Monthly Contest\",\"campaignMode\":\"Aggregation\",\"campaignRules\":\"Highest\",\"startDateTime\":\"2019-09-08 13:09:13" +
        "\",\"endDateTime\":\"2019-09-10 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\"" +
        ":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank" +
        "\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\",\"Rank 102 - 1001 : 50\"" +
        ",\"Rank 1002 - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"]}]}}}}";

    /// <summary>
    /// Holds no JSON document, unlike the other fields. Callers should check it with
    /// string.IsNullOrEmpty before parsing, and because it is writable, code may fill it at
    /// runtime.
    /// </summary>
    public static string weeklyMonthlyLeaderboard = "";

    /// <summary>
    /// Largest document: payload.allCampaignsData has eleven ActiveCampaigns (contestID 24 to 34),
    /// a null upcomingCampaigns, one weekelyCampaigns entry, one monthlyCampaigns entry and ten
    /// aggregationPoint strings. Keys use the ID suffix in capitals (campaignID, contestID,
    /// leaderboardID), while campaignResponse uses campaignId and the like, so a case-sensitive
    /// parser needs separate models. Several contests share leaderboardID htrh56y5, so keying a
    /// dictionary by that value would collide on Add. rewardType mixes Cash and cash, so
    /// comparisons need to ignore case. winningsPerRank entries are text such as Rank 2 - 2 : 500,
    /// with four to eight entries per contest, and must be parsed to get numbers.
    /// </summary>
    public static string campaignResponse1 = "{\"Result\":{\"success\":true,\"errorMsg\":\"Data fetched successfully.\"," +
        "\"errorCode\":270,\"payload\":{\"allCampaignsData\":{\"ActiveCampaigns\":[{\"campaignID\":5,\"contestID\":24," +
        "\"leaderboardID\":\"abcleaderboard123\",\"contestName\":\"Best Partnership Score\",\"maxParticipants\":25," +
        "\"entryFee\":250,\"campaignName\":\"Best Partnership Score\",\"campaignMode\":\"Batting\",\"campaignRules\":" +
        "\"Highest\",\"startDateTime\":\"2019-09-03 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\"" +
        ":1000,\"rewardType\":\"Cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\"" +
        ":\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 3 : 800\",\"Rank 4 - 5 : 200\",\"Rank 6 - 9 : 100\",\"" +
        "Rank 10 - 50 : 50\",\"Rank 51 - 100 : 20\"],\"status\":\"Active\"},{\"campaignID\":4,\"contestID\":25," +
        "\"leaderboardID\":\"safd123sd123\",\"contestName\":\"Total 1's Best Score\",\"maxParticipants\":2000," +
        "\"entryFee\":1000,\"campaignName\":\"Best 1s Score\",\"campaignMode\":\"Batting\",\"campaignRules\":\"Max\"," +
        "\"startDateTime\":\"2019-09-03 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":5000,\"" +
        "rewardType\":\"Ticket\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"" +
        "PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 5 : 800\",\"Rank 6 - 12 : 200\",\"Rank 13 - 19 : 100\"," +
        "\"Rank 20 - 50 : 50\",\"Rank 51 - 100 : 20\"],\"status\":\"Active\"},{\"campaignID\":3,\"contestID\":26," +
        "\"leaderboardID\":\"skjd2435789aekj\",\"contestName\":\"Total 4's Best Score\",\"maxParticipants\":5000," +
        "\"entryFee\":1500,\"campaignName\":\"Best 4s Score\",\"campaignMode\":\"Batting\",\"campaignRules\":\"Max\"," +
        "\"startDateTime\":\"2019-09-03 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":10000," +
        "\"rewardType\":\"Token\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":" +
        "\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 8 : 800\",\"Rank 9 - 12 : 200\",\"Rank 13 - 43 : 100\"," +
        "\"Rank 44 - 66 : 50\",\"Rank 67 - 100 : 20\"],\"status\":\"Active\"},{\"campaignID\":5,\"contestID\":27," +
        "\"leaderboardID\":\"htrh56y5\",\"contestName\":\"Best partnership Score Bash\",\"maxParticipants\":12," +
        "\"entryFee\":0,\"campaignName\":\"Best Partnership Score\",\"campaignMode\":\"Batting\",\"campaignRules\":" +
        "\"Highest\",\"startDateTime\":\"2019-09-03 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\"" +
        ":1500,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\"" +
        ":\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\"," +
        "\"Rank 102 - 1001 : 50\",\"Rank 1002 - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"]," +
        "\"status\":\"Active\"},{\"campaignID\":4,\"contestID\":28,\"leaderboardID\":\"htrh56y5\",\"contestName\"" +
        ":\"Total 1's Best Score\",\"maxParticipants\":12,\"entryFee\":0,\"campaignName\":\"Best 1s Score\",\"" +
        "campaignMode\":\"Batting\",\"campaignRules\":\"Max\",\"startDateTime\":\"2019-09-03 13:09:13\",\"" +
        "endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"" +
        "contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty" +
        "\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"" +
        "smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\"," +
        "\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\",\"Rank 102 - 1001 : 50\",\"Rank 1002" +
        " - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"],\"status\":\"Active\"},{\"campaignID\"" +
        ":3,\"contestID\":29,\"leaderboardID\":\"htrh56y5\",\"contestName\":\"Total 4's Best Score\",\"maxParticipants\"" +
        ":12,\"entryFee\":0,\"campaignName\":\"Best 4s Score\",\"campaignMode\":\"Batting\",\"campaignRules\":\"Max\"," +
        "\"startDateTime\":\"2019-09-03 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"" +
        "rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":" +
        "\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\"]" +
        ",\"status\":\"Active\"},{\"campaignID\":5,\"contestID\":30,\"leaderboardID\":\"htrh56y5\",\"contestName\":" +
        "\"Best Partnership Score\",\"maxParticipants\":12,\"entryFee\":0,\"campaignName\":\"Best Partnership Score\"," +
        "\"campaignMode\":\"Batting\",\"campaignRules\":\"Highest\",\"startDateTime\":\"2019-09-03 13:09:13\",\"" +
        "endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"" +
        "contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty" +
        "\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"" +
        "smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\"" +
        ",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 21 : 100\",\"Rank 22 - 31 : 50\",\"Rank 32 - 40 : 25\"]" +
        ",\"status\":\"Active\"},{\"campaignID\":5,\"contestID\":31,\"leaderboardID\":\"htrh56y5\",\"contestName\":" +
        "\"Best Partnership Score\",\"maxParticipants\":12,\"entryFee\":0,\"campaignName\":\"Best Partnership Score\"," +
        "\"campaignMode\":\"Batting\",\"campaignRules\":\"Highest\",\"startDateTime\":\"2019-09-16 13:09:13\",\"" +
        "endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"" +
        "contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty\"" +
        ":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"" +
        "smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\"" +
        ",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\",\"Rank 102 - 1001 : 50\",\"Rank 1002" +
        " - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"],\"status\":\"Active\"},{\"campaignID\"" +
        ":1,\"contestID\":32,\"leaderboardID\":\"htrh56y5\",\"contestName\":\"Best Total Score\",\"maxParticipants\":12," +
        "\"entryFee\":0,\"campaignName\":\"Best Total Score\",\"campaignMode\":\"Batting\",\"campaignRules\":\"" +
        "Highest\",\"startDateTime\":\"2019-09-16 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":" +
        "1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\"" +
        ":\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\"," +
        "\"Rank 102 - 1001 : 50\",\"Rank 1002 - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"]," +
        "\"status\":\"Active\"},{\"campaignID\":1,\"contestID\":33,\"leaderboardID\":\"htrh56y5\",\"contestName\":" +
        "\"Best Total Score\",\"maxParticipants\":12,\"entryFee\":0,\"campaignName\":\"Best Total Score\",\"" +
        "campaignMode\":\"Batting\",\"campaignRules\":\"Highest\",\"startDateTime\":\"2019-09-16 13:09:13\",\"" +
        "endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"" +
        "contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty\":\"" +
        "HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\""
        + ":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 :" +
        " 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\",\"Rank 102 - 1001 : 50\",\"Rank 1002 - 5001 : 25\",\"Rank " +
        "5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"],\"status\":\"Active\"},{\"campaignID\":2,\"contestID\":34,\"" +
        "leaderboardID\":\"htrh56y5\",\"contestName\":\"Best 6 Score\",\"maxParticipants\":12,\"entryFee\":0,\"" +
        "campaignName\":\"Best 6s Score\",\"campaignMode\":\"Batting\",\"campaignRules\":\"Max\",\"startDateTime" +
        "\":\"2019-09-16 13:09:13\",\"endDateTime\":\"2019-09-20 20:09:13\",\"totalWinnings\":1000,\"rewardType" +
        "\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"" +
        "availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 2 : 500\",\"Rank 3 - 11 : 200\",\"Rank 12 - 101 : 100\"," +
        "\"Rank 102 - 1001 : 50\",\"Rank 1002 - 5001 : 25\",\"Rank 5002 - 10001 : 5\",\"Rank 10002 - 100001 : 2\"]," +
        "\"status\":\"Active\"}],\"upcomingCampaigns\":null,\"weekelyCampaigns\":[{\"campaignID\":11,\"contestID\":35," +
        "\"leaderboardID\":\"64365ghr\",\"contestName\":\"Total aggregation point\",\"maxParticipants\":100,\"" +
        "entryFee\":100,\"campaignName\":\"weekely campaign\",\"campaignMode\":\"all\",\"campaignRules\":\"point" +
        " aggregation\",\"startDateTime\":\"2019-09-10 13:09:13\",\"endDateTime\":\"2019-09-16 13:09:13\",\"totalWinnings\":" +
        "20000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":" +
        "\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"userStats\":{\"userRank\":0,\"userBestScore\":0},\"" +
        "contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"" +
        "winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 5 : 800\",\"Rank 6 - 12 : 200\",\"Rank 13 - 19 : 100\"," +
        "\"Rank 20 - 50 : 50\",\"Rank 51 - 100 : 20\"],\"status\":\"Weekely\"}],\"monthlyCampaigns\":" +
        "[{\"campaignID\":12,\"contestID\":36,\"leaderboardID\":\"64365ghr\",\"contestName\":\"Total aggregation " +
        "point\",\"maxParticipants\":100,\"entryFee\":100,\"campaignName\":\"monthly campaign\",\"campaignMode\":\"" +
        "all\",\"campaignRules\":\"point aggregation\",\"startDateTime\":\"2019-09-10 13:09:13\",\"endDateTime\":\"" +
        "2019-09-16 13:09:13\",\"totalWinnings\":20000,\"rewardType\":\"cash\",\"feeTypeID\":\"1\",\"contestRules\":" +
        "{\"overs\":1,\"yourTeam\":\"IND\",\"oppoTeam\":\"PAK\",\"availableWickets\":3,\"difficulty\":\"HARD\"},\"" +
        "userStats\":{\"userRank\":0,\"userBestScore\":0},\"contestInfo\":{\"TnC\":\"TnC URL\",\"smallBanner\":\"" +
        "smallBanner URL\",\"bigBanner\":\"bigBanner URL\"},\"winningsPerRank\":[\"Rank 0 - 1 : 1000\",\"Rank 2 - 5" +
        " : 800\",\"Rank 6 - 12 : 200\",\"Rank 13 - 19 : 100\",\"Rank 20 - 50 : 50\",\"Rank 51 - 100 : 20\"],\"" +
        "status\":\"Monthly\"}],\"aggregationPoint\":[\"1 RUN:1 POINT\",\"2 RUN:2 POINTS\",\"3 RUN:3 POINTS\"," +
        "\"4 RUN:4 POINTS\",\"6 RUN:6 POINTS\",\"HALF CENTURY :25 POINTS\",\"CENTURY:50 POINTS\",\"WICKET:15 POINTS\"," +
        "\"MAIDAN OVER:10POINTS\",\"HATTRICK WICKET:30POINTS\"]}}}}";

    /// <summary>
    /// Result envelope using a different contest layout from campaignResponse1: camel-case Id keys,
    /// rules flattened into each contest (overs, availableWicket, teams, difficulty), and payout
    /// split into two parallel arrays. Each contest pairs five messageConfig rank labels with five
    /// rewards by index; five rewards of 100 give 500, matching totalReward, and the last label
    /// ends at 100, matching noOfWinners. Each contest carries its own currentServerTime alongside
    /// startTime and endTime, so time-left checks can use the document's clock rather than the
    /// device's. upcomingCampaigns is an empty array here, where campaignResponse1 has null, so
    /// callers must handle both.
    /// </summary>
    public static string campaignResponse = "{\"Result\":{\"success\":true,\"errorCode\":400,\"errorMsg\":" +
        "\"ifAny\",\"payload\":{\"allCampaignsData\":{\"ActiveCampaigns\":[{\"campaignId\":197221,\"contestId\"" +
        ":1,\"contestName\":\"Best total score\",\"leaderboardId\":\"jsbhksbjksdjn\",\"maxParticipants\":0,\"" +
        "availableWicket\":2,\"frequency\":\"Daily\",\"image\":[\"epic@samllImage.example\",\"epic@bigImage.example\"]," +
        "\"oppoTeam\":\"PAK\",\"overs\":2,\"difficulty\":\"HARD\",\"yourTeam\":\"IND\",\"prizeDetails\":\"TOTAL WINNINGS: 500" +
        " \",\"totalReward\":500,\"messageConfig\":[\" 1 - 2 - Rank \",\" 3 - 5 - Rank \",\" 6 - 20 - Rank \",\" 21 - 40 - " +
        "Rank \",\" 41 - 100 - Rank \"],\"rewards\":[100,100,100,100,100],\"verbose\":[\"All rules related message\",\"" +
        "terms and condition\",\"play win cash prize\"],\"entryFee\":1,\"noOfWinners\":100,\"status\":\"Active\",\"start" +
        "Time\":\"2019-05-09 6:00:00\",\"endTime\":\"2019-05-09 10:20:00\",\"currentServerTime\":\"2019-05-09 07:15:00\"" +
        ",\"prizeType\":\"cash\"},{\"campaignId\":197222,\"contestId\":1,\"contestName\":\"Best total score\",\"" +
        "leaderboardId\":\"jsbhksbjkggggg\",\"maxParticipants\":0,\"availableWicket\":2,\"frequency\":\"Daily\"," +
        "\"image\":[\"epic@samllImage.example\",\"epic@bigImage.example\"],\"oppoTeam\":\"PAK\",\"overs\":2,\"difficulty\"" +
        ":\"HARD\",\"yourTeam\":\"IND\",\"prizeDetails\":\"TOTAL WINNINGS: 500 \",\"totalReward\":500,\"messageConfig\"" +
        ":[\" 1 - 2 - Rank \",\" 3 - 5 - Rank \",\" 6 - 20 - Rank \",\" 21 - 40 - Rank \",\" 41 - 100 - Rank \"],\"rewards\"" +
        ":[100,100,100,100,100],\"verbose\":[\"All rules related message\",\"terms and condition\",\"play win cash prize" +
        "\"],\"entryFee\":1,\"noOfWinners\":100,\"status\":\"Active\",\"startTime\":\"2019-05-09 6:00:00\",\"endTime\":\"" +
        "2019-05-09 10:00:00\",\"currentServerTime\":\"2019-05-08 07:15:00\",\"prizeType\":\"cash\"},{\"campaignId\"" +
        ":197223,\"contestId\":1,\"contestName\":\"Best total score\",\"leaderboardId\":\"jsbhksbjkfffff\",\"" +
        "maxParticipants\":0,\"availableWicket\":2,\"frequency\":\"Daily\",\"image\":[\"epic@samllImage.example\",\"" +
        "epic@bigImage.example\"],\"oppoTeam\":\"PAK\",\"overs\":2,\"difficulty\":\"HARD\",\"yourTeam\":\"IND\",\"" +
        "prizeDetails\":\"TOTAL WINNINGS: 500 \",\"totalReward\":500,\"messageConfig\":[\" 1 - 2 - Rank \",\" 3 - 5 - " +
        "Rank \",\" 6 - 20 - Rank \",\" 21 - 40 - Rank \",\" 41 - 100 - Rank \"],\"rewards\":[100,100,100,100,100],\"" +
        "verbose\":[\"All rules related message\",\"terms and condition\",\"play win cash prize\"],\"entryFee\":1,\"" +
        "noOfWinners\":100,\"status\":\"Active\",\"startTime\":\"2019-05-09 5:00:00\",\"endTime\":\"2019-05-09 7:43" +
        ":00\",\"currentServerTime\":\"2019-05-08 07:25:00\",\"prizeType\":\"cash\"}],\"upcomingCampaigns\":[]}}}}";

    /// <summary>
    /// Flat envelope with the user profile nested under payload. loginResponse carries the same
    /// profile fields at the top level, so the two need different models despite matching content.
    /// The email value is the four-letter string null, not a JSON null, so a C# null check will not
    /// catch it.
    /// </summary>
    public static string dummyResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\",\"payload\":" +
        "{\"userId\":\"ajddgFMhkd2FdT\",\"userName\":\"Alex_Striker_1\",\"email\":\"null\",\"currentBalance\":100,\"" +
        "tickets\":20,\"lastLeaderboardId\":\"Ihldknleinsrgkub\",\"lastScore\":235}}";

    /// <summary>
    /// Flat document with no payload object; the user identifier is under googleId rather than the
    /// userId key used by the login and profile documents, so a shared model would leave one of
    /// them empty.
    /// </summary>
    public static string registerResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\"," +
        "\"googleId\":\"ajddgFMhkd2FdT\",\"userName\":\"Alex_Striker_1\",\"email\":\"player@mail.example\"}";

    /// <summary>
    /// Same fields and values as the payload of dummyResponse but placed beside success and code
    /// rather than nested. currentBalance is a JSON number here (100), while walletResponse quotes
    /// it as a string, so the two cannot share a numeric field without conversion.
    /// </summary>
    public static string loginResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\"," +
        "\"userId\":\"ajddgFMhkd2FdT\",\"userName\":\"Alex_Striker_1\",\"email\":\"null\",\"currentBalance" +
        "\":100,\"tickets\":20,\"lastLeaderboardId\":\"Ihldknleinsrgkub\",\"lastScore\":235}";

    /// <summary>
    /// The check outcome, pinValidationStatus, sits at the top level, while user details sit under
    /// payload. Callers read the flag before touching payload.
    /// </summary>
    public static string checkPinResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\",\"" +
        "pinValidationStatus\":true,\"payload\":{\"userId\":\"ajddgFMhkd2FdT\",\"userName\":\"Alex_Striker_1\",\"" +
        "email\":\"player@mail.example\"}}";

    /// <summary>
    /// Flat reply whose outcome is the boolean pinStatus plus a human-readable message; no user
    /// data is included.
    /// </summary>
    public static string setPinResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\",\"" +
        "pinStatus\":true,\"message\":\"pin setup successful\"}";

    /// <summary>
    /// Flat reply reporting its outcome through statusFlag, a different key from the pinStatus and
    /// pinValidationStatus used by the other PIN documents.
    /// </summary>
    public static string ForgotPinResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\"," +
        "\"statusFlag\":true,\"message\":\"Kindly check your mail\"}";

    /// <summary>
    /// currentBalance and winningBalance are quoted strings, so a numeric model field needs
    /// int.Parse or long.Parse after reading. Both values fit in int: 36327648 is far below
    /// 2147483647. There is no payload object; fields sit beside success and code.
    /// </summary>
    public static string walletResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\",\"userId\":\"" +
        "ajddgFMhkd2FdT\",\"userName\":\"Alex_Striker_1\",\"currentBalance\":\"64387\",\"winningBalance\":\"36327648" +
        "\",\"email\":\"player@mail.example\"}";

    /// <summary>
    /// Result envelope that uses code and errorMessage, not the errorCode and errorMsg keys of the
    /// campaign documents, so even Result-wrapped replies differ in their keys.
    /// payload.transactionHistory holds a transactions array of two entries and a tournaments array
    /// of one. Both transactions share the same Id, so Id cannot serve as a unique key. amount is a
    /// quoted string. mode is upi in one entry and account in the other, with both UPI and bank
    /// fields present on each. The tournament entry combines team, validity and reward fields with
    /// the transaction fields.
    /// </summary>
    public static string transactionHistoryResponse = "{\"Result\":{\"success\":true,\"code\":400,\"errorMessage" +
        "\":\"ifAny\",\"payload\":{\"transactionHistory\":{\"transactions\":[{\"Id\":\"323223\",\"referenceId\":\"4634" +
        "\",\"action\":\"withdraw\",\"status\":\"active\",\"amount\":\"3243\",\"mode\":\"upi\",\"date\":\"2019-09-20 11" +
        ":44:03.00000\",\"upiId\":\"35263527@upi\",\"registerName\":\"Alex\",\"accountNumber\":\"3000031726\",\"ifsc" +
        "\":\"sbin00003\"},{\"Id\":\"323223\",\"referenceId\":\"4634\",\"action\":\"withdraw\",\"status\":\"active\",\"" +
        "amount\":\"3243\",\"mode\":\"account\",\"date\":\"2019-09-20 11:44:03.00000\",\"upiId\":\"35263527@upi\",\"" +
        "registerName\":\"Alex\",\"accountNumber\":\"0000031726\",\"ifsc\":\"sbin22223\"}],\"tournaments\":[{\"" +
        "yourTeam\":\" IND \",\"oppoTeam\":\" PAK \",\"validfrom\":\"2019-09-20 11:44:03.00000\",\"validto\":" +
        "\"2016-09-20 11:44:03.00000\",\"totalreward\":1000,\"rewards\":100,\"rank\":1,\"Id\":\"323223\",\"" +
        "referenceId\":\"4634\",\"action\":\"winning tournament\",\"status\":\"active\",\"amount\":\"3243\",\"" +
        "mode\":\"upi\",\"date\":\"2019-09-20 11:44:03.00000\"}]}}}}";

    /// <summary>
    /// Result envelope whose payload.fameHistory holds two identical entries. rank is the
    /// zero-padded string 0001, so int.Parse gives 1, and padded ranks of equal width sort
    /// correctly as text. winningBalance is quoted and needs parsing before arithmetic.
    /// </summary>
    public static string hallOfFameResponse = "{\"Result\":{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny" +
        "\",\"payload\":{\"fameHistory\":[{\"rank\":\"0001\",\"userId\":\"reew_326\",\"userName\":\"Alex_Taylor\"," +
        "\"winningBalance\":\"646523\"},{\"rank\":\"0001\",\"userId\":\"reew_326\",\"userName\":\"Alex_Taylor\"," +
        "\"winningBalance\":\"646523\"}]}}}";

    /// <summary>
    /// The history list key is spelled TouramentHistory, the same key referralHistory uses for a
    /// different list. Team codes are padded with spaces, so " IND " equals the IND used in the
    /// campaign documents only after Trim. rewards (100) and totalreward (1000) are separate
    /// numbers.
    /// </summary>
    public static string tournamentHistoryResponse = "{\"Result\":{\"success\":true,\"code\":400,\"errorMessage\"" +
        ":\"ifAny\",\"payload\":{\"TouramentHistory\":[{\"yourTeam\":\" IND \",\"oppoTeam\":\" PAK \",\"validfrom\":" +
        "\"2019-09-20 11:44:03.00000\",\"validto\":\"2016-09-20 11:44:03.00000\",\"totalreward\":1000,\"rewards\"" +
        ":100,\"rank\":1}]}}}";

    /// <summary>
    /// Flat reply echoing the posted score as a number beside a message; there is no payload
    /// object.
    /// </summary>
    public static string scorePostResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\"" +
        ",\"score\":22132,\"message\":\"score post done\"}";

    /// <summary>
    /// Older referral layout than referralHistory2: totalTicket and referralCounter replace
    /// totalTickets and totalReferrals, there is no cash total, and the two-entry list is under
    /// TouramentHistory instead of ReferralHistory. Entries lack referralRewardType, and createTime
    /// has a space between date and time, so one model and one date format do not cover both
    /// documents.
    /// </summary>
    public static string referralHistory = "{\"Result\":{\"success\":true,\"code\":400,\"errorMessage" +
        "\":\"ifAny\",\"payload\":{\"totalTicket\":100,\"referralCounter\":5,\"TouramentHistory\"" +
        ":[{\"referredUserID\":\"Alex\",\"createTime\":\"2019-09-20 11:44:03.00000\",\"referralRewardAmount\":5}," +
        "{\"referredUserID\":\"Sam\",\"createTime\":\"2019-09-20 11:44:03.00000\",\"referralRewardAmount\":10}]}}}";

    /// <summary>
    /// The validation outcome, upiValidationStatus, sits inside payload here, unlike the top-level
    /// flags in the PIN documents. The UPI handle key is spelled uipId as it stands, and a model
    /// must use that exact name.
    /// </summary>
    public static string confirmUpiIdResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\"" +
        ",\"payload\":{\"upiValidationStatus\":true,\"googleplayProfileID\":\"ajddgFMhkd2FdT\",\"userName\":" +
        "\"Alex_Striker_1\",\"googleplayProfileEmail\":\"player@mail.example\",\"uipId\":\"3374372@upi\",\"" +
        "customerName\":\"casey\"}}";

    /// <summary>
    /// transactionType sits at the top level beside success and selects how to read the payload.
    /// For upimode, the UPI fields carry values while ifsc and accountNumber are present as empty
    /// strings. amount is a JSON number here, not the quoted string used by
    /// transactionHistoryResponse.
    /// </summary>
    public static string paymentResponse = "{\"success\":true,\"code\":400,\"errorMessage\":\"ifAny\",\"" +
        "transactionType\":\"upimode\",\"payload\":{\"googleplayProfileID\":\"ajddgFMhkd2FdT\",\"userName\"" +
        ":\"Alex_Striker_1\",\"googleplayProfileEmail\":\"player@mail.example\",\"amount\":34563,\"transactionID\"" +
        ":\"shfsd7328e\",\"date\":\"3453:343:326\",\"status\":\"success\",\"uipId\":\"3374372@upi\",\"customerName\":" +
        "\"casey\",\"ifsc\":\"\",\"accountNumber\":\"\"}}";

    /// <summary>
    /// Result envelope with errorCode 201 holding two lists: leaderboardData, the ten top rows
    /// ranked 1 to 10, and leaderboardUserData, three rows ranked 100 to 102 that add
    /// winningAmount. rank is a string, so a text sort puts 10 right after 1; sort on int.Parse of
    /// rank instead. Scores tie (98 at ranks 3 and 4, 96 at ranks 7 to 10) and do not follow rank
    /// order (rank 6 has 98 after rank 5 with 97), so re-sorting by score would not reproduce the
    /// ranks. Names repeat across rows and do not identify a row.
    /// </summary>
    public static string leaderboard = "{\"Result\":{\"success\":true,\"errorMsg\":\"Data fetched successfully." +
        "\",\"errorCode\":201,\"payload\":{\"leaderboardData\":[{\"rank\":\"1\",\"name\":\"Jamie_Ace\",\"score\"" +
        ":100,\"point\":10},{\"rank\":\"2\",\"name\":\"Quinn\",\"score\":99,\"point\":10},{\"rank\":\"3\",\"name\"" +
        ":\"Casey\",\"score\":98,\"point\":10},{\"rank\":\"4\",\"name\":\"Riley\",\"score\":98,\"point\":10},{\"rank\":" +
        "\"5\",\"name\":\"Riley\",\"score\":97,\"point\":10},{\"rank\":\"6\",\"name\":\"Riley\",\"score\":98,\"point\":" +
        "10},{\"rank\":\"7\",\"name\":\"Viefhjksd\",\"score\":96,\"point\":10},{\"rank\":\"8\",\"name\":\"Viefhjksd\"," +
        "\"score\":96,\"point\":10},{\"rank\":\"9\",\"name\":\"Viefhjksd\",\"score\":96,\"point\":10},{\"rank\":\"10\"" +
        ",\"name\":\"Viefhjksd\",\"score\":96,\"point\":10}],\"leaderboardUserData\":[{\"rank\":\"100\",\"name\":" +
        "\"fjsdfhjksd\",\"score\":95,\"point\":10,\"winningAmount\":10},{\"rank\":\"101\",\"name\":\"hhhh\",\"score\":96" +
        ",\"point\":10,\"winningAmount\":10},{\"rank\":\"102\",\"name\":\"fhjskfks\",\"score\":97,\"point\":10,\"" +
        "winningAmount\":10}]}}}";
}
