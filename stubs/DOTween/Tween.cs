// Stand-in for DOTween's core (DG.Tweening): Tween, Tweener, Sequence, eases and the update loop, driven by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    /// <summary>In the library DOGetter and DOSetter live in DG.Tweening.Core, a namespace not declared here; src passes lambdas only.</summary>
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        public bool active { get; internal set; } = true;
        internal object id, target;
        internal GameObject link;
        internal Sequence parent;
        internal float duration, delay, elapsedDelay, position, overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal Func<float, float> customEase;
        internal bool isRelative, isIndependentUpdate, locked, delayDone, startupDone, startFired, completed;
        internal TweenCallback onStart, onUpdate, onComplete;
        /// <summary>Raised once when the tween is killed (awaiters hook here).</summary>
        internal Action killed;

        protected Tween(Ease ease)
        {
            this.ease = ease;
            TweenManager.Add(this);
        }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Captures the start values, at the first update after the delay.</summary>
        internal abstract void Startup();

        /// <summary>Applies the raw (not eased) time t in 0..1 of the given loop; Yoyo has already reversed t.</summary>
        internal abstract void Apply(int loop, float t);

        /// <summary>Its target or linked GameObject was destroyed.</summary>
        internal virtual bool Gone => target is UnityEngine.Object o && o.destroyed || (object)link != null && link.destroyed;

        internal void Update(float dt)
        {
            locked = true;
            if (!delayDone)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                delayDone = true;
            }
            Goto(position + dt);
            if (completed) Kill(false);
        }

        /// <summary>Moves to a time after the delay (0 to the full duration), applying values and firing callbacks going forward.</summary>
        internal void Goto(float to)
        {
            // Frame times summed in float fall just short of round durations; what is that close counts as the end.
            to = FullDuration - to < 1e-5f ? FullDuration : Math.Max(0f, to);
            bool back = to < position;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (!back && !startFired)
            {
                startFired = true;
                TweenManager.Fire(onStart);
            }
            position = to;
            int loop = loops > 0 ? loops - 1 : 0;
            float t = 1f;
            if (duration > 0f)
            {
                loop = (int)(to / duration);
                t = to / duration - loop;
                if (loops >= 0 && loop >= loops) { loop = loops - 1; t = 1f; }
            }
            Apply(loop, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
            if (back) { completed = false; return; }
            TweenManager.Fire(onUpdate);
            if (to >= FullDuration && !completed)
            {
                completed = true;
                TweenManager.Fire(onComplete);
            }
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !completed && loops >= 0)
            {
                delayDone = true;
                Goto(FullDuration);
                if (!active) return;
            }
            Deactivate();
        }

        internal virtual void Deactivate()
        {
            active = false;
            var k = killed;
            killed = null;
            k?.Invoke();
        }

        internal float Eased(float t) => EaseManager.Evaluate(this, t);
    }

    public abstract class Tweener : Tween
    {
        /// <summary>
        /// The ease is fixed at OutQuad here; the library takes DOTween.defaultEaseType, which is
        /// OutQuad unless a program changes it.
        /// </summary>
        protected Tweener() : base(Ease.OutQuad) { }
    }

    /// <summary>A tween of one value between a start (read at startup) and an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T start, end;
        private bool hasFrom;

        internal ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add = null)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            if (!hasFrom) start = getter();
            if (isRelative && add != null) end = add(start, end);
        }

        internal void SetFrom(T from)
        {
            hasFrom = true;
            start = from;
            setter(from);
        }

        internal override void Apply(int loop, float t)
        {
            if (target is UnityEngine.Object o && o.destroyed) return;
            setter(lerp(start, end, loopType == LoopType.Incremental ? loop + Eased(t) : Eased(t)));
        }
    }

    /// <summary>Punch and shake: a chain of offsets from the start value, each segment with its own duration and the ease applied per segment.</summary>
    internal sealed class SegmentsTweener : Tweener
    {
        private readonly DOGetter<Vector3> getter;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3[] offsets;
        private readonly float[] durations;
        private Vector3 start;

        internal SegmentsTweener(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] offsets, float[] durations, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.offsets = offsets;
            this.durations = durations;
            this.duration = duration;
        }

        internal override void Startup() => start = getter();

        internal override void Apply(int loop, float t)
        {
            if (target is UnityEngine.Object o && o.destroyed) return;
            float elapsed = t * duration, segStart = 0f;
            int i = 0;
            while (i < durations.Length - 1 && elapsed > segStart + durations[i]) segStart += durations[i++];
            float segT = durations[i] > 0f ? Math.Min(1f, (elapsed - segStart) / durations[i]) : 1f;
            var from = i == 0 ? start : start + offsets[i - 1];
            var to = start + offsets[i];
            setter(from + (to - from) * Eased(segT));
        }
    }

    /// <summary>A linear path from the start position through the waypoints, at constant speed along its length.</summary>
    internal sealed class PathTweener : Tweener
    {
        private readonly DOGetter<Vector3> getter;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3[] waypoints;
        private Vector3[] points;

        internal PathTweener(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] waypoints, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.waypoints = waypoints;
            this.duration = duration;
        }

        internal override void Startup()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = getter();
            waypoints.CopyTo(points, 1);
        }

        internal override void Apply(int loop, float t)
        {
            if (target is UnityEngine.Object o && o.destroyed) return;
            float total = 0f;
            for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
            float d = Eased(t) * total;
            for (int i = 1; i < points.Length; i++)
            {
                float len = Vector3.Distance(points[i - 1], points[i]);
                if (d <= len || i == points.Length - 1)
                {
                    setter(Vector3.LerpUnclamped(points[i - 1], points[i], len > 0f ? d / len : 1f));
                    return;
                }
                d -= len;
            }
        }
    }

    /// <summary>DOJump's motion: x and z linear to the end, y in arcs of jumpPower plus an OutQuad shift to the end height.</summary>
    internal sealed class JumpTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3 end;
        private readonly float power;
        private readonly int jumps;
        private Vector3 start;

        internal JumpTweener(Transform transform, Vector3 end, float power, int jumps, float duration)
        {
            target = transform;
            this.transform = transform;
            this.end = end;
            this.power = power;
            this.jumps = Math.Max(1, jumps);
            this.duration = duration;
            ease = Ease.Linear;
        }

        internal override void Startup() => start = transform.position;

        internal override void Apply(int loop, float t)
        {
            if (transform.destroyed) return;
            float phase = t * jumps * 2;
            int half = Math.Min((int)phase, jumps * 2 - 1);
            float arc = half % 2 == 0 ? phase - half : 1f - (phase - half);
            transform.position = new Vector3(
                start.x + (end.x - start.x) * t,
                start.y + power * EaseManager.Evaluate(Ease.OutQuad, arc, 0f) + (end.y - start.y) * EaseManager.Evaluate(Ease.OutQuad, t, 0f),
                start.z + (end.z - start.z) * t);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float lastInsert, local = -1f;
        private int lastLoop;

        internal Sequence() : base(Ease.Linear) { }

        internal void Insert(float at, Tween t)
        {
            // As in DOTween, a nested tween's delay becomes its place in the timeline and it no longer updates on its own.
            at += t.delay;
            t.delay = 0f;
            t.delayDone = t.locked = true;
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add((at, t, null));
            lastInsert = at;
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void InsertCallback(float at, TweenCallback callback) => items.Add((at, null, callback));

        internal float LastInsert => lastInsert;

        internal override void Startup() { }

        internal override bool Gone
        {
            get
            {
                if (base.Gone) return true;
                foreach (var item in items) if (item.tween != null && item.tween.Gone) return true;
                return false;
            }
        }

        internal override void Apply(int loop, float t)
        {
            float to = Math.Max(0f, Math.Min(1f, Eased(t))) * duration;
            if (loop != lastLoop)
            {
                // Finish the pass of the previous loop; Restart then rewinds to the beginning.
                Seek(loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : duration);
                if (loopType != LoopType.Yoyo) Seek(0f);
                lastLoop = loop;
            }
            Seek(to);
        }

        /// <summary>Moves the timeline: forward it updates the nested tweens it crosses and fires callbacks; backward it rewinds them.</summary>
        private void Seek(float to)
        {
            if (to >= local)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var (at, tween, callback) = items[i];
                    if (callback != null)
                    {
                        if (at > local && at <= to) TweenManager.Fire(callback);
                    }
                    else if (to >= at && local <= at + tween.FullDuration) tween.Goto(to - at);
                }
                local = to;
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var (at, tween, _) = items[i];
                    if (tween != null && local >= at && to <= at + tween.FullDuration) tween.Goto(Math.Max(0f, to - at));
                }
                local = to <= 0f ? -1f : to;
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (var item in items) if (item.tween != null && item.tween.active) item.tween.Deactivate();
        }
    }

    /// <summary>DOTween's update loop: root tweens advance once a frame after Update and coroutines.</summary>
    internal static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        /// <summary>Set while completing without callbacks (DOComplete).</summary>
        internal static bool quiet;

        static TweenManager()
        {
            EngineHost.AddTicker(Tick);
            EngineHost.OnReset(() =>
            {
                foreach (var t in tweens) t.active = false;
                tweens.Clear();
            });
        }

        internal static void Add(Tween t) => tweens.Add(t);

        internal static void Fire(TweenCallback callback)
        {
            if (!quiet) callback?.Invoke();
        }

        internal static bool Matches(Tween t, object targetOrId) =>
            t.active && t.parent == null && targetOrId != null && (Same(t.target, targetOrId) || Same(t.id, targetOrId));

        private static bool Same(object a, object b) => ReferenceEquals(a, b) || a != null && !(a is UnityEngine.Object) && a.Equals(b);

        private static void Tick()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.Gone)
                {
                    t.Kill(false);
                    continue;
                }
                try
                {
                    // Frame time is used unchanged here; the library also multiplies it by
                    // DOTween.timeScale and by the tween's own timeScale, both 1 unless set.
                    t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill(false);
                    if (EngineHost.ThrowExceptions) throw;
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }

    /// <summary>DOTween's ease equations over a normalised time t in 0..1.</summary>
    internal static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI / 2), TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Tween t, float x) => t.customEase != null ? t.customEase(x) : Evaluate(t.ease, x, t.overshoot);

        internal static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InOutCubic: t *= 2f; if (t < 1f) return 0.5f * t * t * t; t -= 2f; return 0.5f * (t * t * t + 2f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
                case Ease.InOutQuart: t *= 2f; if (t < 1f) return 0.5f * t * t * t * t; t -= 2f; return -0.5f * (t * t * t * t - 2f);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InOutQuint: t *= 2f; if (t < 1f) return 0.5f * t * t * t * t * t; t -= 2f; return 0.5f * (t * t * t * t * t + 2f);
                case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t == 0f || t == 1f) return t;
                    t *= 2f;
                    return t < 1f ? 0.5f * (float)Math.Pow(2, 10 * (t - 1f)) : 0.5f * (2f - (float)Math.Pow(2, -10 * (t - 1f)));
                case Ease.InCirc: return -((float)Math.Sqrt(1f - t * t) - 1f);
                case Ease.OutCirc: t -= 1f; return (float)Math.Sqrt(1f - t * t);
                case Ease.InOutCirc:
                    t *= 2f;
                    if (t < 1f) return -0.5f * ((float)Math.Sqrt(1f - t * t) - 1f);
                    t -= 2f;
                    return 0.5f * ((float)Math.Sqrt(1f - t * t) + 1f);
                case Ease.InElastic:
                case Ease.OutElastic:
                case Ease.InOutElastic:
                    return Elastic(ease, t, s);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - t * 2f)) * 0.5f : OutBounce(t * 2f - 1f) * 0.5f + 0.5f;
                case Ease.INTERNAL_Zero: return 1f;
                // Flash eases fall back to linear time here, unlike the library, which gives them
                // their own flashing curves.
                default: return t; // Flash eases: no caller uses them.
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        private static float Elastic(Ease ease, float t, float amplitude)
        {
            if (t == 0f || t == 1f) return t;
            float period = ease == Ease.InOutElastic ? 0.45f : 0.3f;
            float s0;
            if (amplitude < 1f) { amplitude = 1f; s0 = period / 4f; }
            else s0 = period / TwoPi * (float)Math.Asin(1f / amplitude);
            if (ease == Ease.InElastic)
            {
                t -= 1f;
                return -(amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s0) * TwoPi / period));
            }
            if (ease == Ease.OutElastic) return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s0) * TwoPi / period) + 1f;
            t = t * 2f - 1f;
            if (t < 0f) return -0.5f * (amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s0) * TwoPi / period));
            return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s0) * TwoPi / period) * 0.5f + 1f;
        }
    }
}
