using System;

/// <summary>
/// Reply of the contest reward notice: the rewards won since the last viewed contest and the
/// wallet balances after them.
/// </summary>
[Serializable]
public class UserContestRewardRoot
{
    public UserContestRewardResponse Result = new UserContestRewardResponse();
}

[Serializable]
public class UserContestRewardResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public UserRewardList payload = new UserRewardList();
}

[Serializable]
public class UserRewardList
{
    public RewardInfo[] rewardInfo = new RewardInfo[0];
    public int walletCurrentBalance;
    public int walletAllTimeBalance;
    public int totalReferralWinningCash;
}

/// <summary>
/// Reply of the reward notice update: the last contest the player has seen.
/// </summary>
[Serializable]
public class UpdateUserContestRewardRoot
{
    public UpdateUserContestRewardResponse Result = new UpdateUserContestRewardResponse();
}

[Serializable]
public class UpdateUserContestRewardResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public UpdateUserContestRewardPayload payload = new UpdateUserContestRewardPayload();
}

[Serializable]
public class UpdateUserContestRewardPayload
{
    public int lastContestViewedId;
}
