// Stand-in for DOTween's API (DG.Tweening): DOTween and DOVirtual statics, tween settings and control, and the Transform/Component shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) =>
            TweenManager.tweens.Capacity = Math.Max(TweenManager.tweens.Capacity, tweenersCapacity + sequencesCapacity);

        public static Sequence Sequence() => new Sequence();

        /// <summary>The library returns TweenerCore&lt;float, float, FloatOptions&gt;, a Tweener from namespaces not declared here.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweens.Float(null, getter, setter, endValue, duration);

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.tweens.ToArray())
                if (TweenManager.Matches(t, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        /// <summary>
        /// alsoCheckIfIsPlaying is ignored here; in the library, true also requires the tween to be
        /// playing rather than paused.
        /// </summary>
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) =>
            TweenManager.tweens.Exists(t => TweenManager.Matches(t, targetOrId) && !t.completed);

        internal static int Complete(object targetOrId, bool withCallbacks)
        {
            int n = 0;
            foreach (var t in TweenManager.tweens.ToArray())
            {
                if (!TweenManager.Matches(t, targetOrId) || t.completed || t.loops < 0) continue;
                bool quiet = TweenManager.quiet;
                TweenManager.quiet = !withCallbacks;
                try { t.Kill(true); }
                finally { TweenManager.quiet = quiet; }
                n++;
            }
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            var t = Tweens.Float(null, () => value, x => value = x, to, duration);
            t.onUpdate = () => onVirtualUpdate(value);
            return t;
        }
    }

    /// <summary>The value tweens the shortcuts build, one per value type.</summary>
    internal static class Tweens
    {
        internal static Tweener Float(object target, DOGetter<float> g, DOSetter<float> s, float end, float duration) =>
            new ValueTweener<float>(target, g, s, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        internal static Tweener Vector2(object target, DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 end, float duration) =>
            new ValueTweener<Vector2>(target, g, s, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        internal static Tweener Vector3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration) =>
            new ValueTweener<Vector3>(target, g, s, end, duration, UnityEngine.Vector3.LerpUnclamped, (a, b) => a + b);

        internal static Tweener Color(object target, DOGetter<Color> g, DOSetter<Color> s, Color end, float duration) =>
            new ValueTweener<Color>(target, g, s, end, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.customEase = null;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.overshoot = overshoot;
            return t.SetEase(ease);
        }

        /// <summary>The curve is read over its own time span (0 to its last key).</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            float span = animCurve.length > 0 ? animCurve.keys[animCurve.length - 1].time : 1f;
            t.ease = Ease.INTERNAL_Custom;
            t.customEase = x => animCurve.Evaluate(x * span);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.active && !t.locked) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t.active && !t.locked) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.active && !t.locked) t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            t.id = objectId;
            return t;
        }

        /// <summary>The tween is killed when the GameObject is destroyed.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.link = gameObject;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t.active && !t.locked) t.isRelative = true;
            return t;
        }

        /// <summary>An independent tween runs on unscaled time.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Starts from fromValue (set at once) instead of the current value.</summary>
        public static Tweener From(this Tweener t, float fromValue)
        {
            if (t.active && !t.locked && t is ValueTweener<float> v) v.SetFrom(fromValue);
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (CanAdd(s, t)) s.Insert(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (CanAdd(s, t)) s.Insert(s.LastInsert, t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s.active && !s.locked && callback != null) s.InsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s.active && !s.locked) s.duration += interval;
            return s;
        }

        private static bool CanAdd(Sequence s, Tween t) => s.active && !s.locked && t != null && t != s && t.active && t.parent == null && !t.locked;
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null && t.parent == null) t.Kill(complete);
        }

        public static YieldInstruction WaitForCompletion(this Tween t) => new TweenCompletion(t);

        private sealed class TweenCompletion : YieldInstruction
        {
            private readonly Tween tween;
            internal TweenCompletion(Tween tween) { this.tween = tween; }
            internal override bool KeepWaiting => tween != null && tween.active && !tween.completed;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in the library, true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Tweens.Vector3(target, () => target.position, x => target.position = x, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweens.Vector3(target, () => target.localScale, x => target.localScale = x, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Fast turns each axis the short way (at most 180°); FastBeyond360 turns by the full difference.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new ValueTweener<Vector3>(target, () => target.eulerAngles, x => target.rotation = Quaternion.Euler(x), endValue, duration,
                (a, b, t) => a + (mode == RotateMode.Fast ? Shortest(b - a) : b - a) * t);

        private static Vector3 Shortest(Vector3 d) => new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));

        private static float Wrap(float a)
        {
            a %= 360f;
            return a > 180f ? a - 360f : a < -180f ? a + 360f : a;
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration) =>
            new PathTweener(target, () => target.localPosition, x => target.localPosition = x, path, duration);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            elasticity = Mathf.Clamp01(elasticity);
            float strength = punch.magnitude;
            int count = Segments(vibrato, duration, true, out var durations);
            float decay = strength / count;
            var offsets = new Vector3[count];
            for (int i = 0; i < count - 1; i++)
            {
                offsets[i] = i == 0 ? punch : i % 2 != 0 ? -(punch.normalized * (strength * elasticity)) : punch.normalized * strength;
                strength -= decay;
            }
            return new SegmentsTweener(target, () => target.localScale, x => target.localScale = x, offsets, durations, duration);
        }

        /// <summary>
        /// As in DOMove, snapping is ignored here, while the library would round the values to
        /// whole numbers.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            new SegmentsTweener(target, () => target.localPosition, x => target.localPosition = x, ShakeOffsets(duration, strength, vibrato, randomness, fadeOut, out var d), d, duration);

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            new SegmentsTweener(target, () => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), ShakeOffsets(duration, strength, vibrato, randomness, fadeOut, out var d), d, duration);

        /// <summary>DOTween's segment lengths for punch and shake: growing when fading out, equal otherwise, summing to the duration.</summary>
        private static int Segments(int vibrato, float duration, bool growing, out float[] durations)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            durations = new float[count];
            float sum = 0f;
            for (int i = 0; i < count; i++)
            {
                durations[i] = growing ? duration * (i + 1) / count : duration / count;
                sum += durations[i];
            }
            for (int i = 0; i < count; i++) durations[i] *= duration / sum;
            return count;
        }

        private static Vector3[] ShakeOffsets(float duration, float strength, int vibrato, float randomness, bool fadeOut, out float[] durations)
        {
            int count = Segments(vibrato, duration, fadeOut, out durations);
            float magnitude = strength, decay = strength / count;
            float angle = UnityEngine.Random.Range(0f, 360f);
            var offsets = new Vector3[count];
            for (int i = 0; i < count - 1; i++)
            {
                if (i > 0) angle = angle - 180f + UnityEngine.Random.Range(-randomness, randomness);
                var flat = new Vector3(magnitude * Mathf.Cos(angle * Mathf.Deg2Rad), magnitude * Mathf.Sin(angle * Mathf.Deg2Rad), 0f);
                offsets[i] = Quaternion.AngleAxis(UnityEngine.Random.Range(-randomness, randomness), UnityEngine.Vector3.up) * flat;
                if (fadeOut) magnitude -= decay;
            }
            return offsets;
        }

        /// <summary>
        /// snapping is ignored here as well; in the library, true rounds the jump's values to whole
        /// numbers.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var s = DOTween.Sequence();
            s.Insert(0f, new JumpTweener(target, endValue, jumpPower, numJumps, duration));
            s.target = target;
            s.ease = Ease.OutQuad;
            return s;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);
    }
}
