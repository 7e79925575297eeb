/*
 * Keeps a running record of one innings: its overs, the running total and per-category counters,
 * all updated one delivery at a time. Awake places the component in a static slot chosen by its
 * GameObject name, so up to four innings each get their own manager. currentOver starts null, so
 * reset, which creates over 1, is needed before getNewBall or UpdateBall read it. UpdateBall
 * stores and tallies each delivery and opens a new over once the current one is complete. The
 * reAssimilate methods rebuild their results from the stored balls.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
public class OverManagement : MonoBehaviour
{
    public List<Over> overs = new List<Over>();
    public Over currentOver;
    public List<BallChar> fowDeliveries = new List<BallChar>();
    public BallChar lastBall;

    /// <summary>
    /// These are set in Awake from the GameObject name; a manager whose name matches none of the
    /// four names is stored neither here nor in instances.
    /// </summary>
    public static OverManagement overManager1, overManager2, overManager3,overManager4;
    public static OverManagement[] instances = new OverManagement[4];

    public int totalRuns;
    public int NOB_strafeingWasUsed;
    public int NOB_usedForPowerBar;
    public int countForLoftedShots;
    public int countForGroundShots;
    public int countForDefensiveShots;
    public int wicketsInRow = 0;
    public int sixesInRow = 0;
    public static string getOvers;
    private int getOverValue;
    public int Singles { get; private set; }
    public int Doubles { get; private set; }
    public int Triples { get; private set; }
    public int TriplesAndMore { get; private set; }
    public int SpecialShotsUsed { get; private set; }

    public int TotalBallsBowled { get; private set; }

    public int Up_Shots { get; private set; }
    public int Down_Shots { get; private set; }
    public int Left_Shots { get; private set; }
    public int Right_Shots { get; private set; }
    public int Fours { get; private set; }
    public int Sixes { get; private set; }

    public void Awake()
    {
        if (this.gameObject.name == "OverManagerForInning1")
        {
            overManager1 = this;
            instances[0] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning2")
        {
            overManager2 = this;
            instances[1] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning3")
        {
            overManager3 = this;
            instances[2] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning4")
        {
            overManager4 = this;
            instances[3] = this;
        }
    }

    public void reset()
    {
        MyDebug._log("OverManagement: reset()");

        // fowDeliveries, the row streaks, the input counters, the shot-type counters and
        // SpecialShotsUsed are not cleared here, so they carry over across resets.
        overs.Clear();

        currentOver = new Over();
        currentOver.overNo = 1;
        overs.Add(currentOver);

        lastBall = null;
        totalRuns = 0;
        Sixes = 0;
        Fours = 0;
        Singles = 0;
        Triples = 0;
        TriplesAndMore = 0;
        Doubles = 0;
        TotalBallsBowled = 0;
        Left_Shots = 0;
        Right_Shots = 0;
        Up_Shots = 0;
        Down_Shots = 0;
    }

    public int totalOvers()
    {
        // The open over is always in the list, so finished overs are Count minus one; with two
        // finished overs and four counted balls in the third, oversStatusString gives "2.4".
        return overs.Count - 1;
    }

    public string oversStatusString()
    {
        return totalOvers() + "." + currentOver.getCountableDeliveries();
    }

    public BallChar getNewBall()
    {
        BallChar ball = new BallChar();
        ball.hasBounced = false;
        ball.numberOfTimesBounced = 0;
        ball.reachedBoundary = false;
        // A no-ball never completes an over, so a preceding no-ball is always the last ball of
        // currentOver; the next ball is then a free hit, except in test mode.
        if (currentOver.balls.Count > 0 &&
            currentOver.previousBall.isNoBall && Match.mmd.gameMode.mode != Mode.TEST)
        {
            ball.isFreeHit = true;
        }
        else
        {
            ball.isFreeHit = false;
        }
        return ball;
    }

    public int reAssimilateTotalRuns()
    {
        int runs = 0;

        foreach (Over over in overs)
        {
            foreach (BallChar bc in over.balls)
            {
                // A ball with runScore 7 or more is logged but still added to the total here,
                // whereas reAssimilateinningData skips it.
                if (bc.runScore >= 7)
                {
                    Debug.Log("Problem ball");
                }
                runs += bc.getScore();
            }
        }
        return runs;
    }
    public void reAssimilateinningData()
    {
        // Rebuilds the shared list from scratch, then stores its JSON form for later use.
        CashLeagueContestHandler.instance.inningData.Clear();
        foreach (Over over in overs)
        {
            foreach (BallChar bc in over.balls)
            {
                if (bc.runScore < 7)
                {

                    CashLeagueContestHandler.instance.inningData.Add(new CashLeagueInningData(bc.scoreOnThisBall, bc.reachedBoundary, bc.hasBounced, bc.scoreTillThisDelivery, bc.isWicket));
                }
                else
                {
                    Debug.Log("Problem ball");
                }
            }
        }
        CashLeagueContestHandler.instance.inningDataString = JsonConvert.SerializeObject(CashLeagueContestHandler.instance.inningData);
    }
    public void UpdateBall(BallChar bc, bool isSimulation)
    {
        MyDebug._log("UPDATE BALL", this);
        // totalRuns is updated before scoreTillThisDelivery is copied, so the stored running total
        // includes this ball; at 40, a ball scoring 4 stores 44.
        totalRuns += bc.getScore();

        lastBall = bc;

        bc.scoreTillThisDelivery = totalRuns;

        bc.scoreOnThisBall = bc.getScore();
        currentOver.addBall(bc);

        TotalBallsBowled++;

        // Each ball counts in at most one run bucket; Triples is a subset of TriplesAndMore.
        if (bc.isSingle())
        {
            Singles++;
        }
        else
        if (bc.isDouble())
        {
            Doubles++;
        }
        else
        if (bc.isTrippleAndMore())
        {
            TriplesAndMore++;
            if (bc.isTripple())
            {
                Triples++;
            }
        }

        ShotBase shot = ShotSelector.ss.getShotFromName(bc.selectedShotName);
        if (shot != null)
        {
            // A swipe of (1,1) normalises to about (0.71,0.71); dotUp is then above 0.5, so it
            // counts as Up, not Right. The vertical check runs first, and a swipe that reaches 0.5
            // on neither axis counts nowhere.
            Vector3 swipeDirection = shot.shotSwipeDirection.normalized;

            float dotUp = Vector3.Dot(swipeDirection, Vector3.up);
            if (dotUp > 0.5f)
            {
                Up_Shots++;
            }
            else if (dotUp < -0.5f)
            {
                Down_Shots++;
            }
            else
            {
                float dotRight = Vector3.Dot(swipeDirection, Vector3.right);
                if (dotRight >= 0.5f)
                {
                    Right_Shots++;
                }
                else if (dotRight <= -0.5f)
                {
                    Left_Shots++;
                }
            }
        }

        if (bc.isSix)
        {
            Sixes++;
            sixesInRow++;
        }
        else
        {
            // Any ball that is not a six, wides and no-balls included, breaks the sixes streak;
            // wicketsInRow below behaves the same way.
            sixesInRow = 0;
        }

        if (bc.isFour)
        {
            Fours++;
        }

        if (bc.isSpecialShot)
        {
            SpecialShotsUsed++;
        }


        if (bc.isWicket)
        {
            fowDeliveries.Add(bc);
            wicketsInRow++;
        }
        else
        {
            wicketsInRow = 0;
        }

        if (BatsmanInputProcessor.bip.strafeUsedInThisBall)
        {
            NOB_strafeingWasUsed++;
            // The shared flag is cleared after counting so the next ball starts from false; the
            // power-meter flag below is handled the same way.
            BatsmanInputProcessor.bip.strafeUsedInThisBall = false;
        }
        if (PowerMeter.pm.sliderUsed)
        {
            NOB_usedForPowerBar++;
            PowerMeter.pm.sliderUsed = false;
        }

        // Indexes 0–2, 3–5 and 6–8 count as defensive, ground and lofted shots; any other index is
        // counted nowhere.
        switch (PowerMeter.pm.index)
        {
            case 0:
            case 1:
            case 2:
                countForDefensiveShots++;
                break;
            case 3:
            case 4:
            case 5:
                countForGroundShots++;
                break;
            case 6:
            case 7:
            case 8:
                countForLoftedShots++;
                break;
        }

        if (currentOver.isCompleted())
        {
            // The new over links back to the finished one and takes the next number. The finished
            // over stays in overs, so whole-innings totals still reach all of its balls.
            Over o = new Over();
            o.previousOver = currentOver;
            currentOver = o;
            currentOver.overNo = currentOver.previousOver.overNo + 1;

            overs.Add(currentOver);

            // All of these conditions only lead to a log line.
            if (isSimulation == false
                &&
                TutorialManager.IsFTUEActive == false
                &&
                Application.internetReachability != NetworkReachability.NotReachable
                &&
                Match.mmd.isMultiplayerMatch == false
                &&
                PlayerPrefs.GetString("removeads") != "true")
            {
               Debug.Log("AD CALEED FROM OVER MANAGER ---> ");
            }
        }
    }

    public int getAllFours()
    {
        int fours = 0;
        // Counts from the stored balls, not from the Fours counter; getAllSixes does the same for
        // sixes.
        foreach (Over over in overs)
        {
            fours += over.getFoursBoundaries();
        }
        return fours;
    }

    public int getAllSixes()
    {
        int sixes = 0;
        foreach (Over over in overs)
        {
            sixes += over.getSixesBoundaries();
        }
        return sixes;
    }


}
