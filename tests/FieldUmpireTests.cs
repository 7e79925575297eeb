using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Fielding and keeping (J8), umpire decisions and reviews (J9), through the match scene's own
// classes: each test builds the part of GameSceneG it needs, as the scene holds it.
public class FieldUmpireTests : GameTest
{
    // ---- the jobs ----

    [Fact]
    public void J8_TheFielderOnTheBallsLineIsSentToMeetItAndStartsHisPick()
    {
        Player point = NewPlayer("Point", new Vector3(-40, 0, 10));
        Player cover = NewPlayer("Cover", new Vector3(-25, 0, -15));
        Player gully = NewPlayer("Gully", new Vector3(-15, 0, 25));
        BuildPitch();
        FieldManager fm = BuildField(point.transform.position, cover.transform.position, gully.transform.position);
        fm.assignFielderPositions(new[] { point, cover, gully }, fm.fieldArrangements[0]);

        // Hit square on the off side along the ground at 20 m/s.
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        ball.ballchar = new BallChar { isStruckByBat = true };
        ball.ballPath = new BallPath(new Vector3(0, 0, 10), new Vector3(-20, 0, 0));
        fm.changeStateTo("ballHitTravelling_5");

        Assert.Same(point, fm.closestP);
        Player.InterceptionPointInfo info = point.interceptionPointInfo;
        // Point runs in from x = -40 and meets the slowing ball near x = -30 after about 1.68 s.
        Assert.InRange(info.ballReachingTime, 1.66f, 1.70f);
        Assert.InRange(info.positionX0Z.x, -30.3f, -29.8f);
        Assert.True(info.fielderReachingTime <= info.ballReachingTime);
        Assert.Equal(info.positionX0Z, fm.fielderInterceptPos);
        Assert.False(fm.canBeCatched);

        // 1.46 s of flight: the fast ball's pick starts at 80 % of its reaching time.
        Engine.RunFrames(73);
        Assert.True(fm.nearFielderExists);
        Vector3 handAt = info.positionX0Z + info.ballDirection * 0.317f;
        Assert.True(Vector3.Distance(point.transform.position, handAt) < 0.01f);
        Assert.Equal(8, point.animator.GetInteger(AnHash.Fld_ThrowType));
    }

