using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nakama;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Multiplayer tournaments over the Nakama stand-in, then the rules they rest on.
public class NakamaTests : GameTest
{
    public NakamaTests()
    {
        NakamaServer.Reset();
        PlayerPrefs.DeleteAll();
    }

    // A client of the stand-in server logged in by a device id, its socket connected (callbacks run by Pump).
    static NManagedClient Connect(string deviceId)
    {
        var client = new NManagedClient(new NClient.Builder("defaultkey").Build());
        INSession session = null;
        client.Register(NAuthenticateMessage.Device(deviceId), s => session = s, e => { });
        client.ExecuteActions();
        client.Connect(session, ok => Assert.True(ok));
        client.ExecuteActions();
        return client;
    }

    static string UserIdOf(NManagedClient client)
    {
        string id = null;
        client.Send(NSelfFetchMessage.Default(), self => id = self.Id, e => { });
        client.ExecuteActions();
        return id;
    }

    static List<string> BotIds(NManagedClient client)
    {
        List<string> ids = null;
        DataStorage.fetchBotsProfiles(client, p => ids = p.bots.Select(b => b.user_id).ToList(), e => { });
        client.ExecuteActions();
        return ids;
    }

    static T Call<T>(NManagedClient client, Action<Action<T>, Action<INError>> rpc, out INError error)
    {
        T reply = default(T);
        INError err = null;
        rpc(r => reply = r, e => err = e);
        client.ExecuteActions();
        error = err;
        return reply;
    }

    static long Coins(NManagedClient client, string userId)
    {
        string coins = null;
        DataStorage.fetchWallet(client, userId, c => coins = c, e => { });
        client.ExecuteActions();
        return long.Parse(coins);
    }

    static PostToLeaderboard Result(MpTournament t, MpMatch m, int runs, int balls, int runsAgainst, int ballsAgainst)
    {
        return new PostToLeaderboard
        {
            tournament_id = t.tournament_id, match_id = m.match_id, user_runs_scored = runs, user_balls_delivered = balls, ai_runs_scored = runsAgainst,
            ai_balls_delivered = ballsAgainst, result = runs > runsAgainst ? "win" : runs < runsAgainst ? "lose" : "tie"
        };
    }

