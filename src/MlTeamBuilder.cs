/*
 * Provides a serializable set of default minimum and maximum counts for each player role and for
 * star players, such as two to four batsmen and exactly one for the WK fields.
 */
using System;
using UnityEngine;
 
public class MlTeamBuilder 
{ 
    public void getTeam()
    {
    }
 
     public void setTeam()
    {
 
    }

    public void parseTeam()
    {
 
    }
}

[System.Serializable]
 public class TeamBuildingCongif
{
 
    public int minBatsman = 2;
    public int maxBatsman = 4;

    public int minBowler = 5;
    public int maxBowler = 6;

    public int minAllRounders = 1;
    public int maxAllRounders = 4;

    public int minWK = 1;
    public int maxWK = 1;

    public int minStarPlayer = 1;
    public int maxStarPlayer = 3;
    
}
