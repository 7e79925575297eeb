using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The game's modes: tournaments, custom tours, the Test championship, live events, save and resume.
public class ModesTests : GameTest
{
    // ---------- helpers ----------

    // The tournament cards of the menu, one per configured tournament, filled by TournamentScrollView as the menu opens them.
    static Tournament[] Cards()
    {
        // The leading frame lets the freshly loaded menu run before its tournament button is
        // pressed, and the trailing frame gives the scroll view time to build its cards.
        Run("frames 1", "call LoadGameMenu.TournamentModeButton", "frames 1");
        // ToArray copies the list, so reopening the menu later cannot change the array a caller
        // already holds.
        return TournamentScrollView.instance.tempTournaments.ToArray();
    }

    // Opens a tournament for the team its list offers first, as the card, the overs and the team screen's next do.
    static CurrentTournamentConfig Open(Tournament card)
    {
        // Invoking the card's button directly stands in for a tap; for a locked card it shows the
        // preview rather than opening the tournament.
        card.selectButton.onClick.Invoke();
        // The twenty frames let the team selection screen settle before anything is pressed; overs
        // index 0 is the first offered length, which the menu test shows to be a 2-over match.
        Run("frames 20", "call TournamentTeamSelectionScreen.overLayout.ButtonClick 0", "call TournamentTeamSelectionScreen.next", "frames 1");
        // Callers keep this reference and read fixtures, groups and points from it after
        // simulating, so it must be the config the next press has just set up.
        return TournamentManager.instance.currentTournamentConfig;
    }

    /// <summary>
    /// Finds a team's standing row by name, searching each pool group in turn, and returns null
    /// when no group holds that name.
    /// </summary>
    static GroupTeam Standing(CurrentTournamentConfig cfg, string team)
    {
        foreach (Group g in cfg.tournamentPoolGroup)
        {
            // The group is refreshed before it is read, so played, wins, points and nrr include
            // results set directly on matches since the last refresh.
            g.updateAllValues();
            GroupTeam gt = g.teams.FirstOrDefault(t => t.teamName == team);
            if (gt != null) return gt;
        }
        return null;
    }

    // Plays the tournament to its end (or to the user's final): the user's matches end as given, the others are simulated.
    static void PlayOut(CurrentTournamentConfig cfg, bool userWins, bool toTheFinal = false)
    {
        // The guard caps the loop at 200 user matches, so a config that never reports an end
        // cannot hang the test.
        for (int guard = 0; guard < 200; guard++)
        {
            // A negative index means the user has no match left, for example after being knocked
            // out in the groups, and ends the loop.
            int next = cfg.advanceToUserMatch();
            // With toTheFinal the loop stops before the final is played, so the caller can play it
            // through the menu instead.
            if (next < 0 || (toTheFinal && cfg.getStageName(next) == "FINAL")) break;
            // The other teams' fixtures that come before the user's match are simulated first, as
            // tapping the match card does, so standings are complete before the user's result goes
            // in.
            cfg.simulateMatchesBefore(next);
            cfg.currentMatchIndex = next;
            // On the reading the points test uses, a win records 130 scored against 100 conceded,
            // off 60 balls each; a loss swaps the totals, so the per-ball net run rate moves by
            // 30/60 = 0.5 either way.
            cfg.setUserMatchResult(false, userWins, userWins ? new RunRateInfo(100, 130, 60, 60) : new RunRateInfo(130, 100, 60, 60));
        }
    }

    // ---------- a mode's match from the menu ----------

