// Stands in for the DOTween tween plug-in (DG.Tweening): tweens and sequences on the engine's clock,
// advanced each frame by a hidden object's Update; the eases and the shortcut methods the game calls.
// A tween reads its start value when it starts (after its delay), fires OnComplete once its target
// holds the end value, never completes once killed, and stops quietly when its target is destroyed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden object that advances every running tween by Time.deltaTime each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                try { t.GoTo(t.position + Time.deltaTime); }
                catch (Exception e) { t.Kill(); Debug.LogException(e); }
            }
            tweens.RemoveAll(t => t.killed || t.completed);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Named by the game's using lines only.</summary>
    public struct FloatOptions { }
}

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only five eases; the plug-in's Ease has many more.
    /// </summary>
    public enum Ease { Linear, InSine, InOutSine, OutQuad, OutBack }
    /// <summary>
    /// The plug-in's PathType also has CubicBezier, which is missing here.
    /// </summary>
    public enum PathType { Linear, CatmullRom }
    /// <summary>
    /// The plug-in's PathMode also has Ignore, TopDown2D and Sidescroller2D; here only Full3D
    /// exists.
    /// </summary>
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal float delay, duration, position;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;
        internal Action<int> onWaypointChange;
        internal Object target;
        internal bool killed, completed, started;
        int _loop;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;
        internal bool TargetGone => !ReferenceEquals(target, null) && target == null;

        /// <summary>Moves to a time counted from the tween's creation, its delay included.</summary>
        internal void GoTo(float time)
        {
            if (killed || completed) return;
            if (TargetGone) { killed = true; return; }
            position = time;
            float t = time - delay;
            if (t < 0) return;
            if (!started) { started = true; Startup(); }
            bool done = loops >= 0 && t >= duration * loops - 1e-4f;
            int loop = done ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
            for (; _loop < loop && !killed; _loop++) { Render(1f); Restart(); }
            if (killed) return;
            Render(done || duration <= 0 ? 1f : (t - loop * duration) / duration);
            if (!done || killed) return;
            completed = true;
            onComplete?.Invoke();
        }

        internal void Rewind() { completed = false; position = 0; _loop = 0; Restart(); }
        internal virtual void Startup() { }
        internal virtual void Restart() { }
        internal abstract void Render(float fraction);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.OutBack: const float s = 1.70158f; t -= 1; return 1 + (s + 1) * t * t * t + s * t * t;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> _startup;
        Action<float> _render;

        /// <summary>startup reads the start value and gives what sets the value at an eased fraction.</summary>
        internal Tweener(Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            _startup = startup;
            DOTween.Add(this);
        }

        internal override void Startup() => _render = _startup();
        internal override void Render(float fraction) => _render(Evaluate(ease, fraction));
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> _items = new List<KeyValuePair<float, Tween>>();
        float _lastStart;

        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(_lastStart, t);
        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            _items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            _lastStart = atPosition;
            duration = Mathf.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override void Restart() { foreach (var item in _items) item.Value.Rewind(); }

        internal override void Render(float fraction)
        {
            float time = Evaluate(ease, fraction) * duration;
            foreach (var item in _items)
            {
                item.Value.GoTo(time - item.Key);
                if (item.Value.TargetGone) { killed = true; return; }
            }
        }
    }

    public static class DOTween
    {
        static DOTweenComponent _component;

        internal static void Add(Tween t)
        {
            if (_component == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            _component.tweens.Add(t);
        }

        internal static void Remove(Tween t) { if (_component != null) _component.tweens.Remove(t); }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            ShortcutExtensions.To(null, duration, () => getter(), v => setter(v), (from, p) => Mathf.LerpUnclamped(from, endValue, p));
    }

    /// <summary>
    /// Kill here takes no complete argument, unlike the plug-in's Kill(bool complete = false), so a
    /// killed tween can't be sent to its end value.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>An extension, as in the plug-in, so that killing a tween never made (null) does nothing.</summary>
        public static void Kill(this Tween t) { if (t != null) t.killed = true; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, Action<int> action) where T : Tween { t.onWaypointChange = action; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener To<T>(Object target, float duration, Func<T> get, Action<T> set, Func<T, float, T> at) =>
            new Tweener(target, duration, () => { var from = get(); return p => set(at(from, p)); });

        static Tweener Float(Object target, float duration, Func<float> get, Action<float> set, float end) =>
            To(target, duration, get, set, (from, p) => Mathf.LerpUnclamped(from, end, p));

        static Tweener Axis(Transform t, float duration, bool local, int axis, float end) =>
            Float(t, duration, () => (local ? t.localPosition : t.position)[axis], a =>
            {
                var v = local ? t.localPosition : t.position;
                v[axis] = a;
                if (local) t.localPosition = v; else t.position = v;
            }, end);

        static Color Alpha(Color c, float a) => new Color(c.r, c.g, c.b, a);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Float(target, duration, () => target.color.a, a => target.color = Alpha(target.color, a), endValue);
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Float(target, duration, () => target.color.a, a => target.color = Alpha(target.color, a), endValue);
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Float(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            To(target, duration, () => target.color, c => target.color = c, (from, p) => Color.Lerp(from, endValue, p));
        public static Tweener DOPitch(this AudioSource target, float endValue, float duration) =>
            Float(target, duration, () => target.pitch, v => target.pitch = v, endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localScale, v => target.localScale = v, (from, p) => Vector3.LerpUnclamped(from, endValue, p));
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Float(target, duration, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Axis(target, duration, false, 0, endValue);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => Axis(target, duration, false, 1, endValue);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) => Axis(target, duration, false, 2, endValue);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => Axis(target, duration, true, 1, endValue);

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            Jump(target, duration, () => target.position, v => target.position = v, endValue, jumpPower, numJumps);
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            Jump(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps);

        /// <summary>Moves straight to the end while rising and falling numJumps parabolas of the given height.</summary>
        static Sequence Jump(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, float power, int jumps)
        {
            var s = DOTween.Sequence();
            s.target = target;
            return s.Append(To(target, duration, get, set, (from, p) =>
            {
                float j = p * jumps - Mathf.Floor(p * jumps);
                return Vector3.LerpUnclamped(from, end, p) + Vector3.up * (power * 4 * j * (1 - j));
            }));
        }

        /// <summary>
        /// Moves at even speed along the path from the current position through the waypoints (a
        /// Catmull-Rom curve sampled resolution times per segment, or straight lines); OnWaypointChange
        /// gets the index in path of each waypoint reached.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Tweener tween = null;
            tween = new Tweener(target, duration, () =>
            {
                var wps = new List<Vector3> { target.position };
                wps.AddRange(path);
                var points = new List<Vector3> { wps[0] };
                var lengths = new List<float> { 0 };
                var marks = new List<float>();
                int steps = pathType == PathType.CatmullRom ? Mathf.Max(1, resolution) : 1;
                for (int i = 1; i < wps.Count; i++)
                {
                    for (int k = 1; k <= steps; k++)
                    {
                        var p = steps == 1 ? wps[i] : CatmullRom(wps[Mathf.Max(i - 2, 0)], wps[i - 1], wps[i], wps[Mathf.Min(i + 1, wps.Count - 1)], (float)k / steps);
                        lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(points[points.Count - 1], p));
                        points.Add(p);
                    }
                    marks.Add(lengths[lengths.Count - 1]);
                }
                int reached = 0;
                return f =>
                {
                    float d = f * lengths[lengths.Count - 1];
                    int n = 1;
                    while (n < points.Count - 1 && lengths[n] < d) n++;
                    float seg = lengths[n] - lengths[n - 1];
                    target.position = Vector3.LerpUnclamped(points[n - 1], points[n], seg > 0 ? (d - lengths[n - 1]) / seg : 1);
                    for (; reached < marks.Count && marks[reached] <= d; reached++) tween.onWaypointChange?.Invoke(reached);
                };
            });
            return tween;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
    }
}
