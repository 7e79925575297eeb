using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Fielding and keeping, umpire decisions and reviews, through the host's match scene: the
// deliveries are bowled and met as the game plays them, the contacts reported by the engine.
public class FieldUmpireTests : GameTest
{
    // ---- the jobs ----

    [Fact]
    public void TheFielderSentAfterTheHitMeetsTheBallAndItComesBackToTheKeepersEnd()
    {
        Innings innings = BowlBatTests.StartQuickMatch(userBats: true, overs: 5);
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        // The same balls and shots each run: an edge would be caught behind.
        UnityEngine.Random.InitState(3);
        PowerMeter.pm.setFill(0.3f);
        for (int n = 0; n < 8 && !(ball.ballchar != null && ball.ballchar.isStruckByBat && !ball.Snick); n++)
        {
            RunUntil(() => innings.inningStates == InningStates.bowlerRuning, 1500);
            BowlBatTests.RunUpAndRelease();
            Engine.RunFrames(10);
            Object.FindObjectOfType<Swipe>().swipe(600f, 400f, 600f, 250f);
            RunUntil(() => ball.ballchar.isStruckByBat || innings.inningStates != InningStates.ballDelivered, 200);
        }
        Assert.True(ball.ballchar.isStruckByBat);

        // The fielder who gets there first is sent to where he meets the ball.
        FieldManager fm = FieldManager.fm;
        Player fielder = fm.closestP;
        Assert.NotNull(fielder);
        Player.InterceptionPointInfo info = fielder.interceptionPointInfo;
        Assert.True(info.fielderReachingTime <= info.ballReachingTime);
        Assert.Equal(info.positionX0Z, fm.fielderInterceptPos);
        Player.InterceptionPointInfo other;
        bool isCatch, isDive;
        foreach (FieldPosition place in fm.currentArrangement.fieldPositions)
            if (place.player != null && place.player != fielder && fm.findInterception(place.player.transform.position, ball.ballPath.startPosition, ball.ballPath.velocity, out other, out isCatch, out isDive))
                Assert.True(other.ballReachingTime >= info.ballReachingTime);

        // He has it when it reaches him, and it comes back in.
        RunUntil(() => ball.isBallInFielderHand || innings.inningStates != InningStates.ballHitTravelling, 60 + (int)(info.ballReachingTime / 0.02f));
        Assert.True(ball.isBallInFielderHand || innings.inningStates != InningStates.ballHitTravelling);
        RunUntil(() => innings.overManager.lastBall == ball.ballchar, 1500);
        Assert.True(innings.overManager.lastBall == ball.ballchar, innings.inningStates + " " + ball.ballchar.ballStatus() + " " + ReverseDismissalScreen.instance.isVisible);
        Assert.Same(fielder, ball.ballchar.fieldedBy);
    }

    [Fact]
    public void ABallOffThePadGivenNotOutIsReviewedAndTheReplayEndsInTheThirdUmpiresDecision()
    {
        Innings innings = BowlBatTests.StartQuickMatch(userBats: false, overs: 5);
        Assert.Equal(1, Umpire.ump.drs.reviewsLeftUser);
        UnityEngine.Random.InitState(3);
        TestScenarios.instance.disableBattingAI = true;
        BowlingUser.bUI.rightSideBtn();
        BowlingUser.bUI.setBouncePosition(0.35f, 5f);
        BowlingUser.bUI.bowlBtn();
        BowlBatTests.RunUpAndRelease(60);

        // The pads are in the way: the ball goes on to the keeper, and the umpire judges it.
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        RunUntil(() => ball.isBallHitOnBatsmanBody, 100);
        Assert.True(ball.ballchar.isHitByLeg);
        Assert.False(ball.ballchar.isWicket);
        Assert.True(RecordManager.Instance.legHitTime > 0.7f);
        RunUntil(() => CutSceneManager.csm.activeCutScene == DRSBowlingCutscene.instance, 400);
        Assert.Same(DRSBowlingCutscene.instance, CutSceneManager.csm.activeCutScene);
        Assert.False(Umpire.ump.drs.isOutByUmpire);
        Assert.False(ball.isBallBounceInPitchLine);
        Assert.Null(innings.overManager.lastBall);

        // The bowling side asks; the umpire refers it and the replay choice comes up.
        Assert.True(DrsPanel.Instance().panel.activeSelf);
        DRSBowlingCutscene.instance.onYesButtonClickListner();
        Assert.Equal(0, Umpire.ump.drs.reviewsLeftUser);
        RunUntil(() => DRSBowlingCutscene.instance.UltraEdgePanel.activeSelf, 800);
        Assert.True(Umpire.ump.isLbwOrDrs);
        Assert.Same(CamManager.cm.umpireCam, CamManager.cm.currentMainCamera);

        // The replay from the recording, then Hawk-Eye's decision: pitched outside the line, not out.
        DRSBowlingCutscene.instance.EnableUltraEdgeUI();
        Assert.True(RecordManager.Instance.isPlaying);
        RunUntil(() => !Umpire.ump.drs.reviewPending, 2000);
        Assert.Equal("NOT OUT", LbwDrsParameter.Instance().decisionText.text);
        Assert.Equal("OUTSIDE LINE", LbwDrsParameter.Instance().pitchingText.text);
        RunUntil(() => innings.overManager.lastBall == ball.ballchar, 100);
        Assert.Equal(0, innings.wicketsFallen);
    }

