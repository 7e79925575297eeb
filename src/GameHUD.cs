/*
 * Drives the in-match cricket ticker and score box. A static instance receives calls for each
 * phase of a delivery (bowler waiting, running, ball delivered, ball hit, ball returning, umpire
 * decision), and each call picks message builders that read live state from Match.mmd and write to
 * two lines, primaryMsg and secondryMsg. Most handlers first check the tutorial flag and, if it is
 * set, show TUTORIAL MODE and stop. The current-rate, required-rate and target builders only cache
 * strings in private fields, which runRateAndTarget then joins, so they must run before it.
 * resetHUDScore and setHUDScore refresh the score box, flag and wickets bar, and setHUDScore also
 * pushes the score to the stadium scoreboard.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Runtime.CompilerServices;
using Facebook.Unity;

public class GameHUD : MonoBehaviour
{
    /// <summary>
    /// Root object that showGameHUD and hideGameHUD switch on and off; it is separate from this
    /// component's own object, which Awake deactivates.
    /// </summary>
    public GameObject hUDsRoot;

    public Text countryName;
    /// <summary>
    /// Background behind the batting team's flag; setFlagBg colours it per team in multiplayer and
    /// white otherwise.
    /// </summary>
    public Image countryImageBG;
    public Image countryImage;
    public Text score;
    /// <summary>
    /// Upper ticker line, mostly carrying the batsman line or the fall of wickets; the tutorial
    /// guard also writes here.
    /// </summary>
    public Text primaryMsg;
    /// <summary>
    /// Lower ticker line for stats such as run rates, Test standings, extras, boundaries, bowler
    /// figures and this over's balls.
    /// </summary>
    public Text secondryMsg;

    public Text wicketsLeftText;
    public GameObject wicketsLeftGO;
    /// <summary>
    /// Scratch string overwritten by most builders; it holds the last built message, which is not
    /// always what is on screen.
    /// </summary>
    public string message;

    /// <summary>
    /// Blanked by currentOverStatusMsg when the current over has no balls; nothing in this class
    /// fills it with text.
    /// </summary>
    public Text overBalls;
    public Color yourTeamFlagBG;
    public Color oppoTeamFlagBG;

    /// <summary>
    /// Overs and score strings cached by resetHUDScore and setHUDScore; setHUDScore passes them to
    /// StadiumScoreBoard.
    /// </summary>
    string stadiumOvers;
    string stadiumScore;
    /// <summary>
    /// Set in Awake so other code can reach the HUD without a reference; if several HUDs wake, the
    /// last one wins.
    /// </summary>
    public static GameHUD instance;
    /// <summary>
    /// Cached outputs of curRunRateMsg, reqRunRateMsg and targetMsg, read by runRateAndTarget; each
    /// keeps its old value when its builder returns early in tutorial mode.
    /// </summary>
    private string currrentRR;
    private string RRR;
    private string target;
    public int w;
    /// <summary>
    /// Registers the singleton, then deactivates this component's own object so it starts hidden
    /// until something activates it.
    /// </summary>
    public void Awake()
    {
        instance = this;

        gameObject.SetActive(false);
    }
    /// <summary>
    /// In save mode this shows the batsmen and this over's balls. Otherwise it shows the venue
    /// before any ball of the first over, and the fall of wickets if the last ball was a wicket. In
    /// any other state both lines keep their previous text.
    /// </summary>
    public void matchEntryMsg()
    {
        if (SaveMode.instance.isUserPlayingSaveMode)
        {
            currentBatsmanRunnerStatusMsg();
            currentOverStatusMsg();
            return;
        }

        // The start check reads overs[0], so the innings must already hold at least one over when
        // this runs.
        if (Match.mmd.currentInnings.overManager.overs.Count <= 1 && Match.mmd.currentInnings.overManager.overs[0].balls.Count <= 0)
        {
            primaryMsg.text = "LIVE FROM " + Match.mmd.stadiumName.name;
            secondryMsg.text = "";
        }
        else if (Match.mmd.currentInnings.overManager.lastBall.isWicket)
        {
            fallOfWicketsMsg();
        }
    }

    /// <summary>
    /// Changes the lines only at the start of an over, when it has no balls yet; mid-over it just
    /// rewrites the batsman line. In Test mode the first over shows the venue, and later overs show
    /// innings, day and session, e.g. INNINGS 2 - DAY 3 / SESSION 1.
    /// </summary>
    public void defaultHUDMsg()
    {
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
        {
            int overscount = Match.mmd.currentInnings.overManager.overs.Count;
            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                if (overscount <= 1)
                {
                    primaryMsg.text = "LIVE FROM " + Match.mmd.stadiumName.name;
                    secondryMsg.text = "";
                    return;
                }
                // Gives 1 when the current innings is the batting team's first innings, otherwise
                // 2.
                int inningIndex = Match.mmd.currentInnings.battingTeam.battingInnings1 == Match.mmd.currentInnings ? 1 : 2;
                secondryMsg.text = "INNINGS " + inningIndex + " - DAY " + DaySystem.getDayInt() + " / SESSION " + DaySystem.getSessionInt();
                currentBatsmanRunnerStatusMsg();
            }
            else
            {
                primaryMsg.text = "LIVE FROM " + Match.mmd.stadiumName.name;
                secondryMsg.text = "";
            }
        }
        else
            currentBatsmanRunnerStatusMsg();
    }

    /// <summary>
    /// Builds the chase equation, e.g. TEAM Needs 40 Runs in 5.4 Overs. Any exception thrown by the
    /// lookups falls back to the boundaries line.
    /// </summary>
    public void defaultHUDMsg2()
    {
        if (TutorialManager.IsFTUEActive)
        {
            primaryMsg.text = "TUTORIAL MODE";
            return;
        }
        try
        {
            OverManagement overs = Match.mmd.currentInnings.overManager;
            int runsRemaining = Match.mmd.target - overs.totalRuns;
            // Holds the balls left in the current over: with 2 countable deliveries bowled it is
            // 4, and with none it is 6.
            int deliveriesOfLastOverCompleted = 6 - overs.currentOver.getCountableDeliveries();
            // Overs not yet started, counted from the size of the overs list; 20 overs with 15 in
            // the list gives 5.
            int oversRemaining = Match.mmd.noOfOvers - overs.overs.Count;
            message = Match.mmd.currentInnings.battingTeam.fullName + " Needs ";
            message += runsRemaining + (runsRemaining > 1 ? " Runs in " : " Run in ");
            if (oversRemaining >= 2)
            {
                // With no countable ball in the current over, that over counts as one more full
                // over, so 5 remaining with 6 balls reads 6.0 Overs.
                if (deliveriesOfLastOverCompleted == 6)
                {
                    message += (oversRemaining + 1) + "." + 0 + " Overs";
                }
                else
                    message += (oversRemaining) + "." + deliveriesOfLastOverCompleted + " Overs";
            }
            else
            {
                // Under two overs left, the figure switches to balls: 1 remaining over and 4 balls
                // left in this one gives 10 Balls.
                message += oversRemaining * 6 + deliveriesOfLastOverCompleted + " Balls";
            }
            secondryMsg.text = message;
        }
        catch
        {
            boundariesMsg();
        }
    }

    /// <summary>
    /// Writes the striker, marked with *, and the other batsman as NAME runs(balls), e.g. NAME*
    /// 23(18)    NAME 5(7), upper-cased into primaryMsg.
    /// </summary>
    public void currentBatsmanRunnerStatusMsg()
    {
        Player batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        Player runner = Match.mmd.currentInnings.battingTeam.runner;

        string msg = "  " + batsman.info.name + "* " + batsman.runsScored + "(" + batsman.ballsFaced + ")" + "    " + runner.info.name + " " + runner.runsScored + "(" + runner.ballsFaced + ")";
        message = msg;
        primaryMsg.text = message.ToUpper();
    }

    /// <summary>
    /// Runs per over from countable balls only: 45 runs off 27 balls is 4.5 overs, giving CRR:
    /// 10.00 rpo. Before any ball it caches an empty string, which avoids dividing by zero. The
    /// result is cached, not displayed.
    /// </summary>
    public void curRunRateMsg()
    {
        if(TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        OverManagement overs = Match.mmd.currentInnings.overManager;
        int ballsBowled = overs.totalOvers() * 6 + overs.currentOver.getCountableDeliveries();
        if(ballsBowled==0)
        {
            message = "";
        }
        else
        {
            float overPlayed = ballsBowled / 6f;
            message = "CRR: " + ((overs.totalRuns / overPlayed).ToString("F2")) + " rpo";
        }
      
        currrentRR = message;
    }

    /// <summary>
    /// Required rate from the balls left in the whole innings: target 150 with 100 scored needs 50,
    /// and in 20 overs (120 balls) with 90 played, 30 remain, so 50 / 30 * 6 gives RRR: 10.00 rpo.
    /// The string is cached for runRateAndTarget only.
    /// </summary>
    public void reqRunRateMsg()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        OverManagement overs = Match.mmd.currentInnings.overManager;
        int runsToBeScored = Match.mmd.target - overs.totalRuns;
        int totalBallsPlayed = overs.totalOvers() * 6 + overs.currentOver.getCountableDeliveries();
        int ballsRemaining = Match.mmd.noOfOvers * 6 - totalBallsPlayed;
        message = "RRR: " + (((float)runsToBeScored / (float)ballsRemaining) * 6f).ToString("F2") + " rpo";
        RRR=message;
    }
    /// <summary>
    /// Caches the full target figure as Target : N for runRateAndTarget.
    /// </summary>
    public void targetMsg()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        OverManagement overs = Match.mmd.currentInnings.overManager;
        int runsToBeScored = Match.mmd.target;
        int currentRunsScored = overs.totalRuns;
        message = "Target : " + Match.mmd.target.ToString();
        target = message;
    }
    /// <summary>
    /// Refreshes the three cached strings first, because the branches below read currrentRR, and
    /// some also read RRR and target. It then fills secondryMsg according to the mode and ends by
    /// rewriting the batsman line.
    /// </summary>
    public void runRateAndTarget()
    {
        curRunRateMsg();
        reqRunRateMsg();
        targetMsg();

        OverManagement overs = Match.mmd.currentInnings.overManager;
        int ballsBowled = overs.totalOvers() * 6 + overs.currentOver.getCountableDeliveries();
        int presDictRun;
        if (ballsBowled == 0)
        {
            presDictRun = 0;
        }
        else
        {
            float overPlayed = ballsBowled / 6f;
            // Projects the whole innings at the current rate, truncated to a whole rate before
            // scaling, then adds 0 to 12 random runs. For example, 30 runs off 24 balls is 7.5
            // rpo, cast to 7, times 20 overs gives 140, so the result lies between 140 and 152.
            presDictRun = (int)(overs.totalRuns / overPlayed) * Match.mmd.noOfOvers + UnityEngine.Random.Range(0, 13);
        }

        // Test mode shows the lead or deficit from innings aggregates; inning index 0 leaves
        // secondryMsg untouched.
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (Match.mmd.currentInnings.inningIndex != 0)
            {
                int yourRuns, opponentRuns;
                // Second innings compares the batting side's current total against the other
                // side's first innings. Equal totals fall into the LEAD branch and read LEAD BY 0
                // RUN.
                if (Match.mmd.currentInnings.inningIndex == 1)
                {
                    if (Match.mmd.currentInnings.isAIBatting)
                    {
                        opponentRuns = Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns;
                    }
                    else
                    {
                        opponentRuns = Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns;
                    }

                    if (opponentRuns > yourRuns)
                    {
                        secondryMsg.text = currrentRR.ToUpper() + "   " + Match.mmd.currentInnings.battingTeam.teamName + " TRAIL BY " + Mathf.Abs(opponentRuns - yourRuns).ToString() + ((Mathf.Abs(opponentRuns - yourRuns) > 1) ? " RUNS " : " RUN");
                    }
                    else
                    {
                        secondryMsg.text = currrentRR.ToUpper() + "   " + Match.mmd.currentInnings.battingTeam.teamName + " LEAD BY " + Mathf.Abs(opponentRuns - yourRuns).ToString() + ((Mathf.Abs(opponentRuns - yourRuns) > 1) ? " RUNS " : " RUN");
                    }
                }
                else if (Match.mmd.currentInnings.inningIndex == 2)
                {
                    // Third innings compares the batting side's first innings plus its current
                    // innings against the other side's single first innings.
                    if (Match.mmd.currentInnings.isAIBatting)
                    {
                        opponentRuns = Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                    }
                    else
                    {
                        opponentRuns = Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                    }

                    if (opponentRuns > yourRuns)
                    {
                        secondryMsg.text = currrentRR.ToUpper() + "   " + Match.mmd.currentInnings.battingTeam.teamName + " TRAIL BY " + Mathf.Abs(opponentRuns - yourRuns).ToString() + ((Mathf.Abs(opponentRuns - yourRuns) > 1) ? " RUNS " : " RUN");
                    }
                    else
                    {
                        secondryMsg.text = currrentRR.ToUpper() + "   " + Match.mmd.currentInnings.battingTeam.teamName + " LEAD BY " + Mathf.Abs(opponentRuns - yourRuns).ToString() + ((Mathf.Abs(opponentRuns - yourRuns) > 1) ? " RUNS " : " RUN");
                    }
                }
                else if (Match.mmd.currentInnings.inningIndex == 3)
                {
                    // Fourth innings: both aggregates include two innings, and the text shows one
                    // run more than the gap, which is what the batting side needs to pass the
                    // other side. For example, 300 against 250 gives NEED 51 RUNS TO WIN.
                    if (Match.mmd.currentInnings.isAIBatting)
                    {
                        opponentRuns = Match.mmd.yourTeam.battingInnings2.overManager.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                    }
                    else
                    {
                        opponentRuns = Match.mmd.opponentTeam.battingInnings2.overManager.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                        yourRuns = Match.mmd.currentInnings.overManager.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                    }
                    secondryMsg.text = currrentRR.ToUpper() + "   " + Match.mmd.currentInnings.battingTeam.teamName + " NEED " + Mathf.Abs((opponentRuns - yourRuns)+1).ToString() + ((Mathf.Abs((opponentRuns - yourRuns)+1) > 1) ? " RUNS " : " RUN") + " TO WIN";
                }
            }
        }
        else
        {
            // A limited-overs first innings outside replays shows the projected score; a chase or
            // a replay shows current rate, required rate and target.
            if (Match.mmd.currentInnings.isFirstInnings && Match.mmd.gameMode.mode != Mode.REPLAY)
            {
                secondryMsg.text = (currrentRR.ToUpper() + "    PREDICTED SCORE: " + presDictRun);
            }
            else
            {
                secondryMsg.text = (currrentRR.ToUpper() + "    " + RRR.ToUpper() + "    " + target.ToUpper());
            }
        }
        currentBatsmanRunnerStatusMsg();
    }

    /// <summary>
    /// Sums the extras over every over of the current innings and shows the total in secondryMsg.
    /// </summary>
    public void extrasMsg()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        int extras = 0;
        foreach (Over over in Match.mmd.currentInnings.overManager.overs)
        {
            extras += over.getExtras();
        }
        message = "Extras:   " + extras;
        secondryMsg.text = message.ToUpper();
    }
    /// <summary>
    /// Counts fours and sixes across all overs of the current innings; defaultHUDMsg2 also uses
    /// this as its fallback.
    /// </summary>
    public void boundariesMsg()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        int noOfFours = 0;
        int noOfSixes = 0;
        foreach (Over over in Match.mmd.currentInnings.overManager.overs)
        {
            noOfFours += over.getFoursBoundaries();
            noOfSixes += over.getSixesBoundaries();
        }
        message = "Boundries:  " + noOfFours + " (4s)   " + noOfSixes + " (6s)";
        secondryMsg.text = message.ToUpper();
    }
    /// <summary>
    /// Lists the score at each wicket with its wicket number, e.g. FOW:  45/1  78/2, and clears the
    /// lower line.
    /// </summary>
    public void fallOfWicketsMsg()
    {
        String msg = "";
        for (int i = 0; i < Match.mmd.currentInnings.overManager.fowDeliveries.Count; i++)
        {
            msg += Match.mmd.currentInnings.overManager.fowDeliveries[i].scoreTillThisDelivery
                + "/" + (i + 1) + "  ";
        }
        primaryMsg.text = "FOW:  " + msg;
        secondryMsg.text = "";
    }
    /// <summary>
    /// Shows the current bowler as NAME wickets-runs, e.g. NAME  2-31.
    /// </summary>
    public void currentBowlerStatusMsg()
    {
        Player bowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        secondryMsg.text = (" " + bowler.info.name + "  " + bowler.wicketsTaken + "-" + bowler.runsGiven).ToUpper();
    }

    public void currentBallSpeedMsg()
    {
        // Multiplying by 3.6 turns a speed in metres per second into the KMPH figure, so 40
        // becomes 144.0; with no last ball the line is blanked.
        string msg = Match.mmd.currentInnings.overManager.lastBall != null ? ("LAST BALL SPEED : " + (Match.mmd.currentInnings.overManager.lastBall.speed * 3.6f).ToString("F1") + " KMPH") : "";
        secondryMsg.text = msg.ToUpper();
    }

    /// <summary>
    /// Lists each ball's status in the current over; when the over is empty it blanks both
    /// overBalls and secondryMsg.
    /// </summary>
    public void currentOverStatusMsg()
    {
        Over currOver = Match.mmd.currentInnings.overManager.currentOver;
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count <= 0)
        {
            overBalls.text = "  "; secondryMsg.text = " ";
            return;
        }
        String balls = "";
        for (int i = 0; i < currOver.balls.Count; i++)
        {
            balls += currOver.balls[i].ballStatus() + "  ";
        }
        secondryMsg.text = ("THIS OVER:  " + balls).ToUpper();
    }  

    public void updateHUDMsgBowlerWaiting()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        // Before the first ball of the innings this falls back to defaultHUDMsg; afterwards it
        // shows the batsmen plus run rates or Test standings. Like matchEntryMsg, it reads
        // overs[0] and needs at least one over.
        if (Match.mmd.currentInnings.overManager.overs.Count <= 1 && Match.mmd.currentInnings.overManager.overs[0].balls.Count <= 0)
        {
            defaultHUDMsg();
        }
        else
        {
            currentBatsmanRunnerStatusMsg();
            runRateAndTarget();
        }
    }

    /// <summary>
    /// Hides the bar when available wickets are 10 or more, or 0 or less. Otherwise it shows
    /// available plus earned wickets minus wickets fallen, e.g. 3 + 1 - 2 gives WICKETS LEFT : 2.
    /// </summary>
    public void updateValueOfWicketsLeftBar()
    {
        if (Match.mmd.powers.availableWickets >= 10 || Match.mmd.powers.availableWickets <= 0)
        {
            wicketsLeftGO.SetActive(false);
        }
        else
        {
            if (!wicketsLeftGO.activeSelf)
            {
                wicketsLeftGO.SetActive(true);
            }
            wicketsLeftText.text = "WICKETS LEFT : " + (Match.mmd.powers.availableWickets + Match.mmd.powers.timesAwardedEarnWicket - Match.mmd.currentInnings.wicketsFallen).ToString();
        }
    }

    /// <summary>
    /// During the run-up, the batsmen go on the upper line and the bowler's figures on the lower
    /// one.
    /// </summary>
    public void updateHUDMsgBowlerRunning()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        currentBatsmanRunnerStatusMsg();
        currentBowlerStatusMsg();
    }

    /// <summary>
    /// After delivery, and again while a hit ball travels, the last ball speed goes below and the
    /// batsmen above.
    /// </summary>
    public void updateHUDMsgBallDelivered()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        currentBallSpeedMsg();
        currentBatsmanRunnerStatusMsg();
    }

    public void updateBallHitTravelling()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        currentBallSpeedMsg();
        currentBatsmanRunnerStatusMsg();
    }

    /// <summary>
    /// Once the ball comes back, the lower line lists this over's balls.
    /// </summary>
    public void updateHUDMsgBallReturningBack()
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        currentOverStatusMsg();
        currentBatsmanRunnerStatusMsg();
    }

    /// <summary>
    /// Picks the stats line from the decision: boundaries after a four or six, extras after a
    /// no-ball or wide, and fall of wickets after a wicket. Any other outcome leaves the text as it
    /// was. The checks run in this order, so a ball flagged as both a boundary and a no-ball shows
    /// boundaries.
    /// </summary>
    public void updateHUDUmpireDecision(BallChar bc)
    {
        if (TutorialManager.IsFTUEActive)
        {
            message = "TUTORIAL MODE";
            primaryMsg.text = message;
            return;
        }
        if (bc.isFour || bc.isSix)
        {
            currentBatsmanRunnerStatusMsg();
            boundariesMsg();
        }
        else if (bc.isNoBall || bc.isWideBall)
        {
            currentBatsmanRunnerStatusMsg();
            extrasMsg();
        }
        else if (bc.isWicket)
        {
            fallOfWicketsMsg();
        }
    }

    public void showGameHUD()
    {
        hUDsRoot.SetActive(true);
    }
    public void hideGameHUD()
    {
        hUDsRoot.SetActive(false);
    }
    /// <summary>
    /// Refreshes the score box as RUNS-WICKETS (OVERS), plus the flag, its background and the
    /// wickets bar, without touching the stadium board.
    /// </summary>
    public void resetHUDScore()
    {
        countryName.text = Match.mmd.currentInnings.battingTeam.teamName;
        score.text = Match.mmd.currentInnings.overManager.totalRuns.ToString() + "-" + Match.mmd.currentInnings.wicketsFallen
                + " (" + Match.mmd.currentInnings.overManager.oversStatusString() + ")";
        countryImage.sprite = Match.mmd.currentInnings.battingTeam.flag;
        updateValueOfWicketsLeftBar();
        setFlagBg();
        stadiumOvers = Match.mmd.currentInnings.overManager.oversStatusString();
        stadiumScore = Match.mmd.currentInnings.overManager.totalRuns.ToString() + "-" + Match.mmd.currentInnings.wicketsFallen;
    }
    /// <summary>
    /// Does the same refresh as resetHUDScore, then pushes the score to StadiumScoreBoard. In full
    /// game and Test modes the first innings sends no target, and later innings send target minus
    /// one as the first-innings score, e.g. target 151 shows 150/ followed by the first-innings
    /// wickets. Other modes always send the target form with a fixed wicket count.
    /// </summary>
    public void setHUDScore()
    {
        Innings innings = Match.mmd.currentInnings;

        countryName.text = innings.battingTeam.teamName;
        score.text = Match.mmd.currentInnings.overManager.totalRuns.ToString() + "-" + Match.mmd.currentInnings.wicketsFallen
                + " (" + Match.mmd.currentInnings.overManager.oversStatusString() + ")";
        countryImage.sprite = innings.battingTeam.flag;
        updateValueOfWicketsLeftBar();
        setFlagBg();
        stadiumOvers = innings.overManager.oversStatusString();
        stadiumScore = Match.mmd.currentInnings.overManager.totalRuns.ToString() + "-" + Match.mmd.currentInnings.wicketsFallen;
        if (Match.mmd.gameMode.mode == Mode.FULLGAME || Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (Match.mmd.firstInnings == innings)
                StadiumScoreBoard.setScoreBoard(innings.battingTeam, innings.bowlingTeam, stadiumScore, "", stadiumOvers, "", true);
            else
                StadiumScoreBoard.setScoreBoard(innings.battingTeam, innings.bowlingTeam, stadiumScore, (Match.mmd.target - 1).ToString() + "/" + Match.mmd.firstInnings.wicketsFallen, stadiumOvers, Match.mmd.noOfOvers.ToString(), true);
        }
        else
            StadiumScoreBoard.setScoreBoard(innings.battingTeam, innings.bowlingTeam, stadiumScore, (Match.mmd.target - 1).ToString() + "/" + 4, stadiumOvers, Match.mmd.noOfOvers.ToString(), true);
    }

    /// <summary>
    /// In multiplayer the background uses yourTeamFlagBG while your team bats and oppoTeamFlagBG
    /// otherwise; single player always uses white.
    /// </summary>
    private void setFlagBg()
    {
        if (Match.mmd.isMultiplayerMatch)
        {
            if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam)
            {
                countryImageBG.color = yourTeamFlagBG;
            }
            else
            {
                countryImageBG.color = oppoTeamFlagBG;
            }
        }
        else
        {
            countryImageBG.color = Color.white;
        }
    }

    public void showPopUps(string popMsg)
    {
    }
}
