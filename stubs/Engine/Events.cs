// Stand-in for Unity's UnityEngine.Events: UnityEvent with 0 to 3 arguments, runtime listeners and editor-set persistent calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        sealed class PersistentCall { public Object target; public string method; public object[] args; }
        List<PersistentCall> persistent = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        /// <summary>What the editor wires: target's method (on the target, or for a GameObject target on the GameObject or one of its components), called with args (none: the event's own arguments).</summary>
        public void AddPersistentCall(Object target, string methodName, params object[] args)
        {
            persistent.Add(new PersistentCall { target = target, method = methodName, args = args ?? new object[0] });
        }
        public void RemoveAllListeners() { listeners.Clear(); }

        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }

        protected void Fire(object[] eventArgs)
        {
            foreach (PersistentCall p in persistent.ToArray())
            {
                if (p.target == null) continue;
                object[] a = p.args.Length > 0 ? p.args : eventArgs;
                object on = p.target;
                // Picks the first method with this name and argument count, walking up from the
                // target's type, without checking parameter types; Unity also matches a persistent
                // call by its parameter types.
                MethodInfo m = Find(on.GetType(), p.method, a.Length);
                // Unity calls a persistent listener only on the object set as its target; here a
                // GameObject target also falls back to the first of its components, in component
                // order, that has a matching method.
                if (m == null && p.target is GameObject go)
                    foreach (Component c in go.comps)
                        if ((m = Find(c.GetType(), p.method, a.Length)) != null) { on = c; break; }
                if (m == null) { Debug.LogError("persistent call: no method " + p.method + " on " + p.target.name); continue; }
                try { m.Invoke(on, a.Length == 0 ? null : a); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
        static MethodInfo Find(Type t, string name, int n)
        {
            for (; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == n) return m;
            return null;
        }

        /// <summary>Instantiate's copy: the persistent calls, targets inside the copied hierarchy pointed at their copies; no runtime listeners.</summary>
        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var c = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            c.persistent = persistent.Select(p => new PersistentCall
            {
                target = p.target is object && map.TryGetValue(p.target, out object t) ? (Object)t : p.target,
                method = p.method, args = p.args,
            }).ToList();
            return c;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke()
        {
            Fire(new object[0]);
            foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0)
        {
            Fire(new object[] { arg0 });
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            Fire(new object[] { arg0, arg1 });
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            Fire(new object[] { arg0, arg1, arg2 });
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}
