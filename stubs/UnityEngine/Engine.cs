// Stand-in for the Unity engine's player loop: the live objects, Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate, coroutines,
// Invoke, deferred Destroy, Instantiate's cloning and scene loading. The host and the tests drive it with Engine.RunFrames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        // Builds the named scene's root objects (set by the host's scene table).
        public static Action<string> SceneTable;
        // The scenes in build order (index 0 is the first scene).
        public static string[] BuildScenes = new string[0];
        // Seconds of game time one frame advances (before timeScale).
        public static float FrameTime = 0.02f;
        // Runs once per frame after Update, for stand-ins that schedule work on the loop (MEC).
        internal static event Action OnUpdate;
        internal static event Action OnLateUpdate;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> building;
        static string pendingScene;
        static bool inFrame, loading;
        internal static bool CreatingAsset;
        internal static float LevelLoadTime;
        public static string ActiveScene { get; private set; } = "";

        class InvokeCall { public MonoBehaviour Owner; public string Method; public float Time; public float Repeat; }

        // ---- registry ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
        internal static GameObject FindGameObject(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = objects.FirstOrDefault(g => !g.destroyed && g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                var t = root?.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
                return objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).Cast<Object>().ToArray();
            return objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled))
                .Cast<Object>().ToArray();
        }

        public static IEnumerable<Object> AllComponents(Type type) { return FindObjects(type, true); }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[key] = m;
            return m;
        }

        internal static bool CallMessage(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        // ---- components and activity ----
        internal static void ComponentAdded(Component c)
        {
            ApplySerializedDefaults(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (building != null) { building.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) CallMessage(c, "Awake");
            if (!c.destroyed && c is Behaviour b && b.isActiveAndEnabled) CallMessage(c, "OnEnable");
        }

        internal static Dictionary<Behaviour, bool> SnapshotActivity(GameObject go)
        {
            var d = new Dictionary<Behaviour, bool>();
            foreach (var g in go.SelfAndDescendants(true))
                foreach (var c in g.components) if (c is Behaviour b) d[b] = b.isActiveAndEnabled;
            return d;
        }

        internal static void ActivityChanged(Dictionary<Behaviour, bool> before)
        {
            if (building != null) return;
            foreach (var kv in before)
            {
                var b = kv.Key;
                if (b.destroyed) continue;
                bool now = b.isActiveAndEnabled;
                if (now && !awoken.Contains(b) && b.gameObject.activeInHierarchy) { Wake(b); continue; }
                if (now == kv.Value) continue;
                if (now) CallMessage(b, "OnEnable");
                else
                {
                    CallMessage(b, "OnDisable");
                    if (b is MonoBehaviour mb && !b.gameObject.activeInHierarchy) StopCoroutines(mb, co => true);
                }
            }
        }

        internal static void ActivityChanged(Behaviour b, bool was)
        {
            ActivityChanged(new Dictionary<Behaviour, bool> { { b, was } });
        }

        internal static void ComponentDestroyed(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.isActiveAndEnabled && awoken.Contains(c)) CallMessage(c, "OnDisable");
                if (awoken.Contains(c)) CallMessage(c, "OnDestroy");
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => i.Owner == mb);
                behaviours.Remove(mb);
            }
            awoken.Remove(c);
            started.Remove(c);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void FlushDestroy()
        {
            var due = pendingDestroy.Where(p => p.Value <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) if (p.Key) p.Key.DestroyNow();
        }

        // ---- Unity's serialized field defaults and the scene's references ----
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Engine).Assembly) yield break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null && !t.IsGenericType;
        }

        // Strings, arrays, lists and [Serializable] classes of a serialized field are never null in the engine.
        internal static void ApplySerializedDefaults(object target, int depth = 0)
        {
            if (depth > 6) return;
            // Below the top level only public fields get defaults, so a private [SerializeField]
            // field inside a nested [Serializable] class stays null here, whereas Unity fills it
            // as well.
            foreach (var f in depth == 0 ? SerializedFields(target.GetType()) : target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t) && t != target.GetType())
                {
                    object value = Activator.CreateInstance(t);
                    ApplySerializedDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        // The scene gives each still-null reference field its object: the scene's component of that type where it holds exactly one
        // (a manager), else, and always for the engine's own component types, a new blank one on a child object named after the field.
        // A field hidden from the inspector ([HideInInspector]) is set by the game at run time and stays null. Blank objects made here
        // are wired in turn, a few levels deep.
        static void WireReferences(Component c, Dictionary<Component, int> blanks)
        {
            blanks.TryGetValue(c, out int depth);
            foreach (var f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(t) || f.GetValue(c) as Object != null || f.IsDefined(typeof(HideInInspector))) continue;
                if (unset.Contains((c, f.Name))) continue;
                Object value = null;
                if (t == typeof(GameObject)) value = NewChild(c, f.Name);
                else if (typeof(Transform).IsAssignableFrom(t)) value = NewChild(c, f.Name).transform;
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    if (t.Assembly != typeof(Engine).Assembly)
                    {
                        var found = objects.Where(g => !g.destroyed).SelectMany(g => g.components).Where(x => !x.destroyed && t.IsInstanceOfType(x) && !blanks.ContainsKey(x)).Take(2).ToArray();
                        if (found.Length == 1 && found[0] != c) value = found[0];
                    }
                    if (value == null && !t.IsAbstract && depth < 3)
                    {
                        var blank = NewChild(c, f.Name).AddComponent(t);
                        blanks[blank] = depth + 1;
                        value = blank;
                    }
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract) value = ScriptableObject.CreateInstance(t);
                else if (!t.IsAbstract)
                {
                    value = (Object)Activator.CreateInstance(t, true);
                    value.name = f.Name;
                }
                if (value != null) f.SetValue(c, value);
            }
        }

        // References that the scene leaves empty (None in a scene file): the game sets them at run time.
        static readonly HashSet<(Component, string)> unset = new HashSet<(Component, string)>();
        public static void LeaveUnset(Component c, params string[] fields) { foreach (var f in fields) unset.Add((c, f)); }

        static GameObject NewChild(Component c, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(c.transform, false);
            return go;
        }

        // ---- scenes ----
        public static void LoadScene(string name)
        {
            // Called outside a frame, the scene loads at once, and called inside a frame it loads
            // only after that frame's deferred destroys; Unity's SceneManager.LoadScene instead
            // never loads immediately and completes in the next frame.
            if (inFrame || loading) { pendingScene = name; return; }
            DoLoadScene(name);
        }

        // A scene asked for while another is being built (from an Awake) loads once that one is done.
        static void DoLoadScene(string name)
        {
            for (pendingScene = name; pendingScene != null;)
            {
                name = pendingScene;
                pendingScene = null;
                loading = true;
                try
                {
                    foreach (var go in objects.ToArray())
                        if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyNow();
                    ActiveScene = name;
                    LevelLoadTime = Time.time;
                    Build(() => { if (SceneTable != null) SceneTable(name); else Debug.LogError("Scene '" + name + "' couldn't be loaded: no scene table"); });
                }
                finally { loading = false; }
                SceneManagement.SceneManager.RaiseLoaded(name);
            }
        }

        // Runs `make`, deferring Awake until every object it adds is built and its references are wired, as a scene load does.
        public static void Build(Action make)
        {
            bool outer = building == null;
            if (outer) building = new List<Component>();
            int first = building.Count;
            make();
            if (!outer) return;
            var blanks = new Dictionary<Component, int>();
            for (int i = 0; i < building.Count; i++) WireReferences(building[i], blanks);
            var added = building;
            building = null;
            foreach (var c in added) if (c.gameObject != null && c.gameObject.activeInHierarchy) Wake(c);
        }

        // ---- cloning (Instantiate) ----
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)CloneObject(original, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, worldSpace || position.HasValue);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            });
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            var t = (RectTransform)go.transform;
            var st = (RectTransform)src.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            t.sizeDelta = st.sizeDelta; t.anchorMin = st.anchorMin; t.anchorMax = st.anchorMax; t.pivot = st.pivot;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            if (!src.activeSelf) go.SetActive(false);
            foreach (var c in go.components) if (!(c is Transform)) { if (c is MonoBehaviour mb) behaviours.Add(mb); building.Add(c); }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Name == "owner" || f.Name == "destroyed" || f.DeclaringType == typeof(Object)) continue;
                    // Public fields marked [NonSerialized] are still copied to the clone here,
                    // while Unity's Instantiate does not copy them and leaves the clone with the
                    // value its own construction gives.
                    if (t.Assembly != typeof(Engine).Assembly && !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object || v is string || v.GetType().IsValueType || v is Delegate) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) nl.Add(CopyValue(x, map));
                return nl;
            }
            if (v.GetType().IsSerializable && !(v is IEnumerable)) return CloneObject(v, map);
            // A value of a non-serializable class, or an enumerable that is neither an array nor a
            // generic list (a Dictionary), reaches the clone as the same shared object, as
            // delegates do above; Unity's Instantiate does not serialize these, so its clone keeps
            // its own initial value instead.
            return v;
        }

        static object CloneObject(object v, Dictionary<object, object> map)
        {
            var copy = v is Object ? Activator.CreateInstance(v.GetType(), true) : RuntimeHelpers.GetUninitializedObject(v.GetType());
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            co.Stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.Owner == owner && which(c)).ToArray()) { co.Done = true; coroutines.Remove(co); }
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            co.Waiting = null;
            while (!co.Done)
            {
                if (!co.Owner || co.Stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more) { co.Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.Stack.Push(nested); continue; }
                co.Waiting = y;
                co.ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) co.ResumeTime = Time.time + w.Seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.Done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine co, bool endOfFrame, bool fixedStep)
        {
            object w = co.Waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForFixedUpdate) return fixedStep;
            if (fixedStep) return false;
            if (Time.frameCount < co.ResumeFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.ResumeTime;
            if (w is Coroutine other) return other.Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame, bool fixedStep)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.Done && co.Owner && Ready(co, endOfFrame, fixedStep)) Step(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.Owner == owner && (method == null || i.Method == method)); }

        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => i.Time <= Time.time).OrderBy(i => i.Time).ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.Repeat > 0f) call.Time += call.Repeat; else invokes.Remove(call);
                if (!call.Owner) { invokes.Remove(call); continue; }
                if (call.Owner.isActiveAndEnabled || call.Repeat <= 0f) CallMessage(call.Owner, call.Method);
            }
        }

        // ---- async code: continuations posted to the loop's context run in the next frame, their exceptions logged ----
        sealed class FrameContext : System.Threading.SynchronizationContext
        {
            public override void Post(System.Threading.SendOrPostCallback d, object state) { lock (posted) posted.Add(() => d(state)); }
            public override System.Threading.SynchronizationContext CreateCopy() { return this; }
        }
        static readonly List<Action> posted = new List<Action>();
        static readonly FrameContext frameContext = new FrameContext();

        // Runs the action on the loop's context, so that the async code it starts resumes in a frame (a tap between frames).
        public static void OnLoop(Action action)
        {
            var previous = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(frameContext);
            try { action(); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(previous); }
        }

        static void RunPosted()
        {
            Action[] due;
            lock (posted) { due = posted.ToArray(); posted.Clear(); }
            foreach (var a in due)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Sends OnApplicationFocus or OnApplicationPause to every live behaviour, as the player does when the app loses or regains focus.
        public static void SendApplicationMessage(string message, bool value)
        {
            foreach (var b in behaviours.ToArray()) if (awoken.Contains(b) && !b.destroyed) CallMessage(b, message, value);
        }

        // Another activity (a share sheet) covers the player: focus goes now and comes back in the next frame.
        internal static void ActivityStarted()
        {
            SendApplicationMessage("OnApplicationFocus", false);
            lock (posted) posted.Add(() => SendApplicationMessage("OnApplicationFocus", true));
        }

        // ---- the frame ----
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        public static void RunFrame()
        {
            inFrame = true;
            var previousContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(frameContext);
            try
            {
                Time.frameCount++;
                // Every frame advances game time by the fixed FrameTime, scaled by timeScale,
                // whatever the real elapsed time; in Unity deltaTime is measured from the real
                // duration of the frame.
                Time.unscaledDeltaTime = FrameTime;
                Time.unscaledTime += FrameTime;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;

                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    float dt = Time.deltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    foreach (var b in behaviours.ToArray()) if (started.Contains(b) && b.isActiveAndEnabled) CallMessage(b, "FixedUpdate");
                    Contacts.Step();
                    RunCoroutines(false, true);
                    Time.deltaTime = dt;
                }

                foreach (var b in behaviours.ToArray())
                    if (b.isActiveAndEnabled && !started.Contains(b) && awoken.Contains(b)) { started.Add(b); CallMessage(b, "Start"); }
                if (Time.frameCount == 1) { SendApplicationMessage("OnApplicationPause", false); SendApplicationMessage("OnApplicationFocus", true); }
                foreach (var b in behaviours.ToArray()) if (started.Contains(b) && b.isActiveAndEnabled) CallMessage(b, "Update");
                RunInvokes();
                RunPosted();
                RunCoroutines(false, false);
                OnUpdate?.Invoke();
                foreach (var b in behaviours.ToArray()) if (started.Contains(b) && b.isActiveAndEnabled) CallMessage(b, "LateUpdate");
                OnLateUpdate?.Invoke();
                RunCoroutines(true, false);
            }
            finally
            {
                inFrame = false;
                System.Threading.SynchronizationContext.SetSynchronizationContext(previousContext);
            }
            FlushDestroy();
            if (pendingScene != null) DoLoadScene(pendingScene);
        }

        // Destroys every object and forgets all timers, for a fresh start (tests).
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            objects.Clear(); unset.Clear(); posted.Clear(); behaviours.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            pendingScene = null;
            ActiveScene = "";
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.fixedTime = 0f;
            Time.frameCount = 0;
        }
    }
}
