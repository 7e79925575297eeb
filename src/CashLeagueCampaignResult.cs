using System;
using System.Collections.Generic;

/// <summary>
/// Reply of the campaign call: every campaign's contests, sorted by the server into live, upcoming,
/// result-pending and declared lists, plus the weekly and monthly contests, the aggregation point
/// table and the campaigns' info texts.
/// </summary>
[Serializable]
public class CashLeagueCampaignResult
{
    public CashLeagueCampaignResponse Result;
}

[Serializable]
public class CashLeagueCampaignResponse
{
    public bool success;
    public string errorMsg;
    public int errorCode;
    public CashLeagueCampaignPayload payload;
}

[Serializable]
public class CashLeagueCampaignPayload
{
    public CashLeagueCampaignData allCampaignsData;
}

[Serializable]
public class CashLeagueCampaignData
{
    public Data[] ActiveCampaigns;
    public Data[] upcomingCampaigns;
    public Data[] pendingResultCampaigns;
    public Data[] declaredResultCampaigns;
    public Data[] weekelyCampaigns;
    public Data[] monthlyCampaigns;
    public List<string> aggregationPoint = new List<string>();
    public CampaignInfoText campaignInfoText = new CampaignInfoText();
}

/// <summary>
/// The served info text of each of the five campaigns (escape sequences such as \n are unescaped
/// by the info panel).
/// </summary>
[Serializable]
public class CampaignInfoText
{
    public string BATTINGMAESTRO;
    public string SUPERSIX;
    public string SUPERFOUR;
    public string SUPERSINGLE;
    public string ULTIMATEPARTNERSHIP;
}
