/// <summary>
/// Cash league constants.
/// </summary>
public static class CLConstants
{
    /// <summary>
    /// The player's side of a cash league match.
    /// </summary>
    public static class ECLPlayer
    {
    }
}

/// <summary>
/// Campaign IDs of the cash league's special events (the five regular campaigns are 1 to 5).
/// </summary>
public enum CLEventType
{
    Weekly_Sundays = 6,
    ECLIndependenceWeek = 7,
}

/// <summary>
/// Display names of the campaigns by campaign ID (1 runs, 2 sixes, 3 fours, 4 singles,
/// 5 partnership).
/// </summary>
public static class CampaignName
{
    public static string GetName(int campaignID)
    {
        switch (campaignID)
        {
            case 1: return "BATTING MAESTRO";
            case 2: return "6's KING";
            case 3: return "4's FOREVER";
            case 4: return "1's SINGLE CHAMPION";
            case 5: return "ULTIMATE PARTNERSHIP";
            case (int)CLEventType.Weekly_Sundays: return "WEEKLY SUNDAYS";
            case (int)CLEventType.ECLIndependenceWeek: return "INDEPENDENCE WEEK";
        }
        return "";
    }

    /// <summary>
    /// Analytics name of the info tap on a campaign card.
    /// </summary>
    public static string GetCampaignInfoEventName(int campaignID)
    {
        switch (campaignID)
        {
            case 1: return "Info_Batting_Maestro";
            case 2: return "Info_6s_King";
            case 3: return "Info_4s_Forever";
            case 4: return "Info_1s_Single_Champion";
            case 5: return "Info_Ultimate_Partnership";
        }
        return "Info";
    }
}

/// <summary>
/// The social pages that hand out access codes, by the id the lock panel's buttons pass.
/// </summary>
public static class SocialMediums
{
    static readonly string[] names = { "Facebook", "Instagram", "Twitter", "YouTube" };
    static readonly string[] urls = { "https://www.facebook.com/", "https://www.instagram.com/", "https://twitter.com/", "https://www.youtube.com/" };

    public static string GetMediumName(int socialId)
    {
        return socialId >= 0 && socialId < names.Length ? names[socialId] : "";
    }

    public static string GetMediumURL(int socialId)
    {
        return socialId >= 0 && socialId < urls.Length ? urls[socialId] : "";
    }
}
