using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BeltarixUnityWrapper;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store (J21), ads (J22), social (J23) and settings, analytics, notifications and connection dialogs (J24), run through the
// game's own classes on the platform stand-ins.
public class PlatformTests : GameTest
{
    // ---------- helpers ----------

    // Builds root objects with their components in one go, as a scene does (references wired, then Awake and OnEnable).
    static void Scene(params Type[][] roots)
    {
        Engine.Build(() =>
        {
            foreach (var components in roots)
            {
                var go = new GameObject(components[0].Name);
                foreach (var t in components)
                {
                    var c = go.AddComponent(t);
                    if (c is SfxPlayer sfx) sfx.AudioSourceCacheSize = 4;   // the scene's pool of sound sources
                }
            }
        });
    }

    static Type[] Root(params Type[] components) { return components; }

    static void ResetPlatform()
    {
        GoogleIAB.TestForgetPurchases();
        NAZARASDK.Mediation.TestClearAds();
        NAZARASDK.Analytics.Recorded.Clear();
        Facebook.Unity.FB.LogOut();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Social.Active = null;
    }

    static bool Logged(string eventName) { return NAZARASDK.Analytics.Recorded.Any(e => e.Key == eventName); }

    // ---------- one test per job ----------

    [Fact]
    public void J21_StoreBuysStayUnpaidUntilATestCompletesThePurchase()
    {
        ResetPlatform();
        try
        {
            Scene(Root(typeof(SfxClips), typeof(SfxPlayer)), Root(typeof(Prefences)), Root(typeof(AnalyticsEventSystem)), Root(typeof(NotificationMessage)),
                Root(typeof(ModalPanel)), Root(typeof(NkSessionMgr)), Root(typeof(IAPStoreManager)), Root(typeof(InventoryData)),
                Root(typeof(StoreManager)));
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
    public void J22_AdSpotsShowWhatTheirPatternsAllowAtEachCall()
    {
        ResetPlatform();
        try
        {
            Scene(Root(typeof(AnalyticsEventSystem)), Root(typeof(Adscalls), typeof(AdSystem)), Root(typeof(InventoryData)), Root(typeof(ZZNSDK)));
            Engine.RunFrames(1);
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
    public void J23_FacebookAndPlayGamesRunThroughTheirStandIns()
    {
        ResetPlatform();
        try
        {
            Scene(Root(typeof(SfxClips), typeof(SfxPlayer)), Root(typeof(Prefences)), Root(typeof(AnalyticsEventSystem)), Root(typeof(NotificationMessage)),
                Root(typeof(ModalPanel)), Root(typeof(CoinManagement)), Root(typeof(BlackScreen)), Root(typeof(MyFbManager)),
                Root(typeof(MyFBConsole)), Root(typeof(WTCManager)), Root(typeof(PlayServicesScript)));
            MyFBConsole fb = MyFBConsole.mFB;
            fb.coinsToAwardOnFirstLogin = 25;

            // Facebook: the first log-in pays its coins once; a share that posts pays 50; an invite with no friend chosen pays nothing.
            int loggedIn = 0, invited = 0;
            fb.FBLoginBtn(() => loggedIn++);
            Assert.True(Facebook.Unity.FB.IsLoggedIn);
            Assert.Equal(1, loggedIn);
            Assert.Equal(25, CoinManagement.instance.coins);
            fb.FacebookLogout();
            fb.FBLoginBtn(() => loggedIn++);
            Assert.Equal(2, loggedIn);
            Assert.Equal(25, PlayerPrefs.GetInt("coins"));
            fb.postOnWall("Epic Cricket", "I won");
            Assert.Equal(75, PlayerPrefs.GetInt("coins"));
            fb.Invite(() => invited++);
            Assert.Equal(1, invited);
            Assert.Equal(75, PlayerPrefs.GetInt("coins"));

            // Play Games: sign-in as the local user with an id token, then the cloud save of the championship and its read-back.
            PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().RequestIdToken().Build());
            PlayGamesPlatform.Activate();
            bool signedIn = false;
            Social.localUser.Authenticate(ok => signedIn = ok);
            Assert.True(signedIn);
            Assert.True(PlayServicesScript.instance.IsGooglePlayLoggedIn());
            Assert.NotEqual("", ((PlayGamesLocalUser)Social.localUser).GetIdToken());

            WTCManager.instance.saveWtcTour(true);
            string saved = PlayerPrefs.GetString(WTCManager.key);
            PlayServicesScript.instance.OpenSavedGame(Social.localUser.id, true);
            Assert.False(WTCManager.instance.wtcTour.hasNonSavedData);
            string file = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "playgames-saves")).Single();
            Assert.Equal(saved, Encoding.ASCII.GetString(File.ReadAllBytes(file)));

            PlayerPrefs.DeleteKey(WTCManager.key);
            PlayServicesScript.instance.OpenSavedGame(Social.localUser.id, false);
            Assert.Equal(saved, PlayerPrefs.GetString(WTCManager.key));

            // Signed out, the cloud save is not opened.
            PlayGamesPlatform.Instance.SignOut();
            Assert.False(PlayServicesScript.instance.IsGooglePlayLoggedIn());
        }
        finally { ResetPlatform(); }
    }

    [Fact]
    public void J24_SettingsPersistAnalyticsAndNotificationsAreRecordedAndLostConnectionAsks()
    {
        ResetPlatform();
        try
        {
            Scene(Root(typeof(SfxClips), typeof(SfxPlayer)), Root(typeof(Prefences)), Root(typeof(AnalyticsEventSystem)),
                Root(typeof(ModalPanel)), Root(typeof(SessionStartEndCallScript)), Root(typeof(Adscalls)), Root(typeof(ZZNSDK)), Root(typeof(Settings)));
            // The commentary choice: two image buttons, 0 Hindi and 1 English.
            HorizontalButtonsLayout layout = Settings.instance.commentryLayout;
            for (int i = 0; i < 2; i++)
            {
                var button = new GameObject("Commentry" + i);
                button.transform.SetParent(layout.transform, false);
                layout.clickableObjects.Add(button.AddComponent<Image>());
                button.AddComponent<Button>();
            }
            Engine.RunFrames(1);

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

            // An upcoming cash-league campaign schedules its local notification, recorded by the stand-in.
            ZZNSDK.instance.deserialiseUpcomingChallengeDataFormString(
                "{\"Status\":200,\"Success\":true,\"Message\":\"\",\"Data\":[{\"campaignid\":1,\"campaignname\":\"Weekly\",\"giftdetails\":\"{}\"," +
                "\"validfrom\":\"2099-01-01 10:00:00\",\"validto\":\"2099-01-02 10:00:00\",\"status\":\"Upcoming\"}]}");
            var note = Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Single();
            Assert.Equal("EPIC CASH LEAGUE", note.title);
            Assert.Equal("Weekly", ZZNSDK.instance.upcomingCampaignDataConfig.campaignname);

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
        finally
        {
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
            ResetPlatform();
        }
    }
    [Fact]
    public async Task J24_TheHindiPackTappedInTheMenuIsDownloadedKeptAtTheNextStartAndCommentatesTheMatch()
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
