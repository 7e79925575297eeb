/*
 * Declares serializable data holders for referral counts, contest and campaign details, cash
 * league leaderboard responses, leaderboard rows and reward records. They carry no behaviour, only
 * public fields that a serializer can fill, and Data and RewardInfo nest types declared in
 * LiveActiveContest.
 */
using System;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class ReferralData
{
    public int totalTicket;
    public int referralCounter;
    public ReferralhistoryData[] TournamentHistory;
}

[Serializable]
public class Data
{
    public int campaignID;
    public string campaignName;
    public string campaignMode;
    public string campaignRules;
    public int contestID;
    public string contestName;
    public string leaderboardID;
    public int maxParticipants;
    public int entryFee;
    public string status;
    public DateTime startDateTime;
    public DateTime endDateTime;
    public int totalWinnings;
    public string rewardType;
    public string feeTypeID;
    public LiveActiveContest.ContestInfo contestInfo;
    public string[] winningsPerRank;
    public LiveActiveContest.ContestRules contestRules;
    public LiveActiveContest.UserStats userStats;
}

[Serializable]
public class CashLeagueLeaderboardRootData
{
    public bool success;
    public string errorMsg;
    public int errorCode;

    /// <summary>
    /// Created with the root object, so payload is never null on a freshly constructed instance,
    /// even before any values are assigned to it.
    /// </summary>
    public CashLeagueLeaderboardData payload = new CashLeagueLeaderboardData();
}
/** Represent each user data in a leaderboard **/
[Serializable]
public class LeaderboardUserData
{
    public int rank;
    public string name;
    public int score;
    public int point;
    public int winningAmount;
}
[Serializable]
public class RewardInfo
{
    public string contestName;
    public int campaignID;
    public int contestID;
    public int winningAmount;
    public string leaderboardId;

    /// <summary>
    /// Reuses the same LiveActiveContest.UserStats type that Data holds as userStats.
    /// </summary>
    public LiveActiveContest.UserStats stats;
}
