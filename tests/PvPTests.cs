using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PvP career against the game-server stand-in started in-process: log in, data, team, upgrades, matches.
public class PvPTests : GameTest, IAsyncLifetime
{
    GameServerStandIn server;
    readonly string userName = Environment.GetEnvironmentVariable("GAME_USER_NAME"), userId = Environment.GetEnvironmentVariable("GAME_USER_ID");

    public async Task InitializeAsync()
    {
        server = await GameServerStandIn.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await server.StopAsync();
        Environment.SetEnvironmentVariable("GAME_USER_NAME", userName);
        Environment.SetEnvironmentVariable("GAME_USER_ID", userId);
    }

    // ---- the menu's PvP screens, from the program's own start ----
    // The player data and the menu come from the program's own start, then the player logs in and opens the dashboard.
    static void OpenPvP(string googleId, string name)
    {
        BootToMenu();
        Prefences.p.IsFTUE = false;
        Login(googleId, name);
        Engine.RunFrames(2);
    }

    static PvPApisHandler Api { get { return PvPApisHandler.instance; } }
    static PvPManager Manager { get { return PvPManager.instance; } }
    static Text ModalQuestion { get { return ModalPanel.Instance().question; } }

    // The platform's sign-in takes the device's user (GAME_USER_ID, GAME_USER_NAME). The menu signs in 0.2 s after it opens; once
    // that login is done the player taps the PvP button, whose handler signs in to Google Play and the server if it needs to.
    static void Login(string googleId, string name)
    {
        Environment.SetEnvironmentVariable("GAME_USER_ID", googleId);
        Environment.SetEnvironmentVariable("GAME_USER_NAME", name);
        Run("frames 30");
        RunUntil(() => !Manager.isDataRetrieving, "the sign-in at start");
        Run("call PlayServicesScript.PvpAndGoogleSignIn", "frames 2");
        RunUntil(() => !Manager.isDataRetrieving, "the login");
        Assert.Null(Manager.lastError);
        Assert.NotNull(Manager.selfProfile);
    }

    // Calls one of PvPApisHandler's requests and waits for its answer.
    static (T result, pvpError error) Call<T>(Func<Action<T>, Action<pvpError>, System.Collections.IEnumerator> request)
    {
        bool done = false;
        T result = default(T);
        pvpError error = null;
        Api.StartCoroutine(request(x => { result = x; done = true; }, e => { if (e.isError) error = e; }));
        RunUntil(() => done, "the server's answer");
        return (result, error);
    }

    static string RoleOf(Card c) { return PvPManager.instance.getPlayerInfoFromCard(c).role; }

    static List<string> Owned(string role) { return PvPManager.instance.cardCollection.cards.Where(c => RoleOf(c) == role).Select(c => c.keyname).ToList(); }

    // Taps a slot of the role, ticks the first `count` cards of that role in the list, and closes the list.
    static void PickCards(string role, int count)
    {
        var slot = CardElement.instance.totalCards.First(s => s.transform.parent.GetComponent<PvPCardRole>().playerRole == role && !s.isSelected);
        slot.OnSelectBttnClick();
        Engine.RunFrames(2);
        var items = CardListScrollView.instance.gridlLayout.GetComponentsInChildren<CardSelection>().Where(i => !i.isAddButtonActive).Take(count).ToArray();
        foreach (var item in items) item.selectBttnOnClick();
        CardListScrollView.instance.CloseBttnOnClick();
        Engine.RunFrames(2);
    }

    static void OpenTeamScreen()
    {
        LoadPvPDashBoardScreen.inst.OnTeamCreationBtn();
        Engine.RunFrames(3);
    }