    // ---- the job ----
    [Fact]
    public void DashboardLogsInJoinsTablesFilledWithBotsSellsCoinsUnpaidAndGoesBackToTheMenuWhenDisconnected()
    {
        BootToMenu();
        int errorsBefore = Debug.Errors.Count;

        // Logged in by the device id: a new account with the starting wallet.
        var dashboard = LoadMPDashBoardScreen.instance;
        dashboard.show(true);
        Engine.RunFrames(10);
        var mgr = NkSessionMgr.mgr;
        Assert.NotNull(mgr._session);
        Assert.Contains(SystemInfo.deviceUniqueIdentifier, NakamaServer.Instance.FindUser(mgr.userId).Devices);
        Assert.Equal(GameModule.StartingCoins.ToString(), dashboard.walletText.text);
        Assert.False(string.IsNullOrEmpty(mgr.profile.team_name));

        // The rooms: one the wallet can't pay for is locked, and tapping it offers the store, whose coin packs stay unpaid.
        dashboard.joinRoomBtn();
        Engine.RunFrames(3);
        var rooms = MPRoomScrollView.instance.items;
        Assert.Equal(new[] { "CLASSIC CHALLENGE", "ELITE CHALLENGE", "GRAND CHALLENGE" }, rooms.Select(r => r.roomName).ToArray());
        Assert.Equal(new[] { "JOIN", "JOIN", "LOCKED" }, rooms.Select(r => r.texts[3].text).ToArray());
        rooms[2].joinRoomBtn.onClick.Invoke();
        Assert.Contains("sufficient coins", ModalPanel.Instance().question.text);
        ModalPanel.Instance().yesButton.onClick.Invoke();
        Engine.RunFrames(2);
        var packs = StoreScrollView.instance.horizontalLayout.GetComponentsInChildren<IAPStoreItem>();
        Assert.Equal(new[] { "Pile of Coins", "Bundle of Coins", "Bag of Coins" }, packs.Select(p => p.texts[0].text).ToArray());
        Assert.Equal("5000 COINS", packs[0].texts[1].text);
        packs[0].buyButton.onClick.Invoke();
        Engine.RunFrames(2);
        Assert.Equal(GameModule.StartingCoins, MPWallet.instance._fetchMPWallet.walletAmount);
        MPStoreScreen.instance.hide();

        // Nobody else waits: the table of four is filled with three bots and the tournament is joined.
        rooms[1].joinRoomBtn.onClick.Invoke();
        RunUntil(() => MPLeaderBoardScreen.instance != null && MPLeaderBoardScreen.instance.gameObject.activeSelf, 4000);
        var tournament = InstantiateMPJoinTournamentScreen.instance.InstantiatePrefab().tournament;
        Assert.Equal(4, tournament.strategy.Count);
        Assert.Equal(3, tournament.strategy.Count(s => s.is_bot));
        Assert.Equal(mgr.userId, tournament.strategy.Single(s => !s.is_bot).user_id);
        Assert.Equal(GameModule.StartingCoins - 5000, MPWallet.instance._fetchMPWallet.walletAmount);

        // Its fixtures (the player's own first) and its leaderboard, with the bots' team logos.
        var board = MPLeaderBoardScreen.instance;
        Assert.Equal("ELITE CHALLENGE", board.mainHeading.text);
        var fixtures = board.allFixturesItems.Where(f => f.activeSelf).Select(f => f.GetComponent<MPFixtureItem>()).ToList();
        Assert.Equal(12, fixtures.Count);
        Assert.All(fixtures.Take(3), f => Assert.Equal(mgr.profile.team_name.ToUpper(), f.userTeamText.text));
        Assert.All(fixtures, f => Assert.Equal("NOT PLAYED", f.resultText.text));
        board.leaderBoardBtn();
        var rows = board.allILeaderBoardItems.Where(i => i.activeSelf).Select(i => i.GetComponent<MPLeaderBoardItem>()).ToList();
        Assert.Equal(4, rows.Count);
        var logos = LogoUtil.getLogos().Select(l => l.name).ToList();
        Assert.Equal(3, rows.Count(r => logos.Contains(r.teamLogo.sprite.name)));

        // A second room: with 5000 left, the 5000 room is still open (its fee equals the balance); the 1000 one is joined.
        board.closePanel();
        Engine.RunFrames(5);
        dashboard.joinRoomBtn();
        Engine.RunFrames(3);
        Assert.Equal(new[] { "JOIN", "JOIN", "LOCKED" }, rooms.Select(r => r.texts[3].text).ToArray());
        rooms[0].joinRoomBtn.onClick.Invoke();
        RunUntil(() => MPLeaderBoardScreen.instance.gameObject.activeSelf, 4000);
        Assert.Equal("CLASSIC CHALLENGE", board.mainHeading.text);
        Assert.Equal(GameModule.StartingCoins - 6000, MPWallet.instance._fetchMPWallet.walletAmount);
        Assert.DoesNotContain(Debug.Errors.Skip(errorsBefore), e => e.Contains("Exception"));

        // My tournaments and stats; with 4000 left the room list locks the 5000 room.
        board.closePanel();
        Engine.RunFrames(5);
        Assert.Equal(2, MPUserTournamentStatus.instance.activeTournaments.Count);
        var mine = MPUserTournamentStatus.instance.mpTournamentItems[0].GetComponent<MPUserTournamentStatusItem>();
        Assert.Equal("RESUME", mine.resumePlayText.text);
        Assert.Equal("12", mine.leftMatchesText.text);

        // A quarter of the tournaments later by the server's clock, each bot's first match is due: back on the dashboard the list
        // shows the bots' posted results at once.
        NakamaServer.Instance.ClockOffsetMs = 6 * 3600 * 1000 + 1000;
        Engine.RunFrames(50);
        dashboard.show(false);
        RunUntil(() => MPUserTournamentStatus.instance.activeTournaments.All(t => t.matches.Count(m => m.leaderboard_updated) == 3), 100);
        Assert.Equal(3, mine.tournament.leaderboard.Sum(r => r.played));
        dashboard.joinRoomBtn();
        Engine.RunFrames(3);
        Assert.Equal(new[] { "JOIN", "LOCKED", "LOCKED" }, rooms.Select(r => r.texts[3].text).ToArray());
        MPJoinRoomScreen.instance.hide();
        dashboard.statsBtn();
        Engine.RunFrames(3);
        Assert.Equal(mgr.profile.team_name, MPUserStatsUI.instance.teamNameText.text);

        // The wallet changes by a charge; an unpaid pack is not credited, and one the test pays for is, through the store's handler.
        MPWallet.instance.WalletTransaction(500);
        Engine.RunFrames(2);
        Assert.Equal(GameModule.StartingCoins - 6500, MPWallet.instance._fetchMPWallet.walletAmount);
        bool credited = false;
        MPWallet.instance.AddValuesOnWallet("com.nordaro.epiccricket.coin1", () => credited = true);
        Engine.RunFrames(2);
        Assert.False(credited);
        Prime31.GoogleIAB.TestCompletePurchase("com.nordaro.epiccricket.coin1");
        Engine.RunFrames(2);
        Assert.Equal(GameModule.StartingCoins - 6500 + 5000, MPWallet.instance._fetchMPWallet.walletAmount);
        Assert.Equal("You Just Bought 5000 coins ", NotificationMessage.nm.messageText.text);

        // The connection drops outside a match: the notice, and its button goes back to the menu.
        var menuObject = dashboard.gameObject;
        NakamaServer.Instance.DropConnections();
        Engine.RunFrames(2);
        Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
        Assert.Equal("Unable to reconnect", ModalPanel.Instance().question.text);
        ModalPanel.Instance().yesButton.onClick.Invoke();
        Engine.RunFrames(2);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(menuObject == null);
        Assert.Null(NkSessionMgr.mgr._session);
    }

