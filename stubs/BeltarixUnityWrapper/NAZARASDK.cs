// Stand-in for the publisher's SDK wrapper (BeltarixUnityWrapper: NAZARASDK with its Api, AppConfig, Mediation, RewardMerchandise,
// Util, Analytics and ExitAds parts; NSDKMoPub's Util and MoPubMediation; FirebaseNSDK). The publisher's campaign service is an
// outside server: the api init (with the app and game configuration) and the reward-campaign calls are handed on to the game
// server stand-in (GAME_SERVER_URL, its /nsdk paths), and each answer reaches the observer on the frame loop; without that
// server they fail as a lost connection does. There is no ad network here: no ad is ready unless a test's own call
// (Mediation.TestMakeVideoReady, Mediation.TestMakeInterstitialReady) readies one; showing it plays it through the observers at
// once and uses it up. Analytics events are recorded in Analytics.Recorded and printed, not sent.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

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
        // The answer to a campaign call that didn't reach the server: no campaign, no reward.
        internal const string NoCampaigns = "{\"Status\":404,\"Success\":false,\"Message\":\"No campaigns\",\"Data\":[]}";

        static void Print(string line) { Debug.Log("[publisher sdk stand-in] " + line); }

        // Sends one call to the campaign service; reply gets the answer's JSON, or null when the call failed.
        static void Send(string path, JObject body, Action<JObject, string> reply)
        {
            UnityWebRequest request = body == null ? UnityWebRequest.Get(path) : UnityWebRequest.Post(path, body.ToString(Formatting.None), "application/json");
            request.SendWebRequest().completed += op =>
            {
                JObject answer = null;
                if (request.result == UnityWebRequest.Result.Success)
                    try { answer = JObject.Parse(request.downloadHandler.text); } catch (JsonException) { }
                if (answer == null) Print(path + " failed: " + (request.error ?? "not JSON"));
                // As the engine does with a callback's exception: logged, the frame goes on.
                try { reply(answer, answer == null ? null : request.downloadHandler.text); }
                catch (Exception e) { Debug.LogException(e); }
            };
        }

        static string Query(string value) { return Uri.EscapeDataString(value ?? ""); }

        public static void initializeNSDK(AndroidJavaObject context) { Print("initialised"); }

        public static class Api
        {
            public static void apiInit(IApiInitObserver observer)
            {
                Send("/nsdk/init", new JObject { ["user_id"] = Util.getUserId(), ["app_version"] = Util.getAppVersion() }, (answer, text) =>
                {
                    bool ok = answer != null && (bool?)answer["success"] == true;
                    if (ok)
                    {
                        AppConfig.appConfig = (answer["app_config"] ?? new JObject()).ToString(Formatting.None);
                        AppConfig.gameConfig = (answer["game_config"] ?? new JObject()).ToString(Formatting.None);
                    }
                    observer.onApiInit(ok, answer == null ? "The publisher's server could not be reached" : (string)answer["message"]);
                });
            }
        }

        public static class AppConfig
        {
            // What the last successful api init gave.
            internal static string appConfig = "{}", gameConfig = "{}";
            public static string getAppConfigString() { return appConfig; }
            public static string getGameConfig() { return gameConfig; }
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
            // The game's id given at init, and the active campaigns the service gave then.
            static string gameId;
            static string campaignsResponse = NoCampaigns;

            static void Respond(string path, JObject body, IResponseObserver observer) { Send(path, body, (answer, text) => observer.onResponse(text ?? NoCampaigns)); }

            static void Winner(string path, IWinnerObserver observer) { Send(path, null, (answer, text) => observer.onWinnerDeclared(answer != null && (bool?)answer["winner"] == true)); }

            static void Submitted(string path, JObject body, IDetailsSubmittedObserver observer) { Send(path, body, (answer, text) => observer.onDetailsSubmitted(answer != null && (bool?)answer["submitted"] == true)); }

            // Tells whether one of the game's campaigns is on now, with its start, end and remaining seconds.
            public static void init(AndroidJavaObject context, string gameId, bool a, bool b, IRewardMerchandiseObserver observer)
            {
                RewardMerchandise.gameId = gameId;
                Send("/nsdk/campaigns?game_id=" + Query(gameId), null, (answer, text) =>
                {
                    campaignsResponse = text ?? NoCampaigns;
                    var first = answer != null && (bool?)answer["Success"] == true ? (answer["Data"] as JArray)?.First : null;
                    if (first == null) observer.onRewardMerchandise(false, "", "", 0);
                    else observer.onRewardMerchandise(true, (string)first["validfrom"], (string)first["validto"], (long)first["remainingPeriod"]);
                });
            }
            public static string getCampaignsResponse() { return campaignsResponse; }
            public static void getUpcomingCampaigns(IResponseObserver observer) { Respond("/nsdk/campaigns/upcoming?game_id=" + Query(gameId), null, observer); }
            public static void getLeaderboardRewards(string campaignId, IResponseObserver observer) { Respond("/nsdk/campaigns/" + Query(campaignId) + "/rewards", null, observer); }
            public static void getLevelBaseRewards(string campaignId, IResponseObserver observer) { Respond("/nsdk/campaigns/" + Query(campaignId) + "/rewards?type=levelbase", null, observer); }
            public static void checkIsUserWinner(IWinnerObserver observer) { isUserWinner(gameId, observer); }
            public static void isUserWinner(string gameId, IWinnerObserver observer) { Winner("/nsdk/winner?game_id=" + Query(gameId) + "&user_id=" + Query(Util.getUserId()), observer); }
            public static void checkIfUserIsLevelBaseWinner(string campaignId, string giftId, string level, IWinnerObserver observer)
            {
                Winner("/nsdk/winner/levelbase?campaign_id=" + Query(campaignId) + "&gift_id=" + Query(giftId) + "&level=" + Query(level) + "&user_id=" + Query(Util.getUserId()), observer);
            }
            public static void submitWinnerDetails(IDetailsSubmittedObserver observer) { Submitted("/nsdk/winner/details?user_id=" + Query(Util.getUserId()), null, observer); }
            public static void submitWinnerRewardsDetails(string campaignId, string typeGame, string username, string email, string mobile, IDetailsSubmittedObserver observer)
            {
                Submitted("/nsdk/winner/details", new JObject { ["campaign_id"] = campaignId, ["type_game"] = typeGame, ["username"] = username, ["email"] = email, ["mobile"] = mobile, ["user_id"] = Util.getUserId() }, observer);
            }
            public static void submitScore(string gameName, string score, string deviceId, string userId, IResponseObserver observer)
            {
                submitScore(gameName, score, deviceId, userId, "", observer);
            }
            public static void submitScore(string gameName, string score, string deviceId, string userId, string customId, IResponseObserver observer)
            {
                Respond("/nsdk/scores", new JObject { ["game_name"] = gameName, ["score"] = score, ["device_id"] = deviceId, ["user_id"] = userId, ["custom_id"] = customId }, observer);
            }
        }

        public static class Util
        {
            /// <summary>
            /// The permission counts as granted at once and nothing is shown, whereas an Android
            /// runtime permission request shows a system prompt the user may deny, with the answer
            /// arriving later.
            /// </summary>
            public static void askPermission(AndroidJavaObject context, IPermissionObserver observer) { observer.onAskPermission(true); }
            public static void askPermission(AndroidJavaObject context, IPermissionObserver observer, string permission) { observer.onAskPermission(true); }
            public static void openAppSetting(AndroidJavaObject context) { Print("app settings opened"); }
            /// <summary>
            /// This always gives false, while Android's check gives true after the user has denied
            /// the permission once without choosing not to be asked again.
            /// </summary>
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
            /// <summary>
            /// No exit ad is ever ready here and showing one does nothing, whereas a mediation
            /// reports an exit ad as ready once one has loaded and then shows it.
            /// </summary>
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
        /// <summary>
        /// This always gives false, so no video from this mediation is ever offered, whereas a
        /// mediation gives true once a rewarded video has loaded.
        /// </summary>
        public static bool isVideoAdAvailable() { return false; }
    }
}
