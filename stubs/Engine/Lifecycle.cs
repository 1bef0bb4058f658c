// Stand-in for Unity's player loop: object registry, Awake/OnEnable/Start/Update/OnDisable/OnDestroy, Destroy at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>The script callbacks a behaviour type has (found once per type).</summary>
    internal sealed class Hooks
    {
        public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, Pause, Focus, Quit, Trigger2D;
        static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
        public static Hooks Of(Type t)
        {
            if (cache.TryGetValue(t, out Hooks h)) return h;
            Type[] none = Type.EmptyTypes, b = { typeof(bool) };
            h = new Hooks
            {
                Awake = Find(t, "Awake", none), OnEnable = Find(t, "OnEnable", none), Start = Find(t, "Start", none),
                FixedUpdate = Find(t, "FixedUpdate", none), Update = Find(t, "Update", none), LateUpdate = Find(t, "LateUpdate", none),
                OnDisable = Find(t, "OnDisable", none), OnDestroy = Find(t, "OnDestroy", none), Pause = Find(t, "OnApplicationPause", b),
                Focus = Find(t, "OnApplicationFocus", b), Quit = Find(t, "OnApplicationQuit", none),
                Trigger2D = Find(t, "OnTriggerEnter2D", new[] { typeof(Collider2D) }),
            };
            return cache[t] = h;
        }
        internal static MethodInfo Find(Type t, string name, Type[] ps)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, ps, null);
                if (m != null) return m;
            }
            return null;
        }
    }

    internal static class Lifecycle
    {
        /// <summary>Scene root objects (not assets), in creation order.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>Behaviours that have been awoken and not destroyed.</summary>
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();
        internal static int building;
        static readonly List<GameObject> built = new List<GameObject>();

        internal static void Created(GameObject go)
        {
            if (go.isAsset) return;
            if (building > 0) { go.pending = true; built.Add(go); }
            roots.Add(go);
        }

        /// <summary>Runs a scene builder; the lifecycle of what it made runs after it, in hierarchy order.</summary>
        internal static void Build(Action build)
        {
            building++;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { building--; }
            if (building > 0) return;
            GameObject[] made = built.ToArray();
            built.Clear();
            var set = new HashSet<GameObject>(made);
            foreach (GameObject go in made) go.pending = false;
            foreach (GameObject go in made)
            {
                Transform p = go.transform.parent;
                if (p == null || !set.Contains(p.go)) Refresh(go);
            }
        }

        /// <summary>After SetParent: under an asset it is an asset; a root joins the scene roots.</summary>
        internal static void Reparented(GameObject go)
        {
            Transform p = go.transform.parent;
            if (p != null && p.go.isAsset) MarkAsset(go);
            else if (p == null && !go.isAsset) roots.Add(go);
            else if (p != null && p.go.pending && !go.pending) MarkPending(go);
        }
        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (Transform c in go.transform.children) MarkAsset(c.go);
        }
        static void MarkPending(GameObject go)
        {
            go.pending = true;
            built.Add(go);
            foreach (Transform c in go.transform.children) MarkPending(c.go);
        }

        static bool Live(GameObject go) => !go.isAsset && !go.pending && !go.destroyed;

        /// <summary>Brings every behaviour under go in line with its active state (Awake, OnEnable, OnDisable).</summary>
        internal static void Refresh(GameObject go)
        {
            if (!Live(go)) return;
            foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour b) Sync(b);
            foreach (Transform ch in go.transform.children.ToArray()) Refresh(ch.go);
        }

        internal static void Sync(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || go == null || !Live(go)) return;
            if (!b.awoken && go.activeInHierarchy)
            {
                b.awoken = true;
                b.hooks = Hooks.Of(b.GetType());
                behaviours.Add(b);
                Call(b, b.hooks.Awake);
            }
            bool want = b.enabled && go.activeInHierarchy && !b.destroyed;
            if (want && !b.running)
            {
                b.running = true;
                Call(b, b.hooks.OnEnable);
            }
            else if (!want && b.running)
            {
                b.running = false;
                Call(b, b.hooks.OnDisable);
            }
            if (!go.activeInHierarchy) Coroutines.StopAll(b);
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, args.Length == 0 ? null : args);
                // Any hook whose method returns an IEnumerator, Awake included, is started as a
                // coroutine here; Unity allows Start to be a coroutine but not Awake.
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Only the innermost exception's type and message reach the console, plus the
            // non-blank lines among the first four of its stack trace; Unity's Debug.LogException
            // logs the whole exception.
            Console.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message);
            string[] lines = (e.StackTrace ?? "").Split('\n');
            for (int i = 0; i < lines.Length && i < 4; i++)
                if (lines[i].Trim().Length > 0) Console.WriteLine("  " + lines[i].Trim());
        }

        /// <summary>Runs one player-loop phase over a snapshot of the live behaviours.</summary>
        internal static void Phase(int which)
        {
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (!b.running || b.doomed || b.destroyed) continue;
                if (which == 0) { if (!b.started) { b.started = true; Call(b, b.hooks.Start); } continue; }
                if (!b.started) continue;
                MethodInfo m = which == 1 ? b.hooks.FixedUpdate : which == 2 ? b.hooks.Update : b.hooks.LateUpdate;
                if (m == null) continue;
                Action a = which == 1 ? b.fixedUpdate : which == 2 ? b.update : b.lateUpdate;
                if (a == null)
                {
                    a = (Action)m.CreateDelegate(typeof(Action), b);
                    if (which == 1) b.fixedUpdate = a; else if (which == 2) b.update = a; else b.lateUpdate = a;
                }
                try { a(); } catch (Exception e) { LogException(e); }
            }
        }

        /// <summary>Sends an application message (pause, focus, quit) to every behaviour of an active object.</summary>
        internal static void Broadcast(Func<Hooks, MethodInfo> pick, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, pick(b.hooks), args);
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (o is GameObject go) Doom(go); else o.doomed = true;
            doomed.Add(o);
        }
        static void Doom(GameObject go)
        {
            go.doomed = true;
            foreach (Component c in go.comps) c.doomed = true;
            foreach (Transform ch in go.transform.children) Doom(ch.go);
        }

        /// <summary>End of frame: what Destroy was called on goes now.</summary>
        internal static void FlushDestroyed()
        {
            while (doomed.Count > 0)
            {
                Object[] l = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in l) DestroyNow(o);
            }
        }

        /// <summary>A GameObject's whole hierarchy gets OnDisable before any OnDestroy, as in Unity.</summary>
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                Disabling(go);
                Ending(go);
                go.transform.Detach();
                Gone(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) End(b);
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
        static void End(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (b.running) { b.running = false; Call(b, b.hooks.OnDisable); }
            if (b.awoken) Call(b, b.hooks.OnDestroy);
            b.destroyed = true;
            Coroutines.StopAll(b);
            Invokes.CancelAll(b);
            behaviours.Remove(b);
        }
        static void Ending(GameObject go)
        {
            foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour b) End(b);
            foreach (Transform ch in go.transform.children.ToArray()) Ending(ch.go);
        }
        static void Gone(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.comps) c.destroyed = true;
            foreach (Transform ch in go.transform.children) Gone(ch.go);
        }

        /// <summary>Scene loading (single): every root not kept by DontDestroyOnLoad (all: every root) is disabled first, then destroyed.</summary>
        internal static void DestroyScene(bool all = false)
        {
            GameObject[] gone = roots.Where(r => all || !r.keep).ToArray();
            foreach (GameObject r in gone) Disabling(r);
            foreach (GameObject r in gone) DestroyNow(r);
        }
        static void Disabling(GameObject go)
        {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour b && b.running && !b.destroyed) { b.running = false; Call(b, b.hooks.OnDisable); }
            foreach (Transform ch in go.transform.children.ToArray()) Disabling(ch.go);
        }

        /// <summary>Components of type t on active scene objects, in hierarchy order.</summary>
        internal static IEnumerable<Object> FindAll(Type t)
        {
            foreach (GameObject r in roots.ToArray())
                foreach (Object o in FindIn(r, t)) yield return o;
        }
        static IEnumerable<Object> FindIn(GameObject go, Type t)
        {
            if (go.destroyed || !go.activeSelf) yield break;
            if (t == typeof(GameObject)) yield return go;
            else foreach (Component c in go.comps) if (t.IsInstanceOfType(c) && !c.destroyed) yield return c;
            foreach (Transform ch in go.transform.children.ToArray())
                foreach (Object o in FindIn(ch.go, t)) yield return o;
        }

        /// <summary>Every live GameObject in hierarchy order (for the player's show, tap NAME, click).</summary>
        internal static IEnumerable<GameObject> Walk(bool activeOnly)
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (go.destroyed || (activeOnly && !go.activeSelf)) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].go);
            }
        }

        internal static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.go.name + "/" + p;
            return p;
        }
    }
}