    [Fact]
    public void PvPCareer_RegistersBuildsATeamFindsAnOpponentAndPostsTheResult()
    {
        // A new account: the login is answered "user not found", so the player is registered, then the data loads.
        OpenPvP("g-career", "Career Player");
        Assert.Equal("Career Player", Manager.selfProfile.name);
        Assert.False(string.IsNullOrEmpty(Manager.selfProfile.access_token));
        Assert.Equal(500, Manager.GetCoinsFromWallet());
        Assert.Equal(15, Manager.cardCollection.cards.Count);
        Assert.All(Manager.cardCollection.cards, c => Assert.NotNull(Manager.getPlayerInfoFromCard(c)));
        Assert.Equal("City League", Manager.ls.currentLeague.name);
        Assert.Null(Manager.gameData.strategy.team);
        Assert.Equal(5, EnergySystemHandler.instance.energySystem.availableEnergy);
        Assert.Equal("5", LoadPvPDashBoardScreen.inst.energyText.text);
        Assert.Equal("City League", LoadPvPDashBoardScreen.inst.leagueName.text);

        // The store, and back to the dashboard.
        LoadPvPDashBoardScreen.inst.GoToStoreScreen();
        RunUntil(() => PvPStore.instance.noOfCoinsText.text == "500", "the coin packs");
        PvPStore.instance.OnBackBtn();
        Assert.True(LoadPvPDashBoardScreen.inst.gameObject.activeInHierarchy);

        // The team: one keeper, four batsmen, four bowlers and two all-rounders, picked on the team screen.
        OpenTeamScreen();
        PickCards("KEEPER", 1);
        PickCards("BATSMAN", 4);
        PickCards("BOWLER", 4);
        PickCards("ALL_ROUNDER", 2);
        Assert.Equal(11, Manager.selectedCards.Count);
        Assert.Equal(6, Manager.selectedBowlerCards.Count);
        Assert.True(minMaxCriteria.isTeamOk(Manager.getPlayerInfosFromKeyName(Manager.selectedCards)));

        // Captain, batting order (the first two swapped), bowling order, then the save.
        TeamUIManager.instance.ShowBattingOrderCard();
        Assert.True(TeamUIManager.instance._CaptainSelectionPanel.activeSelf);
        string captain = Manager.selectedCards[2];
        PvPCaptainSelection.instance.captainCard[2].OnCaptainCardClick();
        Assert.Equal(captain, Manager.teamCaptain);
        PvPCaptainSelection.instance.goToBattingOrderScreen();
        string first = Manager.selectedCards[0], second = Manager.selectedCards[1];
        BattingOrder.instance.OnSlotClick(0);
        BattingOrder.instance.OnSlotClick(1);
        Assert.Equal(new[] { second, first }, Manager.selectedCards.Take(2));
        TeamUIManager.instance.ShowBowlingOrderCard();
        TeamUIManager.instance.teamUpdateCallFromBowlingOrderScreen();
        RunUntil(() => Manager.yourTeam != null, "the team save");
        Assert.Equal(Manager.selectedCards, Manager.gameData.strategy.team);
        Assert.Equal(captain, Manager.gameData.strategy.captain);
        Assert.True(Manager.gameData.strategy.teamSkillPoints > 0);
        Assert.Equal(captain, Manager.yourTeam.captainPlayerInfo.keyName);

        // Matchmaking finds the computer's team (no other player has one) and takes one energy.
        LoadPvPDashBoardScreen.inst.OnPlayMatchBtn();
        RunUntil(() => PvPMatchMaking.inst.matchMakingInfo != null, "matchmaking");
        var found = PvPMatchMaking.inst.matchMakingInfo;
        Assert.Equal("Computer XI", Manager.opponentProfile.name);
        Assert.Equal(11, found.oppStrategy.team.Length);
        Assert.NotNull(PvPMatchMaking.inst.getPlayerCardFromKeynameFromOppoCardCollection(found.oppStrategy.team[0]));
        Assert.Equal(11, PvPMatchMaking.inst.opponentTeam.rosterPlayerInfos.Length);
        Assert.Equal(4, EnergySystemHandler.instance.energySystem.availableEnergy);

        // The fixture is the squad screen; its next button leads to the stadium, whose confirm opens the match
        // in the server's overs, difficulty and wickets.
        Assert.True(PvPMatchMaking.inst.pvpMatchFixtureScreen.activeSelf);
        Assert.Equal("Computer XI", PvpPlayerCustomization.pc.oppoTeamName.text);
        Assert.Equal(found.oppStrategy.team.Length, PvpPlayerCustomization.pc.oppteam.Count(b => b.p != null));
        Assert.Equal(11, Match.mmd.yourTeam.rosterPlayers.Count(p => p.playerCard != null));   // fitted to their cards
        PvpPlayerCustomization.pc.next();
        Assert.False(PvPMatchMaking.inst.pvpMatchFixtureScreen.activeSelf);
        StadiumSelectionScreen.instance.confirm();
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 100);
        Match m = Match.mmd;
        Assert.Equal(GameMode.multiplayer, m.gameMode);
        Assert.Equal(Mode.FULLGAME, m.gameMode.mode);
        Assert.Equal(found.pvpMatch.noOfOvers, m.noOfOvers);
        Assert.Equal(found.pvpMatch.difficulty, m.gameMode.difficultyD.text);
        Assert.Equal(1, m.overLimitPerBowler);
        Assert.Equal(found.pvpMatch.matchId, m.matchUniqueKey);

