using System;

/// <summary>
/// One cash league contest as the screens use it: built from a campaign reply entry (or a history
/// record) with its rules, info, the player's stats and the prizes per rank.
/// </summary>
[Serializable]
public class LiveActiveContest
{
    public int campaignID;
    public string campaignName;
    public string campaignMode;
    public string campaignRules;
    public int contestID;
    public string contestName;
    public string leaderboardID;
    public int maxParticipants;
    public int entryFee;
    public string status;
    public DateTime startDateTime;
    public DateTime endDateTime;
    public int totalWinnings;
    public string rewardType;
    public string feeTypeID;
    public ContestInfo contestInfo;
    public string[] winningsPerRank;
    public ContestRules contestRules;
    public UserStats userStats;
    public bool isCampaignActive;

    public LiveActiveContest(int campaignID, string campaignName, string campaignMode, string campaignRules,
        int contestID, string contestName, string leaderboardID, int maxParticipants, int entryFee, string status,
        DateTime startDateTime, DateTime endDateTime, int totalWinnings, string rewardType, string feeTypeID,
        ContestInfo contestInfo, string[] winningsPerRank, ContestRules contestRules, UserStats userStats, bool isCampaignActive)
    {
        this.campaignID = campaignID;
        this.campaignName = campaignName;
        this.campaignMode = campaignMode;
        this.campaignRules = campaignRules;
        this.contestID = contestID;
        this.contestName = contestName;
        this.leaderboardID = leaderboardID;
        this.maxParticipants = maxParticipants;
        this.entryFee = entryFee;
        this.status = status;
        this.startDateTime = startDateTime;
        this.endDateTime = endDateTime;
        this.totalWinnings = totalWinnings;
        this.rewardType = rewardType;
        this.feeTypeID = feeTypeID;
        this.contestInfo = contestInfo ?? new ContestInfo();
        this.winningsPerRank = winningsPerRank ?? new string[0];
        this.contestRules = contestRules ?? new ContestRules();
        this.userStats = userStats ?? new UserStats();
        this.isCampaignActive = isCampaignActive;
    }

    /// <summary>
    /// "Declared" when the server has declared the result; otherwise from the device clock against
    /// the contest window (both bounds inclusive): "Upcoming" before the start, "Active" inside it,
    /// "Pending" (ended, result not declared yet) after the end.
    /// </summary>
    public string GetStatus()
    {
        if (status == "Declared")
        {
            return "Declared";
        }
        DateTime now = DateTime.Now;
        if (now < startDateTime.ToLocalTime())
        {
            return "Upcoming";
        }
        if (now <= endDateTime.ToLocalTime())
        {
            return "Active";
        }
        return "Pending";
    }

    [Serializable]
    public class ContestInfo
    {
        public string TnC;
        public string smallBanner;
        public string bigBanner;
        public string info;
    }

    [Serializable]
    public class ContestRules
    {
        public int overs;
        public string yourTeam;
        public string oppoTeam;
        public int availableWickets;
        public string difficulty;

        public ContestRules() { }

        public ContestRules(string yourTeam, string oppoTeam)
        {
            this.yourTeam = yourTeam;
            this.oppoTeam = oppoTeam;
        }
    }

    [Serializable]
    public class UserStats
    {
        public int userRank;
        public int userBestScore;

        public UserStats() { }

        public UserStats(int userRank, int userBestScore)
        {
            this.userRank = userRank;
            this.userBestScore = userBestScore;
        }
    }
}
