// Stand-in for DOTween: a small tween engine ticked once a frame, after the scripts' Update, by a
// hidden behaviour. Tweens run on scaled time unless SetUpdate(true) and read their start value
// when they start, after their delay.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, OutSine, OutBack, InOutBounce, InOutExpo }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool unscaled, started, killed;
        /// <summary>
        /// With no SetEase a tween keeps the enum's first value, Linear, whereas DOTween's default
        /// ease is OutQuad, which this enum does not have.
        /// </summary>
        internal Ease ease;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Tick(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            float p = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
            apply?.Invoke(DOTween.Evaluate(ease, p));
            if (p < 1) return;
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        [RuntimeInitializeOnLoadMethod]
        static void Boot()
        {
            tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>().gameObject;
            tweens.Add(t);
            return t;
        }

        /// <summary>Kills the tweens of a target, or the tween itself.</summary>
        public static void Kill(object target, bool complete = false)
        {
            foreach (var t in tweens.ToArray())
                if (t == target || t.target == target) t.Kill(complete);
        }

        public static void KillAll()
        {
            foreach (var t in tweens) t.killed = true;
            tweens.Clear();
        }

        static void Tick()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.killed && t.target is UnityEngine.Object o && !o) t.killed = true;
                if (!t.killed) t.Tick(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBounce:
                    return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, -20 * t + 10) / 2;
                default:
                    return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5 / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }

        class Runner : MonoBehaviour
        {
            void LateUpdate() { Tick(); }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        /// <summary>As in DOTween, a null tween is ignored.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            t.killed = true;
            if (complete)
            {
                t.apply?.Invoke(1);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This runs on scaled time unless SetUpdate(true) is called, and it takes no
        /// ignoreTimeScale argument; DOTween's DelayedCall has one that defaults to true, so the
        /// library's delayed calls ignore the time scale by default.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback });
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Add(new Tweener { duration = duration, apply = p => onVirtualUpdate(from + (to - from) * p) });
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves the read value towards end; set writes only the axes the shortcut owns.</summary>
        static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener
            {
                target = target,
                duration = duration,
                begin = () => from = get(),
                apply = p => set(p >= 1 ? end : from + (end - from) * p)
            });
        }

        static Vector3 With(Vector3 v, float? x, float? y, float? z)
        {
            return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tweener DOMoveX(this Transform t, float x, float duration)
        {
            return To(t, () => t.position, v => t.position = With(t.position, v.x, null, null), new Vector3(x, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform t, float y, float duration)
        {
            return To(t, () => t.position, v => t.position = With(t.position, null, v.y, null), new Vector3(0, y, 0), duration);
        }

        public static Tweener DOMoveZ(this Transform t, float z, float duration)
        {
            return To(t, () => t.position, v => t.position = With(t.position, null, null, v.z), new Vector3(0, 0, z), duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float x, float duration)
        {
            return To(t, () => t.localPosition, v => t.localPosition = With(t.localPosition, v.x, null, null), new Vector3(x, 0, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float y, float duration)
        {
            return To(t, () => t.localPosition, v => t.localPosition = With(t.localPosition, null, v.y, null), new Vector3(0, y, 0), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, end, duration);
        }

        /// <summary>
        /// This interpolates the raw Euler angles straight from start to end, so going from 350 to
        /// 10 turns back through 180; DOTween's default RotateMode.Fast takes the shortest route,
        /// through 0.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.eulerAngles, v => t.eulerAngles = v, end, duration);
        }

        public static Tweener DOOrthoSize(this Camera c, float end, float duration)
        {
            return To(c, () => new Vector3(c.orthographicSize, 0, 0), v => c.orthographicSize = v.x, new Vector3(end, 0, 0), duration);
        }

        public static Tweener DOFillAmount(this Image image, float end, float duration)
        {
            return To(image, () => new Vector3(image.fillAmount, 0, 0), v => image.fillAmount = v.x, new Vector3(end, 0, 0), duration);
        }
    }
}
