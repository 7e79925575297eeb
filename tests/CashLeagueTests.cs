using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The cash league against the game-server stand-in started in-process: lock and access code, log-in, PIN,
// campaigns and contests, the contest score, its post and the leaderboard.
public class CashLeagueTests : GameTest, IAsyncLifetime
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

    // ---- the menu's cash league objects, from the program's own start ----
    // The manager asks the lock and the campaigns at the splash; they are in when the menu is up.
    static void BootWithCampaigns()
    {
        CLLoginManager.hasCampaignData = false;
        CLLoginManager.isLockingEnabled = true;
        BootToMenu();
        Prefences.p.IsFTUE = false;
        // The menu signs in by itself 0.2 s after it opens, before the player taps anything.
        Engine.RunFrames(30);
        RunUntil(() => Contests.hasLockingInformation && CLLoginManager.hasCampaignData, "the lock and the campaigns");
    }

    // The lock's social page: its access code, fetched while the browser is open, is applied when the player comes back.
    static void UnlockWithTheSocialPagesCode()
    {
        RunUntil(() => LoginManager.lockPanel.activeSelf && LoginManager.Txt_notification.text.Contains("don't have access code"), "the lock");
        LoginManager.OnOpenSocialPage(0);
        RunUntil(() => LoginManager.isUserLoggedInCL, "the log-in");
    }

    static CashLeagueApiHandler Api { get { return CashLeagueApiHandler.instance; } }
    static CashLeagueContestHandler Contests { get { return CashLeagueContestHandler.instance; } }
    static CLLoginManager LoginManager { get { return CLLoginManager.instance; } }
    static WalletManager Wallet { get { return WalletManager.instance; } }

    static (T, ECLError) Call<T>(CashLeagueApiHandler api, Func<Action<T>, Action<ECLError>, IEnumerator> call) where T : class
    {
        T result = null;
        ECLError error = null;
        bool done = false;
        api.StartCoroutine(call(x => { result = x; done |= x != null; }, e => { if (e != null && e.isError) { error = e; done = true; } }));
        RunUntil(() => done, "the cash league server's answer");
        return (result, error);
    }

    static (CashLeagueLogin, long) Login(CashLeagueApiHandler api, string gid, string name, string code)
    {
        CashLeagueLogin result = null;
        ECLError error = null;
        api.StartCoroutine(api.loginCashLeague(code, gid, name, name + "@mail.example", "", (l, s) => result = l, e => { if (e.isError) error = e; }));
        RunUntil(() => result != null || error != null, "the log-in answer");
        return (result, error == null ? 0 : error.errorCode);
    }

    static string CodeFor(CashLeagueApiHandler api, string gid)
    {
        AccessCodePayload code = null;
        api.StartCoroutine(api.getAccessCode(gid, p => code = p, e => { }));
        RunUntil(() => code != null, "an access code");
        return code.eclAccessCode;
    }

    static CashLeagueInningData Ball(int runs, bool boundary, bool bounced, int total, bool wicket = false)
    {
        return new CashLeagueInningData(runs, boundary, bounced, total, wicket);
    }

    // The result screen counts the contest score; it is built inactive, as nothing of its own start is needed to count.
    static ECLResultScreen ResultScreen()
    {
        var go = new GameObject("ECLResultScreen");
        go.SetActive(false);
        var screen = go.AddComponent<ECLResultScreen>();
        screen.partnerShip = new List<int>();
        return screen;
    }

    [Fact]
    public void CashLeague_LockLoginPinAndAContestPlayedToItsPostedScore()
    {
        BootWithCampaigns();
        foreach (var panel in new[] { Wallet.walletSetupPanel, Wallet.walletLoginPanel, Wallet.walletPanel, Wallet.pinRecoveryPanel, LoginManager.ErrorPopup, LoginManager.SuccessPopup })
            Assert.False(panel.activeSelf);

        // The campaigns sort into live, upcoming, pending and declared.
        Assert.True(CLLoginManager.isLockingEnabled);
        Assert.Equal(new[] { 5, 4, 3, 2, 1 }, Contests.liveContestList.Select(c => c.campaignID));
        Assert.All(Contests.liveContestList, c => Assert.Equal("Active", c.status));
        Assert.Equal(new[] { 2, 1 }, Contests.upComingContestList.Select(c => c.campaignID));
        Assert.Equal(3, Assert.Single(Contests.expiredResultPendingContestList).campaignID);
        Assert.Equal(4, Assert.Single(Contests.expiredResultDeclaredContestList).campaignID);
        Assert.Single(Contests.liveWeeklyContestList);
        Assert.Single(Contests.liveMonthlyContestList);

        // The cash league's button signs in to Play Games; the lock asks for an access code, refusing a short or unknown one.
        LoginManager.EClandGoogleSignIn();
        RunUntil(() => Contests.userLoginProfile.googleplayProfileID != "", "the sign-in");
        LoginManager.Txt_accessCode.text = "abc";
        LoginManager.OnClickUnlock();
        Assert.Equal("INVALID ACCESS CODE", LoginManager.errorMessage.text);
        LoginManager.Txt_accessCode.text = "WRONG1";
        LoginManager.OnClickUnlock();
        RunUntil(() => LoginManager.txtPopupErrorHeading.text == WebRequestConstants.invalid_code_heading, "the invalid code pop-up");
        Assert.False(LoginManager.isUserLoggedInCL);
        LoginManager.OnClickRetry();

        // The social page's code unlocks: the player is registered and logged in, and the button opens the dashboard.
        UnlockWithTheSocialPagesCode();
        Assert.True(LoginManager.SuccessPopup.activeSelf);
        LoginManager.EClandGoogleSignIn();
        RunUntil(() => ECLDashboard.instance.CampaignScreen.activeInHierarchy, "the dashboard");
        var me = Contests.userProfile.Result.payload;

        // The wallet PIN: set only when typed twice alike, then a wrong PIN is refused and the right one opens the wallet.
        ECLCampaignScreen.instance.OnClickWallet();
        Assert.True(Wallet.walletSetupPanel.activeSelf);
        Wallet.Txt_setupPin.text = "2468";
        Wallet.Txt_confirmPin.text = "8642";
        Wallet.Txt_recoveryEmail.text = "tester@mail.example";
        Wallet.OnClickSetPin();
        Assert.Equal("PINS DO NOT MATCH", Wallet.Txt_pinError.text);
        Wallet.Txt_confirmPin.text = "2468";
        Wallet.OnClickSetPin();
        RunUntil(() => me.walletPinStatus, "the PIN set-up");
        Assert.True(Wallet.walletLoginPanel.activeSelf);
        Wallet.Txt_loginPin.text = "9999";
        Wallet.OnClickCheckPin();
        RunUntil(() => Wallet.Txt_pinError.text != "", "the PIN check");
        Assert.Equal("INCORRECT PIN.", Wallet.Txt_pinError.text);
        Assert.False(Wallet.walletPanel.activeSelf);
        Wallet.Txt_loginPin.text = "2468";
        Wallet.OnClickCheckPin();
        RunUntil(() => Wallet.walletPanel.activeSelf, "the wallet");
        Assert.Equal("₹0", Wallet.Txt_currentBalance.text);
        Wallet.CloseWallet();
        Engine.RunFrames(15);

        // The Best 1s live contest, from the campaign screen to the match.
        ECLCampaignScreen.instance.OnClickCampaign1Champion();
        var cached = Api.cashLeagueLeaderboard;
        ECLContestScreen.instance.OnClickContest(0);
        var contest = ECLContestInfoPanel.instance.contest;
        Assert.Equal(4, contest.campaignID);
        // The panel loads the contest's (still empty) leaderboard and shows no fetch failure.
        RunUntil(() => Api.cashLeagueLeaderboard != cached, "the contest's leaderboard");
        var errorObj = (GameObject)typeof(ECLContestInfoPanel).GetField("errorObj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ECLContestInfoPanel.instance);
        Assert.False(errorObj.activeSelf);
        Assert.True(ECLContestInfoPanel.instance.noLeaderboardobject.activeSelf);
        Assert.NotEqual("UNABLE TO FETCH LEADERBOARD!", NotificationMessage.nm.messageText.text);
        ECLContestInfoPanel.instance.onClickPlayButton();
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 100);
        Assert.Same(contest, Contests.currentSelectedContest);
        Assert.Equal(GameMode.ecl, Match.mmd.gameMode);

        // The contest's counter counts while the user bats (singles, for this campaign; auto-play's run along the ground too).
        // A contest has no toss: after the stadium's tap the user bats.
        RunUntil(() => CutSceneManager.csm.activeCutScene == StadiumCutScene.instance, 50);
        Input.mouseButtonsUp.Add(0);
        Engine.RunFrames(1);
        Input.ResetInputs();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchRunning, 300);
        Innings batting = Match.mmd.currentInnings;
        Assert.False(batting.isAIBatting);
        AutoPlayInnings();
        int score = (int)typeof(ContestScoreCounter).GetField("score", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ContestScoreCounter.instance);
        Assert.True(score > 0);
        RunUntil(() => Match.mmd.currentInnings != batting, 5);
        InningSummary.instance.continueButton();
        AutoPlayInnings();
        ModalPanel.Instance().yesButton.onClick.Invoke();

        // At the end the result screen shows the contest score and posts it; the contest's leaderboard shows it.
        RunUntil(() => ECLResultScreen.instance != null && Api.cashLeagueScorePost.Result.payload.leaderboardUserData?.Length > 0, "the score post");
        Assert.Equal(score + (score > 1 ? " SINGLES" : " SINGLE"), ECLResultScreen.instance.userYourScoreText.text);
        Assert.Equal("#1", ECLResultScreen.instance.rankText[1].text);
        var mine = Api.cashLeagueScorePost.Result.payload.leaderboardUserData[1];
        Assert.Equal(1, mine.rank);
        Assert.Equal(score, mine.score);
        Assert.Equal(Api.cashLeagueScorePost.Result.payload.leaderboardData.Length, ECLResultScreen.instance.leaderboardContent.GetComponentsInChildren<ContestInfoLeaderboardItemData>().Length);
        // A first score above 0 is offered for sharing.
        Engine.RunFrames(30);
        Assert.True(ECLShare.instance.IsPopupActive);
        // The handler's leaderboard call (behind its internet check) loads it, with no retry dialog.
        Contests.ECLLeaderboardApiCall();
        RunUntil(() => Api.cashLeagueLeaderboard.Result.payload.leaderboardData?.Count > 0, "the leaderboard");
        Assert.NotEqual(WebRequestConstants.network_or_server_retry_heading, ModalPanel.Instance().title.text);
        Assert.Equal(me.googleplayProfileName, Api.cashLeagueLeaderboard.Result.payload.leaderboardData[0].name);
        Assert.Equal(score, Api.cashLeagueLeaderboard.Result.payload.leaderboardData[0].score);

        // Back in the menu, the cash league's button opens the dashboard; the weekly and monthly boards both show the points.
        for (int i = 0; i < 5 && Engine.ActiveScene == "GameSceneG"; i++) MatchSummary.ms.nextButton();
        RunUntil(() => Engine.ActiveScene == "MainMenu" && LoadGameMenu.instance != null, 100);
        LoginManager.EClandGoogleSignIn();
        RunUntil(() => ECLDashboard.instance.CampaignScreen.activeInHierarchy, "the dashboard");
        ECLDashboard.instance.EnableWeeklyMonthlyScreen();
        var boards = WeeklyMonthlyContestScreen.instance;
        RunUntil(() => boards.weeklyLeaderboardContentObject.transform.childCount > 0, "the weekly board");
        boards.OnMonthlyBttnClick();
        RunUntil(() => boards.monthlyLeaderboardContentObject.transform.childCount > 0, "the monthly board");
        Assert.True(boards.monthlyLeaderboardContentObject.activeInHierarchy);
    }

    // ---- the five campaign scores: the result screen's count and the server's count agree ----
    [Fact]
    public void CampaignScores_CountRunsSixesFoursSinglesAndTheBestPartnership()
    {
        var balls = new List<CashLeagueInningData>
        {
            Ball(6, true, false, 6),          // a six on the full
            Ball(6, true, true, 12),          // six runs that bounced: not a six for the sixes campaign
            Ball(4, true, true, 16),          // a four along the ground
            Ball(4, true, false, 20, true),   // four runs on the full, and out: not a four
            Ball(1, false, true, 21),         // a single
            Ball(1, true, true, 22),          // one run to the boundary: not a single
            Ball(2, false, true, 24),
        };
        var screen = ResultScreen();
        var expected = new Dictionary<int, int> { [1] = 24, [2] = 1, [3] = 1, [4] = 1, [5] = 20 };
        var posted = balls.Select(b => JObject.FromObject(b)).ToList();
        foreach (var (campaign, score) in expected)
        {
            Assert.Equal(score, screen.calculateScore(campaign, balls));
            Assert.Equal(score, GameServer.Server.CashLeagueGame.ContestScore(campaign, posted));
        }

        // Partnerships: the best stand between wickets, the first from 0; with no wicket the whole innings.
        var threeStands = new List<CashLeagueInningData> { Ball(20, false, true, 20, true), Ball(25, false, true, 45, true), Ball(15, false, true, 60) };
        Assert.Equal(25, screen.calculateScore(5, threeStands));
        var noWicket = new List<CashLeagueInningData> { Ball(4, true, true, 4), Ball(3, false, true, 7) };
        Assert.Equal(7, screen.calculateScore(5, noWicket));
        Assert.Equal(7, GameServer.Server.CashLeagueGame.ContestScore(5, noWicket.Select(b => JObject.FromObject(b)).ToList()));
    }

    // ---- contest status and its bucket ----
    [Fact]
    public void ContestStatus_FollowsTheClockUnlessDeclared()
    {
        LiveActiveContest At(DateTime start, DateTime end, string status) => new LiveActiveContest(1, "c", "", "", 1, "c", "lb", 10, 0, status,
            start, end, 100, "cash", "1", null, null, null, null, false);
        DateTime now = DateTime.UtcNow;
        Assert.Equal("Upcoming", At(now.AddMinutes(5), now.AddHours(1), "Active").GetStatus());
        Assert.Equal("Active", At(now.AddMinutes(-5), now.AddHours(1), "Upcoming").GetStatus());
        Assert.Equal("Pending", At(now.AddHours(-2), now.AddMinutes(-1), "Active").GetStatus());
        Assert.Equal("Declared", At(now.AddHours(-2), now.AddMinutes(-1), "Declared").GetStatus());
        Assert.Equal("Declared", At(now.AddMinutes(-5), now.AddHours(1), "Declared").GetStatus());
    }

    // ---- the server's codes the game switches on ----
    [Fact]
    public void ErrorCodes_LogInPinScorePostLeaderboardAndHistory()
    {
        BootWithCampaigns();
        var api = Api;

        Assert.Equal(405, Login(api, "g-a", "Ann", "").Item2);           // not a member, no code
        Assert.Equal(408, Login(api, "g-a", "Ann", "NOPE99").Item2);     // a code nobody issued
        string code = CodeFor(api, "g-a");
        var (ann, first) = Login(api, "g-a", "Ann", code);
        Assert.Equal(0, first);
        Assert.Equal(407, Login(api, "g-b", "Bob", code).Item2);         // someone else's code, already used
        Assert.Equal(408, Login(api, "g-c", "Cy", CodeFor(api, "g-d")).Item2); // a code issued for another profile
        Assert.Equal(404, Login(api, "g-a", "Ann", CodeFor(api, "g-b")).Item2); // a member typing a new code: returning player
        var (again, ok) = Login(api, "g-a", "Ann", "");
        Assert.Equal(0, ok);
        var me = again.Result.payload;

        var (_, pinNotSet) = Call<CashLeagueCheckPin>(api, (y, n) => api.checkPinCashLeague("1234", me.googleplayProfileEmail, me.googleplayProfileID, me.access_token, me.userID, y, n));
        Assert.Equal(251, pinNotSet.errorCode);
        Call<CashLeagueSetupPin>(api, (y, n) => api.setPinCashLeague("1234", me.googleplayProfileEmail, "ann@mail.example", me.googleplayProfileID, me.access_token, me.userID, y, n));
        var (_, wrongPin) = Call<CashLeagueCheckPin>(api, (y, n) => api.checkPinCashLeague("4321", me.googleplayProfileEmail, me.googleplayProfileID, me.access_token, me.userID, y, n));
        Assert.Equal(250, wrongPin.errorCode);
        var (checkedPin, _) = Call<CashLeagueCheckPin>(api, (y, n) => api.checkPinCashLeague("1234", me.googleplayProfileEmail, me.googleplayProfileID, me.access_token, me.userID, y, n));
        Assert.True(checkedPin.Result.pinValidationStatus);

        var upcoming = Contests.upComingContestList[0];
        var (_, notLive) = Call<CashLeagueScorePost>(api, (y, n) => api.CashLeagueScorePost(upcoming.campaignName, upcoming.contestName, upcoming.campaignID,
            upcoming.contestID, new List<CashLeagueInningData> { Ball(1, false, true, 1) }, me.googleplayProfileID, upcoming.leaderboardID, "10", me.userID, me.access_token, y, n));
        Assert.Equal(481, notLive.errorCode);
        var (_, unknown) = Call<CashLeagueScorePost>(api, (y, n) => api.CashLeagueScorePost("x", "x", 1, 999, new List<CashLeagueInningData>(),
            me.googleplayProfileID, "none", "10", me.userID, me.access_token, y, n));
        Assert.Equal(400, unknown.errorCode);
        var (_, inactive) = Call<CashLeagueLeaderboard>(api, (y, n) => api.CashLeagueLeaderboard(upcoming.contestName, upcoming.contestID, "10",
            me.googleplayProfileID, upcoming.leaderboardID, me.userID, me.access_token, y, n));
        Assert.Equal(295, inactive.errorCode);
        var (_, noHistory) = Call<CLContestHistoryData>(api, (y, n) => api.tourHistoryCashLeague(me.googleplayProfileID, 10, me.access_token, me.userID, y, n));
        Assert.Equal(471, noHistory.errorCode);
        var (_, badToken) = Call<CashLeagueWallet>(api, (y, n) => api.walletCashLeague(me.googleplayProfileID, "stale", me.userID, y, n));
        Assert.Equal(401, badToken.errorCode);
    }
    // ---- a referral credits its sender's wallet, and a UPI payout of it goes through the stand-in ----
    [Fact]
    public void Wallet_ReferralCreditsTheSenderAndAUpiPayoutComesOffTheBalance()
    {
        BootWithCampaigns();
        var api = Api;
        LoginManager.EClandGoogleSignIn();
        RunUntil(() => Contests.userLoginProfile.googleplayProfileID != "", "the sign-in");
        UnlockWithTheSocialPagesCode();
        var (bob, _) = Login(api, "g-bob", "Bob", CodeFor(api, "g-bob"));
        var a = Contests.userProfile.Result.payload;
        var b = bob.Result.payload;

        var (credited, _) = Call<CashLeagueUpdateReferralRewardRoot>(api, (y, n) => api.CashLeagueUpdateReferralReward(b.googleplayProfileID, a.googleplayProfileID, a.referCode, b.userID, b.access_token, y, n));
        Assert.Equal(GameServer.Server.CashLeagueGame.ReferralReward, credited.Result.payload.referralRewardAmount);
        var (_, twice) = Call<CashLeagueUpdateReferralRewardRoot>(api, (y, n) => api.CashLeagueUpdateReferralReward(b.googleplayProfileID, a.googleplayProfileID, a.referCode, b.userID, b.access_token, y, n));
        Assert.Equal(265, twice.errorCode);

        Call<CashLeagueSetupPin>(api, (y, n) => api.setPinCashLeague("2468", a.googleplayProfileEmail, "ann@mail.example", a.googleplayProfileID, a.access_token, a.userID, y, n));
        Wallet.getECLWalletApiCall();
        Wallet.Txt_loginPin.text = "2468";
        Wallet.OnClickCheckPin();
        RunUntil(() => Wallet.walletPanel.activeSelf, "the wallet");
        Assert.Equal(10, Wallet.GetCurrentBalance());
        Assert.Equal("₹10", Wallet.Txt_referralWinnings.text);

        Wallet.Txt_upiId.text = "ann@upi";
        Wallet.Txt_withdrawAmount.text = "6";
        Wallet.OnClickWithdraw();
        RunUntil(() => Wallet.confirmationPanel.activeSelf, "the UPI check");
        Assert.Equal(a.googleplayProfileName, Wallet.Txt_beneficiaryName.text);
        Wallet.OnClickConfirmPayment();
        RunUntil(() => Wallet.transactionDetailsPanel.activeSelf, "the payout");
        Assert.Equal("SUCCESS", Wallet.Txt_transactionStatus.text);
        Assert.Equal(4, Wallet.GetCurrentBalance());
        var (history, _) = Call<CashLeagueTransactionHistoryRoot>(api, (y, n) => api.transHistoryCashLeague(a.googleplayProfileID, 10, a.access_token, a.userID, y, n));
        Assert.Equal(6, Assert.Single(history.Result.payload.transactions).amount);
    }
}
