using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The cash league (job J20) against the game-server stand-in started in-process: lock and access code, log-in, PIN,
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

    // ---- the menu's cash league objects ----
    class Rig
    {
        public CashLeagueApiHandler api;
        public CashLeagueContestHandler contests;
        public CLLoginManager login;
        public WalletManager wallet;
    }

    static Rig BuildRig()
    {
        CLLoginManager.hasCampaignData = false;
        CLLoginManager.isLockingEnabled = true;
        var r = new Rig();
        Engine.Build(() =>
        {
            var manager = Child(null, "CashLeagueManager", typeof(CashLeagueApiHandler), typeof(CashLeagueContestHandler));
            r.api = manager.GetComponent<CashLeagueApiHandler>();
            r.contests = manager.GetComponent<CashLeagueContestHandler>();
            r.login = Child(null, "CLLoginManager", typeof(CLLoginManager)).GetComponent<CLLoginManager>();
            r.wallet = Child(null, "WalletManager", typeof(WalletManager)).GetComponent<WalletManager>();
            Child(null, "ECLDashboard", typeof(ECLDashboard));
            Child(null, "ECLLoadingScreen", typeof(ECLLoadingScreen));
            Child(null, "PvpLoadingScreen", typeof(PvpLoadingScreen));
            Child(null, "PvPManager", typeof(PvPManager));
            Child(null, "AnalyticsEventSystem", typeof(AnalyticsEventSystem));
            var note = Child(null, "NotificationMessage", typeof(NotificationMessage));
            Child(note, "Animator", typeof(Animator));
            Child(note, "Message", typeof(Text));
            var modal = Child(null, "ModalPanel", typeof(ModalPanel));
            modal.GetComponent<ModalPanel>().question = Child(modal, "Question", typeof(Text)).GetComponent<Text>();
            // The menu and the live events are present but not started: their own start is another job's.
            Child(null, "LoadGameMenu", typeof(LoadGameMenu)).GetComponent<LoadGameMenu>().enabled = false;
            Child(null, "LiveSeriesData", typeof(LiveSeriesData)).GetComponent<LiveSeriesData>().enabled = false;
        });
        foreach (var panel in new[] { r.wallet.walletSetupPanel, r.wallet.walletLoginPanel, r.wallet.walletPanel, r.wallet.pinRecoveryPanel,
                                      r.login.ErrorPopup, r.login.SuccessPopup })
            panel.SetActive(false);
        return r;
    }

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
    public void CashLeague_LockLoginPinCampaignsScorePostAndLeaderboard()
    {
        var r = BuildRig();

        // The contest handler asks the lock and the campaigns at start; they sort into live, upcoming, pending and declared.
        RunUntil(() => r.contests.hasLockingInformation && CLLoginManager.hasCampaignData, "the lock and the campaigns");
        Assert.True(CLLoginManager.isLockingEnabled);
        Assert.Equal(new[] { 5, 4, 3, 2, 1 }, r.contests.liveContestList.Select(c => c.campaignID));
        Assert.All(r.contests.liveContestList, c => Assert.Equal("Active", c.status));
        Assert.Equal(new[] { 2, 1 }, r.contests.upComingContestList.Select(c => c.campaignID));
        Assert.All(r.contests.upComingContestList, c => Assert.Equal("Upcoming", c.status));
        Assert.Equal(3, Assert.Single(r.contests.expiredResultPendingContestList).campaignID);
        Assert.Equal(4, Assert.Single(r.contests.expiredResultDeclaredContestList).campaignID);
        Assert.Single(r.contests.liveWeeklyContestList);
        Assert.Single(r.contests.liveMonthlyContestList);

        // Signed in to Play Games; the lock asks for an access code.
        var profile = r.contests.userLoginProfile;
        profile.googleplayProfileID = "g-cash";
        profile.googleplayProfileName = "Cash Tester";
        profile.googleplayProfileEmail = "tester@mail.example";
        r.login.Txt_accessCode.text = "abc";
        r.login.OnClickUnlock();
        Assert.Equal("INVALID ACCESS CODE", r.login.errorMessage.text);
        r.login.Txt_accessCode.text = "WRONG1";
        r.login.OnClickUnlock();
        RunUntil(() => r.login.txtPopupErrorHeading.text == WebRequestConstants.invalid_code_heading, "the invalid code pop-up");
        Assert.False(r.login.isUserLoggedInCL);

        // The social page's code unlocks: the player is registered and logged in.
        r.login.GetAccessCode();
        RunUntil(() => r.login.AccessCode != "def", "the access code");
        r.login.Txt_accessCode.text = r.login.AccessCode;
        r.login.OnClickUnlock();
        RunUntil(() => r.login.isUserLoggedInCL, "the log-in");
        Assert.True(r.login.SuccessPopup.activeSelf);
        Assert.True(r.login.IsUserAlreadyRegistered("g-cash"));
        var me = r.contests.userProfile.Result.payload;
        Assert.False(me.walletPinStatus);

        // The wallet PIN: set, then a wrong PIN refused and the right one opens the wallet.
        r.wallet.ShowWalletSetup();
        r.wallet.Txt_setupPin.text = "1234";
        r.wallet.Txt_confirmPin.text = "1234";
        r.wallet.Txt_recoveryEmail.text = "tester@mail.example";
        r.wallet.OnClickSetPin();
        RunUntil(() => me.walletPinStatus, "the PIN set-up");
        Assert.True(r.wallet.walletLoginPanel.activeSelf);
        r.wallet.Txt_loginPin.text = "9999";
        r.wallet.OnClickCheckPin();
        RunUntil(() => r.wallet.Txt_pinError.text != "", "the PIN check");
        Assert.Equal("INCORRECT PIN.", r.wallet.Txt_pinError.text);
        Assert.False(r.wallet.walletPanel.activeSelf);
        r.wallet.Txt_loginPin.text = "1234";
        r.wallet.OnClickCheckPin();
        RunUntil(() => r.wallet.walletPanel.activeSelf, "the wallet");
        Assert.Equal("₹0", r.wallet.Txt_currentBalance.text);

        // A partnership contest is played: its score is counted by the campaign's rule and posted.
        var contest = r.contests.liveContestList.First(c => c.campaignID == 5);
        r.contests.currentSelectedContest = contest;
        r.contests.inningData = new List<CashLeagueInningData>
        {
            Ball(4, true, true, 4), Ball(6, true, false, 10, true), Ball(1, false, true, 11), Ball(2, false, true, 13),
        };
        Assert.Equal(10, ResultScreen().calculateScore(contest.campaignID, r.contests.inningData));
        var (posted, postError) = Call<CashLeagueScorePost>(r.api, (ok, err) => r.api.CashLeagueScorePost(contest.campaignName, contest.contestName,
            contest.campaignID, contest.contestID, r.contests.inningData, me.googleplayProfileID, contest.leaderboardID, "10", me.userID, me.access_token, ok, err));
        Assert.Null(postError);
        Assert.Equal(1, posted.Result.payload.leaderboardUserData[1].rank);
        Assert.Equal(10, posted.Result.payload.leaderboardUserData[1].score);

        // The contest's leaderboard shows the player's rank.
        r.contests.LeaderboardApi();
        RunUntil(() => r.api.cashLeagueLeaderboard.Result.payload.leaderboardUserData.Count > 0, "the leaderboard");
        var board = r.api.cashLeagueLeaderboard.Result.payload;
        Assert.Equal("1", board.leaderboardData[0].rank);
        Assert.Equal("Cash Tester", board.leaderboardData[0].name);
        Assert.Equal(1, board.leaderboardUserData[1].rank);
        Assert.Equal(10, board.leaderboardUserData[1].score);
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
        var r = BuildRig();
        var api = r.api;
        RunUntil(() => r.contests.hasLockingInformation && CLLoginManager.hasCampaignData, "the lock and the campaigns");

        Assert.Equal(405, Login(api, "g-a", "Ann", "").Item2);           // not a member, no code
        Assert.Equal(408, Login(api, "g-a", "Ann", "NOPE99").Item2);     // a code nobody issued
        string code = CodeFor(api, "g-a");
        var (ann, first) = Login(api, "g-a", "Ann", code);
        Assert.Equal(0, first);
        Assert.Equal(407, Login(api, "g-b", "Bob", code).Item2);         // someone else's code, already used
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

        var upcoming = r.contests.upComingContestList[0];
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
        var r = BuildRig();
        var api = r.api;
        RunUntil(() => r.contests.hasLockingInformation && CLLoginManager.hasCampaignData, "the lock and the campaigns");
        var (ann, _) = Login(api, "g-ann", "Ann", CodeFor(api, "g-ann"));
        var (bob, _) = Login(api, "g-bob", "Bob", CodeFor(api, "g-bob"));
        var a = ann.Result.payload;
        var b = bob.Result.payload;
        r.contests.userProfile = ann;
        r.login.isUserLoggedInCL = true;

        var (credited, _) = Call<CashLeagueUpdateReferralRewardRoot>(api, (y, n) => api.CashLeagueUpdateReferralReward(b.googleplayProfileID, a.googleplayProfileID, a.referCode, b.userID, b.access_token, y, n));
        Assert.Equal(GameServer.Server.CashLeagueGame.ReferralReward, credited.Result.payload.referralRewardAmount);
        var (_, twice) = Call<CashLeagueUpdateReferralRewardRoot>(api, (y, n) => api.CashLeagueUpdateReferralReward(b.googleplayProfileID, a.googleplayProfileID, a.referCode, b.userID, b.access_token, y, n));
        Assert.Equal(265, twice.errorCode);

        Call<CashLeagueSetupPin>(api, (y, n) => api.setPinCashLeague("2468", a.googleplayProfileEmail, "ann@mail.example", a.googleplayProfileID, a.access_token, a.userID, y, n));
        r.wallet.getECLWalletApiCall();
        r.wallet.Txt_loginPin.text = "2468";
        r.wallet.OnClickCheckPin();
        RunUntil(() => r.wallet.walletPanel.activeSelf, "the wallet");
        Assert.Equal(10, r.wallet.GetCurrentBalance());
        Assert.Equal("₹10", r.wallet.Txt_referralWinnings.text);

        r.wallet.confirmationPanel.SetActive(false);
        r.wallet.transactionDetailsPanel.SetActive(false);
        r.wallet.Txt_upiId.text = "ann@upi";
        r.wallet.Txt_withdrawAmount.text = "6";
        r.wallet.OnClickWithdraw();
        RunUntil(() => r.wallet.confirmationPanel.activeSelf, "the UPI check");
        Assert.Equal("Ann", r.wallet.Txt_beneficiaryName.text);
        r.wallet.OnClickConfirmPayment();
        RunUntil(() => r.wallet.transactionDetailsPanel.activeSelf, "the payout");
        Assert.Equal("SUCCESS", r.wallet.Txt_transactionStatus.text);
        Assert.Equal(4, r.wallet.GetCurrentBalance());
        var (history, _) = Call<CashLeagueTransactionHistoryRoot>(api, (y, n) => api.transHistoryCashLeague(a.googleplayProfileID, 10, a.access_token, a.userID, y, n));
        Assert.Equal(6, Assert.Single(history.Result.payload.transactions).amount);
    }
}
