// Stand-in for the Unity engine's services: Debug (standard output), Application, PlayerPrefs (a file under persistentDataPath),
// Resources (text from the game's Resources folder, blank placeholders for art), JsonUtility (Newtonsoft.Json with the engine's field rules),
// SceneManager, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild = true;
        public static readonly List<string> Errors = new List<string>();
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (kind != null) { Errors.Add(text); Console.WriteLine(kind + ": " + text); }
            else Console.WriteLine(text);
        }
        public static void Log(object message) { Write(null, message); }
        public static void Log(object message, Object context) { Write(null, message); }
        public static void LogFormat(string format, params object[] args) { Write(null, string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// Drawing does nothing in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Hindi = 43, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// These are fixed values, whatever machine the program runs on, unlike Unity, which
        /// reports the running player's platform and build settings.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string version = "1.0";
        public static string identifier = "com.game.cricket";
        public static string productName = "Cricket";
        public static string companyName = "Game";
        public static string unityVersion = "2019.4";
        public static bool isEditor = false;
        public static bool isMobilePlatform = true;
        public static bool isPlaying = true;
        public static bool isFocused = true;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static event Action<bool> focusChanged;
        public static event Action quitting;

        // The setting GAME_REACHABILITY (NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork) or a test's own value.
        public static NetworkReachability internetReachability = ParseReachability(Environment.GetEnvironmentVariable("GAME_REACHABILITY"));
        static NetworkReachability ParseReachability(string s)
        {
            return Enum.TryParse(s, out NetworkReachability r) ? r : NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>
        /// Comes from GAME_DATA_DIR or a folder under the system temp path, created on each read,
        /// unlike Unity, which gives a per-platform folder for the product.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "cricket-game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string temporaryCachePath { get { return persistentDataPath; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static string loadedLevelName { get { return Engine.ActiveScene; } }
        public static int loadedLevel { get { return Array.IndexOf(Engine.BuildScenes, Engine.ActiveScene); } }
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        public static void LoadLevel(int index) { Engine.LoadScene(Engine.BuildScenes[index]); }
        /// <summary>
        /// The address is only recorded and logged here, unlike Unity, which opens it in the
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); Engine.ActivityStarted(); }   // the browser covers the player
        /// <summary>
        /// Only raises quitting and logs; the program keeps running, unlike a Unity player, which
        /// shuts down.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); Debug.Log("Application.Quit"); }
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            // The device's advertising id is the device id (GAME_DEVICE_ID).
            delegateMethod?.Invoke(SystemInfo.deviceUniqueIdentifier, true, "");
            return true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        var stored = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
                        foreach (var kv in stored) values[kv.Key] = kv.Value is long l ? (object)(int)l : kv.Value is double d ? (object)(float)d : kv.Value;
                    }
                }
                return values;
            }
        }
        /// <summary>
        /// Each set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
        // Forgets the in-memory copy so that the next read comes from the file (tests that change GAME_DATA_DIR).
        public static void Reload() { values = null; }
    }

    public static class Resources
    {
        // The folder of the game's Resources (copied beside the program).
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        // Prefabs that the host builds with the game's components, by Resources path; other GameObject loads are blank.
        public static Func<string, GameObject> PrefabTable;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            Object result = null;
            string file = FindFile(path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
            {
                if (file == null) return null;
                result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(GameObject))
            {
                result = PrefabTable?.Invoke(path);
                // A path with no prefab still gives a new empty GameObject here, and other
                // concrete types get a new instance below, where Unity returns null for a path
                // with no asset.
                if (result == null) { Engine.CreatingAsset = true; try { result = new GameObject(Path.GetFileName(path)); } finally { Engine.CreatingAsset = false; } }
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = (GameObject)Load(path, typeof(GameObject));
                result = prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            else if (!type.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(path);
            }
            if (result != null) cache[key] = result;
            return result;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(o => o != null).ToArray();
        }
        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }
        /// <summary>
        /// Nothing is unloaded; the operation is already finished when returned, unlike Unity,
        /// which frees unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public static class JsonUtility
    {
        // The engine serialises public fields and [SerializeField] private fields, never properties.
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true; p.Writable = true;
                // A field holding an engine object keeps a reference to it (its instance id), not a copy of the object.
                Type item = p.PropertyType.IsArray ? p.PropertyType.GetElementType() : (p.PropertyType.IsGenericType ? p.PropertyType.GetGenericArguments()[0] : null);
                if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = Reference.instance;
                else if (item != null && typeof(Object).IsAssignableFrom(item)) p.ItemConverter = Reference.instance;
                return p;
            }
        }
        class Reference : JsonConverter
        {
            public static readonly Reference instance = new Reference();
            public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s)
            {
                w.WriteStartObject(); w.WritePropertyName("instanceID"); w.WriteValue(v is Object o ? o.GetInstanceID() : 0); w.WriteEndObject();
            }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s) { r.Skip(); return existing; }
        }
        /// <summary>
        /// Errors are marked handled so that the serializer carries on past them, unlike Unity,
        /// whose FromJson throws ArgumentException on a parse error.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Error = (s, e) => e.ErrorContext.Handled = true,
        };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object result = Activator.CreateInstance(type, true);
            Engine.ApplySerializedDefaults(result, 1);
            JsonConvert.PopulateObject(json, result, settings);
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type a, Type b) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get { return Array.IndexOf(Engine.BuildScenes, name); } }
        public bool isLoaded { get { return name != null; } }
        public bool IsValid() { return name != null; }
    }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCountInBuildSettings { get { return Engine.BuildScenes.Length; } }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(Engine.BuildScenes[sceneBuildIndex]); }
        /// <summary>
        /// The scene is loaded at once, and the operation comes back already finished, unlike
        /// Unity, which loads it over later frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.LoadScene(sceneName);
            op.Complete();
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Engine.BuildScenes[sceneBuildIndex]); }
        internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
    }
}
