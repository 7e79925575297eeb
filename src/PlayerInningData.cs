using System;
using System.Collections.Generic;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// One player's figures for one innings pair (see Player.getData): batting and bowling.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerInningData
{
    // Batting.
    public int runsScored;
    public int ballsFaced;
    public bool isOut;
    /// <summary>
    /// "" until the player comes in, then "not out", or how he was dismissed.
    /// </summary>
    public string battingStatus = "";
    public int singlesTaken;
    public int doublesTaken;
    public int tripplesTaken;
    public int foursHit;
    public int sixesHit;
    public List<BallChar> deliveriesPlayed = new List<BallChar>();
    [NonRuntimeSerializedField]
    public BallChar deliveryWhichGotUOut;

    // Bowling.
    public List<BallChar> deliveriesBowled = new List<BallChar>();
    public int totalValidBallsBowled;
    public int runsGiven;
    public int wicketsTaken;
    public int noBallsBowled;
    public int wideBallsBowled;
    public int maidenOversBowled;

    public int boundariesHit
    {
        get { return foursHit + sixesHit; }
    }

    /// <summary>
    /// Completed overs (Player.oversBowled reads it as a whole number).
    /// </summary>
    public int oversBowled
    {
        get { return totalValidBallsBowled / 6; }
    }

    public int currentOverBallsBowled
    {
        get { return totalValidBallsBowled % 6; }
    }

    public void reset()
    {
        runsScored = 0;
        ballsFaced = 0;
        isOut = false;
        battingStatus = "";
        singlesTaken = 0;
        doublesTaken = 0;
        tripplesTaken = 0;
        foursHit = 0;
        sixesHit = 0;
        deliveriesPlayed = new List<BallChar>();
        deliveryWhichGotUOut = null;
        deliveriesBowled = new List<BallChar>();
        totalValidBallsBowled = 0;
        runsGiven = 0;
        wicketsTaken = 0;
        noBallsBowled = 0;
        wideBallsBowled = 0;
        maidenOversBowled = 0;
    }
}