    // ---- the rules ----

    [Fact]
    public void TheInterceptCourseAndTheClosestApproachAreTheGeometryOfTwoMovingPoints()
    {
        // A target 10 m away crossing at 5 m/s, chased at 13 m/s: they meet after 10/12 s.
        Vector3 course = Player.CalculateInterceptCourse(new Vector3(10, 0, 0), new Vector3(0, 0, 5), Vector3.zero, 13f);
        Assert.True(Vector3.Distance(new Vector3(12, 0, 5), course) < 0.001f);
        // Too slow to ever meet it.
        Assert.Equal(Vector3.zero, Player.CalculateInterceptCourse(new Vector3(10, 0, 0), new Vector3(0, 0, 5), Vector3.zero, 2f));

        Assert.Equal(1f, Player.FindClosestPointOfApproach(new Vector3(0, 0, -10), new Vector3(0, 0, 10), Vector3.zero, Vector3.zero), 4);
        Assert.Equal(0f, Player.FindClosestPointOfApproach(Vector3.zero, Vector3.one, Vector3.right, Vector3.one));
    }

    [Fact]
    public void AFlightIsCaughtWhereTheFielderGetsUnderIt_DivedAtJustOutOfReach_AndFieldedAfterTheBounceBeyond()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        FieldManager fm = FieldManager.fm;
        Vector3 hit = new Vector3(0, 1, 10), lofted = new Vector3(-15, 10, -15);
        Player.InterceptionPointInfo info;
        bool isCatch, isDive;

        // Under the flight: taken as it comes down through catching height, a one-hand catch.
        Assert.True(fm.findInterception(new Vector3(-30, 0, -20), hit, lofted, out info, out isCatch, out isDive));
        Assert.True(isCatch);
        Assert.False(isDive);
        Assert.InRange(info.ballReachingTime, 1.88f, 1.92f);
        Assert.InRange(info.position.y, 2.2f, 2.4f);
        Assert.Equal(1, fm.catchAnimationNumber(info.position.y, isDive));

        // Two metres too far to run to any point of the flight: a diving catch.
        Assert.True(fm.findInterception(new Vector3(-22.1f, 0, -31.9f), hit, lofted, out info, out isCatch, out isDive));
        Assert.True(isCatch);
        Assert.True(isDive);
        Assert.Equal(5, fm.catchAnimationNumber(info.position.y, isDive));

        // Further still: no catch; the ball is fielded as it runs on after its bounces.
        Assert.True(fm.findInterception(new Vector3(-20f, 0, -34f), hit, lofted, out info, out isCatch, out isDive));
        Assert.False(isCatch);
        Assert.True(info.ballReachingTime > 4f);
        Assert.True(info.fielderReachingTime <= info.ballReachingTime);

