// Stand-in for the MEC (More Effective Coroutines) scheduler: IEnumerator<float> coroutines run on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public enum Segment { Update, FixedUpdate, LateUpdate, SlowUpdate, RealtimeUpdate, EndOfFrame }

    public struct CoroutineHandle
    {
        internal readonly int Id;
        internal CoroutineHandle(int id) { Id = id; }
        public bool IsValid { get { return Id != 0; } }
        public bool IsRunning { get { return Timing.IsRunning(this); } }
    }

    public static class Timing
    {
        class Routine
        {
            public int Id;
            public IEnumerator<float> Body;
            public string Tag;
            public Segment Segment;
            public float ResumeAt;
            public CoroutineHandle? WaitFor;
            public int Frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static int nextId;
        static bool hooked;

        // What a coroutine yields to wait for another coroutine to finish.
        public const float WaitForOneFrame = float.NegativeInfinity;
        static CoroutineHandle? pendingWait;

        public static float LocalTime { get { return Time.time; } }
        public static float DeltaTime { get { return Time.deltaTime; } }

        public static float WaitForSeconds(float waitTime)
        {
            if (float.IsNaN(waitTime)) waitTime = 0f;
            return Time.time + waitTime;
        }

        public static float WaitUntilDone(CoroutineHandle otherCoroutine)
        {
            if (!IsRunning(otherCoroutine)) return 0f;
            pendingWait = otherCoroutine;
            return float.NaN;
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) { return RunCoroutine(coroutine, Segment.Update, null); }
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag) { return RunCoroutine(coroutine, Segment.Update, tag); }
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment) { return RunCoroutine(coroutine, segment, null); }
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment, string tag)
        {
            if (coroutine == null) return default(CoroutineHandle);
            if (!hooked)
            {
                hooked = true;
                Engine.OnUpdate += () => Run(false);
                Engine.OnLateUpdate += () => Run(true);
            }
            var r = new Routine { Id = ++nextId, Body = coroutine, Tag = tag, Segment = segment };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle(r.Id);
        }

        public static bool IsRunning(CoroutineHandle handle) { return routines.Exists(r => r.Id == handle.Id); }

        public static int KillCoroutines() { int n = routines.Count; routines.Clear(); return n; }
        public static int KillCoroutines(CoroutineHandle handle) { return routines.RemoveAll(r => r.Id == handle.Id); }
        public static int KillCoroutines(string tag) { return routines.RemoveAll(r => r.Tag == tag); }

        static void Step(Routine r)
        {
            r.Frame = Time.frameCount;
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            float y = r.Body.Current;
            r.WaitFor = null;
            if (float.IsNaN(y) && pendingWait.HasValue) { r.WaitFor = pendingWait; pendingWait = null; r.ResumeAt = float.NegativeInfinity; }
            else r.ResumeAt = y;
        }

        static void Run(bool late)
        {
            foreach (var r in routines.ToArray())
            {
                // Only coroutines in the LateUpdate segment step in the late pass; every other
                // segment, FixedUpdate, SlowUpdate and RealtimeUpdate included, steps in the
                // Update pass against the scaled Time.time, unlike MEC, which runs those segments
                // in their own loops with their own timing.
                if (!routines.Contains(r) || (r.Segment == Segment.LateUpdate) != late) continue;
                if (r.WaitFor.HasValue && IsRunning(r.WaitFor.Value)) continue;
                if (Time.time < r.ResumeAt || r.Frame == Time.frameCount) continue;
                Step(r);
            }
        }
    }
}

// MEC declares its extension methods outside its namespace.
public static class MECExtensionMethods
{
    // Ends the coroutine once the object is destroyed or inactive.
    public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
    {
        while (gameObject && gameObject.activeInHierarchy && coroutine.MoveNext()) yield return coroutine.Current;
    }
}
