// Stand-in for Unity's GameObject: components, active state, tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        bool active = true;
        /// <summary>An asset (prefab): outside every scene, no lifecycle, not found.</summary>
        internal bool isAsset;
        /// <summary>Created while a scene is built: its lifecycle waits for the build's end.</summary>
        internal bool pending;
        /// <summary>Root kept by DontDestroyOnLoad.</summary>
        internal bool keep;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            isAsset = asAsset;
            transform = new Transform { go = this };
            comps.Add(transform);
            StandIn.Lifecycle.Created(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.go.active) return false;
                return !destroyed;
            }
        }
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            StandIn.Lifecycle.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                var rt = new RectTransform();
                transform.MoveTo(rt);
                transform = rt;
                comps[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            StandIn.Cloner.FillNulls(c);
            comps.Add(c);
            c.Attached();
            if (c is MonoBehaviour mb) StandIn.Lifecycle.Sync(mb);
            return c;
        }
        /// <summary>Adds a component made by the cloner (its fields get copied before the lifecycle runs).</summary>
        internal void AddCloned(Component c)
        {
            c.go = this;
            comps.Add(c);
            c.Attached();
        }
        internal void SetTransform(Transform t)
        {
            transform = t;
            comps[0] = t;
            t.go = this;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform ch in transform.children)
            {
                t = ch.go.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(r, includeInactive);
            return r.ToArray();
        }
        void Collect<T>(List<T> r, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t);
            foreach (Transform ch in transform.children) ch.go.Collect(r, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            // Walks up through inactive objects as well, so it can return a component on an
            // inactive object; Unity's GetComponentInParent() without includeInactive returns only
            // components on active GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }
}
