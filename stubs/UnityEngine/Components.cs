// Stand-in for the Unity engine's animation, audio, camera, rendering, particle, light and physics components, Physics, LayerMask, the legacy GUI and Gizmos, QualitySettings, SystemInfo and Handheld: plain stored values read against the game clock; nothing is drawn, played, animated or simulated.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    // ---------------- animation ----------------

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal int stateHash;
        int fullHash;
        float normTime, stateLength, stateSpeed;

        internal AnimatorStateInfo(string name, int hash, float normalizedTime, float length, float speed)
        {
            stateName = name;
            stateHash = hash;
            fullHash = name == null ? hash : Animator.StringToHash(name.Contains(".") ? name : "Base Layer." + name);
            normTime = normalizedTime;
            stateLength = length;
            stateSpeed = speed;
        }

        // A name matches the state by its full path or its short name ("Layer.State" matches a state played as "State", and the other way round).
        public bool IsName(string name)
        {
            if (name == null) return false;
            if (stateName == null)
            {
                if (stateHash == 0) return false;
                return Animator.StringToHash(name) == stateHash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == stateHash;
            }
            return Animator.NamesMatch(stateName, name);
        }
        public int fullPathHash { get { return fullHash; } }
        public float normalizedTime { get { return normTime; } }
        public float length { get { return stateLength; } }
        public float speed { get { return stateSpeed; } }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        public RuntimeAnimatorController() { name = ""; }
    }

    // Parameters are stored by their hash (a name and its StringToHash id are the same parameter); Play and CrossFade set each layer's
    // current state, whose normalized time runs with the game clock times speed over the state's clip length (a nominal 1 s unless the
    // controller holds a clip of that name). No controller graph runs: triggers stay set until ResetTrigger. The recorder keeps the
    // parameter changes made while recording and plays them back at playbackTime.
    public class Animator : Behaviour
    {
        static readonly ConcurrentDictionary<int, string> hashNames = new ConcurrentDictionary<int, string>();

        class LayerState
        {
            public string Name;
            public int Hash;
            public float Time;
            public float Weight;
        }
        struct Sample { public float Time; public int Hash; public float Value; }

        readonly Dictionary<int, float> values = new Dictionary<int, float>();
        readonly Dictionary<int, AnimatorControllerParameterType> types = new Dictionary<int, AnimatorControllerParameterType>();
        readonly List<int> order = new List<int>();
        readonly List<LayerState> layers = new List<LayerState> { new LayerState { Weight = 1f } };
        readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
        readonly List<Sample> recorded = new List<Sample>();
        readonly Dictionary<int, float> lastRecorded = new Dictionary<int, float>();

        float animatorSpeed = 1f;
        float lastSync;
        bool running;
        bool initialized;
        bool recording, playingBack;
        float recordStartClock, recordLength = -1f, playbackPosition;

        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public AnimatorUpdateMode updateMode;

        public Animator() { }

        public static int StringToHash(string name)
        {
            int h = (int)Crc32.Compute(Encoding.UTF8.GetBytes(name ?? ""));
            hashNames.TryAdd(h, name ?? "");
            return h;
        }
        static string NameOf(int hash) { return hashNames.TryGetValue(hash, out var n) ? n : null; }

        internal static bool NamesMatch(string current, string asked)
        {
            if (current == asked) return true;
            int ci = current.LastIndexOf('.'), ai = asked.LastIndexOf('.');
            if (current.Substring(ci + 1) != asked.Substring(ai + 1)) return false;
            return ci < 0 || ai < 0;
        }

        // ---- the clock ----
        float Clock() { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; }
        void Sync()
        {
            float now = Clock();
            if (running && !playingBack)
            {
                float dt = (now - lastSync) * animatorSpeed;
                if (dt != 0f) foreach (var l in layers) l.Time += dt;
            }
            lastSync = now;
        }
        void OnEnable() { lastSync = Clock(); running = true; initialized = true; }
        void OnDisable() { Sync(); running = false; }

        LayerState Layer(int index)
        {
            if (index < 0) index = 0;
            while (layers.Count <= index) layers.Add(new LayerState { Weight = layers.Count == 0 ? 1f : 0f });
            return layers[index];
        }
        float StateLength(string stateName)
        {
            if (stateName != null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips != null)
                foreach (var clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name != null && NamesMatch(stateName, clip.name)) return clip.length > 0f ? clip.length : 1f;
            return 1f;
        }
        AnimatorStateInfo Info(LayerState l)
        {
            float len = StateLength(l.Name);
            return new AnimatorStateInfo(l.Name, l.Hash, len > 0f ? l.Time / len : 0f, len, 1f);
        }

        public float speed { get { return animatorSpeed; } set { Sync(); animatorSpeed = value; } }

        // ---- states ----
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { Sync(); return Info(Layer(layerIndex)); }

        void Enter(int layerIndex, string stateName, int hash, float seconds, bool restart)
        {
            Sync();
            var l = Layer(layerIndex);
            bool same = stateName != null && l.Name != null ? NamesMatch(l.Name, stateName) : hash == l.Hash && hash != 0;
            if (same && !restart && float.IsNegativeInfinity(seconds)) return;
            AnimatorStateInfo old = Info(l);
            if (!same && (l.Name != null || l.Hash != 0)) Notify(old, l.Name, layerIndex, false);
            if (!same) { l.Name = stateName; l.Hash = hash; l.Time = 0f; }
            if (!float.IsNegativeInfinity(seconds)) l.Time = seconds;
            else if (restart) l.Time = 0f;
            if (!same) Notify(Info(l), l.Name, layerIndex, true);
        }
        void EnterNormalized(int layerIndex, string stateName, int hash, float normalizedTime)
        {
            float seconds = float.IsNegativeInfinity(normalizedTime) ? normalizedTime : normalizedTime * StateLength(stateName);
            Enter(layerIndex, stateName, hash, seconds, false);
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { EnterNormalized(layer, stateName, StringToHash(stateName), normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { EnterNormalized(layer, NameOf(stateNameHash), stateNameHash, normalizedTime); }

        // Advances every layer's state by deltaTime seconds at the animator's speed.
        public void Update(float deltaTime)
        {
            Sync();
            foreach (var l in layers) l.Time += deltaTime * animatorSpeed;
        }
        public void Rebind()
        {
            Sync();
            foreach (var l in layers) { l.Name = null; l.Hash = 0; l.Time = 0f; }
        }

        // ---- state machine behaviours (what the controller asset would hold) ----
        // Stand-in only: attaches a behaviour to the named state (null: every state); it hears OnStateEnter/OnStateExit when Play or CrossFade changes state.
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return behaviours.Select(b => b.Value).OfType<T>().FirstOrDefault(); }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return behaviours.Select(b => b.Value).OfType<T>().ToArray(); }
        void Notify(AnimatorStateInfo info, string stateName, int layerIndex, bool enter)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.Key != null && (stateName == null || !NamesMatch(stateName, b.Key))) continue;
                if (!b.Value) continue;
                if (enter) b.Value.OnStateEnter(this, info, layerIndex < 0 ? 0 : layerIndex);
                else b.Value.OnStateExit(this, info, layerIndex < 0 ? 0 : layerIndex);
            }
        }

        // ---- parameters ----
        void SetValue(int id, float value, AnimatorControllerParameterType type)
        {
            if (!types.ContainsKey(id)) order.Add(id);
            types[id] = type;
            values[id] = value;
            if (recording && (!lastRecorded.TryGetValue(id, out float last) || last != value))
            {
                recorded.Add(new Sample { Time = Clock() - recordStartClock, Hash = id, Value = value });
                lastRecorded[id] = value;
            }
        }
        float GetValue(int id)
        {
            if (playingBack)
                for (int i = recorded.Count - 1; i >= 0; i--)
                    if (recorded[i].Hash == id && recorded[i].Time <= playbackPosition + 1e-5f) return recorded[i].Value;
            return values.TryGetValue(id, out float v) ? v : 0f;
        }

        public void SetFloat(string name, float value) { SetValue(StringToHash(name), value, AnimatorControllerParameterType.Float); }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }
        public void SetFloat(int id, float value) { SetValue(id, value, AnimatorControllerParameterType.Float); }
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetValue(id);
            float k = dampTime > 0f ? Math.Min(1f, deltaTime / dampTime) : 1f;
            SetValue(id, current + (value - current) * k, AnimatorControllerParameterType.Float);
        }
        public float GetFloat(int id) { return GetValue(id); }
        public void SetInteger(string name, int value) { SetValue(StringToHash(name), value, AnimatorControllerParameterType.Int); }
        public void SetInteger(int id, int value) { SetValue(id, value, AnimatorControllerParameterType.Int); }
        public int GetInteger(string name) { return (int)GetValue(StringToHash(name)); }
        public int GetInteger(int id) { return (int)GetValue(id); }
        public void SetBool(string name, bool value) { SetValue(StringToHash(name), value ? 1f : 0f, AnimatorControllerParameterType.Bool); }
        public void SetBool(int id, bool value) { SetValue(id, value ? 1f : 0f, AnimatorControllerParameterType.Bool); }
        // With no controller to follow, a trigger enters the state of its own name.
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        /// <summary>
        /// Unlike Unity, where SetTrigger only sets the parameter and the controller's transitions
        /// consume it, this stub leaves the trigger at 1 until ResetTrigger. It also plays the
        /// state whose hash equals the trigger's at once. For example, SetTrigger("Jump") enters a
        /// state named "Jump" on layer 0.
        /// </summary>
        public void SetTrigger(int id) { SetValue(id, 1f, AnimatorControllerParameterType.Trigger); Play(id); }
        public void ResetTrigger(string name) { SetValue(StringToHash(name), 0f, AnimatorControllerParameterType.Trigger); }
        public void ResetTrigger(int id) { SetValue(id, 0f, AnimatorControllerParameterType.Trigger); }

        // ---- recorder ----
        public float recorderStartTime { get { return recordLength >= 0f || recording ? 0f : -1f; } }
        public float recorderStopTime { get { return recording ? Clock() - recordStartClock : recordLength; } }
        public float playbackTime
        {
            get { return playingBack ? playbackPosition : -1f; }
            set { playbackPosition = Math.Max(0f, recordLength >= 0f ? Math.Min(value, recordLength) : value); }
        }
        /// <summary>
        /// frameCount is ignored in this stub. Recording runs until StopRecording or StartPlayback,
        /// whereas Unity stops after frameCount updates when it is not 0. Recording stores one
        /// sample per id at time 0, then one more each time a value changes.
        /// </summary>
        public void StartRecording(int frameCount)
        {
            recorded.Clear();
            lastRecorded.Clear();
            recording = true;
            playingBack = false;
            recordLength = -1f;
            recordStartClock = Clock();
            foreach (int id in order)
            {
                recorded.Add(new Sample { Time = 0f, Hash = id, Value = values[id] });
                lastRecorded[id] = values[id];
            }
        }
        public void StopRecording()
        {
            if (!recording) return;
            recording = false;
            recordLength = Clock() - recordStartClock;
        }
        public void StartPlayback()
        {
            if (recording) StopRecording();
            Sync();
            playingBack = true;
            playbackPosition = 0f;
        }
        public void StopPlayback()
        {
            playingBack = false;
            lastSync = Clock();
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    [Serializable]
    public class AnimationState
    {
        internal float startClock;
        internal float baseTime;
        internal bool playing;
        float stateSpeed = 1f;
        public string name = "";
        public AnimationClip clip;
        public WrapMode wrapMode;
        public int layer;

        public float length { get { return clip != null ? clip.length : 1f; } }
        public float time
        {
            get { return playing ? baseTime + (Time.time - startClock) * stateSpeed : baseTime; }
            set { baseTime = value; startClock = Time.time; }
        }
        internal bool Looping { get { var m = wrapMode != WrapMode.Default ? wrapMode : (clip != null ? clip.wrapMode : WrapMode.Default); return m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever; } }
        internal bool Running { get { return playing && (Looping || stateSpeed == 0f || (stateSpeed > 0f ? time < length : time > 0f)); } }
        internal void Start(float at) { baseTime = at; startClock = Time.time; playing = true; }
    }

    // The legacy Animation component: states named after their clips play for the clip's length (looping ones until stopped).
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public Animation() { }

        void OnEnable() { if (playAutomatically && clip != null && !isPlaying) Play(); }

        /// <summary>
        /// Only the component's single clip ever becomes a state, created on the first lookup under
        /// that clip's name. Unity also builds states for every other clip added to the Animation
        /// component, so other names fail here.
        /// </summary>
        AnimationState Find(string name)
        {
            var s = states.FirstOrDefault(x => x.name == name);
            if (s == null && clip != null && clip.name == name)
            {
                s = new AnimationState { name = name, clip = clip, wrapMode = wrapMode };
                states.Add(s);
            }
            return s;
        }

        public bool isPlaying { get { return states.Any(s => s.Running); } }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var s = Find(animation);
            if (s == null) return false;
            foreach (var other in states) if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) other.playing = false;
            s.Start(0f);
            return true;
        }
    }

    // ---------------- audio ----------------

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    // Play state only: a source is playing from Play until its clip's length has passed on the unscaled game clock (for ever when looping).
    public class AudioSource : Behaviour
    {
        AudioClip sourceClip;
        bool playing, paused;
        float startClock, pausedAt, oneShotEnd = -1f;
        float sourceVolume = 1f;
        float sourcePitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public bool bypassEffects, bypassListenerEffects, bypassReverbZones;
        public bool ignoreListenerPause, ignoreListenerVolume;
        public int priority = 128;
        public float panStereo;
        public float spatialBlend;
        public float dopplerLevel = 1f;
        public float spread;
        public float reverbZoneMix = 1f;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;

        public AudioSource() { }

        static float Now() { return Time.unscaledTime; }
        float ClipSeconds() { return sourceClip == null ? 0f : sourceClip.length / Math.Max(Math.Abs(sourcePitch), 1e-6f); }
        float Elapsed() { return (paused ? pausedAt : Now()) - startClock; }

        public AudioClip clip { get { return sourceClip; } set { sourceClip = value; } }
        public float volume { get { return sourceVolume; } set { sourceVolume = Math.Min(1f, Math.Max(0f, value)); } }
        public float pitch { get { return sourcePitch; } set { sourcePitch = value; } }
        public bool isPlaying
        {
            get
            {
                if (oneShotEnd >= 0f && Now() < oneShotEnd) return true;
                if (!playing || paused || sourceClip == null) return false;
                return loop || sourcePitch == 0f || Elapsed() < ClipSeconds();
            }
        }
        public float time
        {
            get
            {
                if (!playing || sourceClip == null) return 0f;
                float t = Math.Max(0f, Elapsed()) * Math.Abs(sourcePitch);
                float len = sourceClip.length;
                if (len <= 0f) return 0f;
                return loop ? t % len : Math.Min(t, len);
            }
            set { startClock = (paused ? pausedAt : Now()) - value / Math.Max(Math.Abs(sourcePitch), 1e-6f); }
        }
        public int timeSamples
        {
            get { return sourceClip == null ? 0 : (int)(time * sourceClip.frequency); }
            set { if (sourceClip != null) time = (float)value / sourceClip.frequency; }
        }

        void OnEnable() { if (playOnAwake && sourceClip != null) Play(); }
        void OnDisable() { playing = false; paused = false; oneShotEnd = -1f; }

        public void Play() { PlayDelayed(0f); }
        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
        public void PlayDelayed(float delay)
        {
            if (sourceClip == null) return;
            playing = true;
            paused = false;
            startClock = Now() + Math.Max(0f, delay);
        }
        /// <summary>
        /// The time argument is ignored, and the source starts now. Unity instead starts the clip
        /// when AudioSettings.dspTime reaches that time. The two scheduling setters below are
        /// empty, so scheduled starts and ends have no effect.
        /// </summary>
        public void PlayScheduled(double time) { Play(); }
        public void SetScheduledStartTime(double time) { }
        public void SetScheduledEndTime(double time) { }
        public void Stop() { playing = false; paused = false; oneShotEnd = -1f; }
        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            pausedAt = Now();
        }
        public void UnPause()
        {
            if (!paused) return;
            startClock += Now() - pausedAt;
            paused = false;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// volumeScale is ignored. The one-shot only extends oneShotEnd, so isPlaying reports true
        /// until the longest overlapping one-shot has run its length divided by the absolute pitch.
        /// For example, a 2 s clip at pitch 2 keeps it true for 1 s.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotEnd = Math.Max(oneShotEnd, Now() + clip.length / Math.Max(Math.Abs(sourcePitch), 1e-6f));
        }
        /// <summary>
        /// Both overloads are empty in this stub. Unity creates a temporary object with an
        /// AudioSource at the position and destroys it when the clip ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        static float listenerVolume = 1f;
        public static float volume { get { return listenerVolume; } set { listenerVolume = Math.Min(1f, Math.Max(0f, value)); } }
        public static bool pause;
        public AudioListener() { }
    }

    // ---------------- cameras ----------------

    // A plain pinhole camera at its transform, looking along its forward axis; pixels come from Screen (or the target texture).
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        float fixedAspect = -1f;

        public Camera() { }

        public static Camera main
        {
            get
            {
                var all = Object.FindObjectsOfType<Camera>();
                // If no camera is tagged "MainCamera", this stub falls back to the first camera
                // found. Unity returns null in that case.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }

        int TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        int TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public Rect pixelRect
        {
            get { return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight); }
            set { rect = new Rect(value.x / Math.Max(1, TargetWidth), value.y / Math.Max(1, TargetHeight), value.width / Math.Max(1, TargetWidth), value.height / Math.Max(1, TargetHeight)); }
        }
        public float aspect
        {
            get
            {
                if (fixedAspect > 0f) return fixedAspect;
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set { fixedAspect = value; }
        }

        float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (orthographic)
                return new Vector3(0.5f + v.x / (2f * orthographicSize * aspect), 0.5f + v.y / (2f * orthographicSize), v.z);
            float z = Math.Abs(v.z) < 1e-6f ? (v.z < 0f ? -1e-6f : 1e-6f) : v.z;
            float t = TanHalfFov;
            return new Vector3(0.5f + v.x / (2f * t * aspect * z), 0.5f + v.y / (2f * t * z), v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local;
            if (orthographic)
                local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
            else
            {
                float t = TanHalfFov;
                local = new Vector3((position.x - 0.5f) * 2f * t * aspect * position.z, (position.y - 0.5f) * 2f * t * position.z, position.z);
            }
            return transform.position + transform.rotation * local;
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

    }

    // ---------------- renderers ----------------

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool rendererEnabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
        public bool allowOcclusionWhenDynamic = true;
        public bool forceRenderingOff;
        public uint renderingLayerMask = 1;

        public Renderer() { }

        public bool enabled { get { return rendererEnabled; } set { rendererEnabled = value; } }

        // A renderer that was never given a material has a default one, as every renderer of a scene has.
        public Material sharedMaterial
        {
            get
            {
                if (shared.Length == 0) shared = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                return shared[0];
            }
            set
            {
                shared = shared.Length == 0 ? new Material[1] : (Material[])shared.Clone();
                shared[0] = value;
            }
        }
        public Material[] sharedMaterials
        {
            get { if (shared.Length == 0) { var unused = sharedMaterial; } return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        // Reading material gives this renderer its own copy of the shared material, as the engine does.
        public Material material
        {
            get
            {
                var m = sharedMaterial;
                if (m == null) return null;
                if (!ReferenceEquals(m.instanceOwner, this)) { m = m.Instance(this); shared[0] = m; }
                return m;
            }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get
            {
                if (shared.Length == 0) { var unused = sharedMaterial; }
                for (int i = 0; i < shared.Length; i++)
                    if (shared[i] != null && !ReferenceEquals(shared[i].instanceOwner, this)) shared[i] = shared[i].Instance(this);
                return (Material[])shared.Clone();
            }
            set { sharedMaterials = value; }
        }
        public void GetSharedMaterials(List<Material> m) { m.Clear(); m.AddRange(sharedMaterials); }
        public void GetMaterials(List<Material> m) { m.Clear(); m.AddRange(materials); }

        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
        public Bounds bounds { get { return WorldBounds(LocalBounds()); } }
        public Bounds localBounds { get { return LocalBounds(); } }

        // Visible when enabled, active and its centre lies inside the view of an enabled camera.
        public bool isVisible
        {
            get
            {
                if (!rendererEnabled || gameObject == null || !gameObject.activeInHierarchy) return false;
                // Only the centre of the world bounds is tested against each camera's viewport and
                // clip range. Unity counts a renderer as visible when any part of its bounds is in
                // view, so large objects partly on screen can read false here.
                Vector3 p = bounds.center;
                foreach (var cam in Camera.allCameras)
                {
                    Vector3 v = cam.WorldToViewportPoint(p);
                    if (v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams;
        public MeshRenderer() { }
        internal override Bounds LocalBounds()
        {
            var mf = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
            return mf != null ? mf.sharedMesh.bounds : base.LocalBounds();
        }
    }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public class SkinnedMeshRenderer : Renderer
    {
        Mesh skinMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public SkinQuality quality;
        public bool updateWhenOffscreen;
        public bool skinnedMotionVectors = true;

        public SkinnedMeshRenderer() { }

        /// <summary>
        /// When no mesh was assigned, this stub creates and keeps an empty Mesh. Unity returns null
        /// here.
        /// </summary>
        public Mesh sharedMesh { get { return skinMesh ?? (skinMesh = new Mesh()); } set { skinMesh = value; } }
        internal override Bounds LocalBounds() { return sharedMesh.bounds; }
        /// <summary>
        /// This stub copies the shared mesh as it is, without applying bones or blend shapes.
        /// Unity's BakeMesh writes the currently skinned pose.
        /// </summary>
        public void BakeMesh(Mesh target)
        {
            if (target == null) return;
            var src = sharedMesh;
            target.Clear();
            target.vertices = src.vertices;
            target.normals = src.normals;
            target.uv = src.uv;
            target.colors = src.colors;
            target.subMeshCount = src.subMeshCount;
            for (int i = 0; i < src.subMeshCount; i++) target.SetTriangles(src.GetTriangles(i), i);
            target.bounds = src.bounds;
        }
    }

    public class MeshFilter : Component
    {
        Mesh filterMesh;
        public MeshFilter() { }

        /// <summary>
        /// When no mesh was assigned, this stub creates and keeps an empty Mesh. Unity's sharedMesh
        /// returns null.
        /// </summary>
        public Mesh sharedMesh { get { return filterMesh ?? (filterMesh = new Mesh()); } set { filterMesh = value; } }
        // Reading mesh gives this filter its own copy of the shared mesh, as the engine does.
        public Mesh mesh
        {
            get
            {
                var m = sharedMesh;
                if (!ReferenceEquals(m.instanceOwner, this)) { m = m.Duplicate((m.name ?? "") + " Instance"); m.instanceOwner = this; filterMesh = m; }
                return m;
            }
            set { filterMesh = value; if (value != null) value.instanceOwner = this; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
        public SpriteRenderer() { }
        internal override Bounds LocalBounds() { return sprite != null ? sprite.bounds : base.LocalBounds(); }
    }

    public enum LineAlignment { View = 0, TransformZ = 1 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth = 1f;
        public float endWidth = 1f;
        public float widthMultiplier = 1f;
        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public Color endColor = new Color(1f, 1f, 1f, 1f);
        public bool useWorldSpace = true;
        public bool loop;
        public int numCapVertices;
        public int numCornerVertices;
        public LineAlignment alignment;
        public LineTextureMode textureMode;

        public LineRenderer() { }

        public int positionCount
        {
            get { return points.Length; }
            set { var a = points; Array.Resize(ref a, Math.Max(0, value)); points = a; }
        }
        public int numPositions { get { return positionCount; } set { positionCount = value; } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }
        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return points[index];
        }
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        }
        public int GetPositions(Vector3[] positions)
        {
            if (positions == null) return 0;
            int n = Math.Min(positions.Length, points.Length);
            Array.Copy(points, positions, n);
            return n;
        }
        internal override Bounds LocalBounds()
        {
            if (points.Length == 0) return base.LocalBounds();
            var b = new Bounds(points[0], Vector3.zero);
            foreach (var p in points) b.Encapsulate(p);
            return b;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public float widthMultiplier = 1f;
        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public Color endColor = new Color(1f, 1f, 1f, 1f);
        public float minVertexDistance = 0.1f;
        public bool autodestruct;
        public bool emitting = true;
        public int numCapVertices;
        public int numCornerVertices;

        public TrailRenderer() { }

        /// <summary>
        /// The trail never records points in this stub, so positionCount is 0 and GetPosition gives
        /// zero. Unity returns the live trail vertices.
        /// </summary>
        public int positionCount { get { return 0; } }
        public void Clear() { }
        public Vector3 GetPosition(int index) { return Vector3.zero; }
        public int GetPositions(Vector3[] positions) { return 0; }
    }

    // ---------------- particles ----------------

    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    // Play state only: a playing system runs for its duration (for ever when looping) on the game clock at its simulation speed.
    public class ParticleSystem : Component
    {
        bool playing;
        float startClock;
        /// <summary>
        /// Duration (5 s) and looping (true) are fixed, and there is no main module to change them.
        /// As a result, isPlaying stays true from Play until Stop, and Stop ignores stopBehavior.
        /// </summary>
        float duration = 5f;
        bool looping = true;
        bool playOnAwake = true;
        float simulationSpeed = 1f;

        public ParticleSystem() { }

        void Awake() { if (playOnAwake) Play(false); }

        float Elapsed() { return (Time.time - startClock) * simulationSpeed; }
        IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new[] { this };
            return new[] { this }.Concat(gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this));
        }

        public bool isPlaying { get { return playing && (looping || Elapsed() < duration); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var p in Family(withChildren))
            {
                if (p.isPlaying) continue;
                p.playing = true;
                p.startClock = Time.time;
            }
        }
        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Family(withChildren)) { p.playing = false; }
        }

    }

    // ---------------- lights ----------------

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float intensity = 1f;
        public float bounceIntensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
        public LightShadows shadows;
        public float shadowStrength = 1f;
        public float shadowBias = 0.05f;
        public int cullingMask = -1;
        public LightRenderMode renderMode;
        public Texture cookie;
        public Light() { }
    }

    // ---------------- physics ----------------

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    // Values stored, no physics step: forces change the stored velocity once, as ForceMode says, and nothing moves by itself.
    public class Rigidbody : Component
    {
        float bodyMass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;

        public Rigidbody() { }

        /// <summary>
        /// This stub changes velocity at once, with mass fixed at 1. For example, a Force of 10
        /// with fixedDeltaTime 0.02 adds 0.2. Unity applies the change at the next physics step,
        /// where gravity and drag also act; here nothing else ever changes velocity.
        /// </summary>
        Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return amount * (Time.fixedDeltaTime / bodyMass);
                case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse: return amount / bodyMass;
                default: return amount;
            }
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { if (isKinematic) return; velocity += Change(force, mode); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
    }

    // Collider, BoxCollider and SphereCollider, with the contacts they report, are in Contacts.cs.

    // ---------------- legacy GUI and gizmos (nothing draws) ----------------

    public static class Gizmos
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    // OnGUI is never called here; the button returns "not pressed".
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    // The legacy on-screen text element (FPS.cs): it holds its text.
    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
        public GUIText() { }
    }

    // ---------------- settings and device ----------------

    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }

    public static class QualitySettings
    {
        static int level = 2;
        /// <summary>
        /// The list of level names is fixed here, and the starting level is 2 ("Medium"). In Unity
        /// both come from the project's quality settings. SetQualityLevel clamps its index into
        /// this list, so -1 gives 0 and 9 gives 5.
        /// </summary>
        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Math.Max(0, Math.Min(index, names.Length - 1)); }
        public static void IncreaseLevel() { SetQualityLevel(level + 1, true); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level + 1, applyExpensiveChanges); }
        public static void DecreaseLevel() { SetQualityLevel(level - 1, true); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level - 1, applyExpensiveChanges); }
        public static int vSyncCount = 1;
        public static int antiAliasing;
        public static float shadowDistance = 40f;
        public static ShadowQuality shadows = ShadowQuality.All;
        public static int shadowCascades = 1;
        public static int pixelLightCount = 1;
        public static float lodBias = 1f;
        public static int maximumLODLevel;
        public static int masterTextureLimit;
        public static bool softParticles;
        public static bool realtimeReflectionProbes;
        public static int particleRaycastBudget = 256;
        public static float resolutionScalingFixedDPIFactor = 1f;
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum BatteryStatus { Unknown = 0, Charging = 1, Discharging = 2, NotCharging = 3, Full = 4 }

    // A fixed Android phone; the unique id comes from the GAME_DEVICE_ID environment variable, else a fixed local id.
    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                return string.IsNullOrEmpty(id) ? "5f1c2d3e4a5b6c7d8e9f0a1b2c3d4e5f" : id;
            }
        }
        public static string deviceModel { get { return "StandIn Android Phone"; } }
        public static string deviceName { get { return "<unknown>"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 13 / API-33"; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "StandIn GPU"; } }
        public static string graphicsDeviceVendor { get { return "StandIn"; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 3.2"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return "ARM64 FP ASIMD AES"; } }
        public static int processorFrequency { get { return 2000; } }
        public static int maxTextureSize { get { return 8192; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsAccelerometer { get { return true; } }
        public static bool supportsVibration { get { return true; } }
        public static bool supportsLocationService { get { return true; } }
        public static bool supportsAudio { get { return true; } }
        public static bool supportsInstancing { get { return true; } }
        public static bool supportsShadows { get { return true; } }
        public static float batteryLevel { get { return 1f; } }
        public static BatteryStatus batteryStatus { get { return BatteryStatus.Full; } }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
