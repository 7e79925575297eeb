// Stand-in for the publisher's SDK wrapper (BeltarixUnityWrapper: NAZARASDK with its Api, AppConfig, Mediation, RewardMerchandise,
// Util, Analytics and ExitAds parts; NSDKMoPub's Util and MoPubMediation; FirebaseNSDK). There is no publisher server and no ad
// network here: the api init reports failure (no server), campaigns and winner checks answer "none", analytics events are
// recorded in Analytics.Recorded and printed, not sent. No ad is ready unless a test's own call (Mediation.TestMakeVideoReady,
// Mediation.TestMakeInterstitialReady) readies one; showing it plays it through the observers at once and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BeltarixUnityWrapper
{
    // The callbacks the SDK makes; the game's observer classes implement them.
    public interface IApiInitObserver { void onApiInit(bool success, string message); }
    public interface IPermissionObserver { void onAskPermission(bool success); }
    public interface IRewardMerchandiseObserver { void onRewardMerchandise(bool success, string startDate, string endDate, long remainingTime); }
    public interface IResponseObserver { void onResponse(string response); }
    public interface IWinnerObserver { void onWinnerDeclared(bool isWinner); }
    public interface IDetailsSubmittedObserver { void onDetailsSubmitted(bool submitted); }
    public interface IVideoObserver
    {
        void onShowVideo(Dictionary<string, string> dic);
        void onVideoFinished(Dictionary<string, string> dic);
        void onVideoClosed(Dictionary<string, string> dic);
        void onVideoErrorReceived(Dictionary<string, string> dic);
    }
    public interface IInterstitialObserver
    {
        void onShowAd(Dictionary<string, string> dic);
        void onAdOpened(Dictionary<string, string> dic);
        void onAdClosed(Dictionary<string, string> dic);
        void onAdErrorReceived(Dictionary<string, string> dic);
    }

    public static class NAZARASDK
    {
        // What the campaign server would answer when it has nothing: no campaign, no reward.
        internal const string NoCampaigns = "{\"Status\":404,\"Success\":false,\"Message\":\"No campaigns\",\"Data\":[]}";

        static void Print(string line) { Debug.Log("[publisher sdk stand-in] " + line); }

        public static void initializeNSDK(AndroidJavaObject context) { Print("initialised"); }

        public static class Api
        {
            public static void apiInit(IApiInitObserver observer)
            {
                Print("api init: no publisher server on this machine");
                observer.onApiInit(false, "No publisher server on this machine");
            }
        }

        public static class AppConfig
        {
            public static string getAppConfigString() { return "{}"; }
            public static string getGameConfig() { return "{}"; }
        }

        public static class Mediation
        {
            static IVideoObserver video;
            static IInterstitialObserver interstitial;
            static bool videoReady, interstitialReady;

            public static void init(AndroidJavaObject context, IVideoObserver videoObserver, IInterstitialObserver interstitialObserver)
            {
                video = videoObserver;
                interstitial = interstitialObserver;
            }

            public static bool isAdReady() { return interstitialReady; }
            public static bool isVideoAvailable() { return videoReady; }

            public static void showAd()
            {
                var dic = new Dictionary<string, string> { { "type", "interstitial" } };
                if (!interstitialReady)
                {
                    if (interstitial != null) interstitial.onAdErrorReceived(new Dictionary<string, string> { { "error", "no ad ready" } });
                    return;
                }
                interstitialReady = false;
                Print("interstitial shown");
                if (interstitial == null) return;
                interstitial.onShowAd(dic);
                interstitial.onAdOpened(dic);
                interstitial.onAdClosed(dic);
            }

            public static void showVideo()
            {
                var dic = new Dictionary<string, string> { { "type", "video" } };
                if (!videoReady)
                {
                    if (video != null) video.onVideoErrorReceived(new Dictionary<string, string> { { "error", "no video ready" } });
                    return;
                }
                videoReady = false;
                Print("video shown to the end");
                if (video == null) return;
                video.onShowVideo(dic);
                video.onVideoFinished(dic);
                video.onVideoClosed(dic);
            }

            // ---- for tests only: the one way an ad is ever ready ----
            public static void TestMakeVideoReady() { videoReady = true; }
            public static void TestMakeInterstitialReady() { interstitialReady = true; }
            public static void TestClearAds() { videoReady = interstitialReady = false; }
        }

        public static class RewardMerchandise
        {
            public static void init(AndroidJavaObject context, string gameId, bool a, bool b, IRewardMerchandiseObserver observer)
            {
                observer.onRewardMerchandise(false, "", "", 0);
            }
            public static string getCampaignsResponse() { return NoCampaigns; }
            public static void getUpcomingCampaigns(IResponseObserver observer) { observer.onResponse(NoCampaigns); }
            public static void getLeaderboardRewards(string campaignId, IResponseObserver observer) { observer.onResponse(NoCampaigns); }
            public static void getLevelBaseRewards(string campaignId, IResponseObserver observer) { observer.onResponse(NoCampaigns); }
            public static void checkIsUserWinner(IWinnerObserver observer) { observer.onWinnerDeclared(false); }
            public static void isUserWinner(string gameId, IWinnerObserver observer) { observer.onWinnerDeclared(false); }
            public static void checkIfUserIsLevelBaseWinner(string campaignId, string giftId, string level, IWinnerObserver observer) { observer.onWinnerDeclared(false); }
            public static void submitWinnerDetails(IDetailsSubmittedObserver observer) { observer.onDetailsSubmitted(false); }
            public static void submitWinnerRewardsDetails(string campaignId, string typeGame, string username, string email, string mobile, IDetailsSubmittedObserver observer)
            {
                Print("winner details not sent (no server): " + campaignId + " " + username);
                observer.onDetailsSubmitted(false);
            }
            public static void submitScore(string gameName, string score, string deviceId, string userId, IResponseObserver observer)
            {
                submitScore(gameName, score, deviceId, userId, "", observer);
            }
            public static void submitScore(string gameName, string score, string deviceId, string userId, string customId, IResponseObserver observer)
            {
                Print("score not sent (no server): " + gameName + " " + score + " for " + userId);
                observer.onResponse(NoCampaigns);
            }
        }

        public static class Util
        {
            public static void askPermission(AndroidJavaObject context, IPermissionObserver observer) { observer.onAskPermission(true); }
            public static void askPermission(AndroidJavaObject context, IPermissionObserver observer, string permission) { observer.onAskPermission(true); }
            public static void openAppSetting(AndroidJavaObject context) { Print("app settings opened"); }
            public static bool shouldShowRequestPermissionRationale(AndroidJavaObject context, string permission) { return false; }
            public static string getCurrentDate() { return DateTime.Now.ToString("yyyy-MM-dd"); }
            public static string getCurrentTime() { return DateTime.Now.ToString("HH:mm:ss"); }
            public static string getAppVersion() { return Application.version; }
            public static string getUserId()
            {
                string id = Environment.GetEnvironmentVariable("GAME_USER_ID");
                return string.IsNullOrEmpty(id) ? "local-player" : id;
            }
            public static bool isOnline() { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public static class Analytics
        {
            // Every event the game logged, in order.
            public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Recorded = new List<KeyValuePair<string, Dictionary<string, string>>>();

            public static void TDLogEvent(string eventName, Dictionary<string, string> eventMap)
            {
                var copy = new Dictionary<string, string>(eventMap ?? new Dictionary<string, string>());
                Recorded.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, copy));
                var parts = new List<string>();
                foreach (var kv in copy) parts.Add(kv.Key + "=" + kv.Value);
                Print("analytics event " + eventName + " {" + string.Join(", ", parts) + "}");
            }
        }

        public static class ExitAds
        {
            public static bool isExitAdReady() { return false; }
            public static void showExitAd() { }
        }
    }

    public static class FirebaseNSDK
    {
        // No messaging service here, so there is no push token.
        public static string getFCMTokenId() { return ""; }
    }
}

namespace BeltarixUnityWrapper.NSDKMoPub
{
    public static class Util
    {
        // There is no Android permission system here; every permission counts as granted.
        public static bool hasPermissionGranted(string permission) { return true; }
    }

    public static class MoPubMediation
    {
        public static bool isVideoAdAvailable() { return false; }
    }
}
