// Small working replacement of the DOTween tween library (DG.Tweening): the calls that the game
// makes. Each tween moves its value from where it is to the end value over scaled time, frame by
// frame, driven by a MonoBehaviour that the library creates for itself.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    /// <summary>
    /// A running tween. Its start value is taken on its first step.
    /// </summary>
    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int loopsDone;
        internal bool started;
        internal bool killed;
        internal Action startup;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Step(float deltaTime)
        {
            if (target == null)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                started = true;
                startup();
            }
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                apply(elapsed / duration);
                return;
            }
            apply(1f);
            loopsDone++;
            if (loops == -1 || loopsDone < loops)
            {
                elapsed = 0;
                return;
            }
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// -1 loops for ever, and OnComplete then never runs.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// With complete, the tween first goes to its end value, and runs OnComplete unless it
        /// loops for ever.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            t.killed = true;
            if (!complete || t.target == null) return;
            if (!t.started) t.startup();
            t.apply(1f);
            if (t.loops != -1) t.onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            DOTweenComponent.Add(t);
            return t;
        }

        static Tweener ToVector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = Vector3.zero;
            // Progress is a plain linear lerp here, and no ease can be set; real DOTween eases
            // tweens with OutQuad by default.
            return To(target, duration, () => from = get(), p => set(Vector3.Lerp(from, end(from), p)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, duration, () => target.localScale, v => target.localScale = v, from => endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return ToVector(target, duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(endValue, from.y, from.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return ToVector(target, duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(from.x, endValue, from.z));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, duration, () => target.position, v => target.position = v, from => endValue);
        }

        /// <summary>
        /// Moves to endValue while hopping numJumps times jumpPower high.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            return To(target, duration, () => from = target.position, p =>
            {
                float hop = numJumps * p % 1f;
                target.position = Vector3.Lerp(from, endValue, p) + Vector3.up * (p >= 1f ? 0 : jumpPower * 4 * hop * (1 - hop));
            });
        }

        /// <summary>
        /// The vibrato, randomness and snapping arguments are ignored here, and each frame takes a
        /// new random x and y offset. Real DOTween shakes in vibrato steps shaped by randomness and
        /// can snap to whole values.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            return To(target, duration, () => from = target.localPosition, p => target.localPosition = from + Shake(p, strength, fadeOut));
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            return To(target, duration, () => from = target.localScale, p => target.localScale = from + Shake(p, strength, fadeOut));
        }

        static Vector3 Shake(float p, float strength, bool fadeOut)
        {
            if (p >= 1f) return Vector3.zero;
            float s = strength * (fadeOut ? 1 - p : 1);
            return new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0);
        }

        /// <summary>
        /// Turns the local Euler angles to endValue the short way round.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored in this stub, so every rotation takes the short way, as
            // RotateMode.Fast does in DOTween; the other modes behave differently there.
            return ToVector(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v,
                from => from + new Vector3(Delta(from.x, endValue.x), Delta(from.y, endValue.y), Delta(from.z, endValue.z)));
        }

        static float Delta(float from, float to)
        {
            float d = ((to - from) % 360f + 540f) % 360f - 180f;
            return d;
        }

        /// <summary>
        /// Kills every tween running on this target, as Kill does, and gives how many it killed.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] running = DOTweenComponent.Running(target.transform);
            foreach (Tween t in running) t.Kill(complete);
            return running.Length;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// The object that the library creates for itself to step every tween each frame.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        internal static Tween[] Running(Transform target)
        {
            return instance == null ? new Tween[0] : instance.tweens.FindAll(t => !t.killed && t.target == target).ToArray();
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed) t.Step(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