    [Fact]
    public void J9_ABatsmanGivenOutLbwReviewsItAndTheThirdUmpireOverturnsTheCall()
    {
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildReviewScene();
        Match.mmd.powers.drsReviewCount = 1;
        Engine.RunFrames(1);
        Assert.Equal(1, Umpire.ump.drs.reviewsLeftUser);

        BallInformationHolder ball = BallInformationHolder.ballInfo;
        ball.ballchar = new BallChar();
        ball.isBallHitOnBatsmanBody = true;
        ball.isBallHitOnStump = true;
        ball.isBallBounceInPitchLine = true;
        Assert.True(Umpire.ump.giveLbwDecision());
        Assert.True(kit.batsman.isOut);
        Assert.Contains(DRSBatsmanCutscene.instance, CutSceneManager.csm.cutScenes);

        // The review cut scene asks the user's side; Yes uses the review.
        DRSBatsmanCutscene.instance.StartCutScene();
        DrsPanel panel = DrsPanel.Instance();
        Assert.True(panel.panel.activeSelf);
        Assert.True(panel.yesButton.gameObject.activeSelf);
        panel.yesButton.onClick.Invoke();
        Assert.Equal(0, Umpire.ump.drs.reviewsLeftUser);
        Assert.True(Umpire.ump.isDRSEnable);

        // The prompt times out, the umpire refers it and the replay choice comes up.
        for (int i = 0; i < 800 && !DRSBatsmanCutscene.instance.UltraEdgePanel.activeSelf; i++)
            Engine.RunFrame();
        Assert.True(DRSBatsmanCutscene.instance.UltraEdgePanel.activeSelf);
        Assert.True(Umpire.ump.isLbwOrDrs);
        Assert.Same(CamManager.cm.umpireCam, CamManager.cm.currentMainCamera);

        // Hawk-Eye: pitched in line but missing the stumps, so the out is undone.
        LbwDrsParameter.Instance().ShowDRSPanel(false, Umpire.ump.drs.isOutByUmpire, true);
        Assert.Equal("NOT OUT", LbwDrsParameter.Instance().decisionText.text);
        Assert.False(kit.batsman.isOut);
        Assert.False(ball.ballchar.isWicket);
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
        FieldManager fm = BuildField(Vector3.zero);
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
        FieldManager fm = BuildField(Vector3.zero);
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
    [InlineData(false, -1.0f, true)]   // past the off-side wide marker and 0.8 m beyond the batsman
    [InlineData(false, -0.7f, false)]  // inside the marker
    [InlineData(false, 0.4f, true)]    // down the leg side, past the batsman
    [InlineData(true, -1.0f, false)]   // Test: inside the wider Test marker
    [InlineData(true, -1.4f, true)]    // Test: outside it
    [InlineData(true, 0.4f, false)]    // Test: the leg side is not called
    public void WideLinesDifferForTestAndLimitedOvers(bool test, float lineAtWicket, bool wide)
    {
        BuildMatch(test ? GameMode.testMatchCT : GameMode.quick);
        BuildKeeperScene();
        Deliver(lineAtWicket);
        BallInformationHolder.ballInfo.ballchar.isNoBall = true;

        Invoke("CheckWide");

        Assert.Equal(wide, BallInformationHolder.ballInfo.ballchar.isWideBall);
        // A wide is never also a no-ball.
        Assert.Equal(!wide, BallInformationHolder.ballInfo.ballchar.isNoBall);
    }

    [Fact]
    public void ABallOffTheBatIsNeverAWide()
    {
        BuildMatch(GameMode.quick);
        BuildKeeperScene();
        Deliver(-1.5f);
        BallInformationHolder.ballInfo.ballchar.isStruckByBat = true;
        Invoke("CheckWide");
        Assert.False(BallInformationHolder.ballInfo.ballchar.isWideBall);
    }

    [Fact]
    public void TheBatsmanFurtherFromTheBrokenWicketIsTheOneRunOut()
    {
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildKeeperScene();
        WicketKeeperManager wkm = WicketKeeperManager.wkm;
        wkm.battingTeam = kit.batting;
        BallInformationHolder.ballInfo.ballchar = new BallChar();
        Transform crease = StdPositions.s.battingCrease;

        // The striker has crossed and is 15 m out; the runner, 3 m short, is nearer: the striker
        // is judged past him, so the runner is out and they have crossed.
        kit.batsman.transform.position = crease.position + new Vector3(0, 0, -15);
        kit.runner.transform.position = crease.position + new Vector3(0, 0, -3);
        Invoke("SetOutAt", crease);
        Assert.True(kit.runner.isOut);
        Assert.False(kit.batsman.isOut);
        Assert.True(wkm.swapBatsmenCrossedInRunout);
        Assert.Equal(OUT_TYPE.RUNOUT, BallInformationHolder.ballInfo.ballchar.outType);
        Assert.Equal(15f, BallInformationHolder.ballInfo.ballchar.runOutAtDistance, 3);

        kit.runner.isOut = false;
        kit.batsman.transform.position = crease.position + new Vector3(0, 0, -2);
        kit.runner.transform.position = crease.position + new Vector3(0, 0, -6);
        Invoke("SetOutAt", crease);
        Assert.True(kit.batsman.isOut);
        Assert.False(kit.runner.isOut);
        Assert.False(wkm.swapBatsmenCrossedInRunout);
    }

    [Fact]
    public void AStumpingNeedsARunCalledAndBothBatsShortOfTheCrease()
    {
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildKeeperScene();
        WicketKeeperManager.wkm.battingTeam = kit.batting;
        BallInformationHolder.ballInfo.ballchar = new BallChar();
        float crease = StdPositions.s.battingCrease.position.z;
        kit.batsman.bf.botEdge.position = new Vector3(0, 0, crease - 1);
        kit.runner.bf.botEdge.position = new Vector3(0, 0, crease - 4);

        BattingManager.bm.runBtnClickCount = 0;
        Assert.False(IsRunout());
        BattingManager.bm.runBtnClickCount = 1;
        Assert.True(IsRunout());
        kit.runner.bf.botEdge.position = new Vector3(0, 0, crease + 0.2f);
        Assert.False(IsRunout());

        // No run on: the stumping attempt gives not out and clears the run count.
        BattingManager.bm.runBtnClickCount = 0;
        Invoke("CheckStumping2");
        Assert.True(BallInformationHolder.ballInfo.ballchar.isNotRunOut);
        Assert.False(BallInformationHolder.ballInfo.ballchar.isWicket);
    }

    [Fact]
    public void TheKeepersTakeFollowsTheBallsSideAndHeight_AndTheBallEndsInHisGlove()
    {
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildKeeperScene();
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
        Player keeper = kit.keeper;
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
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildReviewScene();
        Match.mmd.powers.drsReviewCount = 2;
        Engine.RunFrames(1);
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
        Match.mmd.currentInnings = new Innings(kit.bowling, kit.batting, 1);
        Engine.RunFrames(1);
        Assert.Equal(2, Umpire.ump.drs.reviewsLeftUser);
    }

    [Fact]
    public void AReviewIsOfferedOnlyToTheSideThatMayAskAndOnlyForABallOffThePad()
    {
        MatchKit kit = BuildMatch(GameMode.quick);
        BuildReviewScene();
        Match.mmd.powers.drsReviewCount = 1;
        Match.mmd.powers.enableRVreviews = false;
        Engine.RunFrames(1);
        BallInformationHolder ball = BallInformationHolder.ballInfo;

        // Off the pad, pitched in line but missing: not out, and the user's bowling side is not
        // bowling here (the user bats), so no review is offered.
        ball.ballchar = new BallChar();
        ball.isBallHitOnBatsmanBody = true;
        ball.isBallBounceInPitchLine = true;
        ball.isBallHitOnStump = false;
        Assert.False(Umpire.ump.giveLbwDecision());
        Assert.False(Umpire.ump.drs.isUserReview());
        Assert.Empty(CutSceneManager.csm.cutScenes);

        // Off the bat first: no leg before, nothing to review.
        ball.ballchar = new BallChar { isStruckByBat = true };
        ball.isBallHitOnStump = true;
        Assert.False(Umpire.ump.giveLbwDecision());
        Assert.Empty(CutSceneManager.csm.cutScenes);

        // Out with no reviews left and none to earn: nothing offered either.
        ball.ballchar = new BallChar();
        Umpire.ump.drs.reviewsLeftUser = 0;
        Assert.True(Umpire.ump.giveLbwDecision());
        Assert.Empty(CutSceneManager.csm.cutScenes);
        Assert.True(kit.batsman.isOut);
    }

    [Fact]
    public void ATestIsWonByAnInningsWhenTheSideBattingTwiceStillTrails()
    {
        MatchKit kit = BuildMatch(GameMode.testMatchCT);
        Innings first = new Innings(kit.batting, kit.bowling, 0);
        Innings second = new Innings(kit.bowling, kit.batting, 1);
        Innings third = new Innings(kit.batting, kit.bowling, 2);
        Match.mmd.allInnings = new[] { first, second, third, null, null };
        Engine.Build(() => new GameObject("Umpire").AddComponent<Umpire>());
        first.overManager = NewOverManager(150);
        second.overManager = NewOverManager(400);
        third.overManager = NewOverManager(200);

        Assert.False(Umpire.ump.checkIfMatchSummary(second));
        Assert.True(Umpire.ump.checkIfMatchSummary(third));
        third.overManager.totalRuns = 260;
        Assert.False(Umpire.ump.checkIfMatchSummary(third));
    }

    // ---- the scene's pieces ----

    class MatchKit
    {
        public Team batting, bowling;
        public Player batsman, runner, bowler, keeper;
    }

    static Player NewPlayer(string name, Vector3 at, bool rightHanded = true)
    {
        Player p = null;
        Engine.Build(() =>
        {
            var go = new GameObject(name);
            go.AddComponent<PlayerRenderer>();
            go.AddComponent<ApplyRootMotion>();
            var model = new GameObject("Model");
            model.transform.SetParent(go.transform, false);
            Animator animator = model.AddComponent<Animator>();
            model.AddComponent<AnimationEventReciever>();
            var bat = new GameObject("Bat");
            bat.transform.SetParent(go.transform, false);
            BatFace bf = bat.AddComponent<BatFace>();
            p = go.AddComponent<Player>();
            p.animator = animator;
            p.bf = bf;
        });
        p.transform.position = at;
        var info = (PlayerInfo)RuntimeHelpers.GetUninitializedObject(typeof(PlayerInfo));
        info.name = name;
        info.isRightHanded = rightHanded;
        info.isRightHandedBowler = true;
        p.info = info;
        p.resetAllData();
        p._playerRole = "fielder3";
        return p;
    }

    static Team NewTeam(string name, params Player[] players)
    {
        var team = (Team)RuntimeHelpers.GetUninitializedObject(typeof(Team));
        team.teamName = name;
        team.rosterPlayers = players;
        return team;
    }

    static OverManagement NewOverManager(int runs)
    {
        OverManagement om = null;
        Engine.Build(() => om = new GameObject("Overs").AddComponent<OverManagement>());
        om.totalRuns = runs;
        return om;
    }

    /// <summary>
    /// The match with the user batting: striker and runner against a bowler and a keeper.
    /// </summary>
    static MatchKit BuildMatch(GameMode mode)
    {
        var kit = new MatchKit
        {
            batsman = NewPlayer("Striker", new Vector3(0.2f, 0, 9.5f)),
            runner = NewPlayer("Runner", new Vector3(-1.5f, 0, -10f)),
            bowler = NewPlayer("Bowler", new Vector3(1, 0, -12)),
            keeper = NewPlayer("Keeper", new Vector3(-0.56f, 0, 15)),
        };
        kit.batsman._playerRole = "Batsman0";
        kit.runner._playerRole = "Runner1";
        kit.bowler._playerRole = "Bowler2";
        kit.keeper._playerRole = "wicketkeeper4";
        kit.batting = NewTeam("Batting", kit.batsman, kit.runner);
        kit.batting.currentBatsman = kit.batsman;
        kit.batting.runner = kit.runner;
        kit.bowling = NewTeam("Bowling", kit.bowler, kit.keeper);
        kit.bowling.currentBowler = kit.bowler;
        kit.bowling.wicketKeeper = kit.keeper;
        kit.bowling.captain = kit.bowler;
        Match match = null;
        Engine.Build(() => match = new GameObject("Match").AddComponent<Match>());
        match.gameMode = mode;
        match.yourTeam = kit.batting;
        match.opponentTeam = kit.bowling;
        match.currentInnings = new Innings(kit.batting, kit.bowling, 0);
        match.powers = new RewardedVideoPowers();
        // Only its data is used here; the match itself is not started.
        match.enabled = false;
        return kit;
    }

    /// <summary>
    /// The ground's marks, the ball, the keeper's manager and the fielding switches.
    /// </summary>
    static void BuildPitch()
    {
        Engine.Build(() =>
        {
            new GameObject("StdPositions").AddComponent<StdPositions>();
            new GameObject("WicketKeeperManager").AddComponent<WicketKeeperManager>();
            new GameObject("SwitchingCoroutine").AddComponent<SwitchingCoroutine>().Switch_To_MEC = true;
            new GameObject("TestScenarios").AddComponent<TestScenarios>();
            var ball = new GameObject("Ball");
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<BallInformationHolder>();
            new GameObject("BallDeliverer").AddComponent<BallDeliverer>();
            new GameObject("BattingManager").AddComponent<BattingManager>();
        });
        StdPositions s = StdPositions.s;
        s.battingWicket.position = new Vector3(0, 0, 10.06f);
        s.bowlingWicket.position = new Vector3(0, 0, -10.06f);
        s.battingCrease.position = new Vector3(0, 0, 8.84f);
        s.bowlingCrease.position = new Vector3(0, 0, -8.84f);
        s.widePositionLeft.position = new Vector3(-0.9f, 0, 10.06f);
        s.widePositionRight.position = new Vector3(0.9f, 0, 10.06f);
        s.testWidePositionLeft.position = new Vector3(-1.3f, 0, 10.06f);
        s.testWidePositionRight.position = new Vector3(1.3f, 0, 10.06f);
        WicketKeeperManager.wkm.keeperStumpHit.position = new Vector3(0, 0.5f, 10.06f);
        WicketKeeperManager.wkm.bowlerStumpHit.position = new Vector3(0, 0.5f, -10.06f);
    }

    /// <summary>
    /// The pitch plus the batting controls the keeper's wide call hides.
    /// </summary>
    static void BuildKeeperScene()
    {
        BuildPitch();
        Engine.Build(() =>
        {
            new GameObject("Prefences").AddComponent<Prefences>();
            new GameObject("GameManager").AddComponent<GameManager>();
            new GameObject("TutorialManager").AddComponent<TutorialManager>();
            // The radar and the field selector each hold their 16 markers.
            var fieldView = new GameObject("FieldView");
            var radar = new GameObject("Radar");
            var selector = new GameObject("FieldSelector");
            for (int i = 0; i < 16; i++)
            {
                new GameObject("Marker" + i).transform.SetParent(radar.transform, false);
                new GameObject("Marker" + i).transform.SetParent(selector.transform, false);
            }
            FieldView view = fieldView.AddComponent<FieldView>();
            view.radarOrigin = radar;
            view.fldSelectorOrigin = selector;
            new GameObject("BowlingUser").AddComponent<BowlingUser>();
            new GameObject("InGameIAPElements").AddComponent<InGameIAPElements>();
            new GameObject("BatsmanMoveControlPannel").AddComponent<BatsmanMoveControlPannel>();
        });
        // Only their helpers are used here; the match and its screens are not run.
        GameManager.gm.enabled = false;
        FieldView.instance.enabled = false;
        InGameIAPElements.instance.enabled = false;
        TutorialManager.instance.enabled = false;
    }

    /// <summary>
    /// The umpire, the review cut scenes and panels, and the cameras.
    /// </summary>
    static void BuildReviewScene()
    {
        BuildPitch();
        Engine.Build(() =>
        {
            var cameras = new GameObject("CamManager");
            var main = new GameObject("Main Camera");
            Camera mainCamera = main.AddComponent<Camera>();
            var umpireCamGO = new GameObject("UmpireCam");
            Camera umpireCam = umpireCamGO.AddComponent<Camera>();
            CamManager cm = cameras.AddComponent<CamManager>();
            cm.mainCamera = mainCamera;
            cm.umpireCam = umpireCam;
            var umpire = new GameObject("Umpire");
            var umpireModel = new GameObject("UmpireModel");
            umpireModel.transform.SetParent(umpire.transform, false);
            Animator umpireAnimator = umpireModel.AddComponent<Animator>();
            umpire.AddComponent<Umpire>().animator = umpireAnimator;
            new GameObject("LegUmpire").AddComponent<LegUmpire>();
            new GameObject("EmptyCutScene").AddComponent<EmptyCutScene>();
            new GameObject("CutSceneManager").AddComponent<CutSceneManager>();
            new GameObject("DrsPanel").AddComponent<DrsPanel>();
            new GameObject("LbwDrsParameter").AddComponent<LbwDrsParameter>();
            new GameObject("DRSBatsmanCutscene").AddComponent<DRSBatsmanCutscene>();
            new GameObject("DRSBowlingCutscene").AddComponent<DRSBowlingCutscene>();
            new GameObject("UmpireDecisionPops").AddComponent<UmpireDecisionPops>();
            new GameObject("BounceAt").AddComponent<BounceAt>();
        });
        // The scene holds the review panels and the umpire's camera hidden.
        CamManager.cm.umpireCam.gameObject.SetActive(false);
        DRSBatsmanCutscene.instance.UltraEdgePanel.SetActive(false);
        DRSBowlingCutscene.instance.UltraEdgePanel.SetActive(false);
        DrsPanel.Instance().panel.SetActive(false);
        LbwDrsParameter.Instance().panel.SetActive(false);
    }

    static FieldManager BuildField(params Vector3[] places)
    {
        FieldManager fm = null;
        Engine.Build(() =>
        {
            var root = new GameObject("FieldManager");
            var arrangement = new GameObject("Arrangement");
            arrangement.transform.SetParent(root.transform, false);
            for (int i = 0; i < places.Length; i++)
            {
                var place = new GameObject("Place" + i);
                place.transform.SetParent(arrangement.transform, false);
                place.transform.position = places[i];
                place.AddComponent<FieldPosition>().positionName = "Place" + i;
            }
            arrangement.AddComponent<FieldArrangement>().arrangementName = "Test field";
            fm = root.AddComponent<FieldManager>();
        });
        return fm;
    }

    /// <summary>
    /// A ball released and pitched on the same line, so it passes the wicket at that x.
    /// </summary>
    static void Deliver(float x)
    {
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
