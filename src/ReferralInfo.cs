/// <summary>
/// Serializable pairing of a refer id with its referral reward information.
/// </summary>
[System.Serializable]
public class ReferralInfo
{
    public string referId;
    public ReferralRewardInfo referralRewardInfo;
}
