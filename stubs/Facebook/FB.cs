// Stand-in for the Facebook SDK for Unity (Facebook.Unity: FB, AccessToken, the result types, HttpMethod). Nothing leaves this
// machine: log-in succeeds at once as the local user that GAME_USER_NAME and GAME_USER_ID name; the graph answers "/me" and
// "me/picture" for that user; in an app request (invite) dialog the local user picks the friends that GAME_FB_FRIENDS names
// (comma-separated ids, none by default: the dialog then closes with no friend chosen); a link or feed share is recorded, printed
// and reported as posted. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppRequestResult : IResult { IEnumerable<string> To { get; } }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
        public string PostId { get; set; }
        public IEnumerable<string> To { get; set; } = new string[0];
        public override string ToString() { return "Error: " + Error + ", Cancelled: " + Cancelled + ", RawResult: " + RawResult; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(string token, string userId, IEnumerable<string> permissions)
        {
            TokenString = token;
            UserId = userId;
            Permissions = new List<string>(permissions ?? new string[0]);
            ExpirationTime = DateTime.Now.AddDays(60);
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        static string UserName { get { var n = Environment.GetEnvironmentVariable("GAME_USER_NAME"); return string.IsNullOrEmpty(n) ? "Player" : n; } }
        static string UserId { get { var n = Environment.GetEnvironmentVariable("GAME_USER_ID"); return string.IsNullOrEmpty(n) ? "local-player" : n; } }

        /// <summary>
        /// Init ignores onHideUnity and authResponse and needs no app id, unlike the real FB.Init,
        /// which takes its app id from the Facebook settings.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Debug.Log("[facebook stand-in] initialised");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("[facebook stand-in] app activated"); }

        /// <summary>
        /// No dialog opens and each requested permission is granted at once; the real SDK shows the
        /// Facebook login dialog, where the user may cancel or decline.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var token = new AccessToken("local-token-" + Guid.NewGuid().ToString("N"), UserId, permissions);
            AccessToken.CurrentAccessToken = token;
            Debug.Log("[facebook stand-in] logged in as " + UserName + " (" + UserId + ")");
            if (callback != null)
                callback(new Result { AccessToken = token, RawResult = "{\"user_id\":\"" + UserId + "\",\"access_token\":\"" + token.TokenString + "\"}" });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("[facebook stand-in] logged out");
        }

        /// <summary>
        /// The method and formData are ignored, and only me and me/picture are answered, the
        /// picture as a blank texture; the real FB.API sends the query to the Graph API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var r = new Result();
            string path = query.TrimStart('/');
            if (!IsLoggedIn) r.Error = "Not logged in";
            else if (path.StartsWith("me/picture")) { r.Texture = new Texture2D(128, 128); r.RawResult = "{}"; }
            else if (path == "me" || path.StartsWith("me?")) r.RawResult = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, string> { { "id", UserId }, { "name", UserName } });
            else r.Error = "Unknown path " + query;
            if (callback != null) callback(r);
        }

        /// <summary>
        /// Here to, filters and data are ignored; the real dialog uses them to preselect
        /// recipients, filter the friend list and attach data to the request.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // The friends the local user picks, within the dialog's exclusions and limit.
            var picked = (Environment.GetEnvironmentVariable("GAME_FB_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Except(excludeIds ?? new string[0]).Take(maxRecipients ?? int.MaxValue).ToArray();
            Debug.Log("[facebook stand-in] app request \"" + title + "\": " + message + " to " + (picked.Length == 0 ? "no friend (closed without recipients)" : string.Join(", ", picked)));
            var r = picked.Length == 0 ? new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" }
                : new Result { To = picked, RawResult = "{\"request\":\"" + Guid.NewGuid().ToString("N").Substring(0, 15) + "\",\"to\":\"" + string.Join(",", picked) + "\"}" };
            if (!IsLoggedIn) r = new Result { Error = "Not logged in" };
            if (callback != null) callback(r);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoUrl = null, FacebookDelegate<IShareResult> callback = null)
        {
            Share("link " + contentURL + " \"" + contentTitle + "\": " + contentDescription + " [" + photoUrl + "]", callback);
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null,
            string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Share("feed " + link + " " + linkName + " \"" + linkCaption + "\": " + linkDescription + " [" + picture + "]", callback);
        }

        static void Share(string what, FacebookDelegate<IShareResult> callback)
        {
            string postId = UserId + "_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Debug.Log("[facebook stand-in] shared " + what);
            if (callback != null) callback(new Result { PostId = postId, RawResult = "{\"posted\":true,\"postId\":\"" + postId + "\"}" });
        }
    }
}
