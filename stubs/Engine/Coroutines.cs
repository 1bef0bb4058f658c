// Stand-in for Unity's coroutine scheduler, yield instructions and MonoBehaviour.Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }
}

namespace StandIn
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in all) if (co.owner == (object)owner) co.done = true;
        }

        /// <summary>Runs the coroutine until it yields something that is not yet over.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Lifecycle.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; Finished(co); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { co.stack.Push(ie); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                else if ((y is CustomYieldInstruction || y is Coroutine || y is AsyncOperation) && !Waiting(co)) continue;
                return;
            }
        }

        /// <summary>Those waiting on co (yield return a Coroutine) go on in the frame it ends.</summary>
        static void Finished(Coroutine co)
        {
            foreach (Coroutine w in all.ToArray()) if (!w.done && w.wait == co) Advance(w);
        }

        static bool Waiting(Coroutine co)
        {
            try
            {
                switch (co.wait)
                {
                    case WaitForSeconds _: return Time.now < co.resumeAt - 1e-6;
                    case CustomYieldInstruction c: return c.keepWaiting;
                    case Coroutine other: return !other.done;
                    case AsyncOperation op: return !op.isDone;
                    default: return false;
                }
            }
            catch (Exception e) { Lifecycle.LogException(e); co.done = true; return true; }
        }

        /// <summary>After Update: resumes the coroutines whose wait is over (never in the frame they yielded).</summary>
        internal static void Step()
        {
            Coroutine[] l = all.ToArray();
            foreach (Coroutine co in l)
            {
                if (co.done) continue;
                MonoBehaviour o = co.owner;
                if (o.destroyed || !o.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (o.doomed || co.frame == Time.frameCount) continue;
                if (!Waiting(co)) Advance(co);
            }
            all.RemoveAll(c => c.done);
        }
    }

    internal static class Invokes
    {
        sealed class Pending { public MonoBehaviour owner; public MethodInfo method; public string name; public double at; public int frame; }
        static readonly List<Pending> all = new List<Pending>();

        internal static void Add(MonoBehaviour owner, string name, float delay)
        {
            MethodInfo m = Hooks.Find(owner.GetType(), name, Type.EmptyTypes);
            all.Add(new Pending { owner = owner, method = m, name = name, at = Time.now + delay, frame = Time.frameCount });
        }

        internal static void CancelAll(MonoBehaviour owner, string name = null) { all.RemoveAll(p => p.owner == (object)owner && (name == null || p.name == name)); }

        internal static void Step()
        {
            foreach (Pending p in all.ToArray())
            {
                if (p.frame == Time.frameCount || Time.now < p.at - 1e-6) continue;
                all.Remove(p);
                if (p.owner.destroyed) continue;
                if (p.method == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
                else Lifecycle.Call(p.owner, p.method);
            }
        }
    }
}
