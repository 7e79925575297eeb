using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Bowling: the AI's choice of ball, the user's controls, the run-up and release, the ball's path; batting: the
// swipe and the AI's input, the shot choice, power, running between the wickets. Then the rules they rest on.
public class BowlBatTests : GameTest
{
    // ---------- helpers: the program's own way into a match ----------

    // Boots to the main menu, sets up a quick two-over match as the menu does, plays the opening cut scenes with the
    // user batting or bowling, and skips the innings' cut scenes. The innings then waits for its first ball.
    internal static Innings StartQuickMatch(bool userBats, int overs = 2)
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, overs);
        StartMatch(userBats);
        CutSceneManager.csm.resetCutScenesAndManager(true);
        Innings innings = Match.mmd.currentInnings;
        Assert.Equal(!userBats, innings.isAIBatting);
        RunUntil(() => innings.inningStates == (userBats ? InningStates.bowlerRuning : InningStates.bowlerWaiting), 300);
        return innings;
    }

    // The bowler's animation reaches the run-up and then the release, as the animator does in the game.
    internal static void RunUpAndRelease(int runUpFrames = 2)
    {
        Player bowler = BowlerManager.bm.currentBowler;
        bowler.animator.Play(BowlingAction.currentAction.animationStateName);
        Engine.RunFrames(runUpFrames);
        bowler.animator.Play("BallLeftHand");
        Engine.RunFrames(1);
    }

    // A straight drive with the user batting: the AI bowler's ball released, the swipe, then the run button.
    static void Drive(float power)
    {
        PowerMeter.pm.setFill(power);
        RunUpAndRelease();
        Engine.RunFrames(10);
        UnityEngine.Object.FindObjectOfType<Swipe>().swipe(600f, 400f, 600f, 250f);
        Engine.RunFrames(50);
        BatsmanInputProcessor.bip.runBtn();
    }

    static void AssertNear(float expected, float actual, float tolerance = 0.001f)
    {
        Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", got " + actual);
    }

    static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.001f)
    {
        Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
    }

    // A bare ground for the path's arithmetic: the batting wicket, the deliverer, the ball and the bowler's manager.
    static void BareGround()
    {
        var std = new GameObject("StdPositions").AddComponent<StdPositions>();
        std.battingWicket = new GameObject("battingWicket").transform;
        std.battingWicket.position = new Vector3(0f, 0f, 10.06f);
        new GameObject("BallDeliverer").AddComponent<BallDeliverer>();
        var ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BallInformationHolder>();
        new GameObject("BowlerManager").AddComponent<BowlerManager>();
    }

    // The line the ball was aimed at: where the line from the release through the bounce crosses the batting crease.
    static Vector3 LineAtCrease(Vector3 release, Vector3 bounce)
    {
        release.y = 0f;
        float f = (StdPositions.s.battingCrease.position.z - release.z) / (bounce.z - release.z);
        return release + (bounce - release) * f;
    }

    static float LengthFraction(Vector3 release, Vector3 bounce)
    {
        release.y = 0f;
        return (bounce - release).magnitude / (LineAtCrease(release, bounce) - release).magnitude;
    }

    // ---------- one test a job ----------

    [Fact]
    public void TheAIPicksEachBallAndTheBowlerDeliversItOnItsPredictedPath()
    {
        Innings innings = StartQuickMatch(userBats: true);
        Assert.Equal(InningStates.bowlerRuning, innings.inningStates);

        // At the start of the run-up BowlingAI has chosen the ball: a length, a line on the marker, a speed.
        BowlingAI ai = BowlingAI.bAI;
        Assert.Contains(ai.ballTypeSelected, new[] { "York", "Short", "Full", "Good" });
        Vector3 bounce = BounceAt.bt.transform.position;
        Assert.Equal(0f, bounce.y);
        Assert.InRange(ai.ballSpeed, ai.slowestBallSpeed, ai.fastestBallSpeed);
        Vector3 release = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
        Assert.InRange(bounce.z, release.z, StdPositions.s.battingCrease.position.z);

        // The run-up predicts the path; the release delivers the chosen ball on it.
        RunUpAndRelease();
        Assert.Equal(InningStates.ballDelivered, innings.inningStates);
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        BallChar bc = ball.ballchar;
        AssertNear(bounce, bc.bouncePosition);
        AssertNear(ai.ballSpeed, bc.speed);
        AssertNear(release, bc.releasePosition);
        Assert.True(ball.moveUsingBallPath);
        BallDeliverer bd = BallDeliverer.bd;
        AssertNear(bounce, bd.ballPositionAtTime(bd.timeToReachBouncePos()), 0.01f);
        AssertNear(StdPositions.s.battingWicket.position.z, bd.finalBallPosition.position.z);

        // The ball travels on that path frame by frame.
        Engine.RunFrames(5);
        Assert.True(ball.timeSinceDelivery > 0f);
        AssertNear(bd.ballPositionAtTime(ball.timeSinceDelivery), ball.myTransform.position, 0.01f);
    }

    [Fact]
    public void ASwipeReachesTheShotSelectorWhichScoresTheShotsAndPlaysOne()
    {
        Innings innings = StartQuickMatch(userBats: true);
        RunUpAndRelease();
        Assert.Equal(InningStates.ballDelivered, innings.inningStates);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        Assert.False(bc.userSwipeAccepted);

        // A swipe down and to the left of the screen: a drive through the off side for a right-hander.
        var from = new Vector2(600f, 400f);
        var to = new Vector2(450f, 250f);
        UnityEngine.Object.FindObjectOfType<Swipe>().swipe(from.x, from.y, to.x, to.y);
        Engine.RunFrames(1);

        ShotSelector ss = ShotSelector.ss;
        Assert.True(bc.userSwipeAccepted);
        Assert.True(bc.isBattingAnimationPlayed);
        Assert.NotNull(ss.maxScoreShot);
        Assert.Equal(ss.maxScoreShot.shotName, bc.selectedShotName);
        Vector3 swipe = new Vector3(to.x - from.x, to.y - from.y, 0f).normalized;
        AssertNear(swipe, ss.playerSwipeDirection);

        // Every shot that passed scores above 0.6 and can reach the ball; the one played is among the best three of them
        // (or of the best two that can't reach it, when none can).
        bool rightHanded = innings.battingTeam.currentBatsman.info.isRightHanded;
        Vector3 mirrored = rightHanded ? swipe : new Vector3(-swipe.x, swipe.y, 0f);
        var passed = Enumerable.Range(0, ss.shotListPassed.Count).Select(k => (ShotBase)ss.shotListPassed.getObject(k)).ToList();
        foreach (ShotBase shot in passed)
        {
            Assert.False(shot.wontHitFinally);
            Assert.True(Vector3.Dot(shot.shotSwipeDirection.normalized, mirrored) > 0.6f);
        }
        if (passed.Count > 0)
            Assert.Contains(ss.maxScoreShot, passed.Take(3));
        else
            Assert.Contains(ss.maxScoreShot, Enumerable.Range(0, Math.Min(2, ss.shotListFailed.Count)).Select(k => (ShotBase)ss.shotListFailed.getObject(k)));
        AssertNear(Vector3.Dot(ss.maxScoreShot.shotSwipeDirection.normalized, mirrored), ss.maxShotScore);

        // One swipe per ball: a second one doesn't reach the selector again.
        ShotBase played = ss.maxScoreShot;
        ss.maxScoreShot = null;
        UnityEngine.Object.FindObjectOfType<Swipe>().swipe(to.x, to.y, from.x, from.y);
        Engine.RunFrames(1);
        Assert.Null(ss.maxScoreShot);
        Assert.Equal(played.shotName, bc.selectedShotName);
    }

    [Fact]
    public void ALoftedDriveThatIsCaughtIsAWicketWithNoRuns()
    {
        Innings innings = StartQuickMatch(userBats: true, overs: 5);
        // Lofted straight to long-on, who takes it after the batsmen have run one.
        Drive(0.6f);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        RunUntil(() => ReverseDismissalScreen.instance.isVisible, 1500);
        Assert.Equal(OUT_TYPE.CATCH, bc.outType);
        ReverseDismissalScreen.instance.backButton();
        RunUntil(() => innings.overManager.lastBall == bc, 300);
        Assert.Equal("W", bc.ballStatus());
        Assert.Equal(0, innings.overManager.totalRuns);
        Assert.Equal(1, innings.wicketsFallen);
    }

    [Fact]
    public void AStraightBallTheBatsmanLeavesHitsTheStumpsAndTheWicketIsRecorded()
    {
        Innings innings = StartQuickMatch(userBats: false);
        TestScenarios.instance.disableBattingAI = true;
        Assert.Equal(BowlingAI.bAI.fastestBallSpeed, Mathf.Clamp(BowlerManager.bm.currentBowler.info.ability.maxBowlingSpeed, 10f, 40f));
        BowlingUser.bUI.setBouncePosition(0.25f, 5f);
        BowlingUser.bUI.bowlBtn();
        RunUpAndRelease();

        // The engine reports the stumps in the ball's way: the wicket breaks and the keeper ends the ball.
        RunUntil(() => BallInformationHolder.ballInfo.ballchar.isWicket, 100);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        Assert.Equal(OUT_TYPE.BOLD, bc.outType);
        Assert.False(BallInformationHolder.ballInfo.isBallHitOnBatsmanBody);
        Assert.True(WicketCollider.wcl.wickets.GetCurrentAnimatorStateInfo(0).IsName("WicketBreakCenter"));
        Player batsman = innings.battingTeam.currentBatsman;
        RunUntil(() => innings.wicketsFallen == 1, 400);
        Assert.Equal(1, innings.wicketsFallen);
        Assert.True(batsman.isOut);
        Assert.StartsWith("b ", batsman.battingStatus);
        Assert.Same(bc, innings.overManager.lastBall);
    }

    [Fact]
    public void ABallMetByTheBatRunsToAFielderAndTheRunsAreRecorded()
    {
        Innings innings = StartQuickMatch(userBats: true, overs: 5);
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        // The same balls and shots each run: an edge would be caught behind.
        UnityEngine.Random.InitState(3);
        PowerMeter.pm.setFill(0.3f);
        // A straight drive along the ground at each ball until one is met by the bat.
        for (int n = 0; n < 8 && !(ball.ballchar != null && ball.ballchar.isStruckByBat && !ball.Snick); n++)
        {
            RunUntil(() => innings.inningStates == InningStates.bowlerRuning, 1500);
            RunUpAndRelease();
            Engine.RunFrames(10);
            UnityEngine.Object.FindObjectOfType<Swipe>().swipe(600f, 400f, 600f, 250f);
            RunUntil(() => ball.ballchar.isStruckByBat || innings.inningStates != InningStates.ballDelivered, 200);
        }
        BallChar bc = ball.ballchar;
        Assert.True(bc.isStruckByBat);
        Assert.Equal(InningStates.ballHitTravelling, innings.inningStates);
        int runsBefore = innings.overManager.totalRuns;

        // Off the bat in the straight drive's direction, at the shot's force scaled by the power meter.
        ShotBase shot = ShotSelector.ss.maxScoreShot;
        Vector3 v = ball.ballPath.velocity;
        AssertNear(shot.maxForce * PowerMeter.pm.clampPoints[(int)PowerMeter.pm.powerType], v.magnitude, 0.01f);
        Assert.True(v.z < 0f);
        Assert.Equal(v.magnitude, ball.forceMagnitude);
        Assert.False(bc.isWideBall);
        Player fielder = FieldManager.fm.closestP;
        Assert.NotNull(fielder);

        // The ball flies on its path to the fielder; one run is called and completed.
        Engine.RunFrames(10);
        Vector3 expected;
        FieldManager.fm.predictBall(ball.ballPath.startPosition, v, ball.timeInFlightSinceHit, out expected, out _, out _);
        AssertNear(expected, ball.transform.position, 0.01f);
        BatsmanInputProcessor.bip.runBtn();
        RunUntil(() => innings.inningStates == InningStates.beginState || innings.overManager.lastBall == bc, 1500);
        RunUntil(() => innings.overManager.lastBall == bc, 300);
        Assert.Same(bc, innings.overManager.lastBall);
        Assert.Equal(runsBefore + bc.getScore(), innings.overManager.totalRuns);
        Assert.Same(fielder, bc.fieldedBy);
    }

    // ---------- the rules of bowling ----------

    [Fact]
    public void TheLineAndLengthAreChosenByTheirWeights()
    {
        StartQuickMatch(userBats: true);
        BowlingAI ai = BowlingAI.bAI;
        Difficulty d = Match.mmd.gameMode.difficultyD;
        ai.bowlingChanceGlobal = true;
        Vector3 wideOff = StdPositions.s.widePositionLeft.position, wideLeg = StdPositions.s.widePositionRight.position;

        // All the weight on one line and one length: every ball is that line and that length.
        var lengths = new[] { ("York", VerticalPitchDivisions.YorkMin, VerticalPitchDivisions.YorkMax),
                              ("Short", VerticalPitchDivisions.ShortMin, VerticalPitchDivisions.ShortMax),
                              ("Full", VerticalPitchDivisions.FullMin, VerticalPitchDivisions.FullMax) };
        foreach (var (name, min, max) in lengths)
        {
            d.AI_chance_Off1 = 0; d.AI_chance_Off2 = 0; d.AI_chance_Mid1 = 100; d.AI_chance_Mid2 = 0; d.AI_chance_Leg1 = 0;
            d.AI_chance_York = name == "York" ? 100 : 0;
            d.AI_chance_Short = name == "Short" ? 100 : 0;
            d.AI_chance_Full = name == "Full" ? 100 : 0;
            d.AI_chance_Good = 0;
            ai.ChangeCasesForDynamicSwitchCase();
            for (int n = 0; n < 20; n++)
            {
                ai.GenerateNextBall();
                Assert.Equal(name, ai.ballTypeSelected);
                Vector3 release = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
                Vector3 bounce = BounceAt.bt.transform.position;
                if (name != "Full") // a full ball is turned back toward its line after the bounce
                {
                    Assert.InRange(LengthFraction(release, bounce), min - 0.001f, max + 0.001f);
                    // Off and middle stump: between 0.38 and 0.5 of the way from the off-side wide marker to the leg side.
                    bool rh = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded;
                    float line = Mathf.InverseLerp(rh ? wideOff.x : wideLeg.x, rh ? wideLeg.x : wideOff.x, LineAtCrease(release, bounce).x);
                    Assert.InRange(line, HorizontalPitchPositions.Mid1Min - 0.001f, HorizontalPitchPositions.Mid1Max + 0.001f);
                }
            }
        }

        // Weights of 70 and 30 share the balls about 70 to 30.
        d.AI_chance_York = 70; d.AI_chance_Short = 30; d.AI_chance_Full = 0; d.AI_chance_Good = 0;
        ai.ChangeCasesForDynamicSwitchCase();
        UnityEngine.Random.InitState(11);
        int yorkers = 0;
        for (int n = 0; n < 400; n++)
        {
            ai.GenerateNextBall();
            if (ai.ballTypeSelected == "York") yorkers++;
        }
        Assert.InRange(yorkers, 240, 320);

        // Without the global switch the bowler's own habits decide.
        ai.bowlingChanceGlobal = false;
        PlayerPitching habits = Match.mmd.opponentTeam.currentBowler.info.ability.playerPitching;
        habits.yorkPitchingChance = 0; habits.shortPitchingChance = 0; habits.fullPitchingChance = 0; habits.goodPitchingChance = 100;
        ai.ChangeCasesForDynamicSwitchCase();
        Assert.Equal(100f, ai.c4.percent);
        Assert.Equal(habits.off1PitchingChance, ai.h1.percent);
        ai.GenerateNextBall();
        Assert.Equal("Good", ai.ballTypeSelected);
    }

    [Fact]
    public void TheSpeedIsPulledTowardTheLastBallsSpeed()
    {
        StartQuickMatch(userBats: false);
        BowlingAI ai = BowlingAI.bAI;
        OverManagement om = Match.mmd.currentInnings.overManager;

        om.lastBall = null;
        UnityEngine.Random.InitState(5);
        float free = ai.SpeedSelector(20f, 40f);
        Assert.InRange(free, 20f, 40f);

        BallChar last = new BallChar();
        last.speed = 38f;
        om.lastBall = last;
        UnityEngine.Random.InitState(5);
        float pulled = ai.SpeedSelector(20f, 40f);
        // A fifth of the way from the free choice to the last ball's speed.
        AssertNear(Mathf.Lerp(free, 38f, 0.2f), pulled);

        // The pull never takes the speed out of the bowler's range.
        last.speed = 200f;
        for (int n = 0; n < 50; n++)
            Assert.InRange(ai.SpeedSelector(20f, 40f), 20f, 40f);
    }

    [Fact]
    public void ThePathAnswersWhereTheBallIsAtAGivenZAndTime()
    {
        BareGround();
        BallDeliverer bd = BallDeliverer.bd;

        // Released 2 m up at z -8, pitching on middle at z 2, 25 m/s over the ground, no turn, bounciness 0.66.
        bd.MakeCalculations(new Vector3(0f, 2f, -8f), new Vector3(0f, 0f, 2f), 25f, 0f, 1f, 0.66f);
        // 10 m to the bounce: 0.4 s. Falling 2 m in 0.4 s starts it at (g t^2/2 - 2) / t = -3.038 m/s.
        AssertNear(0.4f, bd.timeToReachBouncePos());
        AssertNear(new Vector3(0f, 1.1962f, -3f), bd.ballPositionAtTime(0.2f));
        AssertNear(new Vector3(0f, 1.1962f, -3f), bd.ballPositionAtZ(-3f));
        AssertNear(new Vector3(0f, 0f, 2f), bd.ballPositionAtTime(0.4f));
        // Down at 6.962 m/s, up at 0.66 of that (4.595 m/s); the wicket is 8.06 m on: 0.3224 s.
        AssertNear(0.3224f, bd.timeToReachZ2fromZ1(10.06f, 2f));
        AssertNear(0.7224f, bd.timeToReachZfromBalledPosition(10.06f));
        AssertNear(new Vector3(0f, 0.9716f, 10.06f), bd.ballPositionAtZ(10.06f), 0.002f);
        AssertNear(new Vector3(0f, 0.9716f, 10.06f), bd.finalBallPosition.position, 0.002f);
        AssertNear(0.3224f, bd.timeToReachFinalPositionFromBouncePosition());

        // Ten units of spin turn it 5 degrees at the bounce, toward +x; the bounce itself doesn't move.
        bd.MakeCalculations(new Vector3(0f, 2f, -8f), new Vector3(0f, 0f, 2f), 25f, 10f, 1f, 0.66f);
        AssertNear(new Vector3(0f, 0f, 2f), bd.ballPositionAtTime(0.4f));
        AssertNear(8.06f * Mathf.Tan(5f * Mathf.Deg2Rad), bd.ballPositionAtZ(10.06f).x, 0.002f);
        // The pitch's factor scales the turn: half the spin on a pitch of factor 2 turns it the same.
        Vector3 turned = bd.ballPositionAtZ(10.06f);
        bd.MakeCalculations(new Vector3(0f, 2f, -8f), new Vector3(0f, 0f, 2f), 25f, 5f, 2f, 0.66f);
        AssertNear(turned, bd.ballPositionAtZ(10.06f));
        // BowlingAI's conversions agree with the path: the angle of a spin value comes back as that value.
        AssertNear(10f, BallPath.angleToSpinSwing(BallPath.spinSwingToRotation(10f).eulerAngles.y));

        // Hawk-Eye: a full ball on middle would hit the stumps (0.65 m high at the wicket) and pitched in line; the same
        // ball half a metre outside the line does neither.
        BallChar full = new BallChar();
        full.setBallChar(new Vector3(0f, 2f, -8f), new Vector3(0f, 0f, 5f), BallType.FAST, 0f, 25f, 0.66f);
        bd.MakeHawkEyeCalculations(full);
        Assert.True(BallInformationHolder.ballInfo.isBallHitOnStump);
        Assert.True(BallInformationHolder.ballInfo.isBallBounceInPitchLine);
        AssertNear(0.6535f, bd.ballPositionAtZ(10.06f).y, 0.002f);
        BallChar outside = new BallChar();
        outside.setBallChar(new Vector3(0.5f, 2f, -8f), new Vector3(0.5f, 0f, 5f), BallType.FAST, 0f, 25f, 0.66f);
        bd.MakeHawkEyeCalculations(outside);
        Assert.False(BallInformationHolder.ballInfo.isBallHitOnStump);
        Assert.False(BallInformationHolder.ballInfo.isBallBounceInPitchLine);
        // A short ball on middle goes over the top.
        BallChar shortBall = new BallChar();
        shortBall.setBallChar(new Vector3(0f, 2f, -8f), new Vector3(0f, 0f, 2f), BallType.FAST, 0f, 25f, 0.66f);
        bd.MakeHawkEyeCalculations(shortBall);
        Assert.False(BallInformationHolder.ballInfo.isBallHitOnStump);
    }

    [Fact]
    public void ANoBallIsForcedOnceAndAnyBallAtTheTopSpeedIsANoBall()
    {
        StartQuickMatch(userBats: false);
        BowlingAI ai = BowlingAI.bAI;

        ai.GenerateNextBall();
        ai.ForceNoBall();
        Assert.True(ai.ballSpeed > ai.fastestBallSpeed);
        BallChar forced = ai.getNextBall();
        Assert.True(forced.isNoBall);
        Assert.False(ai.SetNoBall);

        // The flag is spent: the next ball below the top speed is fair.
        ai.GenerateNextBall();
        ai.ballSpeed = ai.fastestBallSpeed - 1f;
        Assert.False(ai.getNextBall().isNoBall);

        // At the bowler's top speed the ball is a no-ball, forced or not (the user's speed control reaches it at 1).
        ai.GenerateNextBall();
        BowlingUser.bUI.onSpeedChanged(1f);
        Assert.Equal(ai.fastestBallSpeed, ai.ballSpeed);
        Assert.True(ai.getNextBall().isNoBall);
    }

    [Fact]
    public void TheUsersBallIsBowledAsChosenWithItsSpecialBall()
    {
        Innings innings = StartQuickMatch(userBats: false);
        Assert.Equal(InningStates.bowlerWaiting, innings.inningStates);
        Engine.RunFrames(1);

        // The controls open on the AI's suggestion; the user changes the bounce, speed and swing and picks a yorker.
        BowlingUser user = BowlingUser.bUI;
        user.setBouncePosition(0.1f, 3f);
        user.onSpeedChanged(0.5f);
        user.onSpinSwingChanged(0.5f);
        InventoryData.instance.yorkers = 2;
        SpecialBallPanel.instance.yorkerBtn();
        Assert.True(user.hasPressedSpecialShot);
        Assert.Equal(SpecialBallProperty.yorker, user.sbp);
        Assert.Equal(1, InventoryData.instance.yorkers);
        float speed = BowlingAI.bAI.ballSpeed;

        user.bowlBtn();
        Assert.Equal(InningStates.bowlerRuning, innings.inningStates);
        RunUpAndRelease();
        Assert.Equal(InningStates.ballDelivered, innings.inningStates);

        // The yorker pitches at yorker length on the chosen line, at the chosen speed.
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        AssertNear(speed, bc.speed);
        Assert.InRange(LengthFraction(bc.releasePosition, bc.bouncePosition), VerticalPitchDivisions.YorkMin - 0.001f, VerticalPitchDivisions.YorkMax + 0.001f);
        Vector3 chosenLine = LineAtCrease(bc.releasePosition, new Vector3(0.1f, 0f, 3f));
        AssertNear(chosenLine.x, LineAtCrease(bc.releasePosition, bc.bouncePosition).x, 0.01f);
        Assert.False(user.hasPressedSpecialShot);
    }

    // ---------- the rules of batting ----------

    [Fact]
    public void AShotScoresTheCosineOfTheSwipeAndALeftHanderIsMirrored()
    {
        Innings innings = StartQuickMatch(userBats: true);
        BallDeliverer.bd.beforeDeliverBall();
        ShotBase cut = ShotSelector.ss.getShotFromName("SquareCutShot");
        cut.shotSwipeDirection = new Vector3(-1f, 0f, 0f);
        cut.gameObject.SetActive(false);
        cut.gameObject.SetActive(true);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        PlayerInfo batsman = innings.battingTeam.currentBatsman.info;

        batsman.isRightHanded = true;
        AssertNear(1f, cut.dotProductDirection(bc, new Vector3(-1f, 0f, 0f)));
        AssertNear(-1f, cut.dotProductDirection(bc, new Vector3(1f, 0f, 0f)));
        AssertNear(0f, cut.dotProductDirection(bc, new Vector3(0f, 1f, 0f)));
        AssertNear(Mathf.Sqrt(0.5f), cut.canHitBallScore(bc, new Vector3(-3f, 3f, 0f)));

        // A left-hander's cut goes the other way: the swipe is mirrored before scoring.
        batsman.isRightHanded = false;
        AssertNear(1f, cut.dotProductDirection(bc, new Vector3(1f, 0f, 0f)));
        AssertNear(-1f, cut.dotProductDirection(bc, new Vector3(-1f, 0f, 0f)));
        AssertNear(Mathf.Sqrt(0.5f), cut.canHitBallScore(bc, new Vector3(3f, 3f, 0f)));
    }

    [Fact]
    public void AShotWontHitABallThatPassesOutsideItsReach()
    {
        Innings innings = StartQuickMatch(userBats: true);
        BallDeliverer bd = BallDeliverer.bd;
        bd.MakeCalculations(new Vector3(0f, 2.2f, -8.3f), new Vector3(0f, 0f, 3f), 30f, 0f, 1f, 0.66f);
        ShotBase shot = ShotSelector.ss.getShotFromName("SquareCutShot");
        PlayerInfo batsman = innings.battingTeam.currentBatsman.info;
        Vector3 actual = BattingManager.bm.actual.position;
        shot.allowedDeltaXDeviation = 0.4f;
        shot.allowedDeltaYDeviation = 0.4f;

        // The ball passes through the bat's point: it hits; 0.3 m to the side (past half the allowed 0.4): it won't.
        batsman.isRightHanded = true;
        Vector3 atBat = bd.ballPositionAtZ(8.9f);
        shot.cube.position = atBat;
        shot.rehreshWontHitFinally();
        Assert.False(shot.wontHitFinally);
        shot.cube.position = atBat + new Vector3(0.3f, 0f, 0f);
        shot.rehreshWontHitFinally();
        Assert.True(shot.wontHitFinally);
        shot.cube.position = atBat + new Vector3(0f, 0.3f, 0f);
        shot.rehreshWontHitFinally();
        Assert.True(shot.wontHitFinally);

        // For a left-hander the bat's point is mirrored about the batsman: a point mirrored from the ball's hits.
        batsman.isRightHanded = false;
        shot.cube.position = new Vector3(2f * actual.x - atBat.x, atBat.y, atBat.z);
        shot.rehreshWontHitFinally();
        Assert.False(shot.wontHitFinally);
        shot.cube.position = atBat;
        shot.rehreshWontHitFinally();
        Assert.Equal(Math.Abs(2f * (actual.x - atBat.x)) > 0.2f, shot.wontHitFinally);

        // The reverse shots mirror only the side for a left-hander, not the height: the ball at the bat's point hits.
        foreach (string name in new[] { "ReverseShot", "ReverseShotSlower" })
        {
            ShotBase reverse = ShotSelector.ss.getShotFromName(name);
            reverse.cube.position = bd.ballPositionAtZ(reverse.cube.position.z);
            reverse.rehreshWontHitFinally();
            Assert.False(reverse.wontHitFinally, name + " misses a left-hander's ball at its bat");
        }
    }

    [Fact]
    public void TheUpperCutBlendsByHeightBetweenItsBatPointsAndPlaysAtTheSpeedTheBallNeeds()
    {
        Innings innings = StartQuickMatch(userBats: true);
        RunUpAndRelease();
        BallDeliverer bd = BallDeliverer.bd;
        UpperCutShot upper = (UpperCutShot)ShotSelector.ss.upperCutShot;
        Animator an = innings.battingTeam.currentBatsman.animator;

        // The ball is met a quarter of the way down from the high bat point to the low one, and reaches the stroke's
        // climax at normal speed.
        upper.hitBallAtPosition.position = Vector3.Lerp(upper.highUpperCutAnimPerfectBatPosition.position, upper.lowUpperCutAnimPerfectBatPosition.position, 0.25f);
        upper.timeRequiredToReachClimax = (bd.finalBallPosition.position.z - upper.deltaPositionFromFinalPosition - BallInformationHolder.ballInfo.myTransform.position.z) / BallInformationHolder.ballInfo.ballchar.speed;
        ShotSelector.ss.hitShot(upper, an);
        AssertNear(0.25f, an.GetFloat(AnHash.yPosition));
        AssertNear(1f, an.speed);
    }

    [Fact]
    public void ThePowerMeterSnapsToNineLevelsAndTheLevelSetsTheSwipeWindow()
    {
        StartQuickMatch(userBats: false);
        PowerMeter pm = PowerMeter.pm;

        pm.setFill(0.1f);
        Assert.Equal((PowerType)0, pm.powerType);
        AssertNear(0.13f, pm.fill.fillAmount);
        Assert.False(pm.powerType.allowsLofted());
        pm.setFill(0.5f);
        Assert.Equal((PowerType)4, pm.powerType);
        Assert.True(pm.powerType.allowsLofted());
        pm.setFill(0.95f);
        Assert.Equal(PowerType.LOB6_RED8, pm.powerType);
        pm.addFill(-0.2f);
        Assert.Equal(PowerType.LOB4_ORANGE6, pm.powerType);
        pm.addFill(5f);
        AssertNear(1f, pm.fillAmount);

        // The higher the power, the narrower the window of ball positions a swipe may come in.
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        pm.setFill(0.1f);
        ball.ballPositionWhenSwiped = new Vector3(0f, 0f, 4.5f);
        Assert.True(ball.isBallSwipedInAllowedRange());
        pm.setFill(0.95f);
        Assert.False(ball.isBallSwipedInAllowedRange());
        ball.ballPositionWhenSwiped = new Vector3(0f, 0f, 3f);
        Assert.True(ball.isBallSwipedInAllowedRange());

        // In a Test match confidence caps the power: under 0.8 of it, no more than 0.7.
        // The confidence is the striker's own.
        Match.mmd.gameMode.mode = Mode.TEST;
        Player striker = Match.mmd.currentInnings.battingTeam.currentBatsman;
        striker.currentConfidence = 0.75f;
        Engine.RunFrames(1);
        pm.setFill(0.95f);
        AssertNear(0.7f, pm.fillAmount);
        striker.currentConfidence = 0.85f;
        Engine.RunFrames(1);
        pm.setFill(0.95f);
        AssertNear(0.8f, pm.fillAmount);
        striker.currentConfidence = 0.95f;
        Engine.RunFrames(1);
        pm.setFill(0.95f);
        AssertNear(0.95f, pm.fillAmount);
        Match.mmd.gameMode.mode = Mode.FULLGAME;
    }

    [Fact]
    public void EachBallStartsAtTheStrikersOwnGuardEvenAfterASideStep()
    {
        Innings innings = StartQuickMatch(userBats: true);
        Player striker = innings.battingTeam.currentBatsman;
        // The opener is a left-hander: his guard is the right-hander's mirrored.
        Assert.False(striker.info.isRightHanded);
        AssertNear(new Vector3(-0.3f, 0f, 9.3f), striker.transform.position);

        // A side-step to the left carries him 0.4 m across; the next ball starts at the guard again.
        BatsmanMoveControlPannel.bmc.LeftBtn();
        Engine.RunFrames(60);
        AssertNear(-0.7f, striker.transform.position.x);
        AssertNear(-0.7f, BattingManager.bm.actual.position.x);
        RunUpAndRelease();
        BallChar first = BallInformationHolder.ballInfo.ballchar;
        RunUntil(() => innings.overManager.lastBall == first && innings.inningStates == InningStates.bowlerRuning, 1500);
        Assert.Equal(InningStates.bowlerRuning, innings.inningStates);
        Player next = innings.battingTeam.currentBatsman;
        AssertNear(new Vector3(next.info.isRightHanded ? 0.3f : -0.3f, 0f, 9.3f), next.transform.position);
        AssertNear(0.3f, BattingManager.bm.battingPosition.position.x);
    }

    [Fact]
    public void ARunCalledDuringARunIsTheNextRun_ACancelledOneDoesntCount()
    {
        // The same balls and shots each run: a straight drive into the outfield.
        UnityEngine.Random.InitState(8);
        Innings innings = StartQuickMatch(userBats: true, overs: 5);
        BattingManager bm = BattingManager.bm;
        Player striker = innings.battingTeam.currentBatsman;

        Drive(0.6f);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        Assert.True(bm.takingRun);
        Assert.True(bm.onlySingleRun);
        // A second press while running calls the second run: they set off on it at the crease.
        Engine.RunFrames(20);
        BatsmanInputProcessor.bip.runBtn();
        RunUntil(() => bm.runsCompleted == 1, 300);
        Assert.True(striker.transform.position.z < StdPositions.s.bowlingCrease.position.z);
        Engine.RunFrames(1);
        Assert.True(bm.takingRun);
        Assert.True(bm.onlyDoubleRun);
        RunUntil(() => innings.overManager.lastBall == bc, 1500);
        Assert.Equal("2", bc.ballStatus());
        Assert.Equal(2, innings.overManager.totalRuns);
        Assert.True(striker.transform.position.z > StdPositions.s.battingCrease.position.z);

        // On the next ball a run called and cancelled: they turn back and it doesn't count.
        RunUntil(() => innings.inningStates == InningStates.bowlerRuning, 1500);
        Drive(0.3f);
        Engine.RunFrames(10);
        BatsmanInputProcessor.bip.cancelRunBtn();
        Assert.True(bm.isRunCanceled);
        RunUntil(() => !bm.takingRun, 300);
        Assert.Equal(0, bm.runsCompleted);
        Assert.True(striker.transform.position.z > StdPositions.s.battingCrease.position.z);

        // With the ball in a fielder's hand 10 m from the keeper a throw takes under a run's time: no next run.
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        ball.isBallInFielderHand = true;
        ball.myTransform.position = StdPositions.s.demoPositionForKeeper.position + new Vector3(0f, 0f, -10f);
        Assert.True(bm.getBallRemainReturnTime() < bm.timeForOneRun());
        Assert.False(bm.isNextRunPossible);
        ball.myTransform.position = StdPositions.s.demoPositionForKeeper.position + new Vector3(0f, 0f, -80f);
        Assert.True(bm.isNextRunPossible);
        ball.isBallInFielderHand = false;
    }

    [Fact]
    public void ARunOutOnTheSecondRunCountsOnlyTheFirst()
    {
        UnityEngine.Random.InitState(1);
        Innings innings = StartQuickMatch(userBats: true, overs: 5);
        Drive(0.3f);
        BallChar bc = BallInformationHolder.ballInfo.ballchar;
        Engine.RunFrames(20);
        BatsmanInputProcessor.bip.runBtn();
        RunUntil(() => bc.isWicket, 1500);
        Assert.Equal(OUT_TYPE.RUNOUT, bc.outType);
        // The batsmen's run ending after the wicket doesn't add to the ball.
        Engine.RunFrames(300);
        Assert.Equal(1, bc.runScore);
    }
}
