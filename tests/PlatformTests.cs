using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BeltarixUnityWrapper;
using GooglePlayGames;
using Prime31;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store, ads, social and settings, analytics, notifications and connection dialogs, run through the
// game's own classes on the platform stand-ins.
public class PlatformTests : GameTest
{
    // ---------- helpers ----------

    static void ResetPlatform()
    {
        GoogleIAB.TestForgetPurchases();
        NAZARASDK.Mediation.TestClearAds();
        NAZARASDK.Analytics.Recorded.Clear();
        Facebook.Unity.FB.LogOut();
        Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", null);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Social.Active = null;
    }

    static bool Logged(string eventName) { return NAZARASDK.Analytics.Recorded.Any(e => e.Key == eventName); }

    // ---------- one test per job ----------

    [Fact]
    public void StoreBuysStayUnpaidUntilATestCompletesThePurchase()
    {
        ResetPlatform();
        try
        {
            BootToMenu();
            StoreManager store = StoreManager.sm;

            // The player taps the store's buttons: the billing stand-in answers unpaid, so nothing unlocks or credits.
            store.buyNoAds();
            store.buyAsiaCup();
            store.buyPilesOfCoins();
            Assert.NotEqual("true", PlayerPrefs.GetString("removeads"));
            Assert.NotEqual("true", PlayerPrefs.GetString("ASIAN CUPpurchased"));
            Assert.False(Logged(AnalyticsEventNames.Store_Screen));
            Assert.False(Logged(AnalyticsEventNames.EpicCareer_Store));

            // A purchase completed by the test itself goes through the game's own handler.
            GoogleIAB.TestCompletePurchase("com.nordaro.epiccricket.removead1");
            Assert.Equal("true", PlayerPrefs.GetString("removeads"));
            Assert.Contains("Removed Ads", NotificationMessage.nm.messageText.text);
            Assert.True(NeocortexData.Neocortex.NoAdsState);
            Assert.Contains(semusi.appICE.Recorded, e => e.Key == "Store_Buy_Remove_Ads");
            Assert.True(Logged(AnalyticsEventNames.Store_Screen));

            // Buying it again is refused as already owned, and the stock of special shots and balls is still the starting three.
            store.buyNoAds();
            InventoryData.instance.getInventory();
            Assert.Equal(3, InventoryData.instance.googlys);
        }
        finally { ResetPlatform(); }
    }

    [Fact]
    public void AdSpotsShowWhatTheirPatternsAllowAtEachCall()
    {
        ResetPlatform();
        try
        {
            BootToMenu();
            InventoryData.instance.getInventory();
            AdSystem ads = AdSystem.instance;
            AdSpot overComplete = ads.adConfig.getAdSpot("OverComplete");   // "0.VI.0.I" against the game's "I.V.I"
            int closed = 0;

            // Over 1 ("0"): no ad is ready, so nothing shows and the game's pattern keeps its place.
            Assert.False(ads.atAdSpot("OverComplete", false, () => closed++));
            Assert.Equal(1, overComplete.index);
            Assert.Equal(0, ads.adConfig.gameAdPattern.index);

            // Over 2 ("VI" with the game's "I"): the ready interstitial shows and the game's pattern moves on to "V".
            NAZARASDK.Mediation.TestMakeInterstitialReady();
            Assert.True(ads.atAdSpot("OverComplete", false, () => closed++));
            Assert.Equal(1, closed);
            Assert.False(Adscalls.instance.isInterstitialAdAvailable());
            Assert.Equal(1, ads.adConfig.gameAdPattern.index);

            // Over 3 ("0") comes too soon after the last ad.
            NAZARASDK.Mediation.TestMakeVideoReady();
            Assert.False(ads.atAdSpot("OverComplete", false, () => closed++));

            // Half a minute later, over 4 ("I") doesn't fit the game's "V" even with both kinds ready; over 5 ("0") shows the video.
            Engine.RunFrames((int)(ads.adConfig.minTimeBetweenAds / Engine.FrameTime) + 1);
            NAZARASDK.Mediation.TestMakeInterstitialReady();
            Assert.False(ads.atAdSpot("OverComplete", false, () => closed++));
            Assert.True(ads.atAdSpot("OverComplete", false, () => closed++));
            Assert.Equal(2, closed);
            Assert.False(Adscalls.instance.isVideoAdAvailable());
            Assert.Equal(3, InventoryData.instance.googlys);   // a spot's video earns nothing

            // "D" never shows; a rewarded video earns the ball its offer named.
            Engine.RunFrames((int)(ads.adConfig.minTimeBetweenAds / Engine.FrameTime) + 1);
            Assert.False(ads.atAdSpot("MainMenu"));
            AnalyticsEventSystem.instance.vidoePlace = "googlyBall";
            NAZARASDK.Mediation.TestMakeVideoReady();
            ads.showRewardedVideo();
            Assert.Equal(4, InventoryData.instance.googlys);
            Assert.Equal(4, PlayerPrefs.GetInt("googlys"));
            Assert.False(SwitchKill.IsAdShowing);
        }
        finally { ResetPlatform(); }
    }