        // Played to its result, which MatchSummary posts: the stars and coins follow it.
        UnityEngine.Random.InitState(22);
        StartMatch(true);
        Assert.Equal(found.pvpMatch.noOfWickets, m.powers.availableWickets);
        Assert.Equal(found.pvpMatch.noOfWickets, m.currentInnings.maxWickets());
        AutoPlayInnings();
        RunUntil(() => m.currentInnings == m.allInnings[1], 5);
        Assert.True(m.currentInnings.isAIBatting);
        Assert.Equal(found.pvpMatch.noOfWickets, m.currentInnings.maxWickets());
        InningSummary.instance.continueButton();
        AutoPlayInnings();
        RunUntil(() => PvpResultScreen.instance.matchResultResponse != null, "the result post");
        bool won = MatchSummary.ms.result == "WON";
        Assert.Equal(won ? PvPResultStatus.WIN : MatchSummary.ms.result == "LOST" ? PvPResultStatus.LOSE : PvPResultStatus.TIE, PvpResultScreen.instance.resultStatus);
        int stars = MatchSummary.ms.result == "LOST" ? 0 : 1;
        Assert.Equal(stars, Manager.gameData.userProfile.stars);
        Assert.Equal(won ? 510 : 500, Manager.GetCoinsFromWallet());
        Assert.False(Manager.GetMatchUpdatePending);
        int runs = m.yourTeam.battingInnings1.overManager.totalRuns;

