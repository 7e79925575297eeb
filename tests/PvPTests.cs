using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PvP career (job J18) against the game-server stand-in started in-process: log in, data, team, upgrades, matches.
public class PvPTests : GameTest, IAsyncLifetime
{
    GameServerStandIn server;

    public async Task InitializeAsync()
    {
        server = await GameServerStandIn.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await server.StopAsync();
    }

    // ---- the menu's PvP objects ----
    class Rig
    {
        public PvPApisHandler api;
        public PvPManager manager;
        public ModalPanel modal;
        public Text modalQuestion;
        public LoadPvPDashBoardScreen dashboard;
        public TeamUIManager team;
        public CardElement cardElement;
        public CardUI[] slots;
        public Image wkErrorImg, batsmanErrorImg;
        public CardListScrollView list;
        public GridLayoutGroup grid;
        public PvPCaptainSelection captain;
        public PvPRoleBasedhandler cards;
        public Text upgradeCost;
    }

    static GameObject[] Objects(GameObject parent, string name, int count)
    {
        var result = new GameObject[count];
        for (int i = 0; i < count; i++) result[i] = Child(parent, name + i);
        return result;
    }

    // The player data comes from the program's own start (the splash scene), once per test run.
    static void LoadPlayerData()
    {
        if (!ServerDataConfigTeams.serverDataLoadingComplete || AllPlayerData.pvpAllPlayerInfos.Count == 0)
        {
            Engine.LoadScene(Engine.BuildScenes[0]);
            RunUntil(() => ServerDataConfigTeams.serverDataLoadingComplete, "the player data");
        }
        Engine.Reset();
    }

