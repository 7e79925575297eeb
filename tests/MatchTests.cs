/*
 * Tests that drive whole matches through the game's real scenes. Each test opens a match through
 * the menu with GameTest's OpenMatch and StartMatch, then either lets frames run (auto-play, cut
 * scenes, the toss, rewarded screens) or builds balls with Ball and Bowled and feeds them straight
 * into Innings.recordDelivery or completeDelivery. Results are read back from the scene's static
 * singletons: Match.mmd, the over manager, MatchSummary.ms, the HUD and the scoreboards. Hand-fed
 * balls only work after SkipCutScenes has emptied the innings' opening cut scene queue, and each
 * new innings needs it again. Console output is captured where a check depends on what the game
 * logs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The match: toss, a match played to its result, auto-play and simulated balls, cut scenes, commentary and
// crowd, the first-match tutorial and the rewarded-ad powers, then the rules they rest on.
public class MatchTests : GameTest
{
    // ---------- helpers ----------

    // Skips the innings' opening cut scenes (as taps do) so that no ball is played out.
    static void SkipCutScenes()
    {
        // Tests call this again after every innings change, and after each over in the Test-match
        // loop, because each new innings and each session end queues scenes of its own.
        CutSceneManager.csm.resetCutScenesAndManager(true);
    }

    /// <summary>
    /// Takes the next ball from the innings' own over manager, so it belongs to the current over
    /// and picks up flags such as a pending free hit; nothing is recorded until the caller passes
    /// it on. A ball counts as struck by the bat only when runs &gt; 0, so the default
    /// Ball(innings) is a dot the batsman never hit, which the commentary check expects to draw a
    /// not-played clip.
    /// </summary>
    static BallChar Ball(Innings innings, int runs = 0, bool boundary = false)
    {
        BallChar bc = innings.overManager.getNewBall();
        bc.runScore = runs;
        bc.isStruckByBat = runs > 0;
        if (boundary)
        {
            bc.reachedBoundary = true;
            // Only runs == 4 marks the boundary as bounced once. Ball(innings, 6, boundary: true)
            // gives reachedBoundary true, hasBounced false and numberOfTimesBounced 0, so the ball
            // crossed the rope in the air.
            bc.hasBounced = runs == 4;
            bc.numberOfTimesBounced = runs == 4 ? 1 : 0;
        }
        return bc;
    }

    /// <summary>
    /// Only marks the ball as a bowled wicket. Setting the batsman out is left to recordDelivery,
    /// which the all-out test checks, and on a free hit the innings disregards it.
    /// </summary>
    static BallChar Bowled(Innings innings)
    {
        BallChar bc = innings.overManager.getNewBall();
        bc.isWicket = true;
        bc.outType = OUT_TYPE.BOLD;
        return bc;
    }

    // Plays the first innings of a quick match from the menu; the match is saved as the second starts.
    static Match QuickMatchAtTheInningsChange(bool userBats)
    {
        // Two overs keep the auto-played first innings short. The first innings must be complete
        // and the second current before the summary's continue is pressed, and the save key is
        // checked only after that press.
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        StartMatch(userBats);
        AutoPlayInnings();
        RunUntil(() => m.currentInnings == m.allInnings[1], 5);
        InningSummary.instance.continueButton();
        Assert.True(RSManager.ContainsKey(SaveMode.QuickMatchUniqueKey));
        return m;
    }

    /// <summary>
    /// Passing false to the pause menu's main-menu button leaves the match scene. Pressing quick
    /// match on the menu while a save exists raises the modal panel instead of team selection, so
    /// the caller gets the panel to read and answer.
    /// </summary>
    static ModalPanel BackToMenuAndQuickMatch()
    {
        PauseMenu.pm.mainMenuBtn(false);
        // Waits up to 50 frames for both the menu scene and its LoadGameMenu instance, because
        // quickMatchButton is called on that instance next.
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadGameMenu.instance != null, 50);
        LoadGameMenu.instance.quickMatchButton();
        Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
        return ModalPanel.Instance();
    }

    // ---------- one test a job ----------

    [Fact]
    public void AQuickMatchLeftAtTheInningsChangeIsResumedFromTheMenuWithItsFirstInnings()
    {
        Match m = QuickMatchAtTheInningsChange(userBats: true);
        Innings first = m.allInnings[0];
        // The first innings' score is kept as "runs/wickets" text, for example "37/3", together
        // with each player's runs and balls bowled. The scene is reloaded on resume, and these
        // values are compared with what the loaded scene restores.
        string firstScore = first.overManager.totalRuns + "/" + first.wicketsFallen;
        int[] runs = m.yourTeam.rosterPlayers.Select(p => p.runsScored).ToArray();
        int[] bowled = m.opponentTeam.rosterPlayers.Select(p => p.totalValidBallsBowled).ToArray();
        string batting = m.opponentTeam.teamName;
        int target = m.target;

        ModalPanel mp = BackToMenuAndQuickMatch();
        Assert.Contains("You have an unfinished game!", mp.question.text);
        // The prompt shows the chasing side at 0/0 because the save was made before any ball of
        // the second innings. With a target of 38 it reads "<team> 0/0 (TRG :38)".
        Assert.Contains(batting + " 0/0 (TRG :" + target + ")", mp.question.text);
        mp.yesButton.onClick.Invoke();
        // Yes loads GameSceneG and the match must reach matchRunning within 300 frames.
        RunUntil(() => Engine.ActiveScene == "GameSceneG" && GameManager.gm.currentState == GameManager.matchRunning, 300);
        Assert.Equal(GameManager.matchRunning, GameManager.gm.currentState);

        // The scene's own over managers and players carry the saved innings and figures.
        m = Match.mmd;
        // The match is read again from Match.mmd, because every check below concerns the match
        // held by the newly loaded scene.
        Innings second = m.currentInnings;
        Assert.Equal(1, second.inningIndex);
        Assert.Equal(batting, second.battingTeam.teamName);
        // The restored innings use the scene's own OverManagement objects, indexed by innings
        // number, and not separate objects rebuilt from the save.
        Assert.Same(OverManagement.instances[0], m.allInnings[0].overManager);
        Assert.Same(OverManagement.instances[1], second.overManager);
        Assert.Equal(firstScore, m.allInnings[0].overManager.totalRuns + "/" + m.allInnings[0].wicketsFallen);
        Assert.Same(PlayerGOholder.pp.yourPlayers[0], m.yourTeam.rosterPlayers[0]);
        Assert.Same(m.yourTeam, m.allInnings[0].battingTeam);
        Assert.NotNull(m.opponentTeam.flag);
        Assert.Equal(runs, m.yourTeam.rosterPlayers.Select(p => p.runsScored));
        Assert.Equal(bowled, m.opponentTeam.rosterPlayers.Select(p => p.totalValidBallsBowled));
        Assert.Equal(target, m.target);
        // The ad spot suffix reads quick mode again, so the mode itself is restored along with the
        // scores.
        Assert.Equal(AdSpotName._Quick, AdSystem.modeSuffix());

        AutoPlayInnings();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchOver, 5);
        // The user's score text starts with the first innings' runs/wickets followed by the overs
        // in parentheses, for example "37/3 (2.0)".
        Assert.StartsWith(firstScore + " (", MatchSummary.ms.yourTeamScore.text);
        Assert.Contains("TOTAL: " + firstScore, MatchSummary.ms.battingScoreCard.runsOverText.text);
        // Finishing the resumed match deletes the quick match save.
        Assert.False(RSManager.ContainsKey(SaveMode.QuickMatchUniqueKey));

        // Done with, the resumed match leaves no resume behind: a tournament match starts new, from its stadium and toss.
        Run("call MatchSummary.ms.nextButton", "call MatchSummary.ms.nextButton", "frames 2", "call LoadGameMenu.TournamentModeButton", "frames 1",
            "call Tournament[0].selectButton.onClick.Invoke", "frames 1", "call TournamentTeamSelectionScreen.overLayout.ButtonClick 0",
            "call TournamentTeamSelectionScreen.next", "frames 1");
        // Single throws unless exactly one match view is active, so the tournament must offer one
        // playable match.
        TournamentMatchSelectionScrollView.instance.matchViews.Single(v => v.isMatchActive).btn.onClick.Invoke();
        Run("call PlayerCustomization.next", "call StadiumSelectionScreen.confirm");
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 300);
        // Innings index 0 shows the tournament match starts from its first innings and inherits no
        // state from the resumed quick match.
        Assert.Equal(0, StartMatch(userBats: true).inningIndex);
    }

    [Fact]
    public void AnOldSaveCantBeResumedAndANewQuickMatchIsSetUpInItsPlace()
    {
        QuickMatchAtTheInningsChange(userBats: false);
        // The save was written by an earlier version of the game.
        PlayerPrefs.SetString(SaveMode.QuickMatchUniqueKey + "_versionnumber", "0.0.1");
        // A stored version number that differs from the game's turns the resume prompt into the
        // can't-be-resumed message.
        ModalPanel mp = BackToMenuAndQuickMatch();
        Assert.Contains("can't be resumed", mp.question.text);
        // Accepting that message deletes the save and its info key, leaves save mode off, and goes
        // on to team selection as for a fresh quick match.
        mp.yesButton.onClick.Invoke();
        Assert.False(RSManager.ContainsKey(SaveMode.QuickMatchUniqueKey));
        Assert.False(PlayerPrefs.HasKey(SaveMode.QuickMatchUniqueKey + "_info"));
        Assert.False(SaveMode.instance.isUserPlayingSaveMode);
        Assert.Same(LoadGameMenu.instance.teamSelectionScreen, LoadGameMenu.instance.currentlyVisible);
    }

    [Fact]
    public void EachModeEntrySetsItsOwnSaveKeyAndClearsTheOtherModesFlags()
    {
        BootToMenu();
        LoadGameMenu.instance.customTourButton(false);
        // Each mode button sets SaveMode.currentMatchKey to its own key. Entering one mode clears
        // the previous mode's active flag: the tournament clears the custom tour's, and quick
        // match clears the tournament's.
        Assert.Equal(SaveMode.CustomTourMatchUniqueKey, SaveMode.currentMatchKey);
        Assert.True(CustomTourManager.ctm.isUserPlayingCustomTour);
        LoadGameMenu.instance.TournamentModeButton();
        Assert.Equal(SaveMode.TournamentMatchUniqueKey, SaveMode.currentMatchKey);
        Assert.False(CustomTourManager.ctm.isUserPlayingCustomTour);
        Assert.True(TournamentManager.instance.isTournamentModeActive);
        // getMenuBack returns from the tournament screens to the menu before quick match is
        // pressed.
        LoadGameMenu.instance.getMenuBack();
        LoadGameMenu.instance.quickMatchButton();
        Assert.Equal(SaveMode.QuickMatchUniqueKey, SaveMode.currentMatchKey);
        Assert.False(TournamentManager.instance.isTournamentModeActive);
        Assert.Same(LoadGameMenu.instance.teamSelectionScreen, LoadGameMenu.instance.currentlyVisible);
    }

    [Fact]
    public void TheTossIsCalledWonOrLostAndBatOrBowlDecidesWhoBatsFirst()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        TapThroughStadium();
        Toss_Controller toss = Toss_Controller.instance;
        // 150 frames pass on the toss screen before heads is called.
        Engine.RunFrames(150);
        toss.headBtn();
        // Whether the call wins depends on the game's random outcome, so the test accepts either
        // screen, waiting up to 1500 frames for one of them.
        RunUntil(() => toss.tossWonScreen.activeSelf || toss.tossLostScreen.activeSelf, 1500);
        bool won = toss.tossWonScreen.activeSelf;
        Assert.True(won || toss.tossLostScreen.activeSelf);
        // Time stands still while the toss result waits for a choice and starts again once the
        // match runs.
        Assert.Equal(0f, Time.timeScale);

        bool userBats;
        // After a won toss the user chooses to bowl. After a lost one, the side is the one the
        // opponent's choice leaves to the user, and only the matching button is shown.
        if (won)
        {
            userBats = false;
            toss.selectBowlingBtn();
        }
        else
        {
            // The opponent elected; the button shown takes the user's side of it.
            userBats = m.userBatsFirst;
            // LostBatBtn is visible exactly when the opponent elected to bowl, that is, when the
            // user bats first.
            Assert.Equal(userBats, toss.LostBatBtn.activeSelf);
            if (userBats) toss.selectBattingBtn(); else toss.selectBowlingBtn();
        }
        RunUntil(() => GameManager.gm.currentState == GameManager.matchRunning, 200);

        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(won, m.tossWon);
        Assert.Equal(userBats, m.userBatsFirst);
        Assert.Same(userBats ? m.yourTeam : m.opponentTeam, m.allInnings[0].battingTeam);
        Assert.Same(m.allInnings[0], m.currentInnings);
        Assert.True(TossCutScene.instance.hasShownCutScene);
    }

    [Fact]
    public void AQuickMatchIsPlayedBallByBallToItsResult()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        Innings first = StartMatch(userBats: true);
        Assert.Same(m.yourTeam, first.battingTeam);
        Assert.False(first.isAIBatting);

        AutoPlayInnings();
        // An auto-played innings ends either on its overs or with all ten wickets down; a first
        // innings cannot end on a target.
        Assert.True(first.endReason == "overs" || first.endReason == "allOut");
        Assert.True(first.overManager.totalOvers() <= 2);

        RunUntil(() => m.currentInnings == m.allInnings[1], 5);
        Innings second = m.currentInnings;
        Assert.Same(m.opponentTeam, second.battingTeam);
        // The target is one more than the first innings' total: 37 runs set 38.
        Assert.Equal(first.overManager.totalRuns + 1, m.target);
        Assert.True(InningSummary.instance.panel.activeSelf);
        InningSummary.instance.continueButton();

        AutoPlayInnings();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchOver, 5);
        Assert.Equal(GameManager.matchOver, GameManager.gm.currentState);
        Assert.True(MatchSummary.ms.screenPanel.activeSelf);

        int chase = second.overManager.totalRuns;
        // The user batted first, so reaching the target means the user lost. The margin is counted
        // in wickets left: 7 down gives "WON BY 3 WICKETS", and 9 down gives the singular "1
        // WICKET".
        if (chase >= m.target)
        {
            Assert.Equal("LOST", MatchSummary.ms.result);
            Assert.Equal(m.opponentTeam.fullName.ToUpper() + " WON BY " + (10 - second.wicketsFallen) + (second.wicketsFallen == 9 ? " WICKET" : " WICKETS"), MatchSummary.ms.resultMessage);
        }
        else if (chase == m.target - 1)
        {
            Assert.Equal("TIE", MatchSummary.ms.result);
        }
        else
        {
            // The user's margin is the runs the chase fell short of a tie. With target 38 and
            // chase 30 that is 38 - 1 - 30 = 7, "WON BY 7 RUNS", and "RUN" is used when the margin
            // is 1.
            Assert.Equal("WON", MatchSummary.ms.result);
            Assert.Equal(m.yourTeam.fullName.ToUpper() + " WON BY " + (m.target - 1 - chase) + (m.target - 1 - chase == 1 ? " RUN" : " RUNS"), MatchSummary.ms.resultMessage);
        }
        Assert.NotNull(MatchSummary.ms.manOfTheMatch);

        // Every ball is on the record and adds up to the score the HUD and the scorecard show.
        int runs = second.overManager.overs.SelectMany(o => o.balls).Sum(b => b.getScore());
        // The sum of every recorded ball's score in the second innings must equal the over
        // manager's running total, so no runs are counted without a ball.
        Assert.Equal(second.overManager.totalRuns, runs);
        // The HUD's score reads runs-wickets followed by the overs, for example "30-4 (2.0)".
        Assert.Equal(chase + "-" + second.wicketsFallen + " (" + second.overManager.oversStatusString() + ")", GameHUD.instance.score.text);
        Assert.Contains("TOTAL: " + first.overManager.totalRuns + "/" + first.wicketsFallen, MatchSummary.ms.battingScoreCard.runsOverText.text);

        // The host's show command prints the field's value, so its output must contain the result
        // message.
        string output = Run("show MatchSummary.ms.resultMessage");
        Assert.Contains(MatchSummary.ms.resultMessage, output);
    }

    [Fact]
    public void AutoPlayingSomeOversSimulatesExactlyThoseBallsThenStops()
    {
        // Twenty overs are chosen so that four overs of auto-play leave the innings far from over.
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 20);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();

        // The autoplay buttons carry their labels.
        foreach (GameObject button in new[] { AutoPlayScreen.instance.autoPlay10ButtonGO, AutoPlayScreen.instance.autoPlayDayButtonGO })
            if (button.GetComponentInChildren<UnityEngine.UI.Text>() == null)
                button.AddComponent<UnityEngine.UI.Text>();
        // Showing the auto-play screen stops time.
        AutoPlayScreen.instance.show();
        Assert.Equal(0f, Time.timeScale);
        // In a 20-over quick match the button that would play ten overs offers 4, and its label
        // follows that count.
        Assert.Equal(4, AutoPlayScreen.instance._10);
        Assert.Equal("Autoplay 4 overs", AutoPlayScreen.instance.autoPlay10ButtonGO.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.True(AutoPlayScreen.instance.autoPlay10ButtonGO.activeSelf);
        AutoPlayScreen.instance.callback_rewardedAutoplay10();
        AutoPlayScreen.instance.hide();
        Assert.True(innings.testSimulate);
        // The simulation plan is counted in legal balls: 4 overs × 6 = 24.
        Assert.Equal(24, m.countableBallsToSimulate);

        // Simulation runs over frames and clears testSimulate when its plan is spent; 200 frames
        // is the limit.
        RunUntil(() => !innings.testSimulate, 200);
        Assert.False(innings.testSimulate);
        Assert.Equal("4.0", innings.overManager.oversStatusString());
        Assert.Equal(0, m.countableBallsToSimulate);
        List<BallChar> balls = innings.overManager.overs.SelectMany(o => o.balls).ToList();
        Assert.Equal(24, balls.Count);
        Assert.All(balls, b => Assert.True(b.isSimulated));
        Assert.Equal(balls.Sum(b => b.getScore()), innings.overManager.totalRuns);
        // Every simulated wicket is recorded as a fallen wicket, and every simulated ball counts
        // toward the total.
        Assert.Equal(balls.Count(b => b.isWicket), innings.wicketsFallen);
        // The batsmen's runs add up to the total (no extras are simulated).
        Assert.Equal(innings.overManager.totalRuns, innings.battingTeam.rosterPlayers.Sum(p => p.runsScored));

        // Asked again while it runs, auto-play plays the balls past its plan from a new plan.
        AutoPlayScreen.instance.callback_rewardedAutoplay10();
        Engine.RunFrames(6);
        // played counts the legal balls bowled beyond the first 24. At 4 overs and 3 balls it is 4
        // × 6 + 3 - 24 = 3.
        int played = innings.overManager.totalOvers() * 6 + innings.overManager.currentOver.getCountableDeliveries() - 24;
        // After 6 frames the second plan must be partly done, neither untouched nor finished.
        Assert.InRange(played, 1, 23);
        AutoPlayScreen.instance.callback_rewardedAutoplay10();
        RunUntil(() => !innings.testSimulate, 200);
        // The innings ends at 48 + played legal balls. With played = 3 that is 51 balls, 8.3
        // overs, because the new plan of 24 starts where the interrupted one stood.
        Assert.Equal(48 + played, innings.overManager.totalOvers() * 6 + innings.overManager.currentOver.getCountableDeliveries());
        // Both simulator counters end at played, for example 3, and not at the 24 of the last
        // plan.
        Assert.Equal(played, simulation.SimulatorBrain.sb.balls);
        Assert.Equal(played, simulation.SimulatorBrain.sb.ballsCount);
    }

    [Fact]
    public void CutScenesRunInOrderAndCommentaryAndCrowdFollowTheBall()
    {
        // Cut scene starts and ends are checked through console output, so Console.Out is
        // redirected to log and put back in the finally block, even when a frame throws.
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        List<string> shown = new List<string>();
        Match m;
        Innings innings;
        try
        {
            m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
            innings = StartMatch(userBats: true);
            // The innings' opening cut scenes play one after another until the queue is empty.
            for (int i = 0; i < 3000 && (shown.Count == 0 || CutSceneManager.csm.scenesAvailableToShow); i++)
            {
                // The loop runs frames until at least one scene has been seen and the queue is
                // empty, up to 3000 frames.
                Engine.RunFrame();
                CutScene active = CutSceneManager.csm.activeCutScene;
                // A scene's name is added only when it differs from the last one recorded and is
                // not the empty placeholder scene. A scene that stays active for many frames is
                // therefore listed once.
                if (active != null && active != EmptyCutScene.instance && (shown.Count == 0 || shown[shown.Count - 1] != active.GetType().Name))
                    shown.Add(active.GetType().Name);
            }
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.False(CutSceneManager.csm.scenesAvailableToShow);
        Assert.Equal(new[] { "TeamWalkinCutScene", "CurrentBatsmanStatsCutScene", "CurrentBolwerStatsCutScene" }, shown);
        Assert.True(TeamWalkinCutScene.instance.hasShownCutScene);
        Assert.True(CurrentBatsmanStatsCutScene.instance.hasShownCutScene);
        Assert.True(CurrentBolwerStatsCutScene.instance.hasShownCutScene);
        string text = log.ToString();
        Assert.True(text.IndexOf("CutScene started: StadiumCutScene") < text.IndexOf("CutScene started: TossCutScene"));
        Assert.True(text.IndexOf("CutScene ended: TossCutScene") < text.IndexOf("CutScene started: TeamWalkinCutScene"));
        Assert.Contains("CutScene ended: CurrentBolwerStatsCutScene", text);

        // Commentary and crowd for a six, a four, a dot and a wicket.
        CommentrySoundPack pack = CommentryAudio.ca.commentaryPack;
        // The buffer is cleared before each ball's commentary, so its last clip is the one chosen
        // for that ball.
        List<AudioClip> buffer = CommentryAudio.ca.playBuffer;

        BallChar six = Ball(innings, 6, boundary: true);
        // Each ball is recorded in the innings first, and only then is commentary asked for it.
        innings.recordDelivery(six, false);
        buffer.Clear();
        innings.ballCommentary(six);
        Assert.Contains(buffer.Last(), pack.BattingSix);
        // The crowd's enthusiasm target differs by outcome: 0.45 for a six, 0.4 for a four, 0.15
        // for a dot, and 0.45 for the run-out.
        Assert.Equal(0.45f, CrowdSoundModulator.csm.enthusiasmTarget);

        BallChar four = Ball(innings, 4, boundary: true);
        innings.recordDelivery(four, false);
        buffer.Clear();
        innings.ballCommentary(four);
        // A four may be answered by any BattingFour clip or by one of the two other clips named
        // here.
        Assert.Contains(buffer.Last(), pack.BattingFour.Concat(new[] { pack.OneBounceAndOverTheBoundary, pack.AulTheWayFor4Runs }));
        Assert.Equal(0.4f, CrowdSoundModulator.csm.enthusiasmTarget);

        BallChar dot = Ball(innings);
        innings.recordDelivery(dot, false);
        buffer.Clear();
        innings.ballCommentary(dot);
        Assert.Contains(buffer.Last(), pack.BattingNotPlayed);
        Assert.Equal(0.15f, CrowdSoundModulator.csm.enthusiasmTarget);

        BallChar runOut = Ball(innings);
        runOut.isWicket = true;
        runOut.outType = OUT_TYPE.RUNOUT;
        // The run-out is of the runner, so he is set out with this ball before it is recorded.
        innings.battingTeam.runner.setOut(runOut);
        innings.recordDelivery(runOut, false);
        buffer.Clear();
        innings.ballCommentary(runOut);
        Assert.Contains(buffer.Last(), pack.BattingRunOut);
        Assert.Equal(0.45f, CrowdSoundModulator.csm.enthusiasmTarget);
        Assert.True(CrowdSoundModulator.csm.bgSound.isPlaying);

        // The over's end brings on Hawk-Eye, which takes the leg umpire off the field and puts him back when tapped away.
        Vector3 legUmpire = LegUmpire.legUmp.transform.position;
        while (innings.overManager.currentOver.getCountableDeliveries() > 0) innings.completeDelivery(Ball(innings));
        // Completing the remaining legal balls ends the over, and the Hawk-Eye scene must become
        // active within 50 frames.
        RunUntil(() => CutSceneManager.csm.activeCutScene == HawkEyeCutScene.instance, 50);
        // While Hawk-Eye shows, the leg umpire is parked at (1000, 1000, 1000). The position taken
        // before it is what he must return to.
        Assert.Equal(new Vector3(1000, 1000, 1000), LegUmpire.legUmp.transform.position);
        Engine.RunFrames(30);
        // After 30 frames a mouse-button press, given two frames to take effect, taps the scene
        // away.
        Input.mouseButtonsDown.Add(0);
        Engine.RunFrames(2);
        Assert.True(HawkEyeCutScene.instance.hasShownCutScene);
        Assert.Equal(legUmpire, LegUmpire.legUmp.transform.position);
    }

    [Fact]
    public void TheTutorialRunsItsStepsWhenItsFlagIsSetAndCanBeSkipped()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 2, tutorial: true);
        Assert.True(TutorialManager.IsFTUEActive);

        // On a first match the game asks whether to play the tutorial, and waits for the answer.
        Engine.RunFrames(1);
        // The tutorial question is a modal with time stopped; Yes restores normal time before the
        // stadium scene.
        Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        ModalPanel.Instance().yesButton.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);

        TapThroughStadium();
        Toss_Controller.instance.selectBattingBtn();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchRunning, 200);
        Innings innings = Match.mmd.currentInnings;
        Assert.False(innings.isAIBatting);
        SkipCutScenes();

        // The first ball of the tutorial begins with the batting radar instructions, and play waits on them.
        Engine.RunFrames(1);
        TutorialManager tm = TutorialManager.instance;
        // With the tutorial on, the user's first ball waits on the first radar instruction with
        // time at 0.
        Assert.True(tm.battingRadarHUDInstructionGO1.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Tapping the first instruction hides it and shows the second.
        tm.tappedBattingRadarHUDInstructions1();
        Assert.False(tm.battingRadarHUDInstructionGO1.activeSelf);
        Assert.True(tm.battingRadarHUDInstructionGO2.activeSelf);

        // Skipping ends the first-time mode and goes back to the menu.
        tm.skipBtn();
        // One frame after skip, first-time mode is off and the main menu is loaded.
        Engine.RunFrames(1);
        Assert.False(Prefences.p.IsFTUE);
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void RewardedPowersAreGrantedOrRefusedAsAdsAndLimitsAllow()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();
        // The first delivery begins and offers the free hit.
        Engine.RunFrames(1);
        // Reachability and the ad state are changed below, so both are restored in the finally
        // block, where the ads are also cleared again.
        NetworkReachability reach = Application.internetReachability;
        try
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // With ads cleared no video is ready, which is the refused case for the free hit.
            BeltarixUnityWrapper.NAZARASDK.Mediation.TestClearAds();
            RewardedVideoPowers powers = m.powers;
            // Five wickets are available here, and the five bowled balls later in the test bring
            // the innings to that limit.
            Assert.Equal(5, powers.availableWickets);

            // Free hit: with no ad ready it is refused; with a video ready it is given and the next ball is a no-ball.
            ForcedFreeHit.FFH.FreeHitButton();
            // The refused free hit leaves the AI bowler's no-ball flag off. Once a video is ready,
            // the same button sets the flag and hides the free hit panel.
            Assert.False(BowlingAI.bAI.SetNoBall);
            Time.timeScale = 1;
            BeltarixUnityWrapper.NAZARASDK.Mediation.TestMakeVideoReady();
            ForcedFreeHit.FFH.FreeHitButton();
            Engine.RunFrames(1);
            Assert.True(BowlingAI.bAI.SetNoBall);
            Assert.False(ForcedFreeHit.FFH.FreeHitPanel.activeSelf);

            // Save a wicket: the user leaves the balls until one gets him out, and the save is offered before the wicket
            // counts (the no-ball's is turned down: it won't count). Online with no ad the save is granted, and that dismissal
            // does not count.
            BeltarixUnityWrapper.NAZARASDK.Mediation.TestClearAds();
            // Up to 20 deliveries are bowled without a shot until one dismisses the striker. Each
            // ordinary pass runs up, releases and waits for the next beginState.
            for (int n = 0; n < 20; n++)
            {
                RunUntil(() => innings.inningStates == InningStates.bowlerRuning || ReverseDismissalScreen.instance.isVisible, 1500);
                // The dismissal screen can also open for a no-ball or free-hit wicket. That offer
                // is declined with back, because such a wicket does not count, and the loop goes
                // on to the next ball.
                if (ReverseDismissalScreen.instance.isVisible)
                {
                    BallChar ball = BallInformationHolder.ballInfo.ballchar;
                    if (!ball.isNoBall && !ball.isFreeHit) break;
                    ReverseDismissalScreen.instance.backButton();
                    continue;
                }
                BowlBatTests.RunUpAndRelease();
                RunUntil(() => innings.inningStates == InningStates.beginState, 1500);
            }
            // The loop must have stopped on a dismissal that counts, which the isWicket check
            // confirms.
            Assert.True(ReverseDismissalScreen.instance.isVisible);
            Player striker = innings.battingTeam.currentBatsman;
            Assert.True(BallInformationHolder.ballInfo.ballchar.isWicket);
            // Online with no ad ready, the save is still granted. Two frames later the screen is
            // gone and no wicket has fallen.
            ReverseDismissalScreen.instance.saveWicketButton();
            Engine.RunFrames(2);
            Assert.False(ReverseDismissalScreen.instance.isVisible);
            Assert.Equal(0, innings.wicketsFallen);
            Assert.False(striker.isOut);
            // The granted save is used up at once (hasSaveWicket false) and counted once in
            // timesAwardedSaveWicket.
            Assert.False(powers.hasSaveWicket);
            Assert.Equal(1, powers.timesAwardedSaveWicket);
            // Only one save a match here: a second is refused.
            Assert.False(ReverseDismissalScreen.instance.canUserSaveWickets());
            // A second request after the one allowed save leaves hasSaveWicket false.
            ReverseDismissalScreen.instance.callback_rewardedSaveWicket();
            Assert.False(powers.hasSaveWicket);

            // Earn a wicket: offered when the user's last wicket falls; refused offline, granted with a video.
            for (int i = 0; i < 5; i++)
                innings.recordDelivery(Bowled(innings), false);
            // Five bowled balls bring wicketsFallen to five. Instead of ending the innings, this
            // raises the earn-wicket screen.
            Assert.Equal(5, innings.wicketsFallen);
            Assert.False(innings.checkInningsComplete());
            Assert.True(EarnWicketScreen.instance.isVisible);
            // Offline the earn-wicket button grants nothing, and timesAwardedEarnWicket stays 0.
            Application.internetReachability = NetworkReachability.NotReachable;
            EarnWicketScreen.instance.earnWicketButton();
            Assert.Equal(0, powers.timesAwardedEarnWicket);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // Online with a video ready, one press grants a wicket. A frame later the screen is
            // hidden and the innings allows one more wicket, 6 in all.
            BeltarixUnityWrapper.NAZARASDK.Mediation.TestMakeVideoReady();
            EarnWicketScreen.instance.earnWicketButton();
            Engine.RunFrames(1);
            Assert.Equal(1, powers.timesAwardedEarnWicket);
            Assert.False(EarnWicketScreen.instance.isVisible);
            Assert.Equal(6, innings.maxWickets());
            Assert.False(innings.checkInningsComplete());
            Assert.False(EarnWicketScreen.instance.canUserEarnWickets());
        }
        finally
        {
            Application.internetReachability = reach;
            BeltarixUnityWrapper.NAZARASDK.Mediation.TestClearAds();
        }
    }

    [Fact]
    public void ThePauseButtonShowsTheOnePauseScreenAsACutSceneUntilResumed()
    {
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // The ad spot asked for on pause is checked in console output, so Console.Out is captured
        // until the finally block.
        Console.SetOut(log);
        try
        {
            OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
            Innings innings = StartMatch(userBats: true);
            SkipCutScenes();
            // The HUD's pause button queues the pause cut scene, which shows the pause menu's screen and stops time.
            ReverseDismissalScreen.instance.pauseBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Engine.RunFrames(1);
            Assert.Same(PauseCutScene.instance, CutSceneManager.csm.activeCutScene);
            Assert.True(PauseMenu.pm.pausePanel.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            // 200 paused frames leave the innings in beginState, so no ball starts while paused.
            Engine.RunFrames(200);
            Assert.Equal(InningStates.beginState, innings.inningStates);
            // Resuming closes it, and the cut scene ends with it.
            PauseMenu.pm.resumeBtn();
            Engine.RunFrames(2);
            Assert.Null(CutSceneManager.csm.activeCutScene);
            Assert.True(PauseCutScene.instance.hasShownCutScene);
            Assert.Equal(InningStates.bowlerWaiting, innings.inningStates);
        }
        finally { Console.SetOut(stdout); }
        // The spot is the quick match's own.
        Assert.Contains("Pause_Quick", log.ToString());
    }

    [Fact]
    public void TheAIBowlerWaitsAtHisMarkLongEnoughForTheFreeHitOffer()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();
        // The frame count is the innings' bowler waiting time divided by the engine's frame time,
        // so the test stands at the end of the wait.
        Engine.RunFrames((int)(Innings.bowlerWaitingTime / Engine.FrameTime));
        Assert.Equal(InningStates.bowlerWaiting, innings.inningStates);
        // At the end of the wait the bowler is still waiting and the free hit offer is on screen.
        // Two frames later he is running and the panel is gone.
        Assert.True(ForcedFreeHit.FFH.FreeHitPanel.activeSelf);
        Engine.RunFrames(2);
        Assert.Equal(InningStates.bowlerRuning, innings.inningStates);
        Assert.False(ForcedFreeHit.FFH.FreeHitPanel.activeSelf);
    }

    [Fact]
    public void TheRewardedReviewButtonReachesTheBowlingSidesReviewOnScreen()
    {
        // Two overs give no review, so a ball off the pad that the user bowled offers the rewarded one.
        BowlBatTests.StartQuickMatch(userBats: false);
        // With the batting AI off, the batsman plays no shot. A right-side ball bounced at 0.35, 5
        // and released after 60 then hits the pad, which brings up the bowling side's review
        // scene.
        TestScenarios.instance.disableBattingAI = true;
        BowlingUser.bUI.rightSideBtn();
        BowlingUser.bUI.setBouncePosition(0.35f, 5f);
        BowlingUser.bUI.bowlBtn();
        BowlBatTests.RunUpAndRelease(60);
        // The scene must come up within 500 frames.
        RunUntil(() => CutSceneManager.csm.activeCutScene == DRSBowlingCutscene.instance, 500);
        GameObject rewarded = DrsPanel.Instance().rewardedReviewButton;
        // The quick match started here has no reviews, so the rewarded review button is shown in
        // their place.
        Assert.True(rewarded.activeSelf);
        // Offline, the tap is answered by the bowling side's review, which the alert's OK declines at once.
        NetworkReachability reach = Application.internetReachability;
        // Reachability is switched off only for the tap and the alert, and restored in the finally
        // block.
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            // Offline, the tap opens an alert, and its OK declines the bowling side's review.
            rewarded.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            ModalPanel.Instance().yesButton.onClick.Invoke();
        }
        finally { Application.internetReachability = reach; }
        // Declining ends the bowling side's review scene and leaves the batsman's scene
        // unfinished.
        Assert.True(DRSBowlingCutscene.instance.cutSceneEnded);
        Assert.False(DRSBatsmanCutscene.instance.cutSceneEnded);
    }

    [Fact]
    public void AnOverEndAsksTheModesOverCompleteSpotExceptOfflineInTheTutorialOrMultiplayer()
    {
        OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        NetworkReachability reach = Application.internetReachability;
        // Counts occurrences of the spot name in the captured log by splitting on it. Two
        // occurrences give three pieces, so the count is 2.
        Func<int> asked = () => log.ToString().Split("OverComplete_Quick").Length - 1;
        Console.SetOut(log);
        try
        {
            // Six legal balls complete an over, and the first over asks for the spot once.
            for (int i = 0; i < 6; i++) innings.completeDelivery(Ball(innings));
            Assert.Equal(1, asked());
            // Each of the next three overs runs under one exception in turn: offline, a
            // multiplayer match, then the tutorial. Each setting is reset before the next over.
            Application.internetReachability = NetworkReachability.NotReachable;
            for (int i = 0; i < 6; i++) innings.completeDelivery(Ball(innings));
            Application.internetReachability = reach;
            Match.mmd.isMultiplayerMatch = true;
            for (int i = 0; i < 6; i++) innings.completeDelivery(Ball(innings));
            Match.mmd.isMultiplayerMatch = false;
            TutorialManager.instance.isFTUEActive = true;
            for (int i = 0; i < 6; i++) innings.completeDelivery(Ball(innings));
        }
        finally
        {
            Console.SetOut(stdout);
            Application.internetReachability = reach;
        }
        // After four completed overs the spot has still been asked only once.
        Assert.Equal(1, asked());
        Assert.Equal(4, innings.overManager.totalOvers());
    }

    // ---------- the rules ----------

    [Fact]
    public void OversEndOnSixLegalBallsAndInningsEndOnOversOrAllOut()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();
        Team bat = innings.battingTeam;
        // The players are kept so that ends, strike and bowling figures can be compared after the
        // over.
        Player striker = bat.currentBatsman, runner = bat.runner, firstBowler = innings.bowlingTeam.currentBowler;

        // A wide is not a ball of the over.
        BallChar wide = Ball(innings);
        // A wide adds one run but is neither a ball of the over nor a ball faced.
        wide.isWideBall = true;
        innings.recordDelivery(wide, false);
        Assert.Equal("0.0", innings.overManager.oversStatusString());
        Assert.Equal(1, innings.overManager.totalRuns);
        Assert.Equal(0, striker.ballsFaced);

        // recordDelivery returns whether the ball ended the over, so the first five legal balls
        // return false.
        for (int i = 0; i < 5; i++)
            Assert.False(innings.recordDelivery(Ball(innings), false));
        // The sixth legal ball, a single, ends the over: the batsmen cross for the run and change ends for the over.
        Assert.True(innings.recordDelivery(Ball(innings, 1), false));
        Assert.Equal("1.0", innings.overManager.oversStatusString());
        // The crossing for the single and the change of ends at the over's end cancel out, so
        // striker and runner are the same players as before.
        Assert.Same(striker, bat.currentBatsman);
        Assert.Same(runner, bat.runner);
        Assert.NotSame(firstBowler, innings.bowlingTeam.currentBowler);
        Assert.Same(innings.bowlingTeam.currentBowler, innings.overManager.currentOver.bowledBy);
        Assert.Equal(1f, firstBowler.oversBowled);
        // The first bowler gave 2 runs: the wide's 1 and the single's 1. Conceding any run means
        // no maiden.
        Assert.Equal(2, firstBowler.runsGiven);
        Assert.Equal(0, firstBowler._maidenOversBowled);

        // A second over of dots is a maiden, and the innings ends with its overs.
        Player secondBowler = innings.bowlingTeam.currentBowler;
        // Six dots from the second bowler make a maiden, and the next over goes to a different
        // bowler.
        for (int i = 0; i < 6; i++)
            innings.recordDelivery(Ball(innings), false);
        Assert.Equal(1, secondBowler._maidenOversBowled);
        Assert.NotSame(secondBowler, innings.bowlingTeam.currentBowler);
        // Twelve legal balls use up the innings' 2 overs, and the end reason is "overs".
        Assert.True(innings.checkInningsComplete());
        Assert.Equal("overs", innings.endReason);

        // The AI's innings ends when all ten wickets fall; each new batsman comes in for the one out.
        Engine.RunFrames(1);
        // One frame after the first innings completes, the second becomes current, and its own cut
        // scenes are skipped before any ball is fed in.
        Innings second = m.currentInnings;
        Assert.Same(m.allInnings[1], second);
        SkipCutScenes();
        // Ten bowled balls each dismiss the man on strike, who is marked with a status starting "b
        // ".
        for (int i = 0; i < 10; i++)
        {
            Player outGoing = second.battingTeam.currentBatsman;
            Assert.False(second.checkInningsComplete());
            second.recordDelivery(Bowled(second), false);
            Assert.True(outGoing.isOut);
            Assert.StartsWith("b ", outGoing.battingStatus);
            // After the tenth wicket there is no batsman left to come in, so only the first nine
            // are checked for a replacement.
            if (i < 9) Assert.NotSame(outGoing, second.battingTeam.currentBatsman);
        }
        Assert.True(second.checkInningsComplete());
        Assert.Equal("allOut", second.endReason);
        // The AI side is all out for 0 against the user's 1 run, so the user wins.
        Assert.Equal("WON", MatchSummary.ms.result);
    }

    [Fact]
    public void AFreeHitFollowsANoBallAndOnlyARunOutDismissesOnIt()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 5);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();
        Player bowler = innings.bowlingTeam.currentBowler;

        BallChar noBall = Ball(innings);
        noBall.isNoBall = true;
        // The no-ball adds a run and a no-ball to the bowler's figures, but it is not a ball of
        // the over.
        innings.recordDelivery(noBall, false);
        Assert.Equal(1, innings.overManager.totalRuns);
        Assert.Equal("0.0", innings.overManager.oversStatusString());
        Assert.Equal(1, bowler._noBallsBowled);

        // The ball after a no-ball comes out of getNewBall already flagged as a free hit. A bowled
        // on it takes no wicket, yet it is still a legal ball, making the score 0.1 overs.
        BallChar freeHit = Bowled(innings);
        Assert.True(freeHit.isFreeHit);
        Player striker = innings.battingTeam.currentBatsman;
        innings.recordDelivery(freeHit, false);
        Assert.Equal(0, innings.wicketsFallen);
        Assert.False(striker.isOut);
        Assert.Equal("0.1", innings.overManager.oversStatusString());
        // The free hit lasts one ball: the next new ball is not flagged.
        Assert.False(innings.overManager.getNewBall().isFreeHit);

        // A run-out off a free hit stands, and is not the bowler's wicket.
        BallChar second = Ball(innings);
        // A second no-ball sets up another free hit.
        second.isNoBall = true;
        innings.recordDelivery(second, false);
        BallChar runOut = Ball(innings);
        // A run-out on that free hit stands. The runner is out and replaced, and the wicket is not
        // credited to the bowler.
        Assert.True(runOut.isFreeHit);
        runOut.isWicket = true;
        runOut.outType = OUT_TYPE.RUNOUT;
        Player runner = innings.battingTeam.runner;
        runner.setOut(runOut);
        innings.recordDelivery(runOut, false);
        Assert.Equal(1, innings.wicketsFallen);
        Assert.Equal("run out", runner.battingStatus);
        Assert.NotSame(runner, innings.battingTeam.runner);
        Assert.Equal(0, bowler.wicketsTaken);

        // In a Test a no-ball brings no free hit.
        m.gameMode.mode = Mode.TEST;
        // The mode is switched to Test on the running match: a no-ball there sets up no free hit.
        BallChar testNoBall = Ball(innings);
        testNoBall.isNoBall = true;
        innings.recordDelivery(testNoBall, false);
        Assert.False(innings.overManager.getNewBall().isFreeHit);
        // The mode is put back so that the match stays a limited-overs one for the rest of the
        // test.
        m.gameMode.mode = Mode.FULLGAME;
    }

    [Fact]
    public void TheChaseTargetIsOneMoreThanTheFirstInningsAndDecidesTheResult()
    {
        Match m = OpenMatch(GameMode.quick, Mode.FULLGAME, 2);
        Innings first = StartMatch(userBats: true);
        SkipCutScenes();
        // Five fours give 20 runs. With seven dots that makes 12 legal balls, which is all of the
        // 2 overs.
        for (int i = 0; i < 5; i++)
            first.recordDelivery(Ball(first, 4, boundary: true), false);
        for (int i = 0; i < 7; i++)
            first.recordDelivery(Ball(first), false);
        Assert.Equal(20, first.overManager.totalRuns);
        Assert.Equal(5, first.overManager.getAllFours());
        Assert.True(first.checkInningsComplete());

        Engine.RunFrames(1);
        Innings second = m.currentInnings;
        // The target is 20 + 1 = 21, and the innings summary shows it as runs needed.
        Assert.Equal(21, m.target);
        Assert.True(second.isChasing);
        Assert.Contains("NEED 21 RUNS TO WIN", InningSummary.instance.message.text);
        SkipCutScenes();

        // Five fours reach 20, still one short, so the chase is not complete yet.
        for (int i = 0; i < 5; i++)
            second.recordDelivery(Ball(second, 4, boundary: true), false);
        Assert.False(second.checkInningsComplete());
        Player hitter = second.battingTeam.currentBatsman;
        // The single brings the chase to 21, equal to the target. The innings ends with reason
        // "target", and the user, who batted first, loses.
        second.recordDelivery(Ball(second, 1), false);
        Assert.True(second.checkInningsComplete());
        Assert.Equal("target", second.endReason);
        Assert.Equal("LOST", MatchSummary.ms.result);
        Assert.Equal(m.opponentTeam.fullName.ToUpper() + " WON BY 10 WICKETS", MatchSummary.ms.resultMessage);
        Assert.Same(hitter, MatchSummary.ms.manOfTheMatch);

        // One run short of a higher target is a tie; further short, the side batting first wins by the runs left.
        m.target = 22;
        // decideResult is run again against changed targets. With target 22, a chase of 21 is one
        // short, a tie. With target 25 the user wins by 25 - 1 - 21 = 3 runs.
        MatchSummary.ms.decideResult();
        Assert.Equal("TIE", MatchSummary.ms.result);
        m.target = 25;
        MatchSummary.ms.decideResult();
        Assert.Equal("WON", MatchSummary.ms.result);
        Assert.Equal(m.yourTeam.fullName.ToUpper() + " WON BY 3 RUNS", MatchSummary.ms.resultMessage);
    }

    [Fact]
    public void ATestMatchStopsForItsSessionsAndDaysAndIsDrawnWhenItsDaysRunOut()
    {
        // Ninety overs a day: a session is thirty overs.
        Match m = OpenMatch(GameMode.testMatchCT, Mode.TEST, 90);
        Innings innings = StartMatch(userBats: true);
        SkipCutScenes();

        // Ninety overs are played one at a time with completeDelivery, so session ends are checked
        // after each over.
        for (int over = 1; over <= 90; over++)
        {
            // Ten overs can't be auto-played with fewer than ten left in the day.
            if (over == 85)
            {
                // At the start of over 85 only 6 overs remain in the day, fewer than ten, so the
                // ten-over button is hidden.
                AutoPlayScreen.instance.show();
                Assert.False(AutoPlayScreen.instance.autoPlay10ButtonGO.activeSelf);
                AutoPlayScreen.instance.hide();
            }
            for (int ball = 0; ball < 6; ball++)
                innings.completeDelivery(Ball(innings));
            // Sessions end at overs 30, 60 and 90, and the day scene shows screen 1, 2 or 3. Only
            // the third ends the day.
            bool sessionEnd = over % 30 == 0;
            Assert.Equal(sessionEnd, CutSceneManager.csm.containsInQueue(InningDayCutScene.instance));
            if (sessionEnd)
            {
                Assert.Equal(over / 30, InningDayCutScene.instance.screenToShow);
                Assert.Equal(over == 90, DaySystem.isDayOver());
                // The queue is emptied and the day scene is added back on its own, so it plays
                // without the other queued scenes.
                SkipCutScenes();
                CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                RunUntil(() => InningSummary.dayStatusInstance.panel.activeSelf, 5);
                Assert.True(InningSummary.dayStatusInstance.panel.activeSelf);
                InningSummary.dayStatusInstance.continueButton();
                RunUntil(() => !CutSceneManager.csm.scenesAvailableToShow, 5);
                Assert.True(InningDayCutScene.instance.hasShownCutScene);
            }
            SkipCutScenes();
        }
        // Ninety overs complete day one, so the match is on day 2 with the innings still open.
        Assert.Equal(2, DaySystem.getDayInt());
        Assert.False(innings.checkInningsComplete());

        // A Test lasts five days: after the third it goes on, after the fifth it is drawn.
        for (int ball = 0; ball < 180 * 6; ball++)
            innings.recordDelivery(Ball(innings), false);
        // 180 × 6 legal balls are 180 overs, two more days of 90. After the third day the innings
        // goes on, and the next 180 overs end the fifth day.
        Assert.False(innings.checkInningsComplete());
        for (int ball = 0; ball < 180 * 6; ball++)
            innings.recordDelivery(Ball(innings), false);

        // The match is the custom tour's Test: a draw goes into the series as a tie, not a loss.
        CustomTourManager ctm = CustomTourManager.ctm;
        // With the days spent, the innings ends with reason "time", and the match is drawn however
        // the scores stand.
        Assert.True(innings.checkInningsComplete());
        Assert.Equal("time", innings.endReason);
        Assert.Equal("DRAW", MatchSummary.ms.result);
        Assert.Equal("MATCH DRAWN", MatchSummary.ms.resultMessage);
        // The custom tour's series records the draw as a tie, so the tie count is 1 and the loss
        // count stays 0.
        Assert.Equal("tie", ctm.selectedSeries.seriesMatches[0].result);
        Assert.Equal((1, 0), (ctm.selectedSeries.matchesTie, ctm.selectedSeries.matchesLose));
    }

    [Fact]
    public void ATestsBoardShowsTheFirstInningsAndASideBehindAfterThreeInningsLosesByAnInnings()
    {
        Match m = OpenMatch(GameMode.testMatchCT, Mode.TEST, 90);
        Innings first = StartMatch(userBats: true);
        SkipCutScenes();
        // Each innings in turn is made of that many singles followed by ten bowled balls: 12 for
        // the user, 20 for the opponent, then 7 for the user.
        int[] runs = { 12, 20, 7 };
        for (int i = 0; i < 3; i++)
        {
            Innings innings = m.currentInnings;
            for (int r = 0; r < runs[i]; r++)
                innings.recordDelivery(Ball(innings, 1), false);
            for (int w = 0; w < 10; w++)
                innings.recordDelivery(Bowled(innings), false);
            Assert.True(innings.checkInningsComplete());
            if (i < 2)
            {
                // One frame brings on the next innings. In both later innings the target stays 13,
                // the first innings' 12 plus one, and the board shows "12/10".
                Engine.RunFrames(1);
                // The board reads the first innings as target - 1 in every later innings.
                Assert.Equal(13, m.target);
                Assert.Equal("12/10", StadiumScoreBoard.allBoards[0].oppScore.text);
                SkipCutScenes();
            }
        }
        // 12 + 7 against 20: beaten by an innings and one run.
        Assert.Equal("LOST", MatchSummary.ms.result);
        // The user's two innings total 12 + 7 = 19 against the opponent's 20, so after three
        // innings the opponent wins by an innings and 1 run.
        Assert.Equal(m.opponentTeam.fullName.ToUpper() + " WON BY AN INNINGS AND 1 RUN", MatchSummary.ms.resultMessage);
    }

    [Fact]
    public void AChaseIsSetByAMadeUpInningsThatTheBoardAndTheSummaryShow()
    {
        Match m = OpenMatch(GameMode.quick, Mode.CHASETARGET, 2);
        StartMatch(userBats: true);
        // In a chase-target match the first innings is made up: 4 wickets and a total one less
        // than the target.
        Assert.Equal(4, m.wicketsLost);
        Assert.Equal(m.target - 1, m.fakeData.totalScored);
        // The board shows the made-up innings as runs/wickets: a target of 151 reads "150/4".
        Assert.Equal((m.target - 1) + "/4", StadiumScoreBoard.allBoards[0].oppScore.text);
        AutoPlayInnings();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchOver, 5);
        // The summary shows the made-up innings with the match's 2 overs, for example "150/4
        // (2.0)".
        Assert.Equal((m.target - 1) + "/4 (2.0)", MatchSummary.ms.oppTeamScore.text);
    }
}
