using BeltarixUnityWrapper;

/// <summary>
/// Receives the reward-merchandise campaign availability for ZZNSDK.
/// </summary>
public class CampaignAvailabilityObserver : IRewardMerchandiseObserver
{
    public void onRewardMerchandise(bool success, string startDate, string endDate, long remainingTime)
    {
        ZZNSDK.instance.onRewardMerchandise(success, startDate, endDate, remainingTime);
    }
}
