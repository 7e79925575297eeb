/// <summary>
/// Serializable referral bonus state: availability flag, referral count and reward array.
/// </summary>
[System.Serializable]
public class PvPReferralBonus
{    
   public bool isAvailable;
    public int totalReferrals;
    public Reward[] reward;
}
