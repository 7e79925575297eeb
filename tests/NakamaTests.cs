using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nakama;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Multiplayer tournaments over the Nakama stand-in (job J19), then the rules they rest on.
public class NakamaTests : GameTest
{
    public NakamaTests()
    {
        NakamaServer.Reset();
        PlayerPrefs.DeleteAll();
    }

    // ---- the menu scene's multiplayer objects (as the scene table holds them) ----
    // Each label, image, button and panel of a screen is its own object, as in the screen's layout.
    static void OwnObjects(GameObject root)
    {
        foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true).ToArray())
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) as UnityEngine.Object != null || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name));
                else if (f.FieldType == typeof(Transform)) f.SetValue(c, Child(c.gameObject, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly && !f.FieldType.IsAbstract)
                    f.SetValue(c, Child(c.gameObject, f.Name, f.FieldType).GetComponent(f.FieldType));
            }
    }

    // The session manager, the server clock, the dashboard with its screens, and the screens' prefabs.
    static void BuildMultiplayerObjects()
    {
        Engine.Build(() =>
        {
            var roots = new List<GameObject>();
            if (UnityEngine.Object.FindObjectOfType<NkSessionMgr>() == null) roots.Add(Child(null, "NkSessionMgr", typeof(NkSessionMgr)));
            if (UnityEngine.Object.FindObjectOfType<ServerTime>() == null) roots.Add(Child(null, "ServerTime", typeof(ServerTime)));
            if (UnityEngine.Object.FindObjectOfType<ModalPanel>() == null) roots.Add(Child(null, "ModalPanel", typeof(ModalPanel)));
            if (UnityEngine.Object.FindObjectOfType<TestingManager>() == null) roots.Add(Child(null, "TestingManager", typeof(TestingManager)));
            if (UnityEngine.Object.FindObjectOfType<CustomPopUp>() == null) roots.Add(Child(null, "CustomPopUp", typeof(CustomPopUp)));
            if (UnityEngine.Object.FindObjectOfType<LoadMPDashBoardScreen>() == null)
            {
                var prefabs = Child(null, "MPPrefabs");
                prefabs.SetActive(false);
                var joinPrefab = Child(prefabs, "MpJoinTournamentScreen", typeof(MpJoinTournamentScreen), typeof(Table));
                var table = joinPrefab.GetComponent<Table>();
                joinPrefab.GetComponent<MpJoinTournamentScreen>().joinedOpponentsTable = table;
                table.texts = Children<TextRow>(joinPrefab, "textRow", 4);
                foreach (var r in table.texts) r.texts = Children<Text>(r.gameObject, "text", 3);
                table.images = Children<ImageRow>(joinPrefab, "imageRow", 4);
                foreach (var r in table.images) r.images = Children<Image>(r.gameObject, "image", 2);
                var boardPrefab = Child(prefabs, "MPLeaderBoardScreen", typeof(MPLeaderBoardScreen));
                var board = boardPrefab.GetComponent<MPLeaderBoardScreen>();
                board.timerUI = Child(boardPrefab, "timerUI", typeof(TimerUI)).GetComponent<TimerUI>();
                board.allILeaderBoardItems = Children<MPLeaderBoardItem>(boardPrefab, "leaderBoardItem", 4).Select(i => i.gameObject).ToArray();
                board.allFixturesItems = Children<MPFixtureItem>(boardPrefab, "fixtureItem", 12).Select(i => i.gameObject).ToArray();
                board.ftueFixtureItem = Child(boardPrefab, "ftueFixtureItem", typeof(MPFixtureItem));
                var storePrefab = Child(prefabs, "MPStoreScreen", typeof(MPStoreScreen));
                var roomItem = Child(prefabs, "MPRoomItem", typeof(MPRoomItems));
                roomItem.GetComponent<MPRoomItems>().texts = Children<Text>(roomItem, "text", 5);

                var dash = Child(null, "MPDashBoard", typeof(LoadMPDashBoardScreen), typeof(MPWallet), typeof(IAPStoreManager), typeof(MpMainMenuFTUE), typeof(NakamaManager));
                var status = Child(dash, "MPUserTournamentStatus", typeof(MPUserTournamentStatus)).GetComponent<MPUserTournamentStatus>();
                status.mpTournamentItems = Children<MPUserTournamentStatusItem>(status.gameObject, "tournamentItem", 8).Select(i => i.gameObject).ToArray();
                var stats = Child(dash, "MPStatsScreen", typeof(MPStatsScreen), typeof(MPUserStatsUI)).GetComponent<MPUserStatsUI>();
                stats.recentFormText = Children<Text>(stats.gameObject, "form", 5);
                stats.subTopBarText = Children<Text>(stats.gameObject, "top", 2);
                stats.midPanelText = Children<Text>(stats.gameObject, "mid", 4);
                stats.bottomBarText = Children<Text>(stats.gameObject, "bottom", 5);
                var join = Child(dash, "MPJoinRoomScreen", typeof(MPJoinRoomScreen), typeof(MPTournamentRoomConfig), typeof(MPRoomScrollView));
                join.GetComponent<MPRoomScrollView>().mpRoomItem = roomItem;
                Child(dash, "InstantiateMPJoinTournamentScreen", typeof(InstantiateMPJoinTournamentScreen)).GetComponent<InstantiateMPJoinTournamentScreen>().mpJoinTournamentScreenPrefab = joinPrefab;
                Child(dash, "InstantiateMPLeaderBoardScreen", typeof(InstantiateMPLeaderBoardScreen)).GetComponent<InstantiateMPLeaderBoardScreen>().mpLeaderBoardScreenPrefab = boardPrefab;
                Child(dash, "InstantiateMpStore", typeof(InstantiateMpStore)).GetComponent<InstantiateMpStore>().mpStoreScreenPrefab = storePrefab;
                roots.Add(prefabs);
                roots.Add(dash);
            }
            foreach (var r in roots) OwnObjects(r);
        });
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
    public void DashboardLogsInJoinsATableFilledWithBotsAndGoesBackToTheMenuWhenDisconnected()
    {
        Engine.LoadScene("splashCricket");
        RunUntil(() => Application.loadedLevelName == "MainMenu", 3000);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        BuildMultiplayerObjects();
        MpMainMenuFTUE.instance.IsFTUE = false;

        // Logged in by the device id: a new account with the starting wallet.
        var dashboard = LoadMPDashBoardScreen.instance;
        dashboard.show(true);
        Engine.RunFrames(10);
        var mgr = NkSessionMgr.mgr;
        Assert.NotNull(mgr._session);
        Assert.Contains(SystemInfo.deviceUniqueIdentifier, NakamaServer.Instance.FindUser(mgr.userId).Devices);
        Assert.Equal(GameModule.StartingCoins.ToString(), dashboard.walletText.text);
        Assert.False(string.IsNullOrEmpty(mgr.profile.team_name));

        // The rooms: one the wallet can't pay for is locked.
        dashboard.joinRoomBtn();
        Engine.RunFrames(3);
        var rooms = MPRoomScrollView.instance.items;
        Assert.Equal(new[] { "CLASSIC CHALLENGE", "ELITE CHALLENGE", "GRAND CHALLENGE" }, rooms.Select(r => r.roomName).ToArray());
        Assert.Equal(new[] { "JOIN", "JOIN", "LOCKED" }, rooms.Select(r => r.texts[3].text).ToArray());

        // Nobody else waits: the table of four is filled with three bots and the tournament is joined.
        rooms[0].joinRoomBtn.onClick.Invoke();
        RunUntil(() => MPLeaderBoardScreen.instance != null && MPLeaderBoardScreen.instance.gameObject.activeSelf, 4000);
        var tournament = InstantiateMPJoinTournamentScreen.instance.InstantiatePrefab().tournament;
        Assert.Equal(4, tournament.strategy.Count);
        Assert.Equal(3, tournament.strategy.Count(s => s.is_bot));
        Assert.Equal(mgr.userId, tournament.strategy.Single(s => !s.is_bot).user_id);
        Assert.Equal(GameModule.StartingCoins - 1000, MPWallet.instance._fetchMPWallet.walletAmount);

        // Its fixtures (the player's own first) and its leaderboard.
        var board = MPLeaderBoardScreen.instance;
        Assert.Equal("CLASSIC CHALLENGE", board.mainHeading.text);
        var fixtures = board.allFixturesItems.Where(f => f.activeSelf).Select(f => f.GetComponent<MPFixtureItem>()).ToList();
        Assert.Equal(12, fixtures.Count);
        Assert.All(fixtures.Take(3), f => Assert.Equal(mgr.profile.team_name.ToUpper(), f.userTeamText.text));
        Assert.All(fixtures, f => Assert.Equal("NOT PLAYED", f.resultText.text));
        board.leaderBoardBtn();
        Assert.Equal(4, board.allILeaderBoardItems.Count(i => i.activeSelf));

        // My tournaments and stats.
        board.closePanel();
        Engine.RunFrames(5);
        var mine = MPUserTournamentStatus.instance.mpTournamentItems[0].GetComponent<MPUserTournamentStatusItem>();
        Assert.Single(MPUserTournamentStatus.instance.activeTournaments);
        Assert.Equal("RESUME", mine.resumePlayText.text);
        Assert.Equal("12", mine.leftMatchesText.text);
        dashboard.statsBtn();
        Engine.RunFrames(3);
        Assert.Equal(mgr.profile.team_name, MPUserStatsUI.instance.teamNameText.text);

        // The wallet changes by a charge and by a purchase's credit.
        MPWallet.instance.WalletTransaction(500);
        Engine.RunFrames(2);
        Assert.Equal(GameModule.StartingCoins - 1500, MPWallet.instance._fetchMPWallet.walletAmount);
        bool credited = false;
        MPWallet.instance.AddValuesOnWallet("com.nordaro.epiccricket.coin1", () => credited = true);
        Engine.RunFrames(2);
        Assert.False(credited);
        Prime31.GoogleIAB.TestCompletePurchase("com.nordaro.epiccricket.coin1");
        MPWallet.instance.AddValuesOnWallet("com.nordaro.epiccricket.coin1", () => credited = true);
        Engine.RunFrames(2);
        Assert.True(credited);
        Assert.Equal(GameModule.StartingCoins - 1500 + 5000, MPWallet.instance._fetchMPWallet.walletAmount);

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

    // ---- the rules ----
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
        Engine.Build(() => { Child(null, "NkSessionMgr", typeof(NkSessionMgr)); Child(null, "ServerTime", typeof(ServerTime)); });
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

        // A room is open while its fee is at most the balance.
        Engine.Build(() => { var go = Child(null, "MPWallet", typeof(MPWallet)); var room = Child(null, "MPRoomItem", typeof(MPRoomItems)); OwnObjects(room); room.GetComponent<MPRoomItems>().texts = Children<Text>(room, "text", 5); });
        MPWallet.instance._fetchMPWallet = new FetchMPWallet("1000", 1000);
        var item = UnityEngine.Object.FindObjectOfType<MPRoomItems>();
        item.SetData(new Config(1000, true, "Classic Challenge", 4, 10, 3600, 86400, 40, new List<int> { 2000, 1200, 400, 0 }));
        Assert.True(item.isUnLocked);
        item.SetData(new Config(1001, true, "Classic Challenge", 4, 10, 3600, 86400, 40, new List<int> { 2000, 1200, 400, 0 }));
        Assert.False(item.isUnLocked);
        Assert.Equal("LOCKED", item.texts[3].text);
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
        Engine.Build(() => Child(null, "NkSessionMgr", typeof(NkSessionMgr)));
        NkSessionMgr.mgr.RestorSessionAndConnectElseLoginOrRegister();
        Engine.RunFrames(3);
        string first = NkSessionMgr.mgr.userId;
        string team = NkSessionMgr.mgr.profile.team_name;
        Assert.NotNull(first);
        Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("nk.session")));
        Assert.Equal(first, NSession.Restore(PlayerPrefs.GetString("nk.session")).Id);

        // The program starts again: the cached profile is there at once, and the saved token connects the same account.
        Engine.Reset();
        Engine.Build(() => Child(null, "NkSessionMgr", typeof(NkSessionMgr)));
        var restarted = NkSessionMgr.mgr;
        Assert.Equal(team, restarted.profile.team_name);
        restarted.RestorSessionAndConnectElseLoginOrRegister();
        Engine.RunFrames(3);
        Assert.Equal(first, restarted.userId);
        Assert.NotNull(restarted._session);
        var device = NakamaServer.Instance.FindUser(first).Devices.Single();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, device);

        // A token from another server (or a forged one) doesn't connect.
        bool? connected = null;
        var stranger = new NClient.Builder("defaultkey").Build();
        stranger.Connect(NSession.Restore(restarted._session.Token.Substring(0, restarted._session.Token.LastIndexOf('.')) + ".forged"), ok => connected = ok);
        Assert.False(connected);
    }
}
