/*
 * Declares plain serializable data classes for user profile, wallet, team strategy, PvP match
 * setup, leaderboard rows, coin packs, cricket bags and bag rewards. The classes hold only public
 * fields and nest into one another, with match-making info bundling the opponent's strategy,
 * cards, profile and match settings. Only the bag reward class has a constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

[Serializable]
public class UserProfile
{
    public string userid;
    public string email;
    public string name;
    public string userType;
    public string facebookId;
    public int xpPoints;
    public string googleId;
    public string deviceId;
    public int teamSkillPoints;
    public int stars;
    public string access_token;

}

[Serializable]
public class Wallet
{
    public int coins;
}

[Serializable]
public class Strategy
{
    public string[] bowlingOrder;
    public int teamSkillPoints;
    public string[] team;
    public string captain;
}

[Serializable]
public class BowlingSequenceArray
{
}


[Serializable]
public class PvpMatch
{
    /// <summary>
    /// Over and wicket limits are plain ints, and nothing here enforces a range on them.
    /// </summary>
    public int noOfOvers;
    public int noOfWickets;
    public string difficulty;
    public string result;
    public string matchId;
}

[Serializable]
public class MatchMakingInfo
{
    public Strategy oppStrategy;
    public List<Card> oppTeamCards;
    public UserProfile oppProfile;
    public EnergySystem energySystem;
    public PvpMatch pvpMatch;
}

/// <summary>
/// One leaderboard row, where rank is stored as received and is not computed from stars.
/// </summary>
[Serializable]
public class LederboardElement
{
    public string userId;
    public int stars;
    public int rank;
    public string name;
    public string currentLeagueName;
}

[Serializable]
public class CoinPacksInfo
{
    public CoinPack[] coinPacks;

}

[Serializable]
public class CricketBag
{
    public int Id;
    public int price;
    public string name;
    public int noOfcards;
    public int commonPercentage;
    public int goldPercentage;
}

[Serializable]
public class CricketBagsInfo
{
    public CricketBag[] cricketBags;
}

[Serializable]
public class BonusCards
{
    public bool isAvailable;
    public Card[] cards;
}

[Serializable]
public class CricketBagsRewardInfo
{
    public Card[] accquiredCards;
    public Wallet wallet;

    /// <summary>
    /// Assigns both arguments directly, so the object shares the caller's array and wallet, and a
    /// null is stored as given.
    /// </summary>
    public CricketBagsRewardInfo(Card[] accquiredCards, Wallet wallet)
    {
        this.accquiredCards = accquiredCards;
        this.wallet = wallet;
    }
}
