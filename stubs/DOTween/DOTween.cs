// Stand-in for DOTween (DG.Tweening): a small replacement that does the work. Tweens of a
// Transform's position, local position and scale, a SpriteRenderer's alpha and an Image's colour
// advance in DOTween.Step(dt), which the engine stand-in calls once a frame; the start value is
// read when the tween starts (after its delay); OnComplete runs once at the end; DOKill stops a
// target's tweens, without calling it unless asked to complete them first; a tween whose target
// was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only three eases exist here, unlike the real DOTween Ease enum, which has many more.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBounce }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;          // reads the start value
        internal Action<float> set;     // sets the value at eased progress 0..1
        internal bool started, done;
        float elapsed;

        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal void Advance(float dt)
        {
            if (delay > 0) {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            if (!started) { started = true; begin(); }
            elapsed += dt;
            int n = Math.Max(loops, 1);
            if (loops >= 0 && elapsed >= duration * n) {
                Complete();
                return;
            }
            int k = (int)(elapsed / duration);
            float f = elapsed / duration - k;
            if (loopType == LoopType.Yoyo && k % 2 == 1) f = 1 - f;
            set(Evaluate(f));
        }

        internal void Complete()
        {
            if (!started) { started = true; begin(); }
            done = true;
            set(loopType == LoopType.Yoyo && Math.Max(loops, 1) % 2 == 0 ? 0f : 1f);
            if (onComplete != null) onComplete();
        }

        float Evaluate(float t)
        {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }
    }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tween Add(UnityEngine.Object target, float duration, Action begin, Action<float> set)
        {
            Tween t = new Tween { target = target, duration = duration, begin = begin, set = set };
            tweens.Add(t);
            return t;
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.done && ReferenceEquals(t.target, target)) {
                    if (complete) t.Complete(); else t.done = true;
                    n++;
                }
            tweens.RemoveAll(t => t.done);
            return n;
        }

        public static void KillAll()
        {
            foreach (Tween t in tweens) t.done = true;
            tweens.Clear();
        }

        public static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray()) {
                if (t.done) continue;
                if (t.target == null) { t.done = true; continue; }
                try {
                    t.Advance(dt);
                } catch (Exception e) {
                    t.done = true;
                    Engine.Report(e);
                }
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, () => from = target.position, f => target.position = from + (endValue - from) * f);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, () => from = target.localPosition, f => {
                Vector3 v = from + (endValue - from) * f;
                target.localPosition = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, () => from = target.localScale, f => target.localScale = from + (endValue - from) * f);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.color.a, f => {
                Color c = target.color;
                c.a = from + (endValue - from) * f;
                target.color = c;
            });
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.Add(target, duration, () => from = target.color, f => target.color = new Color(from.r + (endValue.r - from.r) * f, from.g + (endValue.g - from.g) * f,
                from.b + (endValue.b - from.b) * f, from.a + (endValue.a - from.a) * f));
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
