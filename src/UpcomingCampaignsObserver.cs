using BeltarixUnityWrapper;

/// <summary>
/// Receives the upcoming campaigns reply for ZZNSDK.
/// </summary>
public class UpcomingCampaignsObserver : IResponseObserver
{
    public void onResponse(string response)
    {
        ZZNSDK.instance.onResponseGetUpcomingCampaigns(response);
    }
}
