// Stand-in for DOTween (DG.Tweening), the asset-store tween engine: only the members that src/ calls.
// Tweens really run: an updater object of its own ("[DOTween]", kept across scene loads) advances
// each tween by Time.deltaTime in its Update. Easing is always linear. A tween captures its start
// value when it first runs, the frame after it is made; a duration of 0 applies the end value at
// once, inside the call. Rotations tween their Euler angles (each axis the short way round unless
// relative). A tween whose target object is destroyed is dropped, and so is one whose setter throws
// (as in safe mode). Sequences drive their children by time position.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LogBehaviour { ErrorsOnly }

    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        /// <summary>
        /// In this stub Init does nothing and ignores its arguments, whereas DOTween.Init sets the
        /// engine up with them. Here a finished tween is always killed, whatever autoKill says, and
        /// a tween whose setter throws is always dropped, whatever useSafeMode says.
        /// </summary>
        public static void Init(bool autoKill, bool useSafeMode, LogBehaviour logBehaviour) { }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Tweener.Make(null, () => getter(), v => setter(v), endValue, duration, false);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            DOTweenUpdater.Add(s);
            return s;
        }
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal bool hasTarget;
        internal float duration;           // one loop
        internal int loops = 1;            // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal bool relative;
        internal bool started, complete, killed, inSequence;
        internal float elapsed;
        internal int createdAt;            // Time.frameCount when made
        internal float seqStart;           // position inside its sequence

        internal bool TargetGone { get { return hasTarget && target == null; } }

        // Length of all loops; infinity for endless loops.
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1); }
        }

        public float Duration()
        {
            return FullDuration;
        }

        internal abstract void Startup();
        internal abstract void Evaluate(int loop, float fraction);

        // Puts the tween at the given time since its start, loops included.
        internal void Goto(float time)
        {
            int loop;
            float fraction;
            int count = Math.Max(loops, 1);
            if (duration <= 0f)
            {
                loop = loops < 0 ? 0 : count - 1;
                fraction = 1f;
            }
            else
            {
                loop = (int)Math.Floor(time / duration);
                if (loop < 0) { loop = 0; fraction = 0f; }
                else if (loops >= 0 && loop >= count) { loop = count - 1; fraction = 1f; }
                else fraction = (time - loop * duration) / duration;
            }
            Evaluate(loop, fraction);
        }
    }

    public sealed class Tweener : Tween
    {
        private Func<Vector3> getter;
        private Action<Vector3> setter;
        private Vector3 endValue, startValue, change;
        private bool angles;

        private Tweener() { }

        internal static Tweener Make(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter,
            Vector3 endValue, float duration, bool angles)
        {
            var t = new Tweener
            {
                getter = getter, setter = setter, endValue = endValue, duration = duration,
                angles = angles, target = target, hasTarget = (object)target != null,
            };
            if (duration <= 0f)
            {
                // Applied at once, synchronously; never handed to the updater.
                t.complete = true;
                if (!t.TargetGone)
                {
                    try { t.Startup(); t.Goto(0f); }
                    catch (Exception) { t.killed = true; }
                }
                return t;
            }
            DOTweenUpdater.Add(t);
            return t;
        }

        internal override void Startup()
        {
            started = true;
            startValue = getter();
            Vector3 end = relative ? startValue + endValue : endValue;
            change = end - startValue;
            if (angles && !relative)
                change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
        }

        private static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a <= -180f) a += 360f;
            return a;
        }

        internal override void Evaluate(int loop, float fraction)
        {
            float p;
            if (loopType == LoopType.Yoyo) p = loop % 2 == 1 ? 1f - fraction : fraction;
            else p = fraction;
            // The value moves in a straight line with p, so every tween here is linear. DOTween's
            // own default ease is OutQuad, which starts fast and slows toward the end.
            setter(startValue + change * p);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private float lastStart;           // position of the last tween added, where Join places the next

        internal Sequence() { }

        public Sequence Append(Tween t)
        {
            return Place(t, duration);
        }

        public Sequence Join(Tween t)
        {
            return Place(t, lastStart);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Place(t, atPosition);
        }

        private Sequence Place(Tween t, float position)
        {
            if (t == null) return this;
            DOTweenUpdater.Remove(t);
            t.inSequence = true;
            t.seqStart = position;
            lastStart = position;
            children.Add(t);
            // A child that loops forever counts as one loop inside a sequence.
            float span = t.loops < 0 ? t.duration : t.FullDuration;
            duration = Math.Max(duration, position + span);
            return this;
        }

        internal override void Startup()
        {
            started = true;
        }

        internal override void Evaluate(int loop, float fraction)
        {
            float time = (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - fraction : fraction) * duration;
            foreach (Tween c in children)
            {
                if (c.killed || c.TargetGone) continue;
                float local = time - c.seqStart;
                if (local < 0f)
                {
                    // Not reached yet: a child that has already run goes back to its start.
                    if (c.started) c.Goto(0f);
                    continue;
                }
                if (!c.started) c.Startup();
                float span = c.loops < 0 ? c.duration : c.FullDuration;
                c.Goto(Math.Min(local, span));
            }
        }
    }

    // The updater: advances every running tween by Time.deltaTime each frame.
    internal sealed class DOTweenUpdater : MonoBehaviour
    {
        private static DOTweenUpdater instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            // Unity-null: a destroyed updater (the host clears every object) is replaced by a fresh one.
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenUpdater>();
            }
            t.createdAt = Time.frameCount;
            instance.tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            if (instance != null) instance.tweens.Remove(t);
        }

        internal static int KillTarget(UnityEngine.Object target)
        {
            if (instance == null) return 0;
            int n = 0;
            foreach (Tween t in instance.tweens)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    t.killed = true;
                    n++;
                }
            }
            instance.tweens.RemoveAll(t => t.killed);
            return n;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.complete) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                // Made during this frame: it first runs in the next one.
                if (!t.started && t.createdAt == Time.frameCount) continue;
                try
                {
                    if (!t.started) t.Startup();
                    t.elapsed += dt;
                    t.Goto(t.elapsed);
                }
                catch (Exception)
                {
                    t.killed = true;
                    continue;
                }
                if (t.loops >= 0 && t.elapsed >= t.FullDuration)
                {
                    t.complete = true;
                    t.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettings
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.started) t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class TweenShortcuts
    {
        private static Tweener Float(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return Tweener.Make(target, () => new Vector3(get(), 0f, 0f), v => set(v.x), new Vector3(end, 0f, 0f), duration, false);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.position, v => target.position = v, endValue, duration, false);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x,
                x => { Vector3 p = target.position; target.position = new Vector3(x, p.y, p.z); }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y,
                y => { Vector3 p = target.position; target.position = new Vector3(p.x, y, p.z); }, endValue, duration);
        }

        /// <summary>
        /// The snapping argument is ignored in this stub. In DOTween, passing true rounds every
        /// tweened value to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            return Tweener.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, true);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y,
                y => { Vector3 s = target.localScale; target.localScale = new Vector3(s.x, y, s.z); }, endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Float(target, () => target.color.a,
                a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.color.a,
                a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        // Kills the running tweens whose target is this transform or component.
        public static int DOKill(this Component target)
        {
            return DOTweenUpdater.KillTarget(target);
        }
    }
}