    [Fact]
    public void FacebookSharesAndPlayGamesCloudSaveFromTheMenu()
    {
        ResetPlatform();
        try
        {
            BootToMenu();
            MyFBConsole fb = MyFBConsole.mFB;

            // Facebook: the first log-in pays the splash scene's coins once; a share that posts pays 50; an invite pays 3 for each
            // friend the user picks.
            int loggedIn = 0, invited = 0;
            fb.FBLoginBtn(() => loggedIn++);
            Assert.True(Facebook.Unity.FB.IsLoggedIn);
            Assert.Equal(1, loggedIn);
            Assert.Equal(50, CoinManagement.instance.coins);
            fb.FacebookLogout();
            fb.FBLoginBtn(() => loggedIn++);
            Assert.Equal(2, loggedIn);
            Assert.Equal(50, PlayerPrefs.GetInt("coins"));
            fb.postOnWall("A cricket game", "I won");
            Assert.Equal(100, PlayerPrefs.GetInt("coins"));
            Environment.SetEnvironmentVariable("GAME_FB_FRIENDS", "friend-1,friend-2");
            fb.Invite(() => invited++);
            Assert.Equal(1, invited);
            Assert.Equal(106, PlayerPrefs.GetInt("coins"));

            // The cash league's share prompt, once offered, posts from its share button and closes.
            ECLShare.instance.Show(SharePoint.TOP_3);
            Engine.RunFrames(30);
            ECLSharePanel sharePanel = UnityEngine.Object.FindObjectOfType<ECLSharePanel>();
            sharePanel.OnClickShare();
            Assert.True(Logged(AnalyticsEventNames.Social_Sharing));
            Assert.False(sharePanel.gameObject.activeSelf);

            // Play Games: the menu signed the local user in; a championship save goes to the cloud, and signed in again it is read back.
            RunUntil(() => PlayServicesScript.instance.OAuthAvailable, 100);
            Assert.True(PlayServicesScript.instance.IsGooglePlayLoggedIn());
            WTCScreensHandler.instance.OpenWTC("IND");
            WTCSeriesFormatSettings.instance.GOTOMatchSelectionScreen();
            string saved = PlayerPrefs.GetString(WTCManager.key);
            Assert.False(WTCManager.instance.wtcTour.hasNonSavedData);
            string file = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "playgames-saves")).Single();
            Assert.Equal(saved, Encoding.ASCII.GetString(File.ReadAllBytes(file)));
            PlayerPrefs.DeleteKey(WTCManager.key);
            PlayServicesScript.instance.SignIn();
            Assert.Equal(saved, PlayerPrefs.GetString(WTCManager.key));

