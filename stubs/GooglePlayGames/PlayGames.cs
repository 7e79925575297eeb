// Stand-in for Google Play Games for Unity (GooglePlayGames: PlayGamesPlatform, PlayGamesLocalUser; BasicApi: the client
// configuration, leaderboards; BasicApi.SavedGame: saved games). Sign-in succeeds at once as the local user that GAME_USER_NAME
// and GAME_USER_ID name (an id token only when the configuration asked for one); scores are kept in memory; each saved game is
// a file under Application.persistentDataPath/playgames-saves. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum ResponseStatus { Success = 1, SuccessWithStale = 2, NotAuthorized = -3, InternalError = -2 }

    public class LeaderboardScoreData
    {
        public string Id { get; internal set; }
        public ResponseStatus Status { get; internal set; }
        public IScore PlayerScore { get; internal set; }
    }

    public class PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public bool EnableSavedGames { get; private set; }
        public bool IsRequestingIdToken { get; private set; }
        public string[] Scopes { get; private set; }

        public class Builder
        {
            bool savedGames, idToken;
            readonly List<string> scopes = new List<string>();

            public Builder EnableSavedGames() { savedGames = true; return this; }
            public Builder RequestIdToken() { idToken = true; return this; }
            public Builder AddOauthScope(string scope) { if (!scopes.Contains(scope)) scopes.Add(scope); return this; }
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = savedGames, IsRequestingIdToken = idToken, Scopes = scopes.ToArray() };
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
        DateTime LastModifiedTimestamp { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            string description;
            TimeSpan? played;
            public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan played) { this.played = played; return this; }
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = played }; }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : UnityEngine.SocialPlatforms.Impl.UserProfile, ILocalUser
    {
        readonly PlayGamesPlatform platform;
        bool signedIn;
        string idToken = "";

        internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; m_State = UserState.Offline; }

        public void Authenticate(Action<bool> callback) { platform.Authenticate(this, callback); }
        public void Authenticate(Action<bool, string> callback) { platform.Authenticate(this, callback); }
        public void LoadFriends(Action<bool> callback) { platform.LoadFriends(this, callback); }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public bool authenticated { get { return signedIn; } }
        public bool underage { get { return false; } }
        public string Email { get { return ""; } }
        public string GetIdToken() { return signedIn ? idToken : ""; }

        internal void SignIn(bool withIdToken)
        {
            string name = Environment.GetEnvironmentVariable("GAME_USER_NAME");
            string id = Environment.GetEnvironmentVariable("GAME_USER_ID");
            SetUserName(string.IsNullOrEmpty(name) ? "Player" : name);
            SetUserID(string.IsNullOrEmpty(id) ? "local-player" : id);
            SetState(UserState.Online);
            if (image == null) SetImage(new Texture2D(128, 128));
            idToken = withIdToken ? "local-id-token-" + Guid.NewGuid().ToString("N") : "";
            signedIn = true;
        }

        internal void SignOut()
        {
            signedIn = false;
            idToken = "";
            SetState(UserState.Offline);
        }

        internal bool IsAuthenticated { get { return signedIn; } }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly GooglePlayGames.BasicApi.PlayGamesClientConfiguration config;
        readonly PlayGamesLocalUser user;
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        PlayGamesPlatform(GooglePlayGames.BasicApi.PlayGamesClientConfiguration config)
        {
            this.config = config;
            user = new PlayGamesLocalUser(this);
            SavedGame = new SavedGames(user);
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform(GooglePlayGames.BasicApi.PlayGamesClientConfiguration.DefaultConfiguration)); }
        }

        public static void InitializeInstance(GooglePlayGames.BasicApi.PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(configuration); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public GooglePlayGames.BasicApi.SavedGame.ISavedGameClient SavedGame { get; private set; }
        public ILocalUser localUser { get { return user; } }

        public void Authenticate(ILocalUser unused, Action<bool> callback) { Authenticate(unused, (ok, msg) => { if (callback != null) callback(ok); }); }
        public void Authenticate(ILocalUser unused, Action<bool, string> callback)
        {
            user.SignIn(config.IsRequestingIdToken);
            Debug.Log("[play games stand-in] signed in as " + user.userName + " (" + user.id + ")");
            if (callback != null) callback(true, null);
        }

        public void SignOut()
        {
            user.SignOut();
            Debug.Log("[play games stand-in] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.IsAuthenticated;
            if (ok)
            {
                long best;
                // Only a higher score replaces the kept one, on every board, whereas a real Play
                // Games leaderboard can also be set so that a lower score is better.
                if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
            }
            if (callback != null) callback(ok);
        }

        /// <summary>
        /// start, rowCount, collection and timeSpan are ignored in this stub. The result carries
        /// only the player's own best score, ranked 1, instead of the page of rows the real plugin
        /// loads from the server.
        /// </summary>
        public void LoadScores(string leaderboardId, GooglePlayGames.BasicApi.LeaderboardStart start, int rowCount, GooglePlayGames.BasicApi.LeaderboardCollection collection, GooglePlayGames.BasicApi.LeaderboardTimeSpan timeSpan,
            Action<GooglePlayGames.BasicApi.LeaderboardScoreData> callback)
        {
            var data = new GooglePlayGames.BasicApi.LeaderboardScoreData { Id = leaderboardId };
            if (!user.IsAuthenticated) data.Status = GooglePlayGames.BasicApi.ResponseStatus.NotAuthorized;
            else
            {
                long best;
                data.Status = GooglePlayGames.BasicApi.ResponseStatus.Success;
                data.PlayerScore = bestScores.TryGetValue(leaderboardId, out best)
                    ? new UnityEngine.SocialPlatforms.Impl.Score(leaderboardId, best, user.id, DateTime.Now, best.ToString(), 1) : null;
            }
            if (callback != null) callback(data);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            long best;
            var scores = bestScores.TryGetValue(leaderboardID, out best) ? new IScore[] { new UnityEngine.SocialPlatforms.Impl.Score(leaderboardID, best, user.id, DateTime.Now, best.ToString(), 1) } : new IScore[0];
            if (callback != null) callback(scores);
        }

        public void LoadFriends(ILocalUser user, Action<bool> callback) { if (callback != null) callback(true); }
        /// <summary>
        /// No profiles are ever loaded here, whereas the real plugin looks the given ids up on the
        /// Play Games service.
        /// </summary>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
        /// <summary>
        /// achievementID and progress are ignored, so nothing is unlocked or kept, and
        /// LoadAchievements below always gives an empty list. The real plugin reveals, unlocks or
        /// increments the achievement on the server.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(user.IsAuthenticated); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { if (callback != null) callback(new IAchievementDescription[0]); }
        public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
        public IAchievement CreateAchievement() { return new UnityEngine.SocialPlatforms.Impl.Achievement(); }
        public ILeaderboard CreateLeaderboard() { return new UnityEngine.SocialPlatforms.Impl.Leaderboard(); }
        /// <summary>
        /// Both UI calls do nothing here, while the real plugin opens the Play Games achievements
        /// and leaderboard screens.
        /// </summary>
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        /// <summary>
        /// This stub only reports whether the user is signed in and leaves the leaderboard object
        /// unfilled, unlike the real plugin, which loads its scores.
        /// </summary>
        public void LoadScores(ILeaderboard board, Action<bool> callback) { if (callback != null) callback(user.IsAuthenticated); }
        public bool GetLoading(ILeaderboard board) { return false; }

        // Saved games: one file per name under persistentDataPath/playgames-saves, open only while signed in.
        class SavedGames : GooglePlayGames.BasicApi.SavedGame.ISavedGameClient
        {
            readonly PlayGamesLocalUser user;
            public SavedGames(PlayGamesLocalUser user) { this.user = user; }

            static string Folder { get { return Path.Combine(Application.persistentDataPath, "playgames-saves"); } }

            class Metadata : GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata
            {
                public bool IsOpen { get; set; }
                public string Filename { get; set; }
                public string Description { get; set; }
                public TimeSpan TotalTimePlayed { get; set; }
                public DateTime LastModifiedTimestamp { get; set; }
            }

            static string PathOf(string filename)
            {
                foreach (char c in Path.GetInvalidFileNameChars()) filename = filename.Replace(c, '_');
                return Path.Combine(Folder, filename + ".sav");
            }

            public void OpenWithAutomaticConflictResolution(string filename, GooglePlayGames.BasicApi.DataSource source, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy resolutionStrategy,
                Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata> callback)
            {
                if (!user.IsAuthenticated) { callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.AuthenticationError, null); return; }
                if (string.IsNullOrEmpty(filename)) { callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.BadInputError, null); return; }
                string path = PathOf(filename);
                // Description and TotalTimePlayed start empty even for an existing file, since
                // only the bytes are written to disk, while the real client returns the
                // description and played time last committed.
                var meta = new Metadata { IsOpen = true, Filename = filename, Description = "" };
                if (File.Exists(path)) meta.LastModifiedTimestamp = File.GetLastWriteTime(path);
                callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success, meta);
            }

            public void ReadBinaryData(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata metadata, Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, byte[]> completedCallback)
            {
                if (!user.IsAuthenticated) { completedCallback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.AuthenticationError, null); return; }
                if (metadata == null || !metadata.IsOpen) { completedCallback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.BadInputError, null); return; }
                string path = PathOf(metadata.Filename);
                completedCallback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
            }

            public void CommitUpdate(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata metadata, GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
                Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata> callback)
            {
                if (!user.IsAuthenticated) { callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.AuthenticationError, null); return; }
                if (metadata == null || !metadata.IsOpen || updatedBinaryData == null) { callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.BadInputError, null); return; }
                Directory.CreateDirectory(Folder);
                File.WriteAllBytes(PathOf(metadata.Filename), updatedBinaryData);
                Debug.Log("[play games stand-in] saved game '" + metadata.Filename + "' (" + updatedBinaryData.Length + " bytes)");
                var meta = new Metadata { IsOpen = false, Filename = metadata.Filename, LastModifiedTimestamp = DateTime.Now,
                    Description = updateForMetadata != null && updateForMetadata.UpdatedDescription != null ? updateForMetadata.UpdatedDescription : metadata.Description,
                    TotalTimePlayed = updateForMetadata != null && updateForMetadata.UpdatedPlayedTime.HasValue ? updateForMetadata.UpdatedPlayedTime.Value : metadata.TotalTimePlayed };
                callback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success, meta);
            }
        }
    }
}
