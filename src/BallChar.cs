using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// One delivery: how it was bowled (release, bounce, type, swing or spin, speed), what came of it
/// (runs, boundary, extras, wicket and how) and who bowled, faced and fielded it.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class BallChar
{
    // How the ball was bowled.
    public Vector3 releasePosition;
    public Vector3 bouncePosition;
    public BallType ballType;
    public float spinSwing;
    public float speed;
    public float bounciness;

    // What became of it.
    public int runScore;
    public bool isWideBall;
    public bool isNoBall;
    public bool isFreeHit;
    public bool isWicket;
    public OUT_TYPE outType;
    public bool isStruckByBat;
    public bool isHitByLeg;
    public bool hasBounced;
    public int numberOfTimesBounced;
    public bool reachedBoundary;
    public Vector3 bouncePosAfterHit;
    public bool isSpecialShot;
    public string selectedShotName;
    public bool userSwipeAccepted;
    public bool isBattingAnimationPlayed;
    public bool isNotRunOut;
    public float runOutAtDistance;
    public Vector3 fieldedAt;
    public bool isSimulated;

    // Score bookkeeping stamped by OverManagement.UpdateBall.
    public int scoreOnThisBall;
    public int scoreTillThisDelivery;

    [NonRuntimeSerializedField]
    public Player batsman;
    [NonRuntimeSerializedField]
    public Player bowler;
    [NonRuntimeSerializedField]
    public Player fielder;
    [NonRuntimeSerializedField]
    public Player fieldedBy;
    [NonRuntimeSerializedField]
    public Player outPlayer;

    public void setBallChar(Vector3 releasePosition, Vector3 bouncePosition, BallType ballType, float spinSwing, float speed, float bounciness)
    {
        this.releasePosition = releasePosition;
        this.bouncePosition = bouncePosition;
        this.ballType = ballType;
        this.spinSwing = spinSwing;
        this.speed = speed;
        this.bounciness = bounciness;
    }

    /// <summary>
    /// A boundary that bounced first is a four; one that carried is a six.
    /// </summary>
    public bool isFour
    {
        get { return reachedBoundary && hasBounced; }
    }

    public bool isSix
    {
        get { return reachedBoundary && !hasBounced; }
    }

    /// <summary>
    /// No run of any kind and no wicket.
    /// </summary>
    public bool isDot
    {
        get { return getScore() == 0 && !isWicket; }
    }

    /// <summary>
    /// Everything the ball adds to the total: the runs plus one for a wide or a no-ball.
    /// </summary>
    public int getScore()
    {
        return runScore + ((isWideBall || isNoBall) ? 1 : 0);
    }

    /// <summary>
    /// Runs credited to the batsman: none off a wide, the runs taken otherwise.
    /// </summary>
    public int getBatsmanScore()
    {
        return isWideBall ? 0 : runScore;
    }

    public bool isSingle()
    {
        return !reachedBoundary && runScore == 1;
    }

    public bool isDouble()
    {
        return !reachedBoundary && runScore == 2;
    }

    public bool isTripple()
    {
        return !reachedBoundary && runScore == 3;
    }

    public bool isTrippleAndMore()
    {
        return !reachedBoundary && runScore >= 3;
    }

    /// <summary>
    /// The short mark of this ball in an over summary: W, WD, NB (with runs), 4, 6 or the runs.
    /// </summary>
    public string ballStatus()
    {
        string s;
        if (isWideBall)
        {
            s = "WD" + (runScore > 0 ? "+" + runScore : "");
        }
        else if (isNoBall)
        {
            s = "NB" + (runScore > 0 ? "+" + runScore : "");
        }
        else
        {
            s = runScore.ToString();
        }
        if (isWicket)
        {
            s = (isWideBall || isNoBall || runScore > 0) ? s + "W" : "W";
        }
        return s;
    }
}