            // Signed out, a save stays behind the cloud's copy.
            PlayServicesScript.instance.SignOut();
            WTCManager.instance.saveWtcTour(true);
            Assert.True(WTCManager.instance.wtcTour.hasNonSavedData);
        }
        finally { ResetPlatform(); }
    }

    [Fact]
    public void SettingsPersistAnalyticsAndNotificationsAreRecordedAndLostConnectionAsks()
    {
        ResetPlatform();
        try
        {
            BootToMenu();
            // The settings screen; its commentary choice is two image buttons, 0 Hindi and 1 English.
            InstantiateSettingScreen.instance.InstantiatePrefab();
            Engine.RunFrames(1);
            HorizontalButtonsLayout layout = Settings.instance.commentryLayout;

            // A setting changes and persists.
            Assert.True(Prefences.p.IsEnglishActive());
            layout.clickableObjects[0].GetComponent<Button>().onClick.Invoke();
            PlayerPrefs.Reload();
            Assert.False(Prefences.p.IsEnglishActive());
            Assert.True(Prefences.p.IsHindiActive());

            // Leaving the app ends the analytics session with the screen and the controls.
            SessionStartEndCallScript.instance.SendMessage("OnApplicationPause", true);
            var end = NAZARASDK.Analytics.Recorded.Last();
            Assert.Equal(AnalyticsEventNames.End_Session, end.Key);
            Assert.Equal("False", end.Value["advance_batting_controls"]);

            // With the connection lost, the code's retry dialog comes up instead of the call; cancelling goes back.
            Application.internetReachability = NetworkReachability.NotReachable;
            int called = 0, back = 0;
            NoInternetHandler.NoInternetHandlerChoice(() => called++, () => called++, () => back++, "INTERNET ERROR", "INTERNET CONNECTION IS NOT AVAILABLE.");
            ModalPanel panel = ModalPanel.Instance();
            Assert.True(panel.modalPanelObject.activeSelf);
            Assert.Equal("INTERNET CONNECTION IS NOT AVAILABLE.", panel.question.text);
            Assert.Equal("RETRY", panel.yesButtonText.text);
            panel.noButton.onClick.Invoke();
            Assert.Equal(0, called);
            Assert.Equal(1, back);
            Assert.False(panel.modalPanelObject.activeSelf);

            // Back online, the call goes straight through.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            NoInternetHandler.NoInternetHandlerChoice(() => called++, () => called++, () => back++, "INTERNET ERROR", "");
            Assert.Equal(1, called);
        }
        finally { ResetPlatform(); }
    }

    [Fact]
    public async Task ThePublishersUpcomingCampaignsScheduleTheirNotificationAndNoneLeftSchedulesNothing()
    {
        var server = await GameServerStandIn.StartAsync();
        try
        {
            ResetPlatform();
            BootToMenu();
            RunUntil(() => ZZNSDK.instance.isNSDKActive, "the publisher's api init");
            Assert.Equal(1, ZZNSDK.instance.sv.energyToBeAwardedWatchVideo);

            // The campaigns to come, soonest first; a notification is set for the soonest one's start.
            ZZNSDK.instance.GetCampaigns();
            RunUntil(() => ZZNSDK.instance.upcomingCampaignDataConfig != null, "the upcoming campaigns");
            ZZNSDK.DataConfig next = ZZNSDK.instance.upcomingCampaignDataConfig;
            Assert.True(string.CompareOrdinal(next.validfrom, ZZNSDK.instance.upcomingCampaignDataConfig2.validfrom) < 0);
            var note = NotificationManager.Scheduled.Single();
            Assert.Equal("EPIC CASH LEAGUE", note.title);
            Assert.Equal(DateTime.Parse(next.validfrom, System.Globalization.CultureInfo.InvariantCulture).ToLocalTime(), note.fireTime, TimeSpan.FromSeconds(5));
            ZZNSDK.instance.GetUpcomingReward();
            Assert.True(ZZNSDK.instance.upCominggiftDetails.oversPTM > 0);

            // Three days on, no campaign is still to come: the server asks to try again later and nothing is scheduled.
            GameServer.Server.LiveNow = () => DateTime.Now.AddDays(3);
            NotificationManager.CancelAll();
            ZZNSDK.instance.UpdateCampaigns();
            RunUntil(() => ZZNSDK.instance.upcomingCampaignDataConfig == null, "the empty answer");
            Engine.RunFrames(5);
            Assert.Null(ZZNSDK.instance.upcomingCampaignDataConfig2);
            Assert.Empty(NotificationManager.Scheduled);
        }
        finally
        {
            GameServer.Server.LiveNow = () => DateTime.Now;
            NotificationManager.CancelAll();
            ResetPlatform();
            await server.StopAsync();
        }
    }

    [Fact]
    public async Task TheHindiPackTappedInTheMenuIsDownloadedKeptAtTheNextStartAndCommentatesTheMatch()
    {
        var server = await GameServerStandIn.StartAsync();
        try
        {
            BootToMenu();
            Engine.RunFrames(1);
            // Nothing is on the device: every pack is offered and the match data holds none.
            Assert.Equal(1, PlayerPrefs.GetInt("available0"));
            Assert.True(Match.mmd.hindi == null && Match.mmd.chinnaStd == null && Match.mmd.ovalStd == null);
            Run("call CheckAssetForDownload.DownLoadAsset 0");
            RunUntil(() => !LoadFromFile.loadasset.IsProgress[0], "the Hindi pack");
            Assert.Equal(0, PlayerPrefs.GetInt("available0"));
            Assert.Equal(1, PlayerPrefs.GetInt("available1"));
            Assert.NotNull(Match.mmd.hindi.GetComponent<CommentrySoundPack>());
        }
        finally
        {
            await server.StopAsync();
        }
        Run("call InstantiateSettingScreen.InstantiatePrefab", "frames 1", "call Settings.commentryLayout.ButtonClick 0");

        // The next start loads the pack from the device, and the next match has Hindi commentary from its welcome on.
        Engine.Reset();
        BootToMenu();
        Prefences.p.IsFTUE = false;
        Run("frames 1", "call LoadGameMenu.quickMatchButton", "call TeamSelectionScreen.next", "call PlayerCustomization.next",
            "call GameSettingScreen.overLayout.ButtonClick 0", "call LoadGameMenu.gameSettingNext", "call StadiumSelectionScreen.confirm");
        RunUntil(() => Engine.ActiveScene == "GameSceneG", 300);
        Assert.True(Prefences.p.IsHindiActive());
        TapThroughStadium();
        Assert.Equal("hindi(Clone)", CommentryAudio.ca.commentaryPack.name);
        Assert.StartsWith("hindi/", CommentryAudio.ca.umpireAudioSource.clip.name);
        Toss_Controller.instance.selectBattingBtn();
        RunUntil(() => GameManager.gm.currentState == GameManager.matchRunning, 200);
        Assert.Equal(GameManager.matchRunning, GameManager.gm.currentState);
    }
}
