// Stand-in for DOTween (DG.Tweening): transform tweens that run each frame in game time, then complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// This stub's Ease has only three members, each computed in Evaluate; DOTween's own Ease enum
    /// has many more, such as Linear and the other In/Out curves.
    /// </summary>
    public enum Ease { InCubic, OutQuad, InOutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete;
        internal bool killed;
        bool started;
        Action begin;
        Action<float> apply;

        internal static Tweener Add(Component target, float duration, Action begin, Action<float> apply)
        {
            if (!hooked) { hooked = true; StandIn.Engine.OnFrame += Tick; }
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            running.Add(t);
            return t;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int n = 0;
            foreach (var t in running)
                if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
            return n;
        }

        // Moves every tween by one frame of game time; the start value is taken once the delay has passed.
        static void Tick()
        {
            running.RemoveAll(t => t.killed);
            foreach (var t in running.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) { t.killed = true; continue; } // target destroyed: dropped
                t.elapsed += Time.deltaTime;
                float pos = t.elapsed - t.delay;
                if (pos < 0) continue;
                if (!t.started) { t.started = true; t.begin(); }
                float f = t.duration <= 0 ? 1 : Math.Min(1, pos / t.duration);
                t.apply(Evaluate(t.ease, f));
                if (f < 1) continue;
                t.killed = true;
                try { t.onComplete?.Invoke(); }
                catch (Exception e) { StandIn.Lifecycle.LogException(e); }
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InCubic: return t * t * t;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                default: return -t * (t - 2);
            }
        }
    }

    public class Tweener : Tween { }

    /// <summary>
    /// Only SetEase, SetDelay and OnComplete exist here; DOTween itself also offers settings such
    /// as SetLoops and SetRelative.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 from = default;
            return Tween.Add(target, duration, () => from = get(), f => set(from + (end - from) * f));
        }

        static Tweener To(Component target, Func<float> get, Action<float> set, float end, float duration)
        {
            float from = 0;
            return Tween.Add(target, duration, () => from = get(), f => set(from + (end - from) * f));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, Vector3.one * endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => To(target, () => target.localScale.y, y => { var s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => To(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
            => To(target, () => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration);

        /// <summary>Stops the target's tweens where they are, without completing them.</summary>
        public static int DOKill(this Component target) => Tween.Kill(target);
    }
}
