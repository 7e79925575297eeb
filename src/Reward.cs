/// <summary>
/// What a referral or a bag gives: energy, coins and a bag to open. receiverName and receiverId name
/// the friend whose install earned a referral reward.
/// </summary>
[System.Serializable]
public class Reward
{
    public int energy;
    public int coins;
    public int unlockedBag;
    public string receiverName;
    public int receiverId;
}

[System.Serializable]
public class ReferralRewardInfo
{
    public bool isAvailable;
    public Reward[] reward;
}
