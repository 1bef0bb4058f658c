// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and ScriptableObject.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's null rules: an object compares equal to null and converts to false once it is
    /// destroyed at the end of the frame, and Destroy only marks it doomed until then.
    /// </summary>
    public class Object
    {
        string objName;
        /// <summary>True once really destroyed (end of frame): then == null and bool false.</summary>
        internal bool destroyed;
        /// <summary>Destroy was called; it goes at the end of the frame.</summary>
        internal bool doomed;

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => GetInstanceID();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)StandIn.Cloner.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)StandIn.Cloner.Instantiate(original, parent);

        public static void Destroy(Object obj) { StandIn.Lifecycle.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in StandIn.Lifecycle.FindAll(typeof(T))) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (Object o in StandIn.Lifecycle.FindAll(typeof(T))) r.Add((T)o);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        /// <summary>Called once the component is on its GameObject (physics, cameras register here).</summary>
        internal virtual void Attached() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) StandIn.Lifecycle.Sync(mb);
            }
        }
    }

    public class ScriptableObject : Object { }
}