    static Rig BuildRig()
    {
        LoadPlayerData();
        var r = new Rig();
        Engine.Build(() =>
        {
            // The first Text, Image and Button built take the references nothing else fills.
            Child(null, "SharedText", typeof(Text));
            Child(null, "SharedButton", typeof(Image), typeof(Button));
            r.api = Child(null, "GameApisHandler", typeof(PvPApisHandler)).GetComponent<PvPApisHandler>();
            r.manager = Child(null, "PvPManager", typeof(PvPManager)).GetComponent<PvPManager>();
            Child(null, "EnergySystemHandler", typeof(EnergySystemHandler));
            Child(null, "PvpLoadingScreen", typeof(PvpLoadingScreen));
            Child(null, "AnalyticsEventSystem", typeof(AnalyticsEventSystem));
            var note = Child(null, "NotificationMessage", typeof(NotificationMessage));
            Child(note, "Animator", typeof(Animator));
            Child(note, "Message", typeof(Text));

            var modalGo = Child(null, "ModalPanel", typeof(ModalPanel));
            r.modal = modalGo.GetComponent<ModalPanel>();
            r.modalQuestion = Child(modalGo, "Question", typeof(Text)).GetComponent<Text>();
            r.modal.question = r.modalQuestion;

            var dash = Child(null, "PvPDashboard", typeof(LoadPvPDashBoardScreen), typeof(PvPMatchMaking), typeof(PvpResultScreen),
                typeof(PvPStore), typeof(PvPCricketBags), typeof(PvPReferralBonusScreen), typeof(PvpBagRewardUI));
            r.dashboard = dash.GetComponent<LoadPvPDashBoardScreen>();
            r.dashboard.noOfCoins = Child(dash, "Coins", typeof(Text));
            r.dashboard.dashBoardScreen = new Button[0];

            // The team screens: the player screen with its role slots, the card list, captain, batting and bowling order.
            var teamGo = Child(null, "TeamUI", typeof(TeamUIManager));
            r.team = teamGo.GetComponent<TeamUIManager>();
            r.team._PvPMainPanel = Child(teamGo, "PvPMainPanel");
            r.team._PlayerScreen = Child(teamGo, "PlayerScreen", typeof(CardElement));
            r.team._PlayerSelectionListPanel = Child(teamGo, "PlayerSelectionList", typeof(CardListScrollView));
            r.team._CaptainSelectionPanel = Child(teamGo, "CaptainSelection", typeof(PvPCaptainSelection));
            r.team._BattingOrderBoardPanel = Child(teamGo, "BattingOrder", typeof(BattingOrder));
            r.team._BowlingOrderBoardPanel = Child(teamGo, "BowlingOrder", typeof(BowlingOrder));

            r.cardElement = r.team._PlayerScreen.GetComponent<CardElement>();
            var slots = new List<CardUI>();
            foreach (var (role, count) in new[] { ("KEEPER", minMaxCriteria.maxWicketKeeper), ("BATSMAN", minMaxCriteria.maxBatsman),
                                                  ("BOWLER", minMaxCriteria.maxBowler), ("ALL_ROUNDER", minMaxCriteria.maxAllRounder) })
            {
                var group = Child(r.team._PlayerScreen, role, typeof(PvPCardRole));
                group.GetComponent<PvPCardRole>().playerRole = role;
                slots.AddRange(Children<CardUI>(group, role + "Slot", count));
            }
            r.slots = slots.ToArray();
            r.cardElement.totalCards = r.slots;
            r.cardElement.ftueObject = Child(r.team._PlayerScreen, "FtueObject", typeof(Animator));
            r.wkErrorImg = r.cardElement.wkErrorImg = Child(r.team._PlayerScreen, "WkError", typeof(Image)).GetComponent<Image>();
            r.batsmanErrorImg = r.cardElement.batsmanErrorImg = Child(r.team._PlayerScreen, "BatsmanError", typeof(Image)).GetComponent<Image>();
            r.cardElement.minWicketKeeperCount = minMaxCriteria.minWicketKeeper; r.cardElement.maxWicketKeeperCount = minMaxCriteria.maxWicketKeeper;
            r.cardElement.minBatsmanCount = minMaxCriteria.minBatsman; r.cardElement.maxBatsmanCount = minMaxCriteria.maxBatsman;
            r.cardElement.minBowlerCount = minMaxCriteria.minBowler; r.cardElement.maxBowlerCount = minMaxCriteria.maxBowler;
            r.cardElement.minAllRounderCount = minMaxCriteria.minAllRounder; r.cardElement.maxAllRounderCount = minMaxCriteria.maxAllRounder;

            r.list = r.team._PlayerSelectionListPanel.GetComponent<CardListScrollView>();
            var item = Child(r.team._PlayerSelectionListPanel, "CardListItem", typeof(CardSelection), typeof(Animator));
            item.SetActive(false);
            r.list.cardListItem = item;
            r.grid = Child(r.team._PlayerSelectionListPanel, "Grid", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();
            r.list.gridlLayout = r.grid;

            r.captain = r.team._CaptainSelectionPanel.GetComponent<PvPCaptainSelection>();
            r.captain.captainCard = Children<CaptainCard>(r.team._CaptainSelectionPanel, "CaptainCard", 11);
            r.captain.cardAnimationobject = Child(r.team._CaptainSelectionPanel, "CardAnimation", typeof(Animator));
            var batting = r.team._BattingOrderBoardPanel.GetComponent<BattingOrder>();
            batting.playerNames = Children<Text>(r.team._BattingOrderBoardPanel, "Name", 11);
            batting.glows = Objects(r.team._BattingOrderBoardPanel, "Glow", 11);
            var bowling = r.team._BowlingOrderBoardPanel.GetComponent<BowlingOrder>();
            bowling.playerNames = Children<Text>(r.team._BowlingOrderBoardPanel, "Name", 6);
            bowling.slots = Objects(r.team._BowlingOrderBoardPanel, "Slot", 6);
            bowling.glows = Objects(r.team._BowlingOrderBoardPanel, "Glow", 6);

            // The card collection and its upgrade panel.
            var cardsGo = Child(null, "CardCollection", typeof(PvPRoleBasedhandler));
            r.cards = cardsGo.GetComponent<PvPRoleBasedhandler>();
            r.cards.allUserdata = new List<CardReward>();
            r.cards.cardUpgrade = new CardUpgradeInfo();
            r.cards.content = Objects(cardsGo, "Content", 4);
            r.cards.roleBasedCard = Objects(cardsGo, "RoleCards", 4);
            r.cards.clickOnRole = Children<Image>(cardsGo, "RoleTab", 4).Select(i => i.gameObject).ToArray();
            r.cards.rolename = Children<Text>(cardsGo, "RoleName", 4);
            r.upgradeCost = r.cards.noofCoins = Child(cardsGo, "UpgradeCost", typeof(Text)).GetComponent<Text>();
            var template = Child(cardsGo, "Card", typeof(CardReward));
            template.GetComponent<CardReward>().level = Child(template, "Level", typeof(Text));
            template.SetActive(false);
            r.cards.card = template;
            var oneCard = Child(cardsGo, "OneCard", typeof(CardReward));
            oneCard.GetComponent<CardReward>().level = Child(oneCard, "Level", typeof(Text));
            r.cards.oneCard = oneCard;
        });
        // The upgrade panel's card has no "new" label; the list's tutorial content is not in this screen.
        r.cards.oneCard.GetComponent<CardReward>().newLabel = null;
        r.list.contentObject = null;
        return r;
    }

    static void Login(Rig r, string googleId, string name)
    {
        r.manager.userProfileForLogin = new RegisterationRequest { userType = "registered", name = name, googleId = googleId };
        r.manager.StartCoroutine(r.manager.loginOrRegister());
        RunUntil(() => !r.manager.isDataRetrieving, "the login");
        Assert.Null(r.manager.lastError);
        Assert.NotNull(r.manager.selfProfile);
    }

    // Calls one of PvPApisHandler's requests and waits for its answer.
    static (T result, pvpError error) Call<T>(Rig r, Func<Action<T>, Action<pvpError>, System.Collections.IEnumerator> request)
    {
        bool done = false;
        T result = default(T);
        pvpError error = null;
        r.api.StartCoroutine(request(x => { result = x; done = true; }, e => { if (e.isError) error = e; }));
        RunUntil(() => done, "the server's answer");
        return (result, error);
    }

    static string RoleOf(Card c) { return PvPManager.instance.getPlayerInfoFromCard(c).role; }

    static List<string> Owned(string role) { return PvPManager.instance.cardCollection.cards.Where(c => RoleOf(c) == role).Select(c => c.keyname).ToList(); }

    // Taps a slot of the role, ticks the first `count` cards of that role in the list, and closes the list.
    static void PickCards(Rig r, string role, int count)
    {
        var slot = r.slots.First(s => s.transform.parent.GetComponent<PvPCardRole>().playerRole == role && !s.isSelected);
        slot.OnSelectBttnClick();
        Engine.RunFrames(2);
        var items = r.grid.GetComponentsInChildren<CardSelection>().Where(i => !i.isAddButtonActive).Take(count).ToArray();
        foreach (var item in items) item.selectBttnOnClick();
        r.list.CloseBttnOnClick();
        Engine.RunFrames(2);
    }

    static void OpenTeamScreen(Rig r)
    {
        r.dashboard.OnTeamCreationBtn();
        Engine.RunFrames(3);
    }

    [Fact]
    public void PvPCareer_RegistersBuildsATeamFindsAnOpponentAndPostsTheResult()
    {
        var r = BuildRig();

        // A new account: the login is answered "user not found", so the player is registered, then the data loads.
        Login(r, "g-career", "Career Player");
        Assert.Equal("Career Player", r.manager.selfProfile.name);
        Assert.False(string.IsNullOrEmpty(r.manager.selfProfile.access_token));
        Assert.Equal(500, r.manager.GetCoinsFromWallet());
        Assert.Equal(15, r.manager.cardCollection.cards.Count);
        Assert.All(r.manager.cardCollection.cards, c => Assert.NotNull(r.manager.getPlayerInfoFromCard(c)));
        Assert.Equal("City League", r.manager.ls.currentLeague.name);
        Assert.Null(r.manager.gameData.strategy.team);
        Assert.Equal(5, EnergySystemHandler.instance.energySystem.availableEnergy);

        // The team: one keeper, four batsmen, four bowlers and two all-rounders, picked on the team screen.
        OpenTeamScreen(r);
        PickCards(r, "KEEPER", 1);
        PickCards(r, "BATSMAN", 4);
        PickCards(r, "BOWLER", 4);
        PickCards(r, "ALL_ROUNDER", 2);
        Assert.Equal(11, r.manager.selectedCards.Count);
        Assert.Equal(6, r.manager.selectedBowlerCards.Count);
        Assert.True(minMaxCriteria.isTeamOk(r.manager.getPlayerInfosFromKeyName(r.manager.selectedCards)));

        // Captain, batting order (the first two swapped), bowling order, then the save.
        r.team.ShowBattingOrderCard();
        Assert.True(r.team._CaptainSelectionPanel.activeSelf);
        string captain = r.manager.selectedCards[2];
        r.captain.captainCard[2].OnCaptainCardClick();
        Assert.Equal(captain, r.manager.teamCaptain);
        r.captain.goToBattingOrderScreen();
        string first = r.manager.selectedCards[0], second = r.manager.selectedCards[1];
        BattingOrder.instance.OnSlotClick(0);
        BattingOrder.instance.OnSlotClick(1);
        Assert.Equal(new[] { second, first }, r.manager.selectedCards.Take(2));
        r.team.ShowBowlingOrderCard();
        r.team.teamUpdateCallFromBowlingOrderScreen();
        RunUntil(() => r.manager.yourTeam != null, "the team save");
        Assert.Equal(r.manager.selectedCards, r.manager.gameData.strategy.team);
        Assert.Equal(captain, r.manager.gameData.strategy.captain);
        Assert.True(r.manager.gameData.strategy.teamSkillPoints > 0);
        Assert.Equal(captain, r.manager.yourTeam.captainPlayerInfo.keyName);

        // Matchmaking finds the computer's team (no other player has one) and takes one energy.
        r.dashboard.OnPlayMatchBtn();
        RunUntil(() => PvPMatchMaking.inst.matchMakingInfo != null, "matchmaking");
        var found = PvPMatchMaking.inst.matchMakingInfo;
        Assert.Equal("Computer XI", r.manager.opponentProfile.name);
        Assert.Equal(11, found.oppStrategy.team.Length);
        Assert.NotNull(PvPMatchMaking.inst.getPlayerCardFromKeynameFromOppoCardCollection(found.oppStrategy.team[0]));
        Assert.Equal(11, PvPMatchMaking.inst.opponentTeam.rosterPlayerInfos.Length);
        Assert.Equal(4, EnergySystemHandler.instance.energySystem.availableEnergy);

        // The result: a win gives the league's stars and coins.
        PvpResultScreen.instance.PostMatchResult(new MatchResultRequest { runsScored = 54, ballsFaced = 12, noOf4s = 4, noOf6s = 3, noOf50s = 1, status = "win", match_id = found.pvpMatch.matchId });
        RunUntil(() => PvpResultScreen.instance.matchResultResponse != null, "the result post");
        Assert.Equal(PvPResultStatus.WIN, PvpResultScreen.instance.resultStatus);
        Assert.Equal(1, r.manager.gameData.userProfile.stars);
        Assert.Equal(510, r.manager.GetCoinsFromWallet());
        Assert.False(r.manager.GetMatchUpdatePending);

        // Stats, history and the leaderboard come back with the match in them.
        r.dashboard.OnStatsBtn();
        RunUntil(() => r.dashboard.historyMatches != null, "stats and history");
        Assert.Equal(1, r.dashboard.userStats.winMatches);
        Assert.Equal(54, r.dashboard.userStats.totalRunsScored);
        Assert.Equal("Computer XI", r.dashboard.historyMatches[0].oppoName);
        r.dashboard.OnLeaderboardBtn();
        RunUntil(() => r.dashboard.leaderboardInfo != null, "the leaderboard");
        Assert.Equal(1, r.dashboard.leaderboardInfo.userRank.rank);
        Assert.Equal(1, r.dashboard.leaderboardInfo.userRank.stars);
    }

    [Fact]
    public void TeamRules_EachRoleNeedsItsMinimumAndStaysUnderItsMaximum()
    {
        var r = BuildRig();
        Login(r, "g-rules", "Rules Player");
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
        OpenTeamScreen(r);
        PickCards(r, "BATSMAN", 5);
        PickCards(r, "BOWLER", 4);
        PickCards(r, "ALL_ROUNDER", 2);
        Assert.Equal(10, r.manager.selectedCards.Count);
        Assert.Equal("YOU HAVE TO SELECT A MINIMUM OF 1 WICKET KEEPER", NotificationMessage.nm.messageText.text);
        r.team.ShowBattingOrderCard();
        Assert.False(r.team._CaptainSelectionPanel.activeSelf);
        Assert.True(r.wkErrorImg.enabled);
        Assert.False(r.batsmanErrorImg.enabled);

        // The server keeps its own rules for a saved team, answering each refusal with its code and message.
        var keepers = Owned("KEEPER"); var bats = Owned("BATSMAN"); var bowls = Owned("BOWLER"); var ars = Owned("ALL_ROUNDER");
        string[] eleven = keepers.Take(1).Concat(bats.Take(4)).Concat(bowls.Take(4)).Concat(ars.Take(2)).ToArray();
        (Strategy, pvpError) Save(string[] team, string captain) => Call<Strategy>(r, (ok, err) => r.api.updateTeam(
            new Strategy { team = team, captain = captain, bowlingOrder = bowls.Take(4).ToArray() }, r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));
        var (_, tooFew) = Save(eleven.Take(10).ToArray(), eleven[0]);
        Assert.Equal(460, tooFew.errorCode);
        Assert.Equal("YOUR TEAM MUST HAVE 11 PLAYERS", tooFew.errorMsg);
        string notOwned = AllPlayerData.pvpAllPlayerInfos.Keys.First(k => r.manager.getPlayerCardFromKeynameFromCardCollection(k) == null);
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
        var r = BuildRig();
        Login(r, "g-upgrade", "Upgrade Player");
        var commons = r.manager.cardCollection.cards.Where(c => c.cardType == "common").Select(c => c.keyname).ToList();
        string first = commons[0], second = commons[1], third = commons[2];
        (CardUpgradeInfo, pvpError) Upgrade(string key) => Call<CardUpgradeInfo>(r, (ok, err) => r.api.upgradeCard(key, r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));

        // Through the upgrade panel: two cards of a level-one player and 50 of 500 coins make level two.
        r.cards.InitializeAllData();
        r.cards.OnTapCardBtn(first, false);
        Assert.Equal("50", r.upgradeCost.text);
        r.cards.OnUpgradeBtn();
        RunUntil(() => r.manager.getPlayerCardFromKeynameFromCardCollection(first).level == 2, "the upgrade");
        Card upgraded = r.manager.getPlayerCardFromKeynameFromCardCollection(first);
        Assert.Equal(0, upgraded.noOfCards);
        Assert.True(upgraded.battingAccuracy[0] > 0.6f);
        Assert.Equal(450, r.manager.GetCoinsFromWallet());

        // Level three needs four cards: the panel refuses before asking the server, and the server refuses too.
        r.cards.OnTapCardBtn(first, false);
        r.cards.OnUpgradeBtn();
        Assert.StartsWith("YOU DON'T HAVE SUFFICIENT CARDS TO UPGRADE", r.modalQuestion.text);
        var (_, fewCards) = Upgrade(first);
        Assert.Equal(450, fewCards.errorCode);

        // Spend the coins on bags (the third bag is refused for coins), then the next upgrade takes the last 50
        // and the one after it is refused for coins.
        (CricketBagsRewardInfo, pvpError) Bag(int id) => Call<CricketBagsRewardInfo>(r, (ok, err) => r.api.getCricketBagReward(id, false, 0, r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));
        var (champion, _) = Bag(2);
        Assert.Equal(4, champion.accquiredCards.Length);
        Assert.Equal(150, champion.wallet.coins);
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
        var r = BuildRig();

        // Logging in to an account the server doesn't know is answered with its code and message.
        var (nobody, unknown) = Call<UserProfile>(r, (ok, err) => r.api.login(new RegisterationRequest { googleId = "g-nobody" }, ok, err));
        Assert.Null(nobody);
        Assert.Equal(404, unknown.errorCode);
        Assert.Equal("USER NOT FOUND", unknown.errorMsg);

        // A request with a stale token is refused, and the screen shows the server's message.
        Login(r, "g-errors", "Error Player");
        r.manager.selfProfile.access_token = "stale";
        r.dashboard.OnLeaderboardBtn();
        RunUntil(() => r.modal.modalPanelObject.activeSelf, "the error dialog");
        Assert.Equal("YOUR SESSION HAS EXPIRED. PLEASE LOG IN AGAIN.", r.modalQuestion.text);
        Assert.Null(r.dashboard.leaderboardInfo);

        // Matchmaking without a saved team is refused by the server as well as by the play button.
        Login(r, "g-errors", "Error Player");
        var (match, noTeam) = Call<MatchMakingInfo>(r, (ok, err) => r.api.sendMatchMakingRequest(r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));
        Assert.Null(match);
        Assert.Equal(465, noTeam.errorCode);
    }

    [Fact]
    public void MatchResult_NotPostedIsSentWithTheNextGameDataAndCountsOnce()
    {
        var r = BuildRig();
        Login(r, "g-pending", "Pending Player");
        var keepers = Owned("KEEPER"); var bats = Owned("BATSMAN"); var bowls = Owned("BOWLER"); var ars = Owned("ALL_ROUNDER");
        string[] eleven = keepers.Take(1).Concat(bats.Take(4)).Concat(bowls.Take(4)).Concat(ars.Take(2)).ToArray();
        Call<Strategy>(r, (ok, err) => r.api.updateTeam(new Strategy { team = eleven, captain = eleven[0], bowlingOrder = bowls.Take(4).ToArray() },
            r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));
        var (match, _) = Call<MatchMakingInfo>(r, (ok, err) => r.api.sendMatchMakingRequest(r.manager.selfProfile.userid, r.manager.selfProfile.access_token, ok, err));

        // The result could not be posted: it waits, and the next login's game data carries it to the server.
        var result = new MatchResultRequest { runsScored = 20, ballsFaced = 12, status = "win", match_id = match.pvpMatch.matchId };
        r.manager.SetPendingResult(result);
        Assert.True(r.manager.GetMatchUpdatePending);
        Assert.Equal(match.pvpMatch.matchId, r.manager.GetPendingResultRequest()["match_id"]);
        Login(r, "g-pending", "Pending Player");
        Assert.False(r.manager.GetMatchUpdatePending);
        Assert.Equal(1, r.manager.gameData.userProfile.stars);
        Assert.Equal(510, r.manager.GetCoinsFromWallet());

        // Posting the same match again is refused: a match counts once.
        PvpResultScreen.instance.PostMatchResult(result);
        RunUntil(() => r.modal.modalPanelObject.activeSelf, "the error dialog");
        Assert.Equal("MATCH NOT FOUND", r.modalQuestion.text);
        Assert.False(r.manager.GetMatchUpdatePending);
        Assert.Null(PvpResultScreen.instance.matchResultResponse);
    }
}
