// Stand-in for the Unity engine (UnityEngine.UI / EventSystems / Events): UnityEvent and UnityAction, plain implementation.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_Calls;

        protected void AddCall(Delegate call) { if (m_Calls == null) m_Calls = new List<Delegate>(); m_Calls.Add(call); }
        protected void RemoveCall(Delegate call) { if (m_Calls != null) m_Calls.RemoveAll(d => d != null && d.Equals(call)); }
        public void RemoveAllListeners() { if (m_Calls != null) m_Calls.Clear(); }
        /// <summary>
        /// This stub always gives 0, while Unity counts the listeners set in the inspector.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }

        // The listeners at the moment of the call; one whose target is a destroyed Object is skipped, as in Unity.
        protected List<T> Snapshot<T>() where T : Delegate
        {
            var list = new List<T>();
            if (m_Calls == null) return list;
            foreach (Delegate d in m_Calls)
            {
                if (d == null) continue;
                var target = d.Target as Object;
                if (!ReferenceEquals(target, null) && target == null) continue;
                list.Add((T)d);
            }
            return list;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { foreach (UnityAction a in Snapshot<UnityAction>()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot<UnityAction<T0>>()) a(arg0); }
    }
}