        // Back on the dashboard, the stats, history and the leaderboard come back with the match in them.
        PvpResultScreen.instance.GoToDashboard();
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadPvPDashBoardScreen.inst != null, 100);
        LoadPvPDashBoardScreen.inst.OnStatsBtn();
        RunUntil(() => LoadPvPDashBoardScreen.inst.historyMatches != null, "stats and history");
        Assert.Equal(1, LoadPvPDashBoardScreen.inst.userStats.totalMatches);
        Assert.Equal(runs, LoadPvPDashBoardScreen.inst.userStats.totalRunsScored);
        Assert.Equal("Computer XI", LoadPvPDashBoardScreen.inst.historyMatches[0].oppoName);
        LoadPvPDashBoardScreen.inst.OnLeaderboardBtn();
        RunUntil(() => LoadPvPDashBoardScreen.inst.leaderboardInfo != null, "the leaderboard");
        Assert.Equal(stars, LoadPvPDashBoardScreen.inst.leaderboardInfo.userRank.stars);
    }

    [Fact]
    public void TeamRules_EachRoleNeedsItsMinimumAndStaysUnderItsMaximum()
    {
        OpenPvP("g-rules", "Rules Player");
        PlayerInfo[] Of(string role, int n) => AllPlayerData.pvpAllPlayerInfos.Values.Where(p => p.role == role).Take(n).ToArray();
        PlayerInfo[] Team(int k, int b, int bo, int ar) => Of("KEEPER", k).Concat(Of("BATSMAN", b)).Concat(Of("BOWLER", bo)).Concat(Of("ALL_ROUNDER", ar)).ToArray();

        Assert.True(minMaxCriteria.isTeamOk(Team(1, 4, 4, 2)));
        Assert.True(minMaxCriteria.isTeamOk(Team(2, 3, 3, 3)));
        Assert.False(minMaxCriteria.isTeamOk(Team(1, 4, 4, 1)));      // ten players
        Assert.False(minMaxCriteria.isTeamOk(Team(0, 5, 4, 2)));      // no keeper
        Assert.False(minMaxCriteria.isWicketKeeperOK(Team(0, 5, 4, 2)));
        Assert.False(minMaxCriteria.isBatsmanOK(Team(1, 2, 5, 3)));   // two batsmen
        Assert.False(minMaxCriteria.isBowlerOK(Team(1, 6, 2, 2)));    // two bowlers
        Assert.False(minMaxCriteria.isAllRounderOK(Team(1, 5, 5, 0)));
        Assert.False(minMaxCriteria.isWicketKeeperOK(Team(3, 3, 3, 2))); // more keepers than allowed
        Assert.False(minMaxCriteria.isBatsmanOK(Team(1, 6, 3, 1)));   // more batsmen than allowed

        // On the team screen, with no keeper among the first ten the eleventh pick is refused with the keeper minimum,
        // and moving on to the captain shows the keeper's warning alone.
        OpenTeamScreen();
        PickCards("BATSMAN", 5);
        PickCards("BOWLER", 4);
        PickCards("ALL_ROUNDER", 2);
        Assert.Equal(10, Manager.selectedCards.Count);
        Assert.Equal("YOU HAVE TO SELECT A MINIMUM OF 1 WICKET KEEPER", NotificationMessage.nm.messageText.text);
        TeamUIManager.instance.ShowBattingOrderCard();
        Assert.False(TeamUIManager.instance._CaptainSelectionPanel.activeSelf);
        Assert.True(CardElement.instance.wkErrorImg.enabled);
        Assert.False(CardElement.instance.batsmanErrorImg.enabled);

        // The server keeps its own rules for a saved team, answering each refusal with its code and message.
        var keepers = Owned("KEEPER"); var bats = Owned("BATSMAN"); var bowls = Owned("BOWLER"); var ars = Owned("ALL_ROUNDER");
        string[] eleven = keepers.Take(1).Concat(bats.Take(4)).Concat(bowls.Take(4)).Concat(ars.Take(2)).ToArray();
        (Strategy, pvpError) Save(string[] team, string captain) => Call<Strategy>((ok, err) => Api.updateTeam(
            new Strategy { team = team, captain = captain, bowlingOrder = bowls.Take(4).ToArray() }, Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));
        var (_, tooFew) = Save(eleven.Take(10).ToArray(), eleven[0]);
        Assert.Equal(460, tooFew.errorCode);
        Assert.Equal("YOUR TEAM MUST HAVE 11 PLAYERS", tooFew.errorMsg);
        string notOwned = AllPlayerData.pvpAllPlayerInfos.Keys.First(k => Manager.getPlayerCardFromKeynameFromCardCollection(k) == null);
        var (_, foreign) = Save(eleven.Take(10).Append(notOwned).ToArray(), eleven[0]);
        Assert.Equal(461, foreign.errorCode);
        var (_, noCaptain) = Save(eleven, keepers[1]);
        Assert.Equal(462, noCaptain.errorCode);
        var (saved, none) = Save(eleven, eleven[3]);
        Assert.Null(none);
        Assert.Equal(eleven, saved.team);
    }

    [Fact]
    public void CardUpgrade_IsRefusedWithoutEnoughCardsOrCoinsAndDoneWithThem()
    {
        OpenPvP("g-upgrade", "Upgrade Player");
        var commons = Manager.cardCollection.cards.Where(c => c.cardType == "common").Select(c => c.keyname).ToList();
        string first = commons[0], second = commons[1], third = commons[2];
        (CardUpgradeInfo, pvpError) Upgrade(string key) => Call<CardUpgradeInfo>((ok, err) => Api.upgradeCard(key, Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));

        // Through the upgrade panel: two cards of a level-one player and 50 of 500 coins make level two.
        PvPRoleBasedhandler.instance.InitializeAllData();
        PvPRoleBasedhandler.instance.OnTapCardBtn(first, false);
        Assert.Equal("50", PvPRoleBasedhandler.instance.noofCoins.text);
        PvPRoleBasedhandler.instance.OnUpgradeBtn();
        RunUntil(() => Manager.getPlayerCardFromKeynameFromCardCollection(first).level == 2, "the upgrade");
        Card upgraded = Manager.getPlayerCardFromKeynameFromCardCollection(first);
        Assert.Equal(0, upgraded.noOfCards);
        Assert.True(upgraded.battingAccuracy[0] > 0.6f);
        Assert.Equal(450, Manager.GetCoinsFromWallet());

        // Level three needs four cards: the panel refuses before asking the server, and the server refuses too.
        PvPRoleBasedhandler.instance.OnTapCardBtn(first, false);
        PvPRoleBasedhandler.instance.OnUpgradeBtn();
        Assert.StartsWith("YOU DON'T HAVE SUFFICIENT CARDS TO UPGRADE", ModalQuestion.text);
        var (_, fewCards) = Upgrade(first);
        Assert.Equal(450, fewCards.errorCode);

        // Spend the coins on bags (the third bag is refused for coins), then the next upgrade takes the last 50
        // and the one after it is refused for coins.
        (CricketBagsRewardInfo, pvpError) Bag(int id) => Call<CricketBagsRewardInfo>((ok, err) => Api.getCricketBagReward(id, false, 0, Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));
        // The champion bag, bought in the store: its four cards join the collection and show on the bag reward screen.
        PvPCricketBags.instance.OnTapCricketBag();
        RunUntil(() => PvPCricketBags.instance.cricketBagsInfo != null, "the bags");
        PvPCricketBags.instance.BuyCricketBag(System.Array.FindIndex(PvPCricketBags.instance.cricketBagsInfo.cricketBags, b => b.Id == 2));
        RunUntil(() => PvPCricketBags.instance.lastReward != null, "the champion bag");
        var champion = PvPCricketBags.instance.lastReward;
        Assert.Equal(4, champion.accquiredCards.Length);
        Assert.Equal(150, Manager.GetCoinsFromWallet());
        Assert.All(champion.accquiredCards, c => Assert.NotNull(Manager.getPlayerCardFromKeynameFromCardCollection(c.keyname)));
        Assert.Equal(4, PvpBagRewardUI.instance.parentStd.transform.childCount);
        var (pro, _) = Bag(1);
        Assert.Equal(50, pro.wallet.coins);
        var (_, broke) = Bag(1);
        Assert.Equal(455, broke.errorCode);
        var (done, none) = Upgrade(second);
        Assert.Null(none);
        Assert.Equal(0, done.wallet.coins);
        var (_, fewCoins) = Upgrade(third);
        Assert.Equal(452, fewCoins.errorCode);
        Assert.Equal("YOU DON'T HAVE SUFFICIENT COINS TO UPGRADE", fewCoins.errorMsg);
    }

    [Fact]
    public void ErrorReplies_ShowTheServersMessage()
    {
        BootToMenu();

        // Logging in to an account the server doesn't know is answered with its code and message.
        var (nobody, unknown) = Call<UserProfile>((ok, err) => Api.login(new RegisterationRequest { googleId = "g-nobody" }, ok, err));
        Assert.Null(nobody);
        Assert.Equal(404, unknown.errorCode);
        Assert.Equal("USER NOT FOUND", unknown.errorMsg);

        // A request with a stale token is refused, and the screen shows the server's message.
        Login("g-errors", "Error Player");
        Manager.selfProfile.access_token = "stale";
        LoadPvPDashBoardScreen.inst.OnLeaderboardBtn();
        RunUntil(() => ModalPanel.Instance().modalPanelObject.activeSelf, "the error dialog");
        Assert.Equal("YOUR SESSION HAS EXPIRED. PLEASE LOG IN AGAIN.", ModalQuestion.text);
        Assert.Null(LoadPvPDashBoardScreen.inst.leaderboardInfo);

        // Matchmaking without a saved team is refused by the server as well as by the play button.
        Run("call PlayServicesScript.SignOut");   // the player signs out and in again for a new session
        Login("g-errors", "Error Player");
        var (match, noTeam) = Call<MatchMakingInfo>((ok, err) => Api.sendMatchMakingRequest(Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));
        Assert.Null(match);
        Assert.Equal(465, noTeam.errorCode);
    }

    [Fact]
    public void MatchResult_NotPostedIsSentWithTheNextGameDataAndCountsOnce()
    {
        OpenPvP("g-pending", "Pending Player");
        var keepers = Owned("KEEPER"); var bats = Owned("BATSMAN"); var bowls = Owned("BOWLER"); var ars = Owned("ALL_ROUNDER");
        string[] eleven = keepers.Take(1).Concat(bats.Take(4)).Concat(bowls.Take(4)).Concat(ars.Take(2)).ToArray();
        Call<Strategy>((ok, err) => Api.updateTeam(new Strategy { team = eleven, captain = eleven[0], bowlingOrder = bowls.Take(4).ToArray() },
            Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));
        var (match, _) = Call<MatchMakingInfo>((ok, err) => Api.sendMatchMakingRequest(Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));

        // The result could not be posted: it waits, and the next login's game data carries it to the server.
        var result = new MatchResultRequest { runsScored = 20, ballsFaced = 12, status = "win", match_id = match.pvpMatch.matchId };
        Manager.SetPendingResult(result);
        Assert.True(Manager.GetMatchUpdatePending);
        Assert.Equal(match.pvpMatch.matchId, Manager.GetPendingResultRequest()["match_id"]);
        Login("g-pending", "Pending Player");
        Assert.False(Manager.GetMatchUpdatePending);
        Assert.Equal(1, Manager.gameData.userProfile.stars);
        Assert.Equal(510, Manager.GetCoinsFromWallet());

        // Posting the same match again is refused: a match counts once.
        var (again, twice) = Call<MatchResultResponse>((ok, err) => Api.updateMatchResult(result, Manager.selfProfile.userid, Manager.selfProfile.access_token, ok, err));
        Assert.Null(again);
        Assert.Equal("MATCH NOT FOUND", twice.errorMsg);
    }
}