    // The program started, the multiplayer dashboard opened from the menu and its edit-team button tapped.
    static MpTeamSelector TeamScreenFromTheMenu()
    {
        BootToMenu();
        LoadMPDashBoardScreen.instance.show(true);
        Engine.RunFrames(10);
        LoadMPDashBoardScreen.instance.editTeamBtn();
        Engine.RunFrames(3);
        return InstantiateMpTeamSelector.instance.InstantiatePrefab();
    }

    [Fact]
    public void ANewPlayerBuildsHisTeamOnTheTeamScreenAndFindsItAfterARestart()
    {
        var selector = TeamScreenFromTheMenu();
        Assert.Equal(TeamStrategy.getDefaultStrategy().team, selector.selectedPlayers.Select(p => p.keyName));

        // The name, typed in its field; the logo, from the picker.
        selector.teamNameInput.ActivateInputField();
        selector.teamNameInput.text = "Blue Tigers";
        selector.teamNameInput.DeactivateInputField();
        selector.editLogoBtn();
        selector.logoSelectorDialog.selectLogoButton(2);
        string logo = selector.logoSelectorDialog.logoNames[2];
        Engine.RunFrames(3);

        // A batsman swapped by hand, then auto select's XI; its strategy: batting and bowling order, the first bowler's field.
        selector.selectPlayer(selector.players.FindIndex(p => p.keyName == "ADevacich"));
        selector.selectPlayer(selector.players.FindIndex(p => p.keyName == "AUS4"));
        Assert.Contains("AUS4", selector.selectedPlayers.Select(p => p.keyName));
        selector.autoSelect();
        Assert.True(minMaxCriteria.isTeamOk(selector.selectedPlayers.ToArray()));
        selector.confirmTeam();
        var strategy = TeamStrategyScreen.instance;
        strategy.moveBatsman(0, 10);
        strategy.moveBowler(2, 0);
        strategy.selectBowler(0);
        // The guide puts the bowling panel back and lifts its dark backdrop off the strategy screen.
        Assert.False(strategy.ftueBG.gameObject.activeSelf);
        FieldViewMainMenu.instance.changeFieldNext_();
        FieldViewMainMenu.instance.hideFieldRadar();
        var batting = strategy.battingOrder.Select(p => p.keyName).ToList();
        var bowling = strategy.bowlers.Select(b => b.keyName).ToList();
        int field = strategy.bowlers[0].fieldPlan;
        strategy.confirmTeam();
        Engine.RunFrames(3);
        Assert.False(selector.gameObject.activeSelf);

        // The program starts again: the team screen opens on that team, and a joined tournament's leaderboard shows its name.
        Engine.Reset();
        selector = TeamScreenFromTheMenu();
        Assert.Equal("Blue Tigers", selector.teamNameInput.text);
        Assert.Equal(logo, selector.teamLogo.sprite.name);
        Assert.Equal(batting, selector.selectedPlayers.Select(p => p.keyName));
        Assert.Equal(bowling, selector.teamStrategy.bowling_order);
        Assert.Equal(field, selector.teamStrategy.field_arrangement[0]);
        selector.hide();
        LoadMPDashBoardScreen.instance.joinRoomBtn();
        Engine.RunFrames(3);
        MPRoomScrollView.instance.items[0].joinRoomBtn.onClick.Invoke();
        RunUntil(() => MPLeaderBoardScreen.instance != null && MPLeaderBoardScreen.instance.gameObject.activeSelf, 4000);
        MPLeaderBoardScreen.instance.leaderBoardBtn();
        Assert.Contains(MPLeaderBoardScreen.instance.allILeaderBoardItems, i => i.GetComponent<MPLeaderBoardItem>().nameText.text == "BLUE TIGERS");
        Assert.Equal(batting, InstantiateMPJoinTournamentScreen.instance.InstantiatePrefab().tournament.strategy.Single(s => !s.is_bot).team);
    }

