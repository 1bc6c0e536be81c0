// Small working replacement for DOTween (Asset Store package, no registry serves it): tweens interpolate over game time, ease, loop, yoyo, complete, are killed by id or target; delayed calls; sequences. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Options of a float tween; the game only imports the namespace.</summary>
    public struct FloatOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, OutSine, InOutSine, InQuad, OutQuad, InCubic, InQuart, InCirc, InBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum PathType { Linear }

    /// <summary>A tween: plays its duration once per loop after it starts (the tick after it is made).</summary>
    public abstract class Tween
    {
        internal object id, target;
        internal float duration, total;
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool unscaled, started, alive = true, sequenced;
        internal TweenCallback onComplete, onStepComplete;

        internal float FullDuration => duration * Math.Max(loops, 1);
        internal virtual void Startup() { }
        /// <summary>Shows the state at loopTime (0..duration) of loop number loop.</summary>
        internal abstract void Render(float loopTime, int loop);
        internal virtual void Rewind() { }
        internal virtual bool TargetGone() => target is UnityEngine.Object o && o == null;

        /// <summary>Moves the play head to time `to` since start; true once all loops are done.</summary>
        internal bool GoTo(float to)
        {
            if (!started) { started = true; Startup(); }
            total = to;
            while (total >= duration * (doneLoops + 1))
            {
                Render(duration, doneLoops);
                doneLoops++;
                onStepComplete?.Invoke();
                if (loops >= 0 && doneLoops >= loops) { onComplete?.Invoke(); return true; }
                if (!alive && !sequenced) return true;
                Rewind();
                if (duration <= 0) return false; // an endless zero-length tween loops once a tick
            }
            Render(doneLoops == 0 ? total : total - duration * doneLoops, doneLoops); // an infinite duration stays at the start
            return false;
        }
    }

    /// <summary>A tween of one value: setup runs when it starts, captures the start value and returns the setter of the eased progress.</summary>
    public class Tweener : Tween
    {
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal override void Startup() => apply = setup();

        internal override void Render(float loopTime, int loop)
        {
            float k = duration > 0 ? loopTime / duration : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            apply?.Invoke(Easing.Eval(ease, k));
        }
    }

    /// <summary>Tweens and callbacks on one time line (no ease; loops restart).</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback call)> items = new List<(float, Tween, TweenCallback)>();
        readonly List<bool> fired = new List<bool>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            DOTween.Adopt(t);
            if (t.loops < 0) t.loops = 1;
            items.Add((duration, t, null));
            fired.Add(false);
            duration += t.FullDuration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            fired.Add(false);
            return this;
        }

        /// <summary>
        /// This ignores the loop number and the sequence's own ease, so SetEase and LoopType.Yoyo
        /// on a Sequence have no effect here. DOTween, unlike this stub, eases and yoyos a whole
        /// sequence.
        /// </summary>
        internal override void Render(float loopTime, int loop)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var (at, t, call) = items[i];
                if (loopTime < at) continue;
                if (call != null) { if (!fired[i]) { fired[i] = true; call(); } continue; }
                float p = Math.Min(loopTime - at, t.FullDuration);
                if (!t.started || p > t.total) t.GoTo(p);
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                fired[i] = false;
                var t = items[i].tween;
                if (t == null || !t.started) continue;
                t.total = 0; t.doneLoops = 0; t.Rewind();
                t.Render(0, 0);
            }
        }

        internal override bool TargetGone()
        {
            if (base.TargetGone()) return true;
            foreach (var item in items) if (item.tween != null && item.tween.TargetGone()) return true;
            return false;
        }
    }

    /// <summary>The standard easing curves of the Ease values the game names.</summary>
    static class Easing
    {
        internal static float Eval(Ease ease, float t)
        {
            const float c1 = 1.70158f, halfPi = (float)(Math.PI / 2);
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * halfPi);
                case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * t)) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InCubic: return t * t * t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(Math.Max(0, 1 - t * t));
                case Ease.InBack: return (c1 + 1) * t * t * t - c1 * t * t;
                default: return t;
            }
        }
    }

    /// <summary>The manager: advances every tween once a frame after the scripts' Update.</summary>
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>(), pending = new List<Tween>();
        static bool hooked;
        static Ease ease = Ease.OutQuad;

        public static Ease defaultEaseType { get => ease; set { Init(); ease = value; } }

        static DOTween() { Init(); }

        internal static void Init()
        {
            if (hooked) return;
            hooked = true;
            Host.AfterUpdate += Update;
            Host.Reset += OnReset;
        }

        static void OnReset()
        {
            foreach (var t in active) t.alive = false;
            foreach (var t in pending) t.alive = false;
            active.Clear(); pending.Clear();
            ease = Ease.OutQuad;
            Host.AfterUpdate -= Update; Host.Reset -= OnReset;
            hooked = false;
        }

        /// <summary>Registers a new tween; it starts on the next tick.</summary>
        internal static T Add<T>(T t) where T : Tween { Init(); pending.Add(t); return t; }

        /// <summary>Hands a tween over to a sequence, which plays it from then on.</summary>
        internal static void Adopt(Tween t) { t.sequenced = true; pending.Remove(t); active.Remove(t); }

        static void Update()
        {
            foreach (var t in pending) if (t.alive) active.Add(t);
            pending.Clear();
            try
            {
                for (int i = 0; i < active.Count; i++)
                {
                    var t = active[i];
                    if (!t.alive) continue;
                    try
                    {
                        if (t.TargetGone()) { t.alive = false; continue; }
                        float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                        if (t.GoTo(t.total + dt)) t.alive = false;
                    }
                    catch (Exception e)
                    {
                        // As DOTween's safe mode: the tween is killed and the error reported, unless tests want it thrown.
                        t.alive = false;
                        Host.Report(e);
                    }
                }
            }
            finally { active.RemoveAll(t => !t.alive); }
        }

        static int KillWhere(Func<Tween, bool> match)
        {
            var hit = new List<Tween>();
            foreach (var list in new[] { active, pending })
                foreach (var t in list) if (t.alive && match(t)) { t.alive = false; hit.Add(t); }
            pending.RemoveAll(t => !t.alive);
            return hit.Count;
        }

        /// <summary>Kills the tweens whose id equals targetOrId or whose target is it.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            // The complete argument is ignored, so killed tweens stay where they are. In DOTween,
            // complete true first sends the tweens to their end values and fires their OnComplete.
            if (targetOrId == null) return 0;
            return KillWhere(t => Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId));
        }

        /// <summary>
        /// DOKill comes through here with its complete argument dropped, so its tweens never jump
        /// to their end values as they would in DOTween.
        /// </summary>
        internal static int KillTarget(object target) =>
            target == null ? 0 : KillWhere(t => ReferenceEquals(t.target, target));

        /// <summary>
        /// The complete argument is ignored here too, so every tween stops mid-way. DOTween
        /// completes them first when it is true.
        /// </summary>
        public static int KillAll(bool complete = false) => KillWhere(t => true);

        /// <summary>Whether a tween with this id or target is alive.</summary>
        public static bool IsTweening(object targetOrId) =>
            active.Concat(pending).Any(t => t.alive && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)));

        /// <summary>Kills every tween without completing it (DOTween's pools and settings are not kept here).</summary>
        public static void Clear(bool destroy = false) { KillWhere(t => true); }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            ShortcutExtensions.Make(null, duration, () => { float s = getter(); return k => setter(s + (endValue - s) * k); });
    }

    public static class DOVirtual
    {
        /// <summary>Calls onVirtualUpdate with a value tweened from `from` to `to`.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            ShortcutExtensions.Make(null, duration, () => k => onVirtualUpdate(from + (to - from) * k));

        /// <summary>Calls callback after delay seconds (each loop when looped); real time unless ignoreTimeScale is false, as DOTween.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = ShortcutExtensions.Make(null, delay, () => null);
            t.ease = Ease.Linear;
            t.unscaled = ignoreTimeScale;
            t.onStepComplete = callback;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>loops: -1 plays forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>The shortcut extensions the game calls (Transform, Camera, SpriteRenderer, UI).</summary>
    public static class ShortcutExtensions
    {
        internal static Tweener Make(object target, float duration, Func<Action<float>> setup) =>
            DOTween.Add(new Tweener { target = target, duration = Math.Max(duration, 0), setup = setup });

        static float L(float a, float b, float k) => a + (b - a) * k;
        static float Sn(float v, bool snap) => snap ? (float)Math.Round(v) : v;
        static Vector3 L(Vector3 a, Vector3 b, float k, bool snap = false) =>
            new Vector3(Sn(L(a.x, b.x, k), snap), Sn(L(a.y, b.y, k), snap), Sn(L(a.z, b.z, k), snap));
        static Vector2 L(Vector2 a, Vector2 b, float k, bool snap = false) =>
            new Vector2(Sn(L(a.x, b.x, k), snap), Sn(L(a.y, b.y, k), snap));
        static Color L(Color a, Color b, float k) => new Color(L(a.r, b.r, k), L(a.g, b.g, k), L(a.b, b.b, k), L(a.a, b.a, k));
        static float DeltaAngle(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        // Transform
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make(t, duration, () => { var s = t.position; return k => t.position = L(s, endValue, k, snapping); });

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make(t, duration, () => { float s = t.position.x; return k => { var p = t.position; p.x = Sn(L(s, endValue, k), snapping); t.position = p; }; });

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make(t, duration, () => { float s = t.position.y; return k => { var p = t.position; p.y = Sn(L(s, endValue, k), snapping); t.position = p; }; });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make(t, duration, () => { float s = t.localPosition.x; return k => { var p = t.localPosition; p.x = Sn(L(s, endValue, k), snapping); t.localPosition = p; }; });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Make(t, duration, () => { float s = t.localPosition.y; return k => { var p = t.localPosition; p.y = Sn(L(s, endValue, k), snapping); t.localPosition = p; }; });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Make(t, duration, () => { var s = t.localScale; return k => t.localScale = L(s, endValue, k); });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Make(t, duration, () => { float s = t.localScale.x; return k => { var v = t.localScale; v.x = L(s, endValue, k); t.localScale = v; }; });

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Make(t, duration, () => { float s = t.localScale.y; return k => { var v = t.localScale; v.y = L(s, endValue, k); t.localScale = v; }; });

        /// <summary>Fast: each angle turns the short way to the end angle (as DOTween, 1200 degrees ends at 120).</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Make(t, duration, () =>
            {
                var s = t.eulerAngles;
                var d = new Vector3(DeltaAngle(s.x, endValue.x), DeltaAngle(s.y, endValue.y), DeltaAngle(s.z, endValue.z));
                return k => t.eulerAngles = new Vector3(s.x + d.x * k, s.y + d.y * k, s.z + d.z * k);
            });

        /// <summary>Shakes localPosition in x and y through vibrato points a second, each turned about 180 +- randomness degrees from the last, fading out.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var tw = Make(t, duration, () =>
            {
                var s = t.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                var pts = new Vector3[n + 1];
                pts[0] = pts[n] = s;
                float ang = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < n; i++)
                {
                    float m = fadeOut ? strength * (n - i) / n : strength;
                    ang += 180 + UnityEngine.Random.Range(-randomness, randomness);
                    double r = ang * Math.PI / 180;
                    pts[i] = new Vector3(s.x + (float)Math.Cos(r) * m, s.y + (float)Math.Sin(r) * m, s.z);
                }
                return k => { float f = k * n; int i = Math.Min((int)f, n - 1); t.localPosition = L(pts[i], pts[i + 1], f - i, snapping); };
            });
            tw.ease = Ease.Linear;
            return tw;
        }

        /// <summary>Scale swings out by punch and back, vibrato times, fading to the start scale; elasticity scales the swings past the start.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var tw = Make(t, duration, () =>
            {
                var s = t.localScale;
                return k =>
                {
                    float w = (float)Math.Sin(Math.PI * k * (2 * Math.Max(vibrato, 1) + 1)) * (1 - k);
                    if (w < 0) w *= Mathf.Clamp01(elasticity);
                    t.localScale = new Vector3(s.x + punch.x * w, s.y + punch.y * w, s.z + punch.z * w);
                };
            });
            tw.ease = Ease.Linear;
            return tw;
        }

        /// <summary>Moves along the current position and the waypoints at constant speed (z kept).</summary>
        public static Tweener DOPath(this Transform t, Vector2[] path, float duration, PathType pathType = PathType.Linear) =>
            Make(t, duration, () =>
            {
                // This takes 2D waypoints and moves only x and y, keeping the start z. DOTween's
                // DOPath on a Transform takes Vector3 waypoints and also moves z.
                var s = t.position;
                var pts = new List<Vector2> { new Vector2(s.x, s.y) };
                pts.AddRange(path);
                var len = new float[pts.Count];
                for (int i = 1; i < pts.Count; i++)
                    len[i] = len[i - 1] + (float)Math.Sqrt((pts[i].x - pts[i - 1].x) * (pts[i].x - pts[i - 1].x) + (pts[i].y - pts[i - 1].y) * (pts[i].y - pts[i - 1].y));
                return k =>
                {
                    if (len.Length == 1) return;
                    float d = k * len[len.Length - 1];
                    int i = 1;
                    while (i < len.Length - 1 && d > len[i]) i++;
                    float seg = len[i] - len[i - 1];
                    var p = L(pts[i - 1], pts[i], seg > 0 ? (d - len[i - 1]) / seg : 1);
                    t.position = new Vector3(p.x, p.y, s.z);
                };
            });

        /// <summary>Moves to endValue in numJumps hops that rise jumpPower above the straight line.</summary>
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int n = Math.Max(numJumps, 1);
            var tw = Make(t, duration, () =>
            {
                var s = t.position;
                return k =>
                {
                    var p = L(s, endValue, k);
                    float f = k * n - (float)Math.Floor(k * n);
                    p.y += jumpPower * 4 * f * (1 - f);
                    t.position = snapping ? L(p, p, 0, true) : p;
                };
            });
            tw.ease = Ease.Linear;
            var seq = DOTween.Sequence().Append(tw);
            seq.target = t;
            return seq;
        }

        /// <summary>Kills the tweens whose target is this component.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target);

        // Camera, renderers, UI
        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration) =>
            Make(c, duration, () => { float s = c.orthographicSize; return k => c.orthographicSize = L(s, endValue, k); });

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            Make(r, duration, () => { var s = r.color; return k => r.color = L(s, endValue, k); });

        public static Tweener DOColor(this Image img, Color endValue, float duration) =>
            Make(img, duration, () => { var s = img.color; return k => img.color = L(s, endValue, k); });

        public static Tweener DOFillAmount(this Image img, float endValue, float duration)
        {
            endValue = Mathf.Clamp01(endValue);
            return Make(img, duration, () => { float s = img.fillAmount; return k => img.fillAmount = L(s, endValue, k); });
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            Make(g, duration, () => { float s = g.alpha; return k => g.alpha = L(s, endValue, k); });

        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Make(r, duration, () => { var s = r.sizeDelta; return k => r.sizeDelta = L(s, endValue, k, snapping); });

        public static Tweener DOAnchorPos(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) =>
            Make(r, duration, () => { var s = r.anchoredPosition; return k => r.anchoredPosition = L(s, endValue, k, snapping); });

        public static Tweener DOValue(this Slider slider, float endValue, float duration, bool snapping = false) =>
            Make(slider, duration, () => { float s = slider.value; return k => slider.value = Sn(L(s, endValue, k), snapping); });
    }
}
