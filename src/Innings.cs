using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// One innings and its state machine. Each delivery runs beginState_0 → bowlerWaiting_1 →
/// bowlerRuning_2 → balldelivered_3 → (ballHitTravelling_5 → ballReturningBack_6 → Umpire_8) and
/// back to beginState_0, where the ball is recorded and the next one set up. Each state hands on to
/// the bowler, batsman, keeper and umpire parts that drive it. While testSimulate is set, balls are
/// decided by the SimulatorBrain instead and recorded straight away, one a frame.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class Innings
{
    /// <summary>
    /// The innings being played (set when it starts and on each update).
    /// </summary>
    public static Innings instance;

    /// <summary>
    /// A Test lasts this many days of Match.mmd.noOfOvers overs; the simulation's rates make an innings about a day.
    /// </summary>
    public const int testMatchDays = 5;

    /// <summary>
    /// Seconds the umpire's signal is held before the next delivery.
    /// </summary>
    public const float umpireSignalTime = 1.5f;

    /// <summary>
    /// Seconds the AI bowler waits at his mark (InningStates.deltaStateTime) before his run-up: the time in which the
    /// batting user may take the free-hit offer.
    /// </summary>
    public const float bowlerWaitingTime = 2f;

    public Team battingTeam;
    public Team bowlingTeam;
    public int inningIndex;
    public OverManagement overManager;

    public string inningStates = InningStates.beginState;
    public int wicketsFallen;

    public bool isStarted;
    public bool isComplete;
    public bool declaredInnings;
    public bool inningsJustStarted;
    public bool testSimulate;

    /// <summary>
    /// How the innings ended: "", "allOut", "overs", "target", "declared" or "time".
    /// </summary>
    public string endReason = "";

    bool simulationSetUp;
    bool deliveryInProgress;
    float umpireTime;
    int earnWicketOfferedAt = -1;
    bool saveWicketOffered;
    [NonRuntimeSerializedField]
    BallChar pendingBall;

    public Innings(Team battingTeam, Team bowlingTeam, int inningIndex)
    {
        this.battingTeam = battingTeam;
        this.bowlingTeam = bowlingTeam;
        this.inningIndex = inningIndex;
        if (inningIndex < OverManagement.instances.Length)
        {
            this.overManager = OverManagement.instances[inningIndex];
        }
    }

    public bool isAIBatting
    {
        get { return battingTeam != Match.mmd.yourTeam; }
    }

    public bool isAIBowling
    {
        get { return bowlingTeam != Match.mmd.yourTeam; }
    }

    public bool isFirstInnings
    {
        get { return inningIndex == 0; }
    }

    /// <summary>
    /// True for the innings that bats toward Match.mmd.target.
    /// </summary>
    public bool isChasing
    {
        get
        {
            switch (Match.mmd.gameMode.mode)
            {
                case Mode.CHASETARGET:
                    return inningIndex == 0;
                case Mode.TEST:
                    return inningIndex == 3;
                default:
                    return inningIndex == 1;
            }
        }
    }

    public override string ToString()
    {
        return string.Format("Innings {0}: {1} {2}/{3} ({4})", inningIndex + 1, battingTeam != null ? battingTeam.teamName : "-",
            overManager != null ? overManager.totalRuns : 0, wicketsFallen, overManager != null ? overManager.oversStatusString() : "0.0");
    }

    #region START

    /// <summary>
    /// Prepares the next innings from the one just finished: the target of a chase.
    /// </summary>
    public void setUpInning(Innings previous)
    {
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            Innings[] all = Match.mmd.allInnings;
            if (inningIndex == 3)
            {
                // The side batting last needs one more than the other side's lead over both innings.
                int opponentRuns = all[0].overManager.totalRuns + all[2].overManager.totalRuns;
                Match.mmd.target = opponentRuns - all[1].overManager.totalRuns + 1;
            }
            else
            {
                // Before the last innings the board shows the first innings' total and wickets as target - 1.
                Match.mmd.target = all[0].overManager.totalRuns + 1;
            }
        }
        else
        {
            Match.mmd.target = previous.overManager.totalRuns + 1;
        }
        MyDebug._log("Innings::setUpInning() " + inningIndex + " target " + Match.mmd.target);
    }

    /// <summary>
    /// Starts the innings. A resumed one (a saved match) keeps its overs, wickets and players.
    /// </summary>
    public void startInnings(bool resume)
    {
        instance = this;
        isStarted = true;
        isComplete = false;
        inningStates = InningStates.beginState;
        inningsJustStarted = true;
        deliveryInProgress = false;
        simulationSetUp = false;
        pendingBall = null;
        saveWicketOffered = false;

        // The teams know their own innings (the Test HUD and the scorecards read them).
        if (inningIndex < 2)
        {
            battingTeam.battingInnings1 = this;
            bowlingTeam.bowlingInnings1 = this;
        }
        else
        {
            battingTeam.battingInnings2 = this;
        }
        if (!isAIBatting && ContestScoreCounter.instance != null) ContestScoreCounter.instance.Init();

        if (!resume)
        {
            overManager.reset();
            wicketsFallen = 0;
            declaredInnings = false;
            testSimulate = false;
            endReason = "";
            earnWicketOfferedAt = -1;

            // The second innings of a Test side is kept in each player's second record.
            if (inningIndex == 2)
            {
                foreach (Player p in battingTeam.rosterPlayers)
                {
                    p.shiftTo3rdInningData();
                }
                foreach (Player p in bowlingTeam.rosterPlayers)
                {
                    p.shiftTo3rdInningData();
                }
            }

            battingTeam.currentBatsman = battingTeam.rosterPlayers[0];
            battingTeam.runner = battingTeam.rosterPlayers[1];
            battingTeam.currentBatsman.battingStatus = "not out";
            battingTeam.runner.battingStatus = "not out";
            battingTeam.justCameToPitch = null;
            battingTeam.dismissedPlayer = null;

            bowlingTeam.wicketKeeper = findWicketKeeper(bowlingTeam);
            battingTeam.wicketKeeper = findWicketKeeper(battingTeam);
            bowlingTeam.currentBowler = pickNextBowler(null);
            overManager.currentOver.bowledBy = bowlingTeam.currentBowler;

            if (Match.mmd.gameMode.mode == Mode.CHASETARGET && inningIndex == 0)
            {
                // The side to chase is the AI's score at its run rate for the difficulty.
                Match.mmd.target = Mathf.RoundToInt(Difficulty.getAIRunRate(Match.mmd.difficulty, Match.mmd.gameMode) * Match.mmd.noOfOvers) + 1;
                // The side that set it gets a made-up innings, 4 down as the stadium board shows it.
                Match.mmd.wicketsLost = 4;
                Match.mmd.fakeData = new simulation.FakeData();
                Match.mmd.fakeData.generateFakeData(Match.mmd.target, Match.mmd.noOfOvers, Match.mmd.wicketsLost);
            }
        }

        MyDebug._log("Innings::startInnings() " + this + (resume ? " resumed" : ""));

        // The fielders take their places before the walk-in shows them.
        if (FieldManager.fm.fieldArrangements.Length > 0)
        {
            FieldManager.fm.assignFielderPositions(bowlingTeam.rosterPlayers, FieldManager.fm.currentArrangement);
        }
        queueInningsStartCutScenes();

        if (GameHUD.instance != null)
        {
            GameHUD.instance.gameObject.SetActive(true);
            GameHUD.instance.showGameHUD();
            GameHUD.instance.setHUDScore();
        }
    }

    Player findWicketKeeper(Team team)
    {
        foreach (Player p in team.rosterPlayers)
        {
            if (p.info.role == "KEEPER")
            {
                return p;
            }
        }
        return team.wicketKeeper != null ? team.wicketKeeper : team.rosterPlayers[team.rosterPlayers.Length - 1];
    }

    /// <summary>
    /// The next over goes to a bowler of the side's bowling order (then others of role BOWLER or
    /// ALL_ROUNDER, then anyone): the one who has bowled least, earlier in the order on a tie, never
    /// the keeper or the bowler of the last over, and never past Match.mmd.overLimitPerBowler overs.
    /// </summary>
    public Player pickNextBowler(Player previous)
    {
        int limitBalls = Match.mmd.overLimitPerBowler > 0 ? Match.mmd.overLimitPerBowler * 6 : int.MaxValue;
        Player[] roster = bowlingTeam.rosterPlayers;
        Player best = null, fallback = null;
        int bestGroup = 0, bestRank = 0;
        for (int i = 0; i < roster.Length; i++)
        {
            Player p = roster[i];
            if (p == previous || p == bowlingTeam.wicketKeeper)
            {
                continue;
            }
            if (fallback == null || p.totalValidBallsBowled < fallback.totalValidBallsBowled)
            {
                fallback = p;
            }
            if (p.totalValidBallsBowled >= limitBalls)
            {
                continue;
            }
            int order = bowlingTeam.bowlingOrder != null ? Array.IndexOf(bowlingTeam.bowlingOrder, p.info.keyName) : -1;
            int group = order >= 0 ? 0 : (p.info.role == "BOWLER" || p.info.role == "ALL_ROUNDER") ? 1 : 2;
            int rank = order >= 0 ? order : roster.Length - i;
            if (best == null || group < bestGroup
                || (group == bestGroup && (p.totalValidBallsBowled < best.totalValidBallsBowled
                    || (p.totalValidBallsBowled == best.totalValidBallsBowled && rank < bestRank))))
            {
                best = p;
                bestGroup = group;
                bestRank = rank;
            }
        }
        return best != null ? best : (fallback != null ? fallback : previous);
    }

    /// <summary>
    /// The cut scenes before the first ball: the last innings' summary, the target of a chase
    /// the user bats, both teams walking in, then the striker's and the bowler's cards.
    /// </summary>
    void queueInningsStartCutScenes()
    {
        CutSceneManager csm = CutSceneManager.csm;
        if (csm == null)
        {
            return;
        }
        if (inningIndex > 0 && InningOverCutScene.instance != null)
        {
            InningOverCutScene.instance.screenToShow = InningOverCutScene.inningOverScreen;
            csm.addCutScene(InningOverCutScene.instance);
        }
        if (isChasing && !isAIBatting && Match.mmd.gameMode.mode != Mode.TEST && TargetCutScene.instance != null)
        {
            csm.addCutScene(TargetCutScene.instance);
        }
        if (TeamWalkinCutScene.instance != null)
        {
            csm.addCutScene(TeamWalkinCutScene.instance);
        }
        if (CurrentBatsmanStatsCutScene.instance != null)
        {
            csm.addCutScene(CurrentBatsmanStatsCutScene.instance);
        }
        if (CurrentBolwerStatsCutScene.instance != null)
        {
            csm.addCutScene(CurrentBolwerStatsCutScene.instance);
        }
    }

    /// <summary>
    /// Puts the bat back in hand for the two batsmen at the crease.
    /// </summary>
    public void ResetBatPositions()
    {
        battingTeam.currentBatsman.changeBatToHand(true);
        battingTeam.runner.changeBatToHand(true);
    }

    #endregion

    #region UPDATE

    /// <summary>
    /// Called each frame by Match.UpdateMatch while the innings is on: runs the cut scenes first
    /// and, once none is left, the state of the delivery.
    /// </summary>
    public void UpdateInning()
    {
        instance = this;

        CutSceneManager.csm.CutSceneManagerUpdate();
        if (CutSceneManager.csm.scenesAvailableToShow)
        {
            return;
        }

        // A rewarded-power offer holds play until it is answered.
        if ((ReverseDismissalScreen.instance != null && ReverseDismissalScreen.instance.isVisible)
            || (EarnWicketScreen.instance != null && EarnWicketScreen.instance.isVisible))
        {
            return;
        }
        // A dead ball is recorded once its review (if any) is over; a wicket the user may save with
        // a rewarded video waits for his answer first.
        if (pendingBall != null)
        {
            if (Umpire.ump.drs.reviewPending)
            {
                return;
            }
            BallChar bc = pendingBall;
            if (bc.isWicket && !isAIBatting && !saveWicketOffered && ReverseDismissalScreen.instance.canUserSaveWickets())
            {
                saveWicketOffered = true;
                ReverseDismissalScreen.instance.show();
                return;
            }
            pendingBall = null;
            saveWicketOffered = false;
            completeDelivery(bc);
            return;
        }

        InningStates.deltaStateTime += Time.deltaTime;
        switch (inningStates)
        {
            case InningStates.beginState:
                if (checkInningsComplete())
                {
                    return;
                }
                if (testSimulate)
                {
                    simulateBall();
                }
                else if (!deliveryInProgress)
                {
                    beginDelivery();
                }
                break;

            case InningStates.bowlerWaiting:
                // The AI bowls once it has waited; the user's bowling controls call ChangeState when he bowls.
                if (isAIBowling && InningStates.deltaStateTime > bowlerWaitingTime)
                {
                    ChangeState(InningStates.bowlerRuning, this);
                }
                break;

            case InningStates.bowlerRuning:
                BowlerManager.bm.bowlerRunning();
                BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
                WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
                break;

            case InningStates.ballDelivered:
                BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
                WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
                if (inningStates == InningStates.ballDelivered && BallInformationHolder.ballInfo.ballchar.isStruckByBat)
                {
                    ChangeState(InningStates.ballHitTravelling, this);
                }
                break;

            case InningStates.ballHitTravelling:
            case InningStates.ballReturningBack:
                BowlerManager.bm.ballHitTravelling();
                BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
                WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
                break;

            case InningStates.ballCaught:
                WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
                break;

            case InningStates.Umpire:
                umpireTime += Time.deltaTime;
                if (umpireTime > umpireSignalTime)
                {
                    changeState_ballDelivered_BeginState();
                }
                break;
        }
    }

    /// <summary>
    /// Moves the delivery to a new state and tells the parts that act on entering it.
    /// </summary>
    public void ChangeState(string newState, object sender)
    {
        if (inningStates == newState)
        {
            return;
        }
        MyDebug._log("Innings::ChangeState() " + inningStates + " -> " + newState + " by " + sender);
        inningStates = newState;
        InningStates.deltaStateTime = 0;
        if (!isAIBatting && ContestScoreCounter.instance != null) ContestScoreCounter.instance.SetState(newState);

        switch (newState)
        {
            case InningStates.bowlerWaiting:
                BowlerManager.bm.loadBowlerCharacteristics();
                BowlerManager.bm.moveBowlerToBowlingPositionInstantly();
                WicketKeeperManager.wkm.moveWicketKeeperToPositionInstantly();
                GameHUD.instance.updateHUDMsgBowlerWaiting();
                break;

            case InningStates.bowlerRuning:
                RecordManager.Instance.startRecording();
                ForcedFreeHit.FFH.HideFreeHitButton();
                BowlerManager.bm.beginBowling();
                BatsmanInputProcessor.bip.changeStateToBowlerRunning();
                WicketKeeperManager.wkm.changedState_bowlerWaiting_bowlerRunning();
                GameHUD.instance.updateHUDMsgBowlerRunning();
                break;

            case InningStates.ballDelivered:
                BatsmanInputProcessor.bip.changeStateToBallDelivered();
                GameHUD.instance.updateHUDMsgBallDelivered();
                break;

            case InningStates.ballHitTravelling:
                FieldManager.fm.changeStateTo(newState);
                GameHUD.instance.updateBallHitTravelling();
                if (FieldManager.fm.closestP != null)
                {
                    fielderCam.fc.generateNewRandom();
                    fielderCam.fc.gameObject.SetActive(true);
                }
                break;

            case InningStates.ballReturningBack:
                WicketKeeperManager.wkm.changeStateTo(newState);
                GameHUD.instance.updateHUDMsgBallReturningBack();
                break;

            case InningStates.Umpire:
                umpireTime = 0;
                fielderCam.fc.gameObject.SetActive(false);
                Umpire.ump.makeUmpireIdleOrReady();
                GameHUD.instance.updateHUDUmpireDecision(BallInformationHolder.ballInfo.ballchar);
                break;
        }
    }

    public void changeState_bowlerRunning_ballDelivered()
    {
        ChangeState(InningStates.ballDelivered, BowlerManager.bm);
    }

    public void changeState_BallHittedTravelling_ballReturningBack()
    {
        ChangeState(InningStates.ballReturningBack, this);
    }

    public void changeState_BallHittedTravelling_Umpire()
    {
        ChangeState(InningStates.Umpire, this);
    }

    /// <summary>
    /// The ball is dead. A ball that hit the pad gets the umpire's leg-before decision (which may
    /// queue a review); the ball is then recorded on the next update, once any review is over, and
    /// the innings is back in its begin state for the next one.
    /// </summary>
    public void changeState_ballDelivered_BeginState()
    {
        if (!deliveryInProgress)
        {
            return;
        }
        deliveryInProgress = false;
        inningStates = InningStates.beginState;
        fielderCam.fc.gameObject.SetActive(false);

        RecordManager.Instance.stopRecording();

        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        if (!bc.isWicket && !bc.isStruckByBat && BallInformationHolder.ballInfo.isBallHitOnBatsmanBody)
        {
            BallDeliverer.bd.MakeHawkEyeCalculations(bc);
            Umpire.ump.giveLbwDecision();
        }
        pendingBall = bc;
    }

    /// <summary>
    /// The umpire's decision on a ball played out: its signal, the record, the cut scenes that
    /// follow and the commentary.
    /// </summary>
    public void completeDelivery(BallChar bc)
    {
        Umpire.ump.signalDecision(bc, umpireSignalTime);
        Player batsmanBefore = battingTeam.currentBatsman;
        bool overEnded = recordDelivery(bc, false);
        queueDeliveryCutScenes(bc, batsmanBefore, overEnded);
        ballCommentary(bc);
    }

    #endregion

    #region DELIVERY

    /// <summary>
    /// Sets up a delivery that is played out: HUD, tutorial step, rewarded free hit, strafe
    /// controls and the players in place, then waits for the bowler.
    /// </summary>
    void beginDelivery()
    {
        deliveryInProgress = true;

        if (TutorialManager.IsFTUEActive)
        {
            showTutorialStep();
        }

        GameHUD.instance.setHUDScore();
        GameHUD.instance.defaultHUDMsg();
        CommentryAudio.ca.beginStateStarted(this);

        if (!isAIBatting)
        {
            ForcedFreeHit.FFH.ShowFreeHitButton();
            BatsmanMoveControlPannel.bmc.showStrafeControls();
        }

        // The batsmen take their roles; the bowler's setup on entering bowlerWaiting places the
        // runner, and the field manager the fielders.
        Player striker = battingTeam.currentBatsman;
        if (striker.playerRole != "Batsman0")
        {
            striker.playerRole = "Batsman0";
        }
        striker.assignAnimatorRole("Batsman0");
        // Each ball starts at the guard, a side-step undone; a left-hander's is mirrored.
        Vector3 guard = BattingManager.bm.battingPosition.position = StdPositions.s.batsmanPos.position;
        striker.goToPositionInstantly(striker.info.isRightHanded ? guard : MyMath.setX(guard, -guard.x), StdPositions.s.bowlingWicket.position);
        if (battingTeam.runner.playerRole != "Runner1")
        {
            battingTeam.runner.playerRole = "Runner1";
        }
        battingTeam.runner.assignAnimatorRole("Runner1");
        // No run yet: a crease left targeted from the last ball would hold the run button off.
        striker.targetCrease = battingTeam.runner.targetCrease = null;
        FieldManager.fm.assignFielderPositions(bowlingTeam.rosterPlayers, FieldManager.fm.currentArrangement);
        FieldManager.fm.changeStateTo(InningStates.beginState);

        ChangeState(InningStates.bowlerWaiting, this);
    }

    /// <summary>
    /// The first-match tutorial's step for the ball about to be bowled in the first over.
    /// </summary>
    void showTutorialStep()
    {
        Over over = overManager.currentOver;
        if (over.overNo != 1)
        {
            return;
        }
        TutorialManager tm = TutorialManager.instance;
        int ball = over.balls.Count;
        if (!isAIBatting)
        {
            switch (ball)
            {
                case 0:
                    tm.showBattingRadarHUDInstructions1();
                    break;
                case 1:
                    tm.showPitchUIInstructions();
                    break;
                case 2:
                    tm.showSpecialShot();
                    break;
                default:
                    tm.showBatsmanStrafeInfo1();
                    break;
            }
        }
        else
        {
            switch (ball)
            {
                case 0:
                    tm.showSideSelection();
                    tm.showBouncePositionSelectionInfo(() => { tm.showSpinSwingSelectionInfo(); });
                    break;
                case 1:
                    tm.showSpeedSelectionInfo();
                    break;
                case 2:
                    tm.showSpecialBall();
                    break;
                default:
                    tm.checkIfTutorialCanBeTurnedOffFromBowling();
                    break;
            }
        }
    }

    /// <summary>
    /// Records a finished ball: the batsman's and bowler's figures, the over, wickets, the strike
    /// and the bowler for a new over. Returns whether the ball completed an over.
    /// </summary>
    public bool recordDelivery(BallChar bc, bool isSimulation)
    {
        Player striker = battingTeam.currentBatsman;
        Player bowler = bowlingTeam.currentBowler;
        bc.isSimulated = isSimulation;

        // Off a no-ball or a free hit only a run-out dismisses.
        if (bc.isWicket && (bc.isNoBall || bc.isFreeHit) && bc.outType != OUT_TYPE.RUNOUT)
        {
            cancelWicket(bc);
        }
        // A wicket saved with the rewarded power does not count.
        if (bc.isWicket && !isAIBatting && Match.mmd.powers != null && Match.mmd.powers.hasSaveWicket)
        {
            Match.mmd.powers.hasSaveWicket = false;
            cancelWicket(bc);
        }
        // A catch scores no runs, even those completed while the ball was in the air.
        if (bc.isWicket && bc.outType == OUT_TYPE.CATCH)
        {
            bc.runScore = 0;
        }

        Player outPlayer = null;
        if (bc.isWicket)
        {
            if (bc.outPlayer == null)
            {
                striker.setOut(bc);
            }
            outPlayer = bc.outPlayer;
        }

        striker.addPlayedBall(bc);
        overManager.UpdateBall(bc, isSimulation);
        if (!isAIBatting && ContestScoreCounter.instance != null) ContestScoreCounter.instance.UpdateScore(bc);
        // After UpdateBall a completed over has opened the next, so a maiden is credited here.
        bool overEnded = overManager.currentOver.balls.Count == 0;
        bowler.addBowledBallAndWicketsTaken(bc, overManager);
        inningsJustStarted = false;

        if (outPlayer != null)
        {
            wicketsFallen++;
            outPlayer.battingStatus = dismissalText(bc, bowler);
            battingTeam.dismissedPlayer = outPlayer;
            Player next = nextBatsman();
            if (next != null)
            {
                next.battingStatus = "not out";
                battingTeam.justCameToPitch = next;
                if (outPlayer == battingTeam.runner)
                {
                    battingTeam.runner = next;
                }
                else
                {
                    battingTeam.currentBatsman = next;
                }
            }
        }

        // The batsmen cross on an odd number of runs taken.
        if (!bc.reachedBoundary && bc.runScore % 2 == 1)
        {
            swapStrike();
        }

        if (overEnded)
        {
            swapStrike();
            Player nextBowler = pickNextBowler(bowler);
            bowlingTeam.currentBowler = nextBowler;
            overManager.currentOver.bowledBy = nextBowler;
        }

        MyDebug._log("Innings::recordDelivery() " + bc.ballStatus() + " -> " + this);

        if (GameHUD.instance != null)
        {
            GameHUD.instance.setHUDScore();
        }
        return overEnded;
    }

    void cancelWicket(BallChar bc)
    {
        bc.isWicket = false;
        bc.outType = OUT_TYPE.NULL;
        if (bc.outPlayer != null)
        {
            bc.outPlayer.isOut = false;
            bc.outPlayer.deliveryWhichGotUOut = null;
            bc.outPlayer = null;
        }
    }

    string dismissalText(BallChar bc, Player bowler)
    {
        string b = "b " + bowler.info.name;
        switch (bc.outType)
        {
            case OUT_TYPE.RUNOUT:
                return "run out";
            case OUT_TYPE.CATCH:
                return (bc.fieldedBy != null ? "c " + bc.fieldedBy.info.name + " " : "c ") + b;
            case OUT_TYPE.WK_CAUGHT:
                return (bowlingTeam.wicketKeeper != null ? "c " + bowlingTeam.wicketKeeper.info.name + " " : "c ") + b;
            case OUT_TYPE.LBW:
                return "lbw " + b;
            default:
                return b;
        }
    }

    /// <summary>
    /// The first player in the order who has not batted yet.
    /// </summary>
    Player nextBatsman()
    {
        foreach (Player p in battingTeam.rosterPlayers)
        {
            if (string.IsNullOrEmpty(p.battingStatus) && p != battingTeam.currentBatsman && p != battingTeam.runner)
            {
                return p;
            }
        }
        return null;
    }

    void swapStrike()
    {
        Player p = battingTeam.currentBatsman;
        battingTeam.currentBatsman = battingTeam.runner;
        battingTeam.runner = p;
    }

    /// <summary>
    /// Commentary and crowd for a ball played out: a four, a six, a wicket, runs or a dot.
    /// </summary>
    public void ballCommentary(BallChar bc)
    {
        if (CommentryAudio.ca == null)
        {
            return;
        }
        if (bc.isWicket)
        {
            CrowdSoundModulator.csm.SetEnthusiasmTo(0.45f, 0.4f);
            if (bc.outType == OUT_TYPE.RUNOUT)
            {
                CommentryAudio.ca.BattingRunOut();
            }
            else
            {
                bool caught = bc.outType == OUT_TYPE.CATCH || bc.outType == OUT_TYPE.WK_CAUGHT;
                SfxPlayer.sp.playSound(bc.outType == OUT_TYPE.BOLD ? SfxClips.sp.commBowled : caught ? SfxClips.sp.commCatch : SfxClips.sp.commOut);
                if (caught)
                {
                    CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
                }
            }
        }
        else if (bc.isSix)
        {
            CommentryAudio.ca.BattingSix();
        }
        else if (bc.isFour)
        {
            CommentryAudio.ca.four(bc.numberOfTimesBounced);
        }
        else if (bc.getBatsmanScore() == 1)
        {
            CommentryAudio.ca.BattingSingle();
        }
        else if (bc.getBatsmanScore() == 2)
        {
            CommentryAudio.ca.BattingDouble();
        }
        else if (bc.isDot)
        {
            CommentryAudio.ca.DotBall(bc);
        }
    }

    /// <summary>
    /// The cut scenes after a ball played out: the dismissed batsman walking off and the next one
    /// walking in with his card, a fifty or hundred, the new bowler's card after an over, and the
    /// session or day summary of a Test.
    /// </summary>
    void queueDeliveryCutScenes(BallChar bc, Player batsmanBefore, bool overEnded)
    {
        CutSceneManager csm = CutSceneManager.csm;
        if (checkInningsComplete())
        {
            return;
        }
        if (bc.isWicket && battingTeam.justCameToPitch != null)
        {
            csm.addCutScene(WalkoutBatsmanCutScene.instance);
            csm.addCutScene(WalkinBatsmanCutScene.instance);
            csm.addCutScene(CurrentBatsmanStatsCutScene.instance);
        }
        if (!batsmanBefore.isOut && ((batsmanBefore.runsScored >= 50 && !batsmanBefore.hasCelebrated50) || (batsmanBefore.runsScored >= 100 && !batsmanBefore.hasCelebrated100)))
        {
            if (batsmanBefore.runsScored >= 100)
            {
                batsmanBefore.hasCelebrated100 = true;
            }
            batsmanBefore.hasCelebrated50 = true;
            // The scene celebrates the striker ("Batsman0") or, if the batsmen crossed, the runner.
            CurrentBatsman50Or100.instance.playerRole = batsmanBefore == battingTeam.currentBatsman ? "Batsman0" : "Runner1";
            csm.addCutScene(CurrentBatsman50Or100.instance);
        }
        if (overEnded)
        {
            // No ad in the tutorial, offline or in a multiplayer match, as OverManagement keeps it at an over's end.
            if (!TutorialManager.IsFTUEActive && Application.internetReachability != NetworkReachability.NotReachable && !Match.mmd.isMultiplayerMatch)
            {
                AdSystem.instance.atAdSpot("OverComplete", AdSystem.modeSuffix(), null);
            }
            // Hawk-Eye traces the over just bowled.
            csm.addCutScene(HawkEyeCutScene.instance);
            csm.addCutScene(CurrentBolwerStatsCutScene.instance);
            queueSessionCutScene();
        }
    }

    /// <summary>
    /// In a Test, the end of a session or a day shows its summary before play goes on.
    /// </summary>
    void queueSessionCutScene()
    {
        if (Match.mmd.gameMode.mode != Mode.TEST || InningDayCutScene.instance == null)
        {
            return;
        }
        int session = DaySystem.isSessionOver();
        if (session != -1)
        {
            MyDebug._log("Innings: session " + session + " of day " + DaySystem.getDayInt() + " over");
            InningDayCutScene.instance.screenToShow = session;
            CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
        }
    }

    #endregion

    #region SIMULATION

    /// <summary>
    /// Plays one ball decided by the SimulatorBrain. The first sets the brain from the run rate
    /// and wicket rate for the match's overs; the run ends when the counted balls are used, or with
    /// tillDayEnd at the end of the innings or of the day.
    /// </summary>
    void simulateBall()
    {
        Match m = Match.mmd;
        // Auto-play asked again while it runs leaves balls to play past the plan: plan again for them.
        if (!simulationSetUp || simulation.SimulatorBrain.sb.ballsCount >= simulation.SimulatorBrain.sb.balls)
        {
            simulationSetUp = true;
            int balls = m.countableBallsToSimulate;
            if (m.tillDayEnd)
            {
                balls = m.gameMode.mode == Mode.TEST
                    ? DaySystem.oversRemainingInDay() * 6 - overManager.currentOver.getCountableDeliveries()
                    : m.noOfOvers * 6 - (overManager.totalOvers() * 6 + overManager.currentOver.getCountableDeliveries());
            }
            balls = Mathf.Max(balls, 1);
            float runRate = isAIBatting ? simulation.SimulationTargets.runRateBowlingWRTDayOvers.getValue(m.noOfOvers)
                                        : simulation.SimulationTargets.runRateBattingWRTDayOvers.getValue(m.noOfOvers);
            float fowRate = simulation.SimulationTargets.fowRateWRTDayOvers.getValue(m.noOfOvers);
            int runs = Mathf.RoundToInt(runRate * balls / 6f);
            int wickets = Mathf.Min(Mathf.RoundToInt(fowRate * balls / 6f), maxWickets() - wicketsFallen);
            simulation.SimulatorBrain.Set(runs, balls, wickets);
            MyDebug._log(string.Format("Innings::simulateBall() simulating {0} balls for {1} runs and {2} wickets", balls, runs, wickets));
        }

        BallChar bc = overManager.getNewBall();
        if (BowlingAI.bAI != null && BowlingAI.bAI.SetNoBall)
        {
            // A no-ball forced with the rewarded power.
            BowlingAI.bAI.SetNoBall = false;
            bc.isNoBall = true;
        }
        else
        {
            int result = simulation.SimulatorBrain.pickNext();
            if (result == -1)
            {
                bc.isWicket = true;
                int how = UnityEngine.Random.Range(0, 3);
                bc.outType = how == 0 ? OUT_TYPE.BOLD : how == 1 ? OUT_TYPE.CATCH : OUT_TYPE.LBW;
                if (bc.outType == OUT_TYPE.CATCH)
                {
                    bc.fieldedBy = bowlingTeam.rosterPlayers[UnityEngine.Random.Range(0, bowlingTeam.rosterPlayers.Length)];
                }
            }
            else
            {
                bc.runScore = result;
                bc.isStruckByBat = result > 0;
                if (result == 6)
                {
                    bc.reachedBoundary = true;
                }
                else if (result > 0)
                {
                    // Every other scoring ball runs along the ground, a four to the rope.
                    bc.reachedBoundary = result == 4;
                    bc.hasBounced = true;
                    bc.numberOfTimesBounced = 1;
                }
            }
        }
        bc.speed = UnityEngine.Random.Range(30f, 40f);

        if (!bc.isNoBall && !bc.isWideBall)
        {
            m.countableBallsToSimulate--;
        }
        bool overEnded = recordDelivery(bc, true);

        if (overEnded)
        {
            queueSessionCutScene();
        }

        bool dayOver = m.gameMode.mode == Mode.TEST && overEnded && DaySystem.isDayOver();
        bool done = m.tillDayEnd ? (m.gameMode.mode == Mode.TEST && dayOver) : m.countableBallsToSimulate <= 0;
        if (done || checkInningsComplete())
        {
            stopSimulation();
        }
    }

    void stopSimulation()
    {
        MyDebug._log("Innings::stopSimulation() " + this);
        testSimulate = false;
        simulationSetUp = false;
        Match.mmd.tillDayEnd = false;
        Match.mmd.countableBallsToSimulate = 0;
        Match.mmd.oversToSimulate = 0;
    }

    #endregion

    #region END

    /// <summary>
    /// The wickets this side may lose: all but one of its players, or for the user's side the
    /// wickets the match allows plus those earned with the rewarded power.
    /// </summary>
    public int maxWickets()
    {
        int all = Mathf.Min(battingTeam.rosterPlayers.Length - 1, 10);
        RewardedVideoPowers powers = Match.mmd.powers;
        if (!isAIBatting && powers != null && powers.availableWickets > 0 && powers.availableWickets < 10)
        {
            return Mathf.Min(all, powers.availableWickets + powers.timesAwardedEarnWicket);
        }
        // A PvP match's wickets (the server's) hold for the opponent's side as well.
        if (isAIBatting && PvPManager.instance.isUserPlayingPvPMode && powers != null && powers.availableWickets > 0 && powers.availableWickets < 10)
        {
            return Mathf.Min(all, powers.availableWickets);
        }
        return all;
    }

    /// <summary>
    /// Ends the innings when it is over: declared, all out (unless the user takes a wicket offered
    /// for a rewarded video), its overs bowled, the target reached or a Test's days used up.
    /// </summary>
    public bool checkInningsComplete()
    {
        if (isComplete)
        {
            return true;
        }
        Match m = Match.mmd;
        string reason = "";
        if (declaredInnings)
        {
            reason = "declared";
        }
        else if (isChasing && overManager.totalRuns >= m.target)
        {
            reason = "target";
        }
        else if (wicketsFallen >= maxWickets())
        {
            if (wicketsFallen < Mathf.Min(battingTeam.rosterPlayers.Length - 1, 10) && earnWicketOfferedAt != wicketsFallen
                && EarnWicketScreen.instance != null && EarnWicketScreen.instance.canUserEarnWickets())
            {
                earnWicketOfferedAt = wicketsFallen;
                EarnWicketScreen.instance.show();
                return false;
            }
            reason = "allOut";
        }
        else if (m.gameMode.mode != Mode.TEST && overManager.totalOvers() >= m.noOfOvers)
        {
            reason = "overs";
        }
        else if (m.gameMode.mode == Mode.TEST && overManager.currentOver.balls.Count == 0 && DaySystem.getDay() >= testMatchDays)
        {
            reason = "time";
        }
        if (reason == "")
        {
            return false;
        }
        completeInnings(reason);
        return true;
    }

    void completeInnings(string reason)
    {
        isComplete = true;
        endReason = reason;
        deliveryInProgress = false;
        if (testSimulate)
        {
            stopSimulation();
        }
        MyDebug._log("Innings::completeInnings() " + reason + " " + this);

        bool matchOver = MatchSummary.isMatchOver(this);
        if (matchOver)
        {
            MatchSummary.ms.showMatchSummary();
        }
        else if (CommentryAudio.ca != null)
        {
            if (reason == "allOut")
            {
                CommentryAudio.ca.InningOverAllOut();
            }
            else if (reason == "overs")
            {
                CommentryAudio.ca.InningOverOversFinished();
            }
        }
    }

    /// <summary>
    /// Resets what the declared innings left on screen before the next one starts.
    /// </summary>
    public void resetUIForDeclare()
    {
        ForcedFreeHit.FFH.HideFreeHitButton();
        fielderCam.fc.gameObject.SetActive(false);
        if (PauseMenu.pm != null)
        {
            PauseMenu.pm.pausePanel.SetActive(false);
        }
    }

    #endregion
}
