/*
 * Serializable records of single deliveries in an innings: the runs on that ball, boundary and
 * bounce flags, the running total and a wicket flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CashLeagueInningData
{
    public int runScore;
    public bool reachedBoundary;
    public bool hasBounced;
    public int scoreTillThisDelivery;
    public bool isWicket;

    public CashLeagueInningData(int runScore, bool reachedBoundary, bool hasBounced, int scoreTillThisDelivery ,bool isWicket)
    {
        this.runScore = runScore;
        this.reachedBoundary = reachedBoundary;
        this.hasBounced = hasBounced;
        this.scoreTillThisDelivery = scoreTillThisDelivery;
        this.isWicket = isWicket;
    }
}
[Serializable]
public class CashLeagueInningDataBalls
{
    public int ballNo;
    public int runScore;
    public bool reachedBoundary;
    public bool hasBounced;
    public int scoreTillThisDelivery;
    public bool isWicket;

    /// <summary>
    /// The empty constructor lets a ball record, which adds ballNo, be created first and have its
    /// fields assigned one by one.
    /// </summary>
    public CashLeagueInningDataBalls()
    {
       
    }
}