    // The squad is confirmed, the stadium chosen (with any screens between) and the match scene opens.
    static void SquadStadiumAndMatch(params string[] between)
    {
        // The command list is PlayerCustomization.next, then any screens the mode puts in between,
        // then the stadium confirm; the returned log is kept as the failure message.
        string log = Run(new[] { "call PlayerCustomization.next" }.Concat(between).Concat(new[] { "call StadiumSelectionScreen.confirm" }).ToArray());
        // If the match scene never opens within 300 frames, the assertion message shows each
        // command's output, which points at the screen that failed.
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 300);
        Assert.True(Engine.ActiveScene == "GameSceneG", log);
    }

    // The innings in play scores these singles, then loses all ten wickets bowled; the next one comes in.
    static void AllOut(int runs)
    {
        // The innings is captured once, so every ball below goes to it even if the match's current
        // innings changes while balls are recorded.
        Innings innings = Match.mmd.currentInnings;
        // The loop bowls runs + 10 balls: the first runs balls score a single off the bat, and the
        // last ten each take a wicket bowled. AllOut(1) gives 11 balls and ends the innings at 1
        // for 10.
        for (int i = 0; i < runs + 10; i++)
        {
            BallChar bc = innings.overManager.getNewBall();
            bc.runScore = i < runs ? 1 : 0;
            bc.isStruckByBat = i < runs;
            bc.isWicket = i >= runs;
            // The out type is set on every ball, but it counts only where isWicket is true, that
            // is on the last ten balls.
            bc.outType = OUT_TYPE.BOLD;
            innings.recordDelivery(bc, false);
        }
        // Ten wickets must end the innings; asserting it here stops the next AllOut from bowling
        // into an innings that is still open.
        Assert.True(innings.checkInningsComplete());
        // One frame lets the game act on the finished innings. The reset then clears the cut scene
        // manager, as AutoPlayInnings does, so the next innings or the summary is reached without
        // waiting on a cut scene.
        Engine.RunFrames(1);
        CutSceneManager.csm.resetCutScenesAndManager(true);
    }

    // The summary's next button through the scorecards, back to the main menu.
    static void BackToMenu()
    {
        // Each press of next moves the summary on by one screen; there are at most five presses,
        // and the loop stops as soon as the scene is no longer the match.
        for (int i = 0; i < 5 && Engine.ActiveScene == "GameSceneG"; i++)
            MatchSummary.ms.nextButton();
        // Waiting for LoadGameMenu.instance as well as the scene name makes sure the menu object
        // exists before callers press its buttons.
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadGameMenu.instance != null, 100);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        // The extra frame lets the menu's objects finish starting up before the caller's next
        // commands run.
        Engine.RunFrames(1);
    }

    // The user bats first, then bowls the other side out short of his total: a win, and back to the menu.
    static void WinAndBackToMenu()
    {
        // With the user batting first, AllOut(1) leaves 1 for 10 and AllOut(0) bowls the opponent
        // out for 0, so 1 beats 0 and the summary reads WON.
        StartMatch(userBats: true);
        AllOut(1);
        AllOut(0);
        Assert.Equal("WON", MatchSummary.ms.result);
        BackToMenu();
    }

    // ---------- tournament ----------

    [Fact]
    public void TournamentFromTheMenu_ResultInTheTable_NextFixtureSimulated_LockedCardExplains()
    {
        BootToMenu();
        // The player is marked as past the tutorial, as OpenMatch does for a returning player, so
        // the menu's normal flow runs.
        Prefences.p.IsFTUE = false;
        Run("frames 1", "call LoadGameMenu.TournamentModeButton", "frames 1");
        List<Tournament> cards = TournamentScrollView.instance.tempTournaments;
        // On a fresh save only the first tournament can be played.
        Assert.Equal(("PLAY", "LOCKED"), (cards[0].statusText.text, cards[1].statusText.text));
        // Tapping a locked card opens its preview with the card's description instead of a
        // tournament.
        cards[1].selectButton.onClick.Invoke();
        Assert.True(TournamentScrollView.instance.tournametPreview.gameObject.activeSelf);
        Assert.Equal(cards[1].description, TournamentScrollView.instance.tournametPreview.descriptionText.text);

        // Opening the first card creates the tournament config with a user team chosen from the
        // team list.
        cards[0].selectButton.onClick.Invoke();
        // The team list's scroll button moves the choice on to the next team.
        string first = TournamentManager.instance.currentTournamentConfig.userTeam.teamName;
        // The scroll button moves the choice on to the next team, and twenty frames let the list
        // settle before the choice is read.
        Run("frames 1", "call TournamentTeamSelectionScreen.scrollDownBtn", "frames 20");
        CurrentTournamentConfig cfg = TournamentManager.instance.currentTournamentConfig;
        // The user's team is kept by name because its points row is looked up by name once the
        // menu is reopened.
        string user = cfg.userTeam.teamName;
        Assert.NotEqual(first, user);
        Run("call TournamentTeamSelectionScreen.overLayout.ButtonClick 0", "call TournamentTeamSelectionScreen.next", "frames 1");
        // Single throws unless exactly one match view is active, which is the user's first
        // playable match.
        TournamentMatchSelectionScrollView.instance.matchViews.Single(v => v.isMatchActive).btn.onClick.Invoke();
        SquadStadiumAndMatch();
        // Overs index 0 on the tournament screen gives a 2-over match.
        Assert.Equal(2, Match.mmd.noOfOvers);
        WinAndBackToMenu();

        // Reopening tournament mode reads the tournament back from storage and rebuilds the match
        // list after the match.
        Run("call LoadGameMenu.TournamentModeButton", "frames 1");
        cfg = TournamentManager.instance.currentTournamentConfig;
        TeamPointData row = cfg.teamPoints.Single(p => p.teamName == user);
        // One match played and won gives two points.
        Assert.Equal((1, 1, 2), (row.matchesPlayed, row.matchesWon, row.teamPoints));
        // The win was 1 run scored against 0 conceded, so the net run rate is above zero.
        Assert.True(row.netRunRate > 0);
        // Confirming the stadium without choosing one records the first entry of allStadiums.
        Assert.Equal(StadiumName.allStadiums[0].name, cfg.selectedStadiumName.name);

        // The user's next match: the other teams' fixture before it is played out as it starts.
        TournamentMatch next = TournamentMatchSelectionScrollView.instance.matchViews.Single(v => v.isMatchActive);
        // Takes the latest fixture without the user before the user's next match. For example, if
        // next.index is 3 and fixture 2 has no user team, before is 2; Last throws if every
        // earlier fixture is the user's.
        int before = Enumerable.Range(0, next.index).Last(i => !cfg.isUserMatch(cfg.matcheData[i]));
        Assert.False(cfg.matcheData[before].isMatchCompleted);
        // Tapping the user's match card simulates the earlier fixtures, which completes the one
        // just checked and gives it a winner.
        next.btn.onClick.Invoke();
        Assert.True(cfg.matcheData[before].isMatchCompleted);
        Assert.NotNull(cfg.matcheData[before].winningTeam);
    }

    [Fact]
    public void Tournament_FixturesGroupsPointsAndSimulatedAiMatch()
    {
        BootToMenu();
        // Cards is called before allTournamentsConfig is read, so the configs exist once the
        // tournament screen has opened.
        Tournament[] cards = Cards();
        string[] names = TournamentManager.instance.allTournamentsConfig.Select(c => c.name).ToArray();
        Assert.Contains("ASIAN CUP", names);
        Assert.Contains("INDIA T20 LEAGUE", names);
        Assert.Equal("PLAY", cards[0].statusText.text);
        Assert.Equal("LOCKED", cards[1].statusText.text);

        // The first tournament has two groups of three teams; a single round robin in each gives 3
        // + 3 = 6 fixtures.
        CurrentTournamentConfig cfg = Open(cards[0]);
        Assert.Equal(2, cfg.tournamentPoolGroup.Length);
        Assert.All(cfg.tournamentPoolGroup, g => Assert.Equal(3, g.teams.Count));
        Assert.Equal(6, cfg.matcheData.Count);

        TournamentMatchSelectionScrollView list = TournamentMatchSelectionScrollView.instance;
        Assert.Equal(6, list.matchViews.Count);
        // Assert.Single with a predicate also returns the one active view, which must be a user
        // match.
        TournamentMatch open = Assert.Single(list.matchViews, v => v.isMatchActive);
        Assert.True(open.isUserMatch);
        // Every later user match stays locked until the earlier ones are played.
        Assert.All(list.matchViews.Where(v => v.isUserMatch && v != open), v => Assert.False(v.isMatchUnlocked));

        // The other teams' matches before the user's are simulated when it starts.
        int next = open.index;
        // The simulation is called directly here, as the match card's tap would call it.
        cfg.simulateMatchesBefore(next);
        // Only fixtures without the user are checked, because user fixtures are never simulated.
        for (int i = 0; i < next; i++)
            if (!cfg.isUserMatch(cfg.matcheData[i]))
            {
                Assert.True(cfg.matcheData[i].isMatchCompleted);
                Assert.NotNull(cfg.matcheData[i].winningTeam);
            }

        cfg.currentMatchIndex = next;
        // A win with 120 scored against 100 conceded off 60 balls each gives a net run rate of
        // 120/60 - 100/60, about 0.333 to three places.
        cfg.setUserMatchResult(false, true, new RunRateInfo(100, 120, 60, 60));
        // UpdatePointsTable rebuilds the table's rows from the config's current results.
        list.UpdatePointsTable();
        TeamPointData ind = cfg.teamPoints.Single(p => p.teamName == cfg.userTeam.teamName);
        Assert.Equal(1, ind.matchesPlayed);
        Assert.Equal(1, ind.matchesWon);
        Assert.Equal(2, ind.teamPoints);
        Assert.Equal(Math.Round(120 / 60.0 - 100 / 60.0, 3), ind.netRunRate, 3);
        int completed = cfg.matcheData.Count(m => m.isMatchCompleted);
        // Each completed match gives out two points in total, either 2 and 0 for a win or 1 and 1
        // for a tie, so the sum is twice the number of completed matches.
        Assert.Equal(2 * completed, cfg.teamPoints.Sum(p => p.teamPoints));
        // One frame lets row objects replaced by UpdatePointsTable be destroyed, since Unity
        // destroys objects at the end of a frame, before the children are counted.
        Engine.RunFrames(1);
        Assert.Equal(cfg.teamPoints.Count, list.PoolContent.transform.childCount);
    }

    [Fact]
    public void RoundRobin_EveryPairMeetsPairMatchCountTimes_HomeSideChanging()
    {
        // MatchFixture is built straight from a list of GroupTeam objects, so this test needs no
        // boot.
        var teams = new[] { "A", "B", "C", "D" }.Select(n => new GroupTeam(n)).ToList();
        // The last argument is the pair match count: with 1, four teams give 4 * 3 / 2 = 6
        // fixtures.
        MatchFixture once = new MatchFixture(teams, 0, 1);
        Assert.Equal(6, once.matcheData.Count);
        // The first round has every team once.
        Assert.Equal(4, once.matcheData.Take(2).SelectMany(m => new[] { m.TeamA.teamName, m.TeamB.teamName }).Distinct().Count());

        // With a pair match count of 2, every pair meets twice, giving 12 fixtures.
        MatchFixture twice = new MatchFixture(teams, 0, 2);
        Assert.Equal(12, twice.matcheData.Count);
        // The two names are sorted before joining, so "A v B" and "B v A" fall into one group.
        foreach (var pair in twice.matcheData.GroupBy(m => string.Join("", new[] { m.TeamA.teamName, m.TeamB.teamName }.OrderBy(x => x))))
        {
            Assert.Equal(2, pair.Count());
            // In each pair, the first and last meetings have different home sides (TeamA).
            Assert.NotEqual(pair.First().TeamA.teamName, pair.Last().TeamA.teamName);
        }

        // An odd count still gives every pair one meeting: three teams give 3 * 2 / 2 = 3
        // fixtures.
        MatchFixture odd = new MatchFixture(teams.Take(3).ToList(), 0, 1);
        Assert.Equal(3, odd.matcheData.Count);
    }

    [Fact]
    public void Points_WinTwoTieOneLossNone_RankedByPoints_NetRunRatePerBall()
    {
        BootToMenu();
        CurrentTournamentConfig cfg = Open(Cards()[0]);
        // Group 0 holds three teams, as the fixtures test asserts.
        Group a = cfg.tournamentPoolGroup[0];
        string[] t = a.teams.Select(x => x.teamName).ToArray();
        // Between finds the fixture between two teams whichever of them is TeamA.
        MatchData Between(string x, string y) => cfg.matcheData.First(m => (m.TeamA.teamName == x && m.TeamB.teamName == y) || (m.TeamA.teamName == y && m.TeamB.teamName == x));
        void Result(string winner, string loser, bool tie, RunRateInfo winnerRates)
        {
            MatchData m = Between(winner, loser);
            // The winner's figures are given from the winner's side; when the winner is TeamB,
            // getRunRateInfoForOpponent turns them into TeamA's side first.
            bool winnerIsA = m.TeamA.teamName == winner;
            RunRateInfo rA = winnerIsA ? winnerRates : RunRateInfo.getRunRateInfoForOpponent(winnerRates);
            // The completed flag is set by hand because setResult is called directly rather than
            // through a simulated match.
            m.isMatchCompleted = true;
            m.setResult(tie, winnerIsA, m.TeamA.getTeam(), m.TeamB.getTeam(), rA, RunRateInfo.getRunRateInfoForOpponent(rA));
        }
        // t0 beats t1 (180 for 150 off 120 balls each), t1 ties t2, t2 beats t0 (160 for 140).
        Result(t[0], t[1], false, new RunRateInfo(150, 180, 120, 120));
        // A tie at 170 runs each, off 120 balls.
        Result(t[1], t[2], true, new RunRateInfo(170, 170, 120, 120));
        // t2 beats t0 by 160 runs to 140.
        Result(t[2], t[0], false, new RunRateInfo(140, 160, 120, 120));

        GroupTeam s0 = Standing(cfg, t[0]), s1 = Standing(cfg, t[1]), s2 = Standing(cfg, t[2]);
        // t0 has one win and one loss for 2 points, t1 one loss and one tie for 1, and t2 one win
        // and one tie for 3.
        Assert.Equal((2, 1, 1, 0, 2), (s0.played, s0.wins, s0.losses, s0.ties, s0.points));
        Assert.Equal((2, 0, 1, 1, 1), (s1.played, s1.wins, s1.losses, s1.ties, s1.points));
        Assert.Equal((2, 1, 0, 1, 3), (s2.played, s2.wins, s2.losses, s2.ties, s2.points));
        // t0 scored 180 + 140 = 320 and conceded 150 + 160 = 310, each over 240 balls, so its net
        // run rate is 10/240, about 0.042.
        Assert.Equal(Math.Round((180 + 140) / 240.0 - (150 + 160) / 240.0, 3), s0.nrr, 3);
        // The group is refreshed again before ranking so that getTeamRanked sees the three
        // results.
        a.updateAllValues();
        // The ranking is by points: t2 with 3, then t0 with 2, then t1 with 1 last.
        Assert.Equal(t[2], a.getTeamRanked(0).teamName);
        Assert.Equal(t[1], a.getTeamRanked(2).teamName);
    }

    [Fact]
    public void Stages_GroupsSendBestTwoToSemis_WinnersToFinal_FinalFromTheMenu_CupAndManOfTournament()
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        // Seed 7 fixes the simulated results, so the same teams reach the semis on every run.
        UnityEngine.Random.InitState(7);
        TournamentManager tm = TournamentManager.instance;
        CurrentTournamentConfig cfg = Open(Cards()[0]);
        string user = cfg.userTeam.teamName;
        // The user wins every group and semi match, and the loop stops before the final.
        PlayOut(cfg, true, toTheFinal: true);
        // Saving lets the tournament screen read the run back when the menu reopens it.
        tm.saveCurrentTournamentConfig();

        // The final is played as the game plays it: the saved cup opened from the menu, the match, the return to the menu.
        Run("call LoadGameMenu.TournamentModeButton", "frames 1");
        // The final is the only active match view once the semis are over.
        TournamentMatch final = TournamentMatchSelectionScrollView.instance.matchViews.Single(v => v.isMatchActive);
        Assert.Equal("FINAL", tm.currentTournamentConfig.getStageName(final.index));
        final.btn.onClick.Invoke();
        SquadStadiumAndMatch();
        WinAndBackToMenu();
        Run("call LoadGameMenu.TournamentModeButton", "frames 1");
        // After the cup is won, the first card reads PLAY AGAIN and the second is unlocked.
        Assert.Equal(("PLAY AGAIN", "PLAY"), (TournamentScrollView.instance.tempTournaments[0].statusText.text, TournamentScrollView.instance.tempTournaments[1].statusText.text));
        // The command runner picks card 0 by index and taps it to show the finished tournament's
        // result text.
        Run("call Tournament[0].selectButton.onClick.Invoke", "frames 1");
        cfg = tm.currentTournamentConfig;
        Assert.StartsWith(user + " WON THE ASIAN CUP\nMAN OF THE TOURNAMENT: Player ", TournamentMatchSelectionScrollView.instance.resultText.text);

        // The match count equals all the matches held: group fixtures, both semis and the final.
        Assert.Equal(cfg.matchesCount, cfg.getAllMatches().Count);
        Assert.Equal(2, cfg.semiFinalMatcheData.Count);
        // Each group is refreshed before it is ranked, so the ranks include every group result.
        string A(int r) { Group g = cfg.tournamentPoolGroup[0]; g.updateAllValues(); return g.getTeamRanked(r).teamName; }
        string B(int r) { Group g = cfg.tournamentPoolGroup[1]; g.updateAllValues(); return g.getTeamRanked(r).teamName; }
        // The semis pair the winner of each group with the runner-up of the other: A first against
        // B second, then B first against A second.
        Assert.Equal((A(0), B(1)), (cfg.semiFinalMatcheData[0].TeamA.teamName, cfg.semiFinalMatcheData[0].TeamB.teamName));
        Assert.Equal((B(0), A(1)), (cfg.semiFinalMatcheData[1].TeamA.teamName, cfg.semiFinalMatcheData[1].TeamB.teamName));
        var semiWinners = cfg.semiFinalMatcheData.Select(m => m.winningTeam.teamName).ToList();
        // The final's two sides are the semi winners, in the order of the semis.
        Assert.Equal(semiWinners, new[] { cfg.finalMatcheData.TeamA.teamName, cfg.finalMatcheData.TeamB.teamName });
        Assert.True(cfg.isTournamentWon);
        Assert.True(tm.tournamentWonInLastMatch);
        // After a won cup the key named after the cup holds 0; the elimination test expects 1
        // there after a lost run.
        Assert.Equal(0, PlayerPrefs.GetInt("ASIAN CUP"));

        // Man of the tournament: the leader's points add up (50 + 40 beat a single 80), and another
        // player takes the lead only with more in one match than the leader's total, which is then
        // his; the stored points stay as they were.
        cfg.tournamentMatches = new List<TournamentMatchData>
        {
            new TournamentMatchData { momPLayerName = "X", momPoints = 50 },
            new TournamentMatchData { momPLayerName = "X", momPoints = 40 },
            new TournamentMatchData { momPLayerName = "Y", momPoints = 80 },
        };
        // X's two entries add to 50 + 40 = 90, which beats Y's single 80.
        Assert.Equal("X", tm.getManOfTheTournament());
        // Working out the total must not write it back into the stored entries.
        Assert.Equal(50, cfg.tournamentMatches[0].momPoints);
        cfg.tournamentMatches.Add(new TournamentMatchData { momPLayerName = "Z", momPoints = 95 });
        cfg.tournamentMatches.Add(new TournamentMatchData { momPLayerName = "W", momPoints = 92 });
        // Z's 95 in one match is more than X's 90, so Z leads with 95; W's 92 falls short of 95,
        // so Z keeps the lead.
        Assert.Equal("Z", tm.getManOfTheTournament());
    }

    [Fact]
    public void UserBeatenInTheGroups_IsOut_CupStillDecided_NextOpeningStartsAgain()
    {
        BootToMenu();
        // Seed 3 fixes the other teams' simulated results.
        UnityEngine.Random.InitState(3);
        CurrentTournamentConfig cfg = Open(Cards()[0]);
        // Losing every user match knocks the user out in the groups; PlayOut then stops because no
        // user match is left.
        PlayOut(cfg, false);

        Assert.True(cfg.isUserEliminated);
        Assert.False(cfg.isTournamentWon);
        // The final is still played out among the other teams.
        Assert.True(cfg.finalMatcheData.isMatchCompleted);
        Assert.Equal(1, PlayerPrefs.GetInt("ASIAN CUP"));
        // No semi includes the user's team.
        Assert.DoesNotContain(cfg.semiFinalMatcheData, m => cfg.isUserMatch(m));

        // A lost run is started afresh when the card is opened again.
        TournamentManager.instance.saveCurrentTournamentConfig();
        CurrentTournamentConfig again = Open(Cards()[0]);
        // The restart begins again at stage 1 with no fixture completed, and the cup's key goes
        // back to 0.
        Assert.Equal(1, again.currentStage);
        Assert.DoesNotContain(again.matcheData, m => m.isMatchCompleted);
        Assert.Equal(0, PlayerPrefs.GetInt("ASIAN CUP"));
    }

    [Fact]
    public void Unlocks_WinOpensTheNext_BoughtNextPassesItOn()
    {
        BootToMenu();
        Tournament[] cards = Cards();
        // On a fresh save only the first card is unlocked.
        Assert.True(cards[0].lockedUnlockedStatus);
        Assert.False(cards[1].lockedUnlockedStatus);
        Assert.False(cards[2].lockedUnlockedStatus);

        CurrentTournamentConfig cfg = Open(cards[0]);
        // The won flag is set directly instead of playing the cup; saving and reopening the cards
        // is enough to unlock the next one.
        cfg.isTournamentWon = true;
        TournamentManager.instance.saveCurrentTournamentConfig();
        cards = Cards();
        Assert.True(cards[1].lockedUnlockedStatus);
        Assert.False(cards[2].lockedUnlockedStatus);

        // A test purchase of the next cup's product marks that card as bought and unlocks the card
        // after it; the card beyond that stays locked.
        Prime31.GoogleIAB.TestCompletePurchase("com.nordaro.epiccricket.championscup");
        cards = Cards();
        Assert.True(cards[1].isPurchased);
        Assert.True(cards[2].lockedUnlockedStatus);
        Assert.False(cards[3].lockedUnlockedStatus);
    }

    // ---------- custom tour ----------

    [Fact]
    public void CustomTour_ResultsMoveTheSeriesOn_ForfeitScoresTheRestLost()
    {
        BootToMenu();
        Run("frames 1", "call LoadGameMenu.customTourButton false", "call TeamSelectionScreen.next");
        CustomTourManager ctm = CustomTourManager.ctm;
        // The stored total is read first, so the check compares the increase rather than an
        // absolute count.
        int odiWinsBefore = CustomTourManager.ctd.totalWinOneDaySeries;
        // With these arguments the series hold 3, 0 and 2 matches, as asserted below; the Test
        // series starts locked.
        ctm.setupSeriesSettings(0, -1, 1, true);
        CustomSeries odi = ctm.customTour.customSeries[0], t20 = ctm.customTour.customSeries[1], test = ctm.customTour.customSeries[2];
        Assert.Equal((3, 0, 2), (odi.totalMatches, t20.totalMatches, test.totalMatches));
        Assert.False(odi.isLocked);
        Assert.True(test.isLocked);

        bool[] wins = { true, false, true };
        // The results are win, loss, win; each result unlocks the series' next match.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(odi.seriesMatches[i].isLocked);
            odi.currentMatchIndex = i;
            // On this test's use of calculateResult, the second argument marks a tie and the third
            // a win.
            ctm.calculateResult(odi, false, wins[i]);
            if (i < 2) Assert.False(odi.seriesMatches[i + 1].isLocked);
        }
        Assert.True(odi.isCompleted);
        // Two wins against one loss take the ODI series, add one to the stored ODI total and
        // unlock the Test series.
        Assert.True(odi.isSeriestWon);
        Assert.Equal((2, 1), (odi.matchesWon, odi.matchesLose));
        Assert.Equal(odiWinsBefore + 1, CustomTourManager.ctd.totalWinOneDaySeries);
        Assert.False(test.isLocked);

        // Forfeit: the saved match of the tour goes and every match left is lost.
        ctm.selectedSeries = test;
        // A saved match is stored under the tour's key, so the forfeit can be seen to remove it.
        RSManager.Serialize(new RunRateInfo(1, 2, 3, 4), SaveMode.CustomTourMatchUniqueKey);
        ctm.deleteSeriesData(test);
        // Forfeiting first asks for confirmation in the modal panel, and pressing yes carries it
        // out.
        Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
        ModalPanel.Instance().yesButton.onClick.Invoke();
        Assert.True(test.isCompleted);
        Assert.True(test.isAbandoned);
        // Both Test matches count as lost; the tour is complete because the ODI series is done and
        // the T20 series is empty.
        Assert.Equal(2, test.matchesLose);
        Assert.All(test.seriesMatches, m => Assert.Equal("lose", m.result));
        Assert.True(ctm.customTour.isCompleted);
        Assert.False(RSManager.ContainsKey(SaveMode.CustomTourMatchUniqueKey));

        // The tour is saved and read back as it stands.
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomToursData>(PlayerPrefs.GetString("customtourdata"));
        // The stored JSON is read back with Newtonsoft to check that the ODI win and the forfeit
        // were saved.
        Assert.True(saved.customTour.customSeries[0].isSeriestWon);
        Assert.Equal(2, saved.customTour.customSeries[2].matchesLose);
    }

    // Stored tour data that no longer parses (a field changed shape between versions): the totals start over and results are still saved.
    [Fact]
    public void CustomTour_StoredDataThatDoesNotParse_TotalsStartOver_ResultsStillSaved()
    {
        // In the stored value customTour is a JSON array, which the tour data cannot be read from.
        const string stale = "{\"totalPlayedTours\":2,\"customTour\":[{}]}";
        PlayerPrefs.SetString("customtourdata", stale);
        // Clearing the static data makes the boot read the stored string again, as a new launch
        // would.
        CustomTourManager.ctd = null; // the program starts afresh, as on a new launch
        BootToMenu();
        Run("frames 1", "call LoadGameMenu.customTourButton false", "call TeamSelectionScreen.next");
        CustomTourManager ctm = CustomTourManager.ctm;
        // These arguments give the ODI series three matches, as the three results below need.
        ctm.setupSeriesSettings(0, -1, -1, true);
        CustomSeries odi = ctm.customTour.customSeries[0];
        // The first result is stored over the unreadable data; the series won counts in totals that start from zero.
        ctm.calculateResult(odi, false, true);
        Assert.NotEqual(stale, PlayerPrefs.GetString("customtourdata"));
        // Two more wins finish the series at 3 wins.
        for (int i = 1; i < 3; i++) { odi.currentMatchIndex = i; ctm.calculateResult(odi, false, true); }
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomToursData>(PlayerPrefs.GetString("customtourdata"));
        // The totals start from zero: one ODI series won, with three matches won in it.
        Assert.Equal((1, 3), (saved.totalWinOneDaySeries, saved.customTour.customSeries[0].matchesWon));
    }

    [Fact]
    public void SeriesRules_FirstNonEmptyOpens_TieWhenWinsEqualLosses_NextNonEmptyUnlocks()
    {
        BootToMenu();
        Run("frames 1", "call LoadGameMenu.customTourButton false", "call TeamSelectionScreen.next");
        CustomTourManager ctm = CustomTourManager.ctm;
        // The ODI series is empty, so the T20 series is the first with matches and opens; the Test
        // series stays locked.
        ctm.setupSeriesSettings(-1, 0, 0, true);
        CustomSeries odi = ctm.customTour.customSeries[0], t20 = ctm.customTour.customSeries[1], test = ctm.customTour.customSeries[2];
        Assert.Equal(0, odi.totalMatches);
        Assert.False(t20.isLocked);
        Assert.True(test.isLocked);

        // Won one, lost one, tied one: a tied series; the Test series opens.
        t20.currentMatchIndex = 0; ctm.calculateResult(t20, false, true);
        // The series goes win, loss, tie. One win against one loss makes a tied series, which is
        // not a won one.
        t20.currentMatchIndex = 1; ctm.calculateResult(t20, false, false);
        t20.currentMatchIndex = 2; ctm.calculateResult(t20, true, false);
        Assert.True(t20.isCompleted);
        Assert.True(t20.isSeriestTie);
        Assert.False(t20.isSeriestWon);
        // The tied series still unlocks the Test series, and the tour is not complete while that
        // series remains.
        Assert.False(test.isLocked);
        Assert.False(ctm.customTour.isCompleted);
    }

    [Fact]
    public void CustomTourFromTheMenu_OdiSeriesOfThree_MatchOneRecorded_TestSeriesLockedThenPlayable()
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        Run("frames 1", "call LoadGameMenu.customTourButton false");
        // The custom tour button opens at team selection when no tour is in progress.
        Assert.Same(LoadGameMenu.instance.teamSelectionScreen, CustomTourUI.instance.currentlyVisibleScreen);
        // Turning the T20 toggle off leaves an ODI series of 3 and an empty T20 series.
        Run("call TeamSelectionScreen.next", "set CustomTourSeriesSettings.t20Toggle.isOn false", "call CustomTourUI.goToTourDashBoard");
        CustomSeries odi = CustomTourManager.ctm.customTour.customSeries[0];
        Assert.Equal((3, 0), (odi.totalMatches, CustomTourManager.ctm.customTour.customSeries[1].totalMatches));
        Run("call CustomTourDashboard.onClickTestSeries");
        // Tapping the locked Test series shows a notification telling the player how to unlock it.
        Assert.Contains("to unlock", NotificationMessage.nm.messageText.text);

        // This opens the ODI series' first match card.
        Run("call CustomTourDashboard.onClickOdiSeries", "call CustomTourUI.loadMatchSelection", "frames 1", "call CustomTourMatch.btn.onClick.Invoke");
        SquadStadiumAndMatch();
        // An ODI is 50 overs.
        Assert.Equal(50, Match.mmd.noOfOvers);
        StartMatch(userBats: true);
        // With the user batting, the match is won 1 to 0.
        AllOut(1);
        AllOut(0);
        BackToMenu();
        // With a tour in progress, the button goes straight to match selection.
        Run("call LoadGameMenu.customTourButton false");
        odi = CustomTourManager.ctm.customTour.customSeries[0];
        Assert.Same(CustomTourUI.instance.matchSelectionScreen, CustomTourUI.instance.currentlyVisibleScreen);
        // The first match is stored as "won" and the second is unlocked.
        Assert.Equal(("won", 1, 0), (odi.seriesMatches[0].result, odi.matchesWon, odi.matchesLose));
        Assert.False(odi.seriesMatches[1].isLocked);

        // A new tour of a Test series alone: its first match starts.
        Run("call CustomTourUI.startNewTour", "frames 1", "call TeamSelectionScreen.next", "frames 1", "set CustomTourSeriesSettings.odiToggle.isOn false",
            "set CustomTourSeriesSettings.t20Toggle.isOn false", "call CustomTourUI.goToTourDashBoard", "frames 1", "call CustomTourDashboard.onClickTestSeries",
            "frames 1", "call CustomTourUI.loadMatchSelection", "frames 1", "call CustomTourMatch.btn.onClick.Invoke", "frames 1");
        // The new tour holds only a Test series, so the match opens in Test mode with that series
        // selected.
        SquadStadiumAndMatch();
        Assert.Equal(Mode.TEST, Match.mmd.gameMode.mode);
        Assert.Same(CustomTourManager.ctm.customTour.customSeries[2], CustomTourManager.ctm.selectedSeries);
    }

    // ---------- WTC ----------

    static void PlayUserSeries(WTCManager wm, WTCSeries s, bool win)
    {
        // The series is selected first because setMatchResult records the result for the selected
        // series.
        wm.wtcTour.selectedSeries = s;
        // The guard stops after ten results. On this test's use of setMatchResult, the arguments
        // are tie, draw and won.
        for (int guard = 0; guard < 10 && !s.isCompleted; guard++)
            wm.setMatchResult(false, false, win);
    }

    [Fact]
    public void WTC_SeriesListFormatsPointsTable_ProgressSavedAndReadBack()
    {
        // This test covers a new championship for IND, whose first series has three matches.
        BootToMenu();
        Prefences.p.IsFTUE = false;
        // A new championship for IND from the menu; the first series' format: three matches.
        Run("frames 1", "call LoadGameMenu.wtcButton IND", "frames 1", "call WTCSeriesSelectionUI.SwitchMatchListView", "call WTCSeriesUI.playButton.onClick.Invoke",
            "call WTCSeriesFormatSettings.matchesLayout.ButtonClick 1", "call WTCSeriesFormatSettings.GOTOMatchSelectionScreen");
        WTCManager wm = WTCManager.instance;
        int n = wm.wtcTeamNames.Length;
        // Each pair of teams plays one league series, plus one final: with 4 teams this would be 6
        // + 1 = 7.
        Assert.Equal(n * (n - 1) / 2 + 1, wm.wtcTour.wtcSeries.Count);
        WTCSeries first = wm.wtcTour.wtcSeries.First(s => s.teamA.teamName == "IND" || s.teamB.teamName == "IND");
        Assert.False(first.isLocked);
        // Every series before IND's first one is already completed when the championship starts.
        Assert.All(wm.wtcTour.wtcSeries.TakeWhile(s => s != first), s => Assert.True(s.isCompleted));
        Assert.Same(first, wm.wtcTour.selectedSeries);
        PlayUserSeries(wm, first, true);
        Assert.True(first.isSeriestWon);
        Assert.Equal("IND", first.winningTeam);
        WTCTeam ind = wm.wtcTour.wtcTeams.Single(t => t.teamName == "IND");
        // Three wins out of three give one series win and three times pointsForWin.
        Assert.Equal((3, 3, 1, 3 * WTCManager.pointsForWin), (ind.played, ind.wins, ind.seriesWins, ind.points));
        // Ranks run from 1 to n in list order, and points never rise further down the list.
        Assert.Equal(Enumerable.Range(1, n), wm.wtcTour.wtcTeams.Select(t => t.rank));
        Assert.True(wm.wtcTour.wtcTeams.Zip(wm.wtcTour.wtcTeams.Skip(1), (x, y) => x.points >= y.points).All(b => b));

        // The list and the table come up as the menu opens them again.
        Run("call LoadGameMenu.wtcButton IND", "frames 1");
        WTCSeriesSelectionUI ui = WTCSeriesSelectionUI.instance;
        // The points table has one row per team, and the top row shows the first team in the list.
        Assert.Equal(n, ui.PoolContent.transform.childCount);
        Assert.Equal(wm.wtcTour.wtcTeams[0].teamName, ui.PoolContent.transform.GetChild(0).GetComponent<WTCTeamPoints>().teanName.text);
        Transform last = ui.gridLayout.transform.GetChild(ui.gridLayout.transform.childCount - 1);
        // The last card is the final, whose sides are not known until the league ends, so it shows
        // TBD.
        Assert.Equal("TBD", last.GetComponent<WTCSeriesUI>().vsText.text);

        // Saved, then read back.
        wm.saveWtcTour(true);
        int progress = wm.wtcTour.progress;
        // This makes a copy of the saved JSON with progress lowered by one, to stand for an older
        // save.
        string older = PlayerPrefs.GetString(WTCManager.key).Replace("\"progress\":" + progress, "\"progress\":" + (progress - 1));
        // A fresh tour object is used so that loading has to restore everything from storage.
        wm.wtcTour = new WTCTour();
        wm.loadSavedTourData();
        Assert.True(wm.hasSaveData);
        Assert.Equal(progress, wm.wtcTour.progress);
        Assert.Equal(3 * WTCManager.pointsForWin, wm.wtcTour.wtcTeams.Single(t => t.teamName == "IND").points);
        // The selected series comes back as the same object as the list entry at its index, not a
        // separate copy.
        Assert.Same(wm.wtcTour.wtcSeries[first.seriesIndex], wm.wtcTour.selectedSeries);
        // An older progress value gives true and the current one gives false.
        Assert.True(wm.CheckProgressToReadOrWrite(older));
        Assert.False(wm.CheckProgressToReadOrWrite(PlayerPrefs.GetString(WTCManager.key)));
    }

    [Fact]
    public void WTCRules_TieAndDrawPoints_LeagueTopTwoMeetInTheFinal()
    {
        BootToMenu();
        // Seed 11 fixes the simulated series results.
        UnityEngine.Random.InitState(11);
        WTCManager wm = WTCManager.instance;
        // The tour is started directly rather than through the menu.
        wm.startNewTour("IND");
        WTCSeries first = wm.wtcTour.wtcSeries.First(s => !s.isLocked && s.isUserSeries);
        wm.wtcTour.selectedSeries = first;
        WTCTeam ind = wm.wtcTour.wtcTeams.Single(t => t.teamName == "IND");
        // On this test's use of setMatchResult, a tie is the first argument and a draw the second.
        wm.setMatchResult(true, false, false);
        Assert.Equal((1, WTCManager.pointsForTie), (ind.ties, ind.points));
        wm.setMatchResult(false, true, false);
        Assert.Equal(WTCManager.pointsForTie + WTCManager.pointsForDraw, ind.points);
        // The series is complete after these two results and is marked a tie.
        Assert.True(first.isCompleted);
        Assert.True(first.isSeriestTie);

        // The user wins every other series: the league ends with IND on top and in the final.
        for (int guard = 0; guard < 20; guard++)
        {
            // The final, the last series, is left out here. Every unfinished league series must be
            // the user's, since the others are simulated.
            WTCSeries s = wm.wtcTour.wtcSeries.Take(wm.wtcTour.wtcSeries.Count - 1).FirstOrDefault(x => !x.isCompleted);
            if (s == null) break;
            Assert.True(s.isUserSeries);
            PlayUserSeries(wm, s, true);
        }
        WTCSeries final = wm.wtcTour.wtcSeries.Last();
        // The final is between the top two of the table.
        Assert.Equal(wm.wtcTour.wtcTeams[0].teamName, final.teamA.teamName);
        Assert.Equal(wm.wtcTour.wtcTeams[1].teamName, final.teamB.teamName);
        Assert.Equal("IND", wm.wtcTour.wtcTeams[0].teamName);
        // Winning the final completes the tour.
        PlayUserSeries(wm, final, true);
        Assert.True(wm.wtcTour.isTourCompleted);
        Assert.Equal("IND", final.winningTeam);
    }

    [Fact]
    public void WtcFromTheMenu_MatchMovesProgressAndTable_LockedSeriesShut()
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        Run("frames 1", "call LoadGameMenu.wtcButton IND", "frames 1", "call WTCSeriesSelectionUI.SwitchMatchListView");
        WTCSeriesUI[] mine = WTCSeriesSelectionUI.instance.scrollContent.GetComponentsInChildren<WTCSeriesUI>();
        Assert.Equal("PLAY", mine[0].seriesStatusText.text);
        Assert.All(mine.Skip(1), c => Assert.Equal("LOCKED", c.seriesStatusText.text));
        Assert.False(mine[1].playButton.gameObject.activeSelf);

        Run("call WTCSeriesUI.playButton.onClick.Invoke", "call WTCSeriesFormatSettings.matchesLayout.ButtonClick 0",
            "call WTCSeriesFormatSettings.GOTOMatchSelectionScreen", "call WTCScreensHandler.PlayCurrentMatch");
        SquadStadiumAndMatch();
        string opponent = Match.mmd.opponentTeam.teamName;
        int progress = WTCManager.instance.wtcTour.progress;
        int opponentPoints = WTCManager.instance.wtcTour.wtcTeams.Single(t => t.teamName == opponent).points;
        StartMatch(userBats: true);
        AllOut(1);
        AllOut(2);
        AllOut(0);
        Assert.Equal("LOST", MatchSummary.ms.result);
        BackToMenu();

        Run("call LoadGameMenu.wtcButton IND");
        WTCTour tour = WTCManager.instance.wtcTour;
        Assert.Equal(progress + 1, tour.progress);
        WTCTeam ind = tour.wtcTeams.Single(t => t.teamName == "IND");
        Assert.Equal((1, 1, 0), (ind.played, ind.losses, ind.points));
        Assert.Equal(opponentPoints + WTCManager.pointsForWin, tour.wtcTeams.Single(t => t.teamName == opponent).points);
        Assert.False(tour.selectedSeries.seriesMatches[1].isLocked);
        Assert.Equal(tour.wtcTeams.Count, WTCSeriesSelectionUI.instance.PoolContent.transform.childCount);
    }

    // ---------- live events ----------

    [Fact]
    public async Task LiveSchedule_FetchedFromServer_AvailableOrExpiredAgainstServerTime()
    {
        var server = await GameServerStandIn.StartAsync();
        try
        {
            BootToMenu();
            LiveSeriesData lsd = LiveSeriesData.instance;
            // This waits up to 30 seconds, running frames while the server answers on its own
            // thread.
            RunUntil(() => lsd.isEventsDataAvailable, "the live schedule");
            // The time reported by the server must be within two minutes of local time.
            Assert.True((DateTime.Now - lsd.serverDateTime).Duration() < TimeSpan.FromMinutes(2));
            Match_local[] matches = lsd.allLiveEventInfo[0].Matches;
            Assert.Equal((true, false), (matches[0].isExpired, matches[0].isAvailable));
            Assert.Equal((false, true), (matches[1].isExpired, matches[1].isAvailable));
            Assert.Equal((false, false), (matches[2].isExpired, matches[2].isAvailable));

            // The special events: asked for when their screen opens.
            Run("frames 1", "call LoadGameMenu.splLiveModeButton");
            RunUntil(() => SplLiveSeriesData.instance.isSplEventsDataAvailable, "the special schedule");
            Run("frames 1");
            // Each line of the match list shows one match's state, in schedule order.
            Assert.Contains("EXPIRED", SplLiveSeriesUI.instance.matchListText.text.Split('\n')[0]);
            Assert.Contains("LIVE", SplLiveSeriesUI.instance.matchListText.text.Split('\n')[1]);

            Run("call LoadGameMenu.liveModeButton");
            LiveEventsUI ui = LiveEventsUI.instance;
            string[] lines = ui.matchListText.text.Split('\n');
            Assert.Contains("EXPIRED", lines[0]);
            Assert.Contains("LIVE", lines[1]);
            Assert.Contains("STARTS IN", lines[2]);
            // The match button shows the upcoming match and its countdown.
            Assert.Equal(matches[2].Team1 + " v " + matches[2].Team2, LiveButtonData.instance.teamsText.text);
            Assert.StartsWith("STARTS IN", LiveButtonData.instance.statusText.text);

            // Four hours on the server's clock (one minute a timer tick): the live match has expired.
            MLTimer.instance.award(240, false);
            Assert.True(matches[1].isExpired);
            Assert.Contains("EXPIRED", ui.matchListText.text.Split('\n')[1]);

            // The server's time, as the timer asks for it when the app is back in the foreground.
            DateTime fixedNow = new DateTime(2030, 5, 6, 16, 7, 59);
            // The server's clock is pinned so the reply can be checked exactly.
            GameServer.Server.LiveNow = () => fixedNow;
            try
            {
                // Resuming the app makes the timer ask the server for its time again.
                Engine.SendApplicationMessage("OnApplicationPause", false);
                // The seconds are dropped when the time is stored, so :59 is read back as :00.
                RunUntil(() => lsd.serverDateTime == new DateTime(2030, 5, 6, 16, 7, 0), "the server's time");
                // The time since the last request resets to zero once a reply arrives.
                Assert.Equal(TimeSpan.Zero, lsd.timeSinceLastRequest);
            }
            finally { GameServer.Server.LiveNow = () => DateTime.Now; }

            // A second splash scene's timer gives way to the one that runs on.
            MLTimer timer = MLTimer.instance;
            // Loading the splash scene again creates a second timer; the first one stays the
            // instance.
            Run("scene splashCricket", "frames 1");
            // Unity's bool conversion is false for a destroyed object, so this checks that the
            // timer is still alive.
            Assert.True(MLTimer.instance);
            Assert.Same(timer, MLTimer.instance);
        }
        finally
        {
            // Stopping in finally restores the previous GAME_SERVER_URL even when a test step
            // fails.
            await server.StopAsync();
        }
    }

    [Fact]
    public async Task LiveAndSpecialLiveMatchesFromTheMenu_EachSavesItsOwnResult_UpcomingRefused()
    {
        var server = await GameServerStandIn.StartAsync();
        try
        {
            BootToMenu();
            Prefences.p.IsFTUE = false;
            RunUntil(() => LiveSeriesData.instance.isEventsDataAvailable, "the live schedule");
            // Match 2 has not started yet, so playing it is refused with a message.
            Run("frames 1", "call LoadGameMenu.liveModeButton", "call LiveEventsUI.selectMatch 2", "call LiveEventsUI.playSelectedMatch");
            Assert.Equal("This match is not live yet.", ModalPanel.Instance().question.text);
            ModalPanel.Instance().ClosePanel();
            // Match 1 is live; its path passes through the game settings screen.
            Run("call LiveEventsUI.selectMatch 1", "call LiveEventsUI.playSelectedMatch", "frames 1");
            SquadStadiumAndMatch("call LoadGameMenu.gameSettingNext");
            StartMatch(userBats: true);
            // The user bats first and wins 1 to 0.
            AllOut(1);
            AllOut(0);
            BackToMenu();

            Run("call LoadGameMenu.splLiveModeButton");
            RunUntil(() => SplLiveSeriesData.instance.isSplEventsDataAvailable, "the special schedule");
            Run("frames 1");
            Assert.Equal("ASIA SPECIAL CUP", SplLiveSeriesUI.instance.seriesNameText.text);
            Run("call SplLiveSeriesUI.selectMatch 1", "call SplLiveSeriesUI.playSelectedMatch", "frames 1");
            SquadStadiumAndMatch("call LoadGameMenu.gameSettingNext");
            StartMatch(userBats: true);
            // Both sides score 1, so the special match is a tie.
            AllOut(1);
            AllOut(1);
            BackToMenu();

            LiveSeriesData live = LiveSeriesData.instance;
            SplLiveSeriesData spl = SplLiveSeriesData.instance;
            // Each mode stores its own result, looked up by event name and match name.
            Assert.Equal("WON", live.getLiveGameResult(live.allLiveEventInfo[0].name, live.allLiveEventInfo[0].Matches[1].Name));
            Assert.Equal("TIE", spl.getLiveGameResult(spl.allSplLiveEventInfo[0].name, spl.allSplLiveEventInfo[0].Matches[1].Name));
        }
        finally
        {
            await server.StopAsync();
        }
    }

    // ---------- save and resume ----------

    // A custom tour's first ODI from the menu, left for the menu by the pause screen after its first innings (the match is
    // saved as the second starts), then the custom tour again: its match card offers the match. Gives the saved summary.
    static CustomTourMatch SavedTourMatch(out string saved)
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        Run("frames 1", "call LoadGameMenu.customTourButton false", "call TeamSelectionScreen.next", "call CustomTourUI.goToTourDashBoard",
            "call CustomTourDashboard.onClickOdiSeries", "call CustomTourUI.loadMatchSelection", "frames 1", "call CustomTourMatch.btn.onClick.Invoke");
        SquadStadiumAndMatch();
        StartMatch(userBats: true);
        // Ending the first innings at 1 for 10 starts the second innings, and the match is saved
        // then.
        AllOut(1);
        Match m = Match.mmd;
        // This is the summary the resume prompt is expected to contain: the second innings has not
        // scored yet, and the target is set.
        saved = m.opponentTeam.teamName + " v " + m.yourTeam.teamName + " : " + m.opponentTeam.teamName + " 0/0 (TRG :" + m.target + ")";
        // Leaving through the pause menu keeps the saved match.
        Run("call PauseMenu.pauseBtn", "call PauseMenu.mainMenuBtn false");
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadGameMenu.instance != null, 50);
        Run("frames 1", "call LoadGameMenu.customTourButton false", "frames 1");
        // The first match card of the tour is the saved one.
        CustomTourMatch card = CustomTourMatchSelection.instance.gridLayout.GetComponentsInChildren<CustomTourMatch>()[0];
        Assert.Equal("RESUME", card.statusText.text);
        return card;
    }

    [Fact]
    public void SavedMatch_OfferedForResume_AndResumed()
    {
        CustomTourMatch card = SavedTourMatch(out string saved);
        // Tapping the card asks whether to resume the saved match.
        card.btn.onClick.Invoke();
        ModalPanel mp = ModalPanel.Instance();
        Assert.True(mp.modalPanelObject.activeSelf);
        Assert.Contains(saved, mp.question.text);

        // Pressing yes puts the game into save mode and loads the stored match.
        mp.yesButton.onClick.Invoke();
        Assert.True(SaveMode.instance.isUserPlayingSaveMode);
        // The match scene takes the saved match back: its second innings, after the first's 1 for 10.
        RunUntil(() => Engine.ActiveScene == "GameSceneG" && GameManager.gm.currentState == GameManager.matchRunning, 300);
        Innings first = Match.mmd.allInnings[0];
        // The match picks up in innings index 1, after a first innings of 1 for 10.
        Assert.Equal((1, 1, 10), (Match.mmd.currentInnings.inningIndex, first.overManager.totalRuns, first.wicketsFallen));
        Assert.Contains("(TRG :" + Match.mmd.target + ")", saved);
    }

    [Fact]
    public void SavedMatch_Discarded_NewMatchStartsInItsPlace()
    {
        CustomTourMatch card = SavedTourMatch(out _);
        card.btn.onClick.Invoke();
        // Pressing no discards the saved match: the store entry and its two PlayerPrefs keys go.
        ModalPanel.Instance().noButton.onClick.Invoke();
        Assert.False(RSManager.ContainsKey(SaveMode.CustomTourMatchUniqueKey));
        Assert.False(PlayerPrefs.HasKey(SaveMode.CustomTourMatchUniqueKey + "_info"));
        Assert.False(PlayerPrefs.HasKey(SaveMode.CustomTourMatchUniqueKey + "_versionnumber"));
        Assert.False(SaveMode.instance.isUserPlayingSaveMode);
        // The new match is set up from the series, the tour's teams again, and starts from its stadium and toss.
        Assert.Equal(CustomTourManager.ctm.customTour.yourTeam, Match.mmd.yourTeam.teamName);
        Assert.Same(CustomTourManager.ctm.selectedSeries.gameMode, Match.mmd.gameMode);
        Assert.True(CustomTourManager.ctm.selectedSeries.seriesMatches[0].isActive);
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 300);
        // The new match starts from its first innings.
        Assert.Equal(0, StartMatch(userBats: true).inningIndex);
    }

    [Fact]
    public void SavedStore_KeepsSharedObjectsShared_AndSkipsEngineObjects()
    {
        // The same object is added twice, so the store must keep the two references shared.
        var shared = new RunRateInfo(1, 2, 3, 4);
        var pair = new List<RunRateInfo> { shared, shared };
        RSManager.Serialize(pair, "pair");
        var back = RSManager.Deserialize<List<RunRateInfo>>("pair");
        // After reading back, both entries are the same object rather than two copies.
        Assert.Same(back[0], back[1]);
        // The second constructor argument is the runs scored.
        Assert.Equal(2f, back[0].runsScored);
        RSManager.Remove("pair");
        Assert.False(RSManager.ContainsKey("pair"));
        // Once the key is removed, reading it gives null.
        Assert.Null(RSManager.Deserialize<List<RunRateInfo>>("pair"));
    }
}
