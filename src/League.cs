using System.Collections.Generic;

/// <summary>
/// One PvP league: the stars that promote out of it or demote from it, its coin rewards and the
/// energy a match costs.
/// </summary>
[System.Serializable]
public class League
{
    public string name;
    public int promoteAt;
    public int demoteAt;
    public int reward;
    public int coinsPerMatch;
    public string cardsToBeUnlocked;
    public int starsLose;
    public int starsWin;
    public int starsTie;
    public int energyToBeDeducted;
    public bool isUnlocked;
}

[System.Serializable]
public class LeagueInfo
{
    public List<League> leagues;
    public string curentLeagueName;
}