    // The player's fixtures in the classic room (2 overs, three bots), as the dashboard opens them after joining.
    static List<MPFixtureItem> JoinClassicRoomFixtures()
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        LoadMPDashBoardScreen.instance.show(true);
        Engine.RunFrames(10);
        // A new player's first visit starts the guide: the backdrop with the edit-team button lifted above it.
        Assert.True(LoadMPDashBoardScreen.instance.ftueBG.activeSelf);
        Assert.Equal(LoadMPDashBoardScreen.instance.ftueParent, LoadMPDashBoardScreen.instance.editTeamGO.transform.parent);
        LoadMPDashBoardScreen.instance.joinRoomBtn();
        Engine.RunFrames(3);
        MPRoomScrollView.instance.items[0].joinRoomBtn.onClick.Invoke();
        RunUntil(() => MPLeaderBoardScreen.instance != null && MPLeaderBoardScreen.instance.gameObject.activeSelf, 4000);
        MPLeaderBoardScreen.instance.fixtureBtn();
        return MPLeaderBoardScreen.instance.allFixturesItems.Where(f => f.activeSelf).Select(f => f.GetComponent<MPFixtureItem>()).ToList();
    }

    // The dashboard again from the menu, and the tournament's screen from its row.
    static MPLeaderBoardScreen ReopenTournament()
    {
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadMPDashBoardScreen.instance != null, 300);
        LoadMPDashBoardScreen.instance.show(true);
        Engine.RunFrames(10);
        MPUserTournamentStatus.instance.mpTournamentItems[0].GetComponent<MPUserTournamentStatusItem>().btn.onClick.Invoke();
        Engine.RunFrames(5);
        return MPLeaderBoardScreen.instance;
    }

    [Fact]
    public void AFixturePlayedFromItsPlayButtonShowsBothScoresAndThePlayersPoints()
    {
        var fixtures = JoinClassicRoomFixtures();
        string me = NkSessionMgr.mgr.userId;
        Assert.All(fixtures, f => Assert.Equal(f.matchData.user_id == me, f.playBtn.gameObject.activeSelf));
        var fixture = fixtures[0];
        string matchId = fixture.matchData.match_id;
        var opponent = fixture.tournament.getStrategy(fixture.matchData.ai_id);

        // The player's XI against the opponent's strategy, over the room's overs; the match is marked started.
        fixture.playBtn.onClick.Invoke();
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 100);
        Match m = Match.mmd;
        Assert.True(m.isMultiplayerMatch);
        Assert.Equal(2, m.noOfOvers);
        Assert.Equal(opponent.team_name, m.opponentTeam.teamName);
        Assert.Equal(opponent.team, m.opponentTeam.rosterPlayerInfos.Select(p => p.keyName).ToList());
        Assert.Equal(TeamStrategy.getDefaultStrategy().team, m.yourTeam.rosterPlayerInfos.Select(p => p.keyName).ToList());
        StartMatch(true);
        Assert.Equal(matchId, PlayerPrefs.GetString("MultiplayerMatchStarted.matchId"));
        AutoPlayInnings();
        RunUntil(() => m.currentInnings == m.allInnings[1], 5);
        InningSummary.instance.continueButton();
        AutoPlayInnings();
        RunUntil(() => MatchSummary.ms.screenPanel.activeSelf, 200);
        Assert.False(PlayerPrefs.HasKey("MultiplayerMatchStarted.matchId"));
        var mine = m.yourTeam.battingInnings1.overManager;
        var theirs = m.opponentTeam.battingInnings1.overManager;
        string result = MatchSummary.ms.result;
        int sixes = m.yourTeam.rosterPlayers.Sum(p => p.inningPairData.Sum(d => d.sixesHit));
        for (int i = 0; i < 5 && Engine.ActiveScene == "GameSceneG"; i++)
            MatchSummary.ms.nextButton();

        // Back on the dashboard: the guide ended at the play button, so no backdrop; the fixture's scores and result,
        // the leaderboard's points, the career's sixes.
        var board = ReopenTournament();
        Assert.False(LoadMPDashBoardScreen.instance.ftueBG.activeSelf);
        Assert.NotEqual(LoadMPDashBoardScreen.instance.ftueParent, LoadMPDashBoardScreen.instance.editTeamGO.transform.parent);
        var row = board.allILeaderBoardItems.Select(i => i.GetComponent<MPLeaderBoardItem>()).Single(r => r.leaderboardData.user_id == me);
        Assert.Equal("1", row.playedText.text);
        Assert.Equal(result == "WON" ? "2" : result == "TIE" ? "1" : "0", row.poinstText.text);
        board.fixtureBtn();
        var played = board.allFixturesItems.Select(f => f.GetComponent<MPFixtureItem>()).First(f => f.matchData.match_id == matchId);
        Assert.Equal(mine.totalRuns + " (" + mine.TotalBallsBowled / 6 + "." + mine.TotalBallsBowled % 6 + ")", played.userScoreText.text);
        Assert.Equal(theirs.totalRuns + " (" + theirs.TotalBallsBowled / 6 + "." + theirs.TotalBallsBowled % 6 + ")", played.aiScoreText.text);
        Assert.Equal(result == "WON" ? m.yourTeam.teamName.ToUpper() + " WON" : result == "LOST" ? opponent.team_name.ToUpper() + " WON" : "TIED", played.resultText.text);
        Assert.False(played.playBtn.gameObject.activeSelf);
        UserHistory stats = null;
        DataStorage.fetchUserStats(NkSessionMgr.mgr._client, me, s => stats = s, e => { });
        Engine.RunFrames(2);
        Assert.Equal(sixes, stats.stats.no_of_6s);
    }

    [Fact]
    public void AFixtureLeftMidMatchIsPostedAsAForfeitAtTheNextDashboardVisit()
    {
        var fixture = JoinClassicRoomFixtures()[1];
        string matchId = fixture.matchData.match_id;
        fixture.playBtn.onClick.Invoke();
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 100);
        StartMatch(true);
        PauseMenu.pm.pauseBtn();
        PauseMenu.pm.mainMenuBtn(false);

        var board = ReopenTournament();
        Assert.False(PlayerPrefs.HasKey("MultiplayerMatchStarted.matchId"));
        var row = board.allILeaderBoardItems.Select(i => i.GetComponent<MPLeaderBoardItem>()).Single(r => r.leaderboardData.user_id == NkSessionMgr.mgr.userId);
        Assert.Equal("1", row.loseText.text);
        board.fixtureBtn();
        var left = board.allFixturesItems.Select(f => f.GetComponent<MPFixtureItem>()).First(f => f.matchData.match_id == matchId);
        Assert.Equal("forfeited", left.matchData.status);
        Assert.Equal("0 (0.0)", left.userScoreText.text);
        Assert.False(left.playBtn.gameObject.activeSelf);

        // Another mode's start is not a multiplayer match.
        board.closePanel();
        LoadGameMenu.instance.quickMatchButton();
        Assert.False(Match.mmd.isMultiplayerMatch);
    }

    [Fact]
    public void OfflineTheDashboardShowsTheConnectionError()
    {
        var reachability = Application.internetReachability;
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            BootToMenu();
            LoadMPDashBoardScreen.instance.show(true);
            Engine.RunFrames(10);
            Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
            Assert.Equal("Connection Error", ModalPanel.Instance().title.text);
            Assert.Null(NkSessionMgr.mgr._session);
        }
        finally
        {
            Application.internetReachability = reachability;
        }
    }

    // ---- the rules ----
    [Fact]
    public void APickThatBreaksTheTeamRulesIsRefused()
    {
        var selector = TeamScreenFromTheMenu();
        Func<string, int> index = key => selector.players.FindIndex(p => p.keyName == key);
        Func<List<string>> xi = () => selector.selectedPlayers.Select(p => p.keyName).ToList();
        var team = xi();

        // The default XI (a keeper, 4 batsmen, 5 bowlers, an all-rounder) takes no twelfth.
        selector.selectPlayer(index("ARayudu"));
        Assert.Equal(team, xi());
        Assert.Equal("YOU CAN SELECT ONLY 11 PLAYERS", NotificationMessage.nm.messageText.text);
        // With a batsman out, a sixth bowler is over the bowlers' maximum.
        selector.selectPlayer(index("ADevacich"));
        selector.selectPlayer(index("AUS8"));
        Assert.Equal(10, xi().Count);
        // Without the keeper, the last two places can't both go to batsmen: the second one would leave no keeper.
        selector.selectPlayer(index("WPSaha1"));
        selector.selectPlayer(index("AUS1"));
        selector.selectPlayer(index("AUS2"));
        Assert.Equal(10, xi().Count);
        Assert.DoesNotContain("AUS2", xi());

        // Ten can't be confirmed; the keeper completes the XI, which goes on to the strategy screen.
        selector.confirmTeam();
        Assert.True(TeamStrategyScreen.instance == null || !TeamStrategyScreen.instance.gameObject.activeSelf);
        selector.selectPlayer(index("AUS5"));
        selector.confirmTeam();
        Assert.True(TeamStrategyScreen.instance.gameObject.activeSelf);
    }

    [Fact]
    public void RankGoesByPointsThenNetRunRateAndMatchesLeftCountTheUnplayed()
    {
        var client = Connect("device-rank-01");
        string me = UserIdOf(client);
        var bots = BotIds(client).Take(3).ToList();
        var table = new List<string> { me }.Concat(bots).ToList();
        var t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_JoinTournament(client, new TournamentJoinRequest(table, "Classic Challenge", "rank-table"), ok, err), out var error);
        Assert.Null(error);
        Assert.Equal(12, t.getLeftMatches(me));
        Assert.False(t.isAnyMatchPlayed());

        // I beat bot 1's team by 20 runs and lose to bot 2's by 1; bot 1 beats bot 3's team by 2 runs.
        var mine = t.matches.Where(m => m.user_id == me).ToList();
        t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, Result(t, mine.First(m => m.ai_id == bots[0]), 40, 12, 20, 12), ok, err, null), out error);
        t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, Result(t, mine.First(m => m.ai_id == bots[1]), 20, 12, 21, 12), ok, err, null), out error);
        var botMatch = t.matches.First(m => m.user_id == bots[0] && m.ai_id == bots[2]);
        t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, Result(t, botMatch, 22, 12, 20, 12), ok, err, null), out error);
        Assert.Null(error);

        // Both have 2 points; my net run rate (15 - 10.25 = +4.75 an over) is above bot 1's (+1).
        Assert.Equal(2, t.getLeaderboardEntry(me).points);
        Assert.Equal(2, t.getLeaderboardEntry(bots[0]).points);
        Assert.Equal(1, t.getRank(me));
        Assert.Equal(2, t.getRank(bots[0]));
        Assert.Equal(4.75f, t.getLeaderboardEntry(me).nrr, 3);
        Assert.Equal(9, t.getLeftMatches(me));
        Assert.Equal(1, t.getTotalBotMatches(true));
        Assert.Equal(9, t.getTotalBotMatches());
        Assert.Equal(0, t.getRank("nobody"));

        // A match is counted once: posting it again is refused and changes nothing.
        var again = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, Result(t, mine[0], 99, 6, 0, 6), ok, err, null), out error);
        Assert.NotNull(error);
        Assert.Null(again);
        DataStorage.fetchTournament("rank-table", client, x => t = x, e => { });
        client.ExecuteActions();
        Assert.Equal(2, t.getLeaderboardEntry(me).played);

        // A forfeit counts as a loss with nothing scored.
        t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, PostToLeaderboard.getNewForfeitedInstance(mine.First(m => m.ai_id == bots[2]), t.tournament_id), ok, err, null), out error);
        Assert.Equal(2, t.getLeaderboardEntry(me).lose);
        Assert.Equal("forfeited", t.getMatch(mine.First(m => m.ai_id == bots[2]).match_id).status);
    }

    [Fact]
    public void ATournamentExpiresByServerTimeAndPaysItsPrizesByRank()
    {
        BootToMenu();
        NkSessionMgr.mgr.RestorSessionAndConnectElseLoginOrRegister();
        Engine.RunFrames(3);
        var client = (NManagedClient)NkSessionMgr.mgr._client;
        string me = NkSessionMgr.mgr.userId;
        var table = new List<string> { me }.Concat(BotIds(client).Take(3)).ToList();
        var t = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_JoinTournament(client, new TournamentJoinRequest(table, "Elite Challenge", "expiry-table"), ok, err), out var error);
        var mine = t.matches.Where(m => m.user_id == me).ToList();
        Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_PostToLeaderboard(client, Result(t, mine[0], 50, 30, 10, 30), ok, err, null), out error);
        Assert.Equal(GameModule.StartingCoins - 5000, Coins(client, me));

        // Not over by the server's clock: finishing is refused.
        Engine.RunFrames(50);
        Assert.False(t.HasTournamentFnished());
        Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_FinishTournament(client, t.tournament_id, ok, err, null), out error);
        Assert.NotNull(error);

        // A second after the end by the server's clock (the device's clock hasn't moved): over, and the winner is paid.
        NakamaServer.Instance.ClockOffsetMs = (t.ends_at * 1000 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) + 1000;
        Engine.RunFrames(50);
        Assert.True(ServerTime.instance.serverTimeEpoc >= t.ends_at * 1000);
        Assert.True(t.HasTournamentFnished());
        bool replied = false;
        var done = Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_FinishTournament(client, t.tournament_id, ok, err, () => replied = true), out error);
        Assert.Null(error);
        Assert.True(replied);
        Assert.Equal(1, done.getRank(me));
        Assert.Equal(10000, done.getLeaderboardEntry(me).reward);
        Assert.Equal(GameModule.StartingCoins - 5000 + 10000, Coins(client, me));

        // It moved from the active list to the history, and finishing again pays nothing more.
        List<string> active = null;
        List<MpTournament> history = null;
        DataStorage.fetchActiveTournamentsList(client, me, a => active = a, e => { });
        DataStorage.fetchTournamentHistory(client, me, h => history = h, e => { });
        client.ExecuteActions();
        Assert.Empty(active);
        Assert.Equal("expiry-table", history.Single().tournament_id);
        Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_FinishTournament(client, t.tournament_id, ok, err, null), out error);
        Assert.Equal(GameModule.StartingCoins + 5000, Coins(client, me));
        UserHistory stats = null;
        DataStorage.fetchUserStats(client, me, s => stats = s, e => { });
        client.ExecuteActions();
        Assert.Equal(1, stats.stats.tournaments_won);
        Assert.Equal(10000, stats.stats.total_winnings);
        Assert.Equal(new List<string> { "W" }, stats.stats.recent_form);
    }

    [Fact]
    public void TheWalletRefusesWhatItCannotPayAndARoomLocksAboveTheBalance()
    {
        var client = Connect("device-wallet-01");
        string me = UserIdOf(client);
        long start = GameModule.StartingCoins;

        Call<string>(client, (ok, err) => GameRPCs.instance.RPC_ChargeAmount(client, start + 1, ok, err), out var error);
        Assert.NotNull(error);
        Call<string>(client, (ok, err) => GameRPCs.instance.RPC_ChargeAmount(client, 0, ok, err), out error);
        Assert.NotNull(error);
        Call<string>(client, (ok, err) => GameRPCs.instance.RPC_Adjust_Wallet(client, -(int)start - 1, ok, err), out error);
        Assert.NotNull(error);
        Call<string>(client, (ok, err) => GameRPCs.instance.RPC_AddPurchase(client, "com.example.unknown", ok, err), out error);
        Assert.NotNull(error);
        Assert.Equal(start, Coins(client, me));
        Assert.Equal((start - 2500).ToString(), Call<string>(client, (ok, err) => GameRPCs.instance.RPC_Adjust_Wallet(client, -2500, ok, err), out error));
        Assert.Equal("0", Call<string>(client, (ok, err) => GameRPCs.instance.RPC_ChargeAmount(client, start - 2500, ok, err), out error));

        // With an empty wallet the server refuses the entry fee, and the player's coins can't be written by the client.
        var table = new List<string> { me }.Concat(BotIds(client).Take(3)).ToList();
        Call<MpTournament>(client, (ok, err) => GameRPCs.instance.RPC_JoinTournament(client, new TournamentJoinRequest(table, "Classic Challenge", "poor-table"), ok, err), out error);
        Assert.NotNull(error);
        var write = new NStorageUpdateMessage.Builder().Update(GameModule.Bucket, "wallets", "wallet", "", StoragePermissionRead.OwnerRead, StoragePermissionWrite.OwnerWrite,
            new NStorageUpdateMessage.StorageUpdateBuilder().Replace("/coins", "99999").Build()).Build();
        INError rejected = null;
        client.Send(write, r => { }, e => rejected = e);
        client.ExecuteActions();
        Assert.Equal(ErrorCode.StorageRejected, rejected.Code);
        Assert.Equal(0, Coins(client, me));
    }

    [Fact]
    public void PlayersWaitingForTheSameRoomAreMatchedIntoOneTournamentAndEachPaysOnce()
    {
        var a = Connect("device-match-a1");
        var b = Connect("device-match-b1");
        var c = Connect("device-match-c1");
        string idA = UserIdOf(a), idB = UserIdOf(b);
        var matched = new Dictionary<NManagedClient, INMatchmakeMatched>();
        var tickets = new Dictionary<NManagedClient, INMatchmakeTicket>();
        foreach (var (client, room) in new[] { (a, "Classic Challenge"), (c, "Elite Challenge"), (b, "Classic Challenge") })
        {
            client.OnMatchmakeMatched = m => matched[client] = m;
            var add = new NMatchmakeAddMessage.Builder(2);
            add.AddProperty(room, new HashSet<string> { room });
            client.Send(add.Build(), t => tickets[client] = t, e => { });
            a.ExecuteActions(); b.ExecuteActions(); c.ExecuteActions();
        }

        // A and B are matched with each other; C, who waits for another room, is not.
        Assert.Equal(2, matched.Count);
        Assert.False(matched.ContainsKey(c));
        Assert.Equal(new[] { idA, idB }, matched[a].Presence.Select(p => p.UserId).ToArray());
        var host = new GameObject("NkSessionMgr").AddComponent<NkSessionMgr>();
        string match = host.getMatchIdFromMatchToken(matched[a].Token.Token);
        Assert.Equal(match, host.getMatchIdFromMatchToken(matched[b].Token.Token));

        // C leaves the pool; its ticket is gone after that.
        INError error = null;
        bool removed = false;
        c.Send(NMatchmakeRemoveMessage.Default(tickets[c]), ok => removed = ok, e => error = e);
        c.ExecuteActions();
        Assert.True(removed);
        c.Send(NMatchmakeRemoveMessage.Default(tickets[c]), ok => { }, e => error = e);
        c.ExecuteActions();
        Assert.Equal(ErrorCode.BadInput, error.Code);
        Assert.Equal(0, NakamaServer.Instance.WaitingTickets);

        // Both clients ask to join with the same id (each with its own bots): one tournament, and each human pays once.
        var bots = BotIds(a);
        var fromA = Call<MpTournament>(a, (ok, err) => GameRPCs.instance.RPC_JoinTournament(a, new TournamentJoinRequest(new List<string> { idA, idB, bots[0], bots[1] }, "Classic Challenge", match), ok, err), out error);
        var fromB = Call<MpTournament>(b, (ok, err) => GameRPCs.instance.RPC_JoinTournament(b, new TournamentJoinRequest(new List<string> { idB, idA, bots[2], bots[3] }, "Classic Challenge", match), ok, err), out error);
        Assert.Equal(fromA.opponents, fromB.opponents);
        Assert.Equal(GameModule.StartingCoins - 1000, Coins(a, idA));
        Assert.Equal(GameModule.StartingCoins - 1000, Coins(b, idB));
    }

    [Fact]
    public void ASavedSessionIsRestoredAfterARestartWithoutANewAccount()
    {
        BootToMenu();
        NkSessionMgr.mgr.RestorSessionAndConnectElseLoginOrRegister();
        Engine.RunFrames(3);
        string first = NkSessionMgr.mgr.userId;
        string team = NkSessionMgr.mgr.profile.team_name;
        Assert.NotNull(first);
        Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("nk.session")));
        Assert.Equal(first, NSession.Restore(PlayerPrefs.GetString("nk.session")).Id);

        // The program starts again: the cached profile is there at once, and the saved token connects the same account.
        Engine.Reset();
        BootToMenu();
        var restarted = NkSessionMgr.mgr;
        Assert.Equal(team, restarted.profile.team_name);
        restarted.RestorSessionAndConnectElseLoginOrRegister();
        Engine.RunFrames(3);
        Assert.Equal(first, restarted.userId);
        Assert.NotNull(restarted._session);
        Assert.NotEqual("Connection lost", ModalPanel.Instance().title.text);
        var device = NakamaServer.Instance.FindUser(first).Devices.Single();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, device);

        // A token from another server (or a forged one) doesn't connect.
        bool? connected = null;
        var stranger = new NClient.Builder("defaultkey").Build();
        stranger.Connect(NSession.Restore(restarted._session.Token.Substring(0, restarted._session.Token.LastIndexOf('.')) + ".forged"), ok => connected = ok);
        Assert.False(connected);
    }
}
