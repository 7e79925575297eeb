// Stand-in for the engine's device side: Input (no touch or mouse button unless a test sets one), Screen (a fixed 1920x1080 landscape screen),
// the Android bridge (AndroidJavaObject/AndroidJavaClass returning defaults), Social with UnityEngine.SocialPlatforms (one local user), and UnityEngine.iOS.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's input, screen, Android bridge, social-platform and iOS device APIs so the
    /// game can run without a device. Input values come only from what a test sets. Android calls
    /// mostly return defaults. The social classes route every request through Social.Active, which
    /// falls back to a Local platform that signs in one user and runs each given callback before
    /// returning.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TouchType { Direct, Indirect, Stylus }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public float radius { get; set; }
    }

    // No real input here. A test sets what the player does through the settable members and the public sets below;
    // the "pressed this frame" and "released this frame" sets are emptied at the end of each frame, as in the engine.
    public static class Input
    {
        static List<Touch> touchList = new List<Touch>();
        public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

        static Input() { Engine.OnLateUpdate += EndFrame; }

        static void EndFrame()
        {
            mouseButtonsDown.Clear(); mouseButtonsUp.Clear();
        }

        // Clears every simulated input (tests).
        public static void ResetInputs()
        {
            touchList = new List<Touch>();
            mouseButtonsHeld.Clear(); EndFrame();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        public static Touch[] touches
        {
            get { return touchList.ToArray(); }
            // Setting touches is an addition in this stub. The list stays as set across frames
            // until it is replaced or ResetInputs runs, whereas Unity's read-only touches follow
            // the device each frame. A null value gives no touches.
            set { touchList = value != null ? new List<Touch>(value) : new List<Touch>(); }
        }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static bool GetMouseButton(int button) { return mouseButtonsHeld.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return mouseButtonsUp.Contains(button); }
        /// <summary>
        /// Both properties are settable here and keep their value until changed; in Unity they are
        /// read-only and come from the device.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
    }

    // A fixed landscape phone screen.
    public static class Screen
    {
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    // There is no Android here: every call returns the default of its type (null for objects and strings),
    // except UnityPlayer's "currentActivity", which is a plain object so that calls on it don't throw.
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }

        /// <summary>
        /// Only the class name is kept and the arguments are ignored, so no Java object exists
        /// behind this instance, unlike Unity, which constructs one through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>
        /// Only "startActivity" has an effect: it notifies Engine.ActivityStarted instead of
        /// starting anything on a device, and every other method name does nothing.
        /// </summary>
        public void Call(string methodName, params object[] args) { if (methodName == "startActivity") Engine.ActivityStarted(); }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            return default(T);
        }
        public void SetStatic<T>(string fieldName, T val) { }
        /// <summary>
        /// Both raw pointers are always IntPtr.Zero here, where Unity returns the JNI references.
        /// </summary>
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        /// <summary>
        /// Nothing is released here, while Unity frees the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // The platform's social service. Until a platform is set (the Google Play Games stand-in sets its own), it is one local user
    // whose name and id come from GAME_USER_NAME and GAME_USER_ID.
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            set { active = value; }
        }
        public static ILocalUser localUser { get { return Active.localUser; } }

    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }
    public enum UserScope { Global, FriendsOnly }
    public enum TimeScope { Today, Week, AllTime }

    public struct Range
    {
        public int from;
        public int count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
        Texture2D image { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        bool hidden { get; }
        int points { get; }
    }

    public interface IScore
    {
        void ReportScore(Action<bool> callback);
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        bool loading { get; }
        string id { get; set; }
        UserScope userScope { get; set; }
        Range range { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        uint maxRange { get; }
        IScore[] scores { get; }
        string title { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void Authenticate(ILocalUser user, Action<bool, string> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }

    // The default platform: one local user that signs in at once; reports succeed and loads return nothing. Callbacks run at once.
    public class Local : ISocialPlatform
    {
        LocalUser user;

        public ILocalUser localUser
        {
            get
            {
                if (user == null)
                {
                    user = new LocalUser();
                    // Read once, on first access. An unset or empty variable gives "Player" or
                    // "local-player", and the user starts Online but not authenticated.
                    string name = Environment.GetEnvironmentVariable("GAME_USER_NAME");
                    string id = Environment.GetEnvironmentVariable("GAME_USER_ID");
                    user.SetUserName(string.IsNullOrEmpty(name) ? "Player" : name);
                    user.SetUserID(string.IsNullOrEmpty(id) ? "local-player" : id);
                    user.SetState(UserState.Online);
                }
                return user;
            }
        }

        public void Authenticate(ILocalUser user, Action<bool> callback) { Authenticate(user, (ok, message) => { if (callback != null) callback(ok); }); }
        public void Authenticate(ILocalUser user, Action<bool, string> callback)
        {
            var local = user as LocalUser;
            if (local != null)
            {
                local.SetAuthenticated(true);
                if (local.image == null) local.SetImage(new Texture2D(128, 128));
            }
            if (callback != null) callback(true, null);
        }
        public void LoadFriends(ILocalUser user, Action<bool> callback) { if (callback != null) callback(true); }
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(true); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { if (callback != null) callback(new IAchievementDescription[0]); }
        public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
        public IAchievement CreateAchievement() { return new UnityEngine.SocialPlatforms.Impl.Achievement(); }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(true); }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { if (callback != null) callback(new IScore[0]); }
        public ILeaderboard CreateLeaderboard() { return new UnityEngine.SocialPlatforms.Impl.Leaderboard(); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void LoadScores(ILeaderboard board, Action<bool> callback) { if (callback != null) callback(true); }
        public bool GetLoading(ILeaderboard board) { return false; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile : IUserProfile
    {
        protected string m_UserName;
        protected string m_ID;
        protected bool m_IsFriend;
        protected UserState m_State;
        protected Texture2D m_Image;

        public UserProfile() : this("Uninitialized", "0", false, UserState.Offline, null) { }
        public UserProfile(string name, string id, bool friend) : this(name, id, friend, UserState.Offline, null) { }
        public UserProfile(string name, string id, bool friend, UserState state, Texture2D image)
        {
            m_UserName = name; m_ID = id; m_IsFriend = friend; m_State = state; m_Image = image;
        }

        public string userName { get { return m_UserName; } }
        public string id { get { return m_ID; } }
        public bool isFriend { get { return m_IsFriend; } }
        public UserState state { get { return m_State; } }
        public Texture2D image { get { return m_Image; } }

        public void SetUserName(string name) { m_UserName = name; }
        public void SetUserID(string id) { m_ID = id; }
        public void SetIsFriend(bool value) { m_IsFriend = value; }
        public void SetState(UserState state) { m_State = state; }
        public void SetImage(Texture2D image) { m_Image = image; }
        public override string ToString() { return id + " - " + userName + " - " + isFriend + " - " + state; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        IUserProfile[] m_Friends = new IUserProfile[0];
        bool m_Authenticated;
        bool m_Underage;

        public void Authenticate(Action<bool> callback) { ActivePlatform.Instance.Authenticate(this, callback); }
        public void Authenticate(Action<bool, string> callback) { ActivePlatform.Instance.Authenticate(this, callback); }
        public void LoadFriends(Action<bool> callback) { ActivePlatform.Instance.LoadFriends(this, callback); }

        public IUserProfile[] friends { get { return m_Friends; } }
        public bool authenticated { get { return m_Authenticated; } }
        public bool underage { get { return m_Underage; } }

        public void SetFriends(IUserProfile[] friends) { m_Friends = friends ?? new IUserProfile[0]; }
        public void SetAuthenticated(bool value) { m_Authenticated = value; }
        public void SetUnderage(bool value) { m_Underage = value; }
    }

    public class Achievement : IAchievement
    {
        public Achievement() : this("unknown", 0.0) { }
        public Achievement(string id, double percentCompleted) { this.id = id; this.percentCompleted = percentCompleted; }
        public void ReportProgress(Action<bool> callback) { ActivePlatform.Instance.ReportProgress(id, percentCompleted, callback); }
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100.0; } }
        public bool hidden { get { return false; } }
        public DateTime lastReportedDate { get { return DateTime.MinValue; } }
    }

    public class Score : IScore
    {
        public Score() : this("unkown", -1L) { }
        public Score(string leaderboardID, long value) : this(leaderboardID, value, "0", DateTime.Now, "", -1) { }
        public Score(string leaderboardID, long value, string userID, DateTime date, string formattedValue, int rank)
        {
            this.leaderboardID = leaderboardID; this.value = value; m_UserID = userID; m_Date = date; m_FormattedValue = formattedValue; m_Rank = rank;
        }
        string m_UserID;
        DateTime m_Date;
        string m_FormattedValue;
        int m_Rank;

        public void ReportScore(Action<bool> callback) { ActivePlatform.Instance.ReportScore(value, leaderboardID, callback); }
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public DateTime date { get { return m_Date; } }
        public string formattedValue { get { return m_FormattedValue; } }
        public string userID { get { return m_UserID; } }
        public int rank { get { return m_Rank; } }
        public void SetDate(DateTime date) { m_Date = date; }
        public void SetFormattedValue(string value) { m_FormattedValue = value; }
        public void SetUserID(string userID) { m_UserID = userID; }
        public void SetRank(int rank) { m_Rank = rank; }
    }

    public class Leaderboard : ILeaderboard
    {
        IScore[] m_Scores = new IScore[0];
        IScore m_LocalUserScore = new Score();
        uint m_MaxRange;
        string m_Title = "";
        string[] m_UserIDs = new string[0];

        public Leaderboard()
        {
            id = "Invalid";
            range = new Range(1, 10);
            userScope = UserScope.Global;
            timeScope = TimeScope.AllTime;
        }

        public void SetUserFilter(string[] userIDs) { m_UserIDs = userIDs ?? new string[0]; }
        public string[] GetUserFilter() { return m_UserIDs; }
        public void LoadScores(Action<bool> callback) { ActivePlatform.Instance.LoadScores(this, callback); }
        public bool loading { get { return ActivePlatform.Instance.GetLoading(this); } }
        public string id { get; set; }
        public UserScope userScope { get; set; }
        public Range range { get; set; }
        public TimeScope timeScope { get; set; }
        public IScore localUserScore { get { return m_LocalUserScore; } }
        public uint maxRange { get { return m_MaxRange; } }
        public IScore[] scores { get { return m_Scores; } }
        public string title { get { return m_Title; } }
        public void SetLocalUserScore(IScore score) { m_LocalUserScore = score; }
        public void SetMaxRange(uint maxRange) { m_MaxRange = maxRange; }
        public void SetScores(IScore[] scores) { m_Scores = scores ?? new IScore[0]; }
        public void SetTitle(string title) { m_Title = title; }
    }

    internal static class ActivePlatform
    {
        public static ISocialPlatform Instance { get { return Social.Active; } }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        /// <summary>
        /// None of these show or reset anything here. ResetAllAchievements only reports success at
        /// once, where on iOS Unity resets the player's Game Center achievements.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ResetAllAchievements(Action<bool> callback) { if (callback != null) callback(true); }
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { }
    }
}

namespace UnityEngine.iOS
{
    public static class Device
    {
        /// <summary>
        /// Always false here and no prompt is shown, where on iOS Unity asks the system for its
        /// rating prompt.
        /// </summary>
        public static bool RequestStoreReview() { return false; }
        /// <summary>
        /// No file attribute is set or cleared here, where on iOS Unity marks the path to be left
        /// out of iCloud backup.
        /// </summary>
        public static void SetNoBackupFlag(string path) { }
        public static void ResetNoBackupFlag(string path) { }
    }
}