        // A ball hit over the boundary is reached by no one.
        Assert.False(fm.findInterception(new Vector3(-30, 0, -20), hit, new Vector3(-25, 20, -25), out info, out isCatch, out isDive));
    }

    [Fact]
    public void TheBallsPathAfterTheHitFallsBouncesAndRollsToAStop()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        FieldManager fm = FieldManager.fm;
        Vector3 pos, vel;
        bool beforeBounce;

        fm.predictBall(new Vector3(0, 0, 0), new Vector3(0, 9.81f, 10), 1f, out pos, out vel, out beforeBounce);
        Assert.True(beforeBounce);
        Assert.Equal(4.905f, pos.y, 3);
        Assert.Equal(10f, pos.z, 3);

        // Lands after 2 s at z = 20, then keeps 70 % of its ground speed.
        fm.predictBall(new Vector3(0, 0, 0), new Vector3(0, 9.81f, 10), 2.01f, out pos, out vel, out beforeBounce);
        Assert.False(beforeBounce);
        Assert.Equal(7f, vel.z, 3);

        // Rolling at 10 m/s it stops after 4 s and 20 m.
        fm.predictBall(Vector3.zero, new Vector3(10, 0, 0), 10f, out pos, out vel, out beforeBounce);
        Assert.Equal(20f, pos.x, 3);
        Assert.Equal(Vector3.zero, vel);
    }

    [Theory]
    [InlineData(false, -1.2f, true)]   // past the off-side wide marker and 0.8 m beyond the batsman
    [InlineData(false, -0.7f, false)]  // inside the marker
    [InlineData(false, 0.4f, true)]    // down the leg side, past the batsman
    [InlineData(true, -1.0f, false)]   // Test: inside the wider Test marker
    [InlineData(true, -1.4f, true)]    // Test: outside it
    [InlineData(true, 0.4f, false)]    // Test: the leg side is not called
    public void WideLinesDifferForTestAndLimitedOvers(bool test, float lineAtWicket, bool wide)
    {
        StartMatchAt(test);
        Deliver(lineAtWicket);
        BallInformationHolder.ballInfo.ballchar.isNoBall = true;

        Invoke("CheckWide");

        Assert.Equal(wide, BallInformationHolder.ballInfo.ballchar.isWideBall);
        // A wide is never also a no-ball.
        Assert.Equal(!wide, BallInformationHolder.ballInfo.ballchar.isNoBall);
    }

    [Fact]
    public void TheBatsmanFurtherFromTheBrokenWicketIsTheOneRunOut()
    {
        Team batting = StartMatchAt(false).battingTeam;
        WicketKeeperManager wkm = WicketKeeperManager.wkm;
        wkm.battingTeam = batting;
        BallInformationHolder.ballInfo.ballchar = new BallChar();
        Transform crease = StdPositions.s.battingCrease;

        // The striker has crossed and is 15 m out; the runner, 3 m short, is nearer: the striker
        // is judged past him, so the runner is out and they have crossed.
        batting.currentBatsman.transform.position = crease.position + new Vector3(0, 0, -15);
        batting.runner.transform.position = crease.position + new Vector3(0, 0, -3);
        Invoke("SetOutAt", crease);
        Assert.True(batting.runner.isOut);
        Assert.False(batting.currentBatsman.isOut);
        Assert.True(wkm.swapBatsmenCrossedInRunout);
        Assert.Equal(OUT_TYPE.RUNOUT, BallInformationHolder.ballInfo.ballchar.outType);
        Assert.Equal(15f, BallInformationHolder.ballInfo.ballchar.runOutAtDistance, 3);

        batting.runner.isOut = false;
        batting.currentBatsman.transform.position = crease.position + new Vector3(0, 0, -2);
        batting.runner.transform.position = crease.position + new Vector3(0, 0, -6);
        Invoke("SetOutAt", crease);
        Assert.True(batting.currentBatsman.isOut);
        Assert.False(batting.runner.isOut);
        Assert.False(wkm.swapBatsmenCrossedInRunout);
    }

    [Fact]
    public void AStumpingNeedsARunCalledAndBothBatsShortOfTheCrease()
    {
        Team batting = StartMatchAt(false).battingTeam;
        WicketKeeperManager.wkm.battingTeam = batting;
        BallInformationHolder.ballInfo.ballchar = new BallChar();
        float crease = StdPositions.s.battingCrease.position.z;
        batting.currentBatsman.bf.botEdge.position = new Vector3(0, 0, crease - 1);
        batting.runner.bf.botEdge.position = new Vector3(0, 0, crease - 4);

        BattingManager.bm.runBtnClickCount = 0;
        Assert.False(IsRunout());
        BattingManager.bm.runBtnClickCount = 1;
        Assert.True(IsRunout());
        batting.runner.bf.botEdge.position = new Vector3(0, 0, crease + 0.2f);
        Assert.False(IsRunout());

        // No run on: the stumping attempt gives not out and clears the run count.
        BattingManager.bm.runBtnClickCount = 0;
        Invoke("CheckStumping2");
        Assert.True(BallInformationHolder.ballInfo.ballchar.isNotRunOut);
        Assert.False(BallInformationHolder.ballInfo.ballchar.isWicket);

        // The deepest fielder holds the ball, so a further run is on. With the striker past his
        // mark at the far end, the run is made only once the runner, going up the pitch, is past his.
        Player deep = FieldManager.fm.currentArrangement.fieldPositions.Select(p => p.player).Where(p => p != null)
            .MaxBy(p => Vector3.Distance(p.transform.position, StdPositions.s.demoPositionForKeeper.position));
        deep._setBallInfo(BallInformationHolder.ballInfo.transform, deep.transform);
        Assert.True(BattingManager.bm.isNextRunPossible);
        batting.currentBatsman.transform.position = new Vector3(1f, 0, -9f);
        batting.runner.transform.position = new Vector3(-0.6f, 0, 0);
        Assert.False((bool)Invoke("IsRunCompleted"));
        batting.runner.transform.position = new Vector3(-0.6f, 0, 9f);
        Assert.True((bool)Invoke("IsRunCompleted"));
    }

    [Fact]
    public void TheKeepersTakeFollowsTheBallsSideAndHeight_AndTheBallEndsInHisGlove()
    {
        Player keeper = BowlBatTests.StartQuickMatch(userBats: false).bowlingTeam.wicketKeeper;
        WicketKeeperManager wkm = WicketKeeperManager.wkm;

        Assert.Equal(0, wkm.GetBallSideToKeeper(0.3f));
        Assert.Equal(-1, wkm.GetBallSideToKeeper(-0.5f));
        Assert.Equal(1, wkm.GetBallSideToKeeper(0.5f));

        Assert.True(CanCatch(new Vector3(0, 0.8f, 15), 0f, 0));
        Assert.Same(WK_CatchType.CenterMid, WK_CatchType.currentWKCatch);
        Assert.True(CanCatch(new Vector3(0, 0.3f, 15), 0.5f, 1));
        Assert.Same(WK_CatchType.RightLow, WK_CatchType.currentWKCatch);
        Assert.True(CanCatch(new Vector3(1, 0.8f, 15), -1.5f, -1));
        Assert.Same(WK_CatchType.LeftDive, WK_CatchType.currentWKCatch);
        Assert.True(CanCatch(new Vector3(-1, 0.8f, 15), 1.5f, 1));
        Assert.Same(WK_CatchType.RightDive, WK_CatchType.currentWKCatch);
        Assert.True(CanCatch(new Vector3(0.5f, 1.5f, 15), 0f, 0));
        Assert.Same(WK_CatchType.RightHigh, WK_CatchType.currentWKCatch);
        // Out of reach: too high, too wide, or along the ground.
        Assert.False(CanCatch(new Vector3(0, 2.1f, 15), 0f, 0));
        Assert.False(CanCatch(new Vector3(0, 0.8f, 15), 2.5f, 1));
        Assert.False(CanCatch(new Vector3(0, 0.05f, 15), -0.5f, -1));
        Assert.True(WK_CatchType.currentWKCatch.IsTest());

        // The take: the animation starts its lead time before the ball arrives, then the ball is
        // in the glove.
        BallInformationHolder.ballInfo.ballchar = new BallChar();
        WK_CatchType.currentWKCatch = WK_CatchType.CenterMid;
        keeper.WK_Catch(0.5f, 0);
        Engine.RunFrames(12);
        Assert.Equal(WK_CatchType.CenterMid.catchNumber, keeper.animator.GetInteger(AnHash.WK_CatchNumber));
        Assert.False(keeper.ballCaughtWK);
        Engine.RunFrames(20);
        Assert.True(keeper.ballCaughtWK);
        Assert.Same(keeper.ballingHandPosition, BallInformationHolder.ballInfo.transform.parent);
    }

    [Fact]
    public void AReviewIsUsedOnlyWhenTakenAndEachInningsStartsWithTheMatchsReviews()
    {
        // Two reviews in a 20-over quick match.
        Innings innings = BowlBatTests.StartQuickMatch(userBats: true, overs: 20);
        Assert.Equal(2, Umpire.ump.drs.reviewsLeftUser);

        // No: the call stands and the review is kept.
        string output = Run("call DRSBatsmanCutscene.onNoButtonClickListner", "show Umpire.drs.reviewsLeftUser", "show Umpire.isDRSEnable");
        Assert.Contains("Umpire.drs.reviewsLeftUser = 2", output);
        Assert.Contains("Umpire.isDRSEnable = False", output);
        Assert.True(DRSBatsmanCutscene.instance.cutSceneEnded);

        // Yes: one is used.
        output = Run("call DRSBowlingCutscene.onYesButtonClickListner", "show Umpire.drs.reviewsLeftUser", "show Umpire.isDRSEnable");
        Assert.Contains("Umpire.drs.reviewsLeftUser = 1", output);
        Assert.Contains("Umpire.isDRSEnable = True", output);

        // Yes with none left does nothing.
        Umpire.ump.drs.reviewsLeftUser = 0;
        Umpire.ump.isDRSEnable = false;
        DRSBatsmanCutscene.instance.onYesButtonClickListner();
        Assert.False(Umpire.ump.isDRSEnable);
        Assert.Equal(0, Umpire.ump.drs.reviewsLeftUser);

        // The next innings brings the match's reviews back.
        Match.mmd.currentInnings = new Innings(innings.bowlingTeam, innings.battingTeam, 1);
        Engine.RunFrames(1);
        Assert.Equal(2, Umpire.ump.drs.reviewsLeftUser);
    }

    [Fact]
    public void ATestIsWonByAnInningsWhenTheSideBattingTwiceStillTrails()
    {
        Match m = OpenMatch(GameMode.testMatchCT, Mode.TEST, 90);
        Innings first = new Innings(m.yourTeam, m.opponentTeam, 0);
        Innings second = new Innings(m.opponentTeam, m.yourTeam, 1);
        Innings third = new Innings(m.yourTeam, m.opponentTeam, 2);
        m.allInnings = new[] { first, second, third, null, null };
        first.overManager.totalRuns = 150;
        second.overManager.totalRuns = 400;
        third.overManager.totalRuns = 200;

        Assert.False(Umpire.ump.checkIfMatchSummary(second));
        Assert.True(Umpire.ump.checkIfMatchSummary(third));
        third.overManager.totalRuns = 260;
        Assert.False(Umpire.ump.checkIfMatchSummary(third));
    }

    // ---- the scene's pieces ----

    /// <summary>
    /// The host's match, quick or Test, started with the user batting and waiting for the first ball.
    /// </summary>
    static Innings StartMatchAt(bool test)
    {
        if (!test)
            return BowlBatTests.StartQuickMatch(userBats: true);
        OpenMatch(GameMode.testMatchCT, Mode.TEST, 90);
        StartMatch(userBats: true);
        CutSceneManager.csm.resetCutScenesAndManager(true);
        return Match.mmd.currentInnings;
    }

    /// <summary>
    /// A ball released and pitched on the same line, so it passes the wicket at that x.
    /// </summary>
    static void Deliver(float x)
    {
        // A left-hander's lines are the mirror of a right-hander's.
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
            x = -x;
        BallDeliverer.bd.MakeCalculations(new Vector3(x, 2f, -8.5f), new Vector3(x, 0f, 6f), 30f, 0f, 1f, 0.66f);
        BallInformationHolder.ballInfo.ballchar = new BallChar();
    }

    static object Invoke(string method, params object[] args)
    {
        MethodInfo m = typeof(WicketKeeperManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return m.Invoke(WicketKeeperManager.wkm, args);
    }

    static bool CanCatch(Vector3 ballPos, float xDiff, int side)
    {
        return (bool)Invoke("CanCatchWK", ballPos, xDiff, side);
    }

    static bool IsRunout()
    {
        PropertyInfo p = typeof(WicketKeeperManager).GetProperty("IsRunout", BindingFlags.Instance | BindingFlags.NonPublic);
        return (bool)p.GetValue(WicketKeeperManager.wkm);
    }
}
