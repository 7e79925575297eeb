// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvents whose Invoke calls the listeners added at run time.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }
    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Listeners added at run time belong to this event only: like the engine, a copy made by Instantiate starts without them.
        sealed class CallList
        {
            public readonly UnityEventBase Owner;
            public readonly List<Delegate> Calls = new List<Delegate>();
            public CallList(UnityEventBase owner) { Owner = owner; }
        }

        CallList runtimeCalls;

        List<Delegate> Calls
        {
            get
            {
                if (runtimeCalls == null || !ReferenceEquals(runtimeCalls.Owner, this)) runtimeCalls = new CallList(this);
                return runtimeCalls.Calls;
            }
        }

        protected void AddCall(Delegate call)
        {
            if (call != null) Calls.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            if (call == null) return;
            Calls.RemoveAll(d => d.Equals(call));
        }

        // The listeners present when Invoke starts all run, even if one of them adds or removes listeners;
        // as in the engine, a listener whose target object has been destroyed is skipped.
        protected Delegate[] CurrentCalls() { return Calls.ToArray(); }

        protected static bool AllowInvoke(Delegate call)
        {
            var target = call.Target as Object;
            return ReferenceEquals(target, null) || target;
        }

        public void RemoveAllListeners() { Calls.Clear(); }
        /// <summary>
        /// No persistent (serialized) listeners exist in this stub, so the count is always 0,
        /// GetPersistentTarget gives null and GetPersistentMethodName an empty string for any
        /// index, and Invoke runs only the runtime listeners; in Unity these report, and Invoke
        /// also calls, the listeners set up in the Inspector.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }
        public Object GetPersistentTarget(int index) { return null; }
        public string GetPersistentMethodName(int index) { return string.Empty; }
        /// <summary>
        /// Does nothing here, as there are no persistent listeners; in Unity it sets when the
        /// persistent listener at index may be called.
        /// </summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke()
        {
            foreach (var d in CurrentCalls()) if (AllowInvoke(d)) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0)
        {
            foreach (var d in CurrentCalls()) if (AllowInvoke(d)) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var d in CurrentCalls()) if (AllowInvoke(d)) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (var d in CurrentCalls()) if (AllowInvoke(d)) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}
