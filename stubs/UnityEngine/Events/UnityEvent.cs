// Stand-in for UnityEngine.Events: UnityAction and UnityEvent (with one argument too). The
// listeners added at run time are called in order by Invoke. They are kept outside the event, so
// that a copy made by Instantiate holds none: Unity does not copy the listeners added at run time.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> listeners = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        internal List<Delegate> Calls => listeners.GetValue(this, _ => new List<Delegate>());
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Calls.Add(call);
        public void RemoveListener(UnityAction call) => Calls.RemoveAll(c => c.Equals(call));
        public void Invoke() { foreach (UnityAction c in Calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => Calls.RemoveAll(c => c.Equals(call));
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls.ToArray()) c(arg0); }
    }
}
