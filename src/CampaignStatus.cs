/// <summary>
/// LIVE is member zero, so a default CampaignStatus reads LIVE, not NONE.
/// </summary>
public enum CampaignStatus
{
    LIVE,
    UPCOMING,
    PENDING,
    NONE
}
