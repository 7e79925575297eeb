using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// A side as AllTeamData builds it from the bundled data: its eleven player records, bowling order,
/// flags, captain and record; in a match also the Player objects that play for it, who is batting,
/// running, bowling and keeping, and its innings.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class Team
{
    public string teamName;
    public string fullName;
    public PlayerInfo[] rosterPlayerInfos;
    /// <summary>
    /// Key names of the bowlers in the order they come on.
    /// </summary>
    public string[] bowlingOrder;
    [NonRuntimeSerializedField]
    public Sprite flag;
    [NonRuntimeSerializedField]
    public Sprite flagSmall;
    /// <summary>
    /// Index of the captain in rosterPlayerInfos.
    /// </summary>
    public int captainIndex;
    public int rank;
    public int wins;
    public int losses;
    public int matches;
    [NonRuntimeSerializedField]
    public Team archRival;
    public int indexPos;

    // In a match: the Player objects of the roster and the roles they hold.
    public Player[] rosterPlayers = new Player[0];
    public Player currentBatsman;
    public Player runner;
    public Player currentBowler;
    public Player wicketKeeper;
    public Player captain;
    public Player dismissedPlayer;
    public Player justCameToPitch;

    // The innings this side bats and bowls in (the second ones only in a Test).
    public Innings battingInnings1, battingInnings2;
    public Innings bowlingInnings1, bowlingInnings2;

    public Team(string teamName, string fullName, PlayerInfo[] rosterPlayerInfos, string[] bowlingOrder, Sprite flag, Sprite flagSmall, int captainIndex, int rank, int wins, int losses, int matches)
    {
        this.teamName = teamName;
        this.fullName = fullName;
        this.rosterPlayerInfos = rosterPlayerInfos;
        this.bowlingOrder = bowlingOrder;
        this.flag = flag;
        this.flagSmall = flagSmall;
        this.captainIndex = captainIndex;
        this.rank = rank;
        this.wins = wins;
        this.losses = losses;
        this.matches = matches;
    }

    public PlayerInfo captainPlayerInfo
    {
        get { return rosterPlayerInfos[captainIndex]; }
    }

    /// <summary>
    /// Clears everything a match left on the side: each player's innings records and the roles,
    /// and the innings links.
    /// </summary>
    public void resetAllData()
    {
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            rosterPlayers[i].resetAllData();
        }
        currentBatsman = null;
        runner = null;
        currentBowler = null;
        wicketKeeper = null;
        dismissedPlayer = null;
        justCameToPitch = null;
        battingInnings1 = null;
        battingInnings2 = null;
        bowlingInnings1 = null;
        bowlingInnings2 = null;
    }

    /// <summary>
    /// The man of the match from this side: the player with the most points (runs plus 25 a
    /// wicket); the first of equals wins, so repeated calls give the same player.
    /// </summary>
    public Player getMoM()
    {
        Player mom = null;
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            if (mom == null || rosterPlayers[i].momPoints > mom.momPoints)
            {
                mom = rosterPlayers[i];
            }
        }
        return mom;
    }

    /// <summary>
    /// The players who have bowled in the current innings, in the bowling order; bowlers not in
    /// the order follow in roster order.
    /// </summary>
    public Player[] getOrderedBowlerStats()
    {
        List<Player> bowlers = new List<Player>();
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            if (rosterPlayers[i].deliveriesBowled.Count > 0)
            {
                bowlers.Add(rosterPlayers[i]);
            }
        }
        List<string> order = new List<string>(bowlingOrder);
        List<Player> ordered = new List<Player>();
        foreach (string keyName in order)
        {
            Player p = bowlers.Find(b => b.info.keyName == keyName);
            if (p != null)
            {
                ordered.Add(p);
            }
        }
        foreach (Player p in bowlers)
        {
            if (!ordered.Contains(p))
            {
                ordered.Add(p);
            }
        }
        return ordered.ToArray();
    }

    public override string ToString()
    {
        return teamName + " (" + fullName + ")";
    }
}
