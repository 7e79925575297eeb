using System;

/// <summary>
/// Reply of the referral info call: the player's refer code and what a referral earns.
/// </summary>
[Serializable]
public class CashLeagueReferralInfoRoot
{
    public CashLeagueReferralInfoResponse Result = new CashLeagueReferralInfoResponse();
}

[Serializable]
public class CashLeagueReferralInfoResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueReferralInfo payload = new CashLeagueReferralInfo();
}

[Serializable]
public class CashLeagueReferralInfo
{
    public string referCode;
    public int referralRewardAmount;
    public int totalReferrals;
    public int totalReferralWinningCash;
}

/// <summary>
/// Reply of the referral history call.
/// </summary>
[Serializable]
public class CashLeagueReferralHistoryRoot
{
    public CashLeagueReferralHistoryResponse Result = new CashLeagueReferralHistoryResponse();
}

[Serializable]
public class CashLeagueReferralHistoryResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueReferralHistory payload = new CashLeagueReferralHistory();
}

[Serializable]
public class CashLeagueReferralHistory
{
    public int totalCash;
    public int totalTickets;
    public int totalReferrals;
    public ReferralhistoryData[] ReferralHistory = new ReferralhistoryData[0];
}

[Serializable]
public class ReferralhistoryData
{
    public string referredUserID;
    public string createTime;
    public string referralRewardType;
    public int referralRewardAmount;
}

/// <summary>
/// Reply of the referral reward update (a referred player's install credited to its sender).
/// </summary>
[Serializable]
public class CashLeagueUpdateReferralRewardRoot
{
    public CashLeagueUpdateReferralRewardResponse Result = new CashLeagueUpdateReferralRewardResponse();
}

[Serializable]
public class CashLeagueUpdateReferralRewardResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueUpdateReferralReward payload = new CashLeagueUpdateReferralReward();
}

[Serializable]
public class CashLeagueUpdateReferralReward
{
    public int referralRewardAmount;
    public int walletCurrentBalance;
}
