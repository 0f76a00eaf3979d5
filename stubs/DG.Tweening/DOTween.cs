// Stand-in for the tween library (DG.Tweening): tweens of floats and vectors with eases, ids,
// links, and sequences, advanced by the stand-in engine's player loop. A tweener reads its start
// value on its first update, as the library does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Linear and OutSine are worked out as named; OutQuad is the default for the rest.</summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal object id;
        internal GameObject link;
        internal bool paused, killed, completed, nested;

        public object target { get; internal set; }

        internal float Eased(float t)
        {
            t = duration <= 0 ? 1 : Mathf.Clamp(t / duration, 0, 1);
            // The library gives InSine, InOutSine, InQuad and InOutQuad curves of their own; in
            // this stub they all move as OutQuad does.
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        /// <summary>Sets what the tween drives to its state at the given time from its start.</summary>
        internal abstract void Goto(float time);

        internal void Advance(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            Goto(elapsed);
            completed = elapsed >= duration;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<object> getter;
        private object start, end;
        private readonly Func<object, object, float, object> lerp;
        private readonly Action<object> setter;

        internal Tweener(Func<object> getter, Action<object> setter, object end, float duration, Func<object, object, float, object> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Goto(float time)
        {
            start ??= getter();
            setter(lerp(start, end, Eased(time)));
        }

        /// <summary>
        /// The library rewinds a tween when its end value changes; this stub keeps the elapsed time
        /// and the start value already read, so the tween heads for the new end from where it is.
        /// </summary>
        public Tweener ChangeEndValue(object newEndValue, float newDuration = -1)
        {
            end = newEndValue;
            if (newDuration > 0)
            {
                duration = newDuration;
            }
            return this;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, Action callback)> items = new List<(float, Tween, Action)>();
        private float lastStart;

        public Sequence Append(Tween tween) => Insert(duration, tween);

        public Sequence Join(Tween tween) => Insert(lastStart, tween);

        public Sequence AppendCallback(Action callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        private Sequence Insert(float at, Tween tween)
        {
            tween.nested = true;
            items.Add((at, tween, null));
            lastStart = at;
            duration = Math.Max(duration, at + tween.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, callback) = items[i];
                if (time < at)
                {
                    continue;
                }
                if (tween != null && !tween.completed)
                {
                    tween.Advance(time - at - tween.elapsed);
                }
                else if (callback != null && fired.Add(i))
                {
                    callback();
                }
            }
        }

        private readonly HashSet<int> fired = new HashSet<int>();
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Add(new Tweener(() => getter(), x => setter((float)x), endValue, duration, (a, b, t) => (float)a + ((float)b - (float)a) * t));

        internal static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, object target) =>
            Add(new Tweener(() => getter(), x => setter((Vector3)x), endValue, duration, (a, b, t) => (Vector3)a + ((Vector3)b - (Vector3)a) * t) { target = target });

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Kills the tweens whose id or target is the given one; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = tweens.Where(x => !x.killed && (Equals(x.id, targetOrId) || Equals(x.target, targetOrId))).ToList();
            found.ForEach(x => x.Kill(complete));
            return found.Count;
        }

        /// <summary>
        /// The library's KillAll marks each tween killed; this stub only empties the list, so
        /// IsPlaying on a kept reference can still report true.
        /// </summary>
        internal static void KillAll() => tweens.Clear();

        internal static void Advance(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.link is GameObject link && link == null)
                {
                    tween.killed = true;
                }
                if (!tween.killed && !tween.paused && !tween.nested && !tween.completed)
                {
                    tween.Advance(deltaTime);
                }
            }
            tweens.RemoveAll(x => x.killed || x.completed);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
            {
                return;
            }
            if (complete)
            {
                t.Complete();
            }
            t.killed = true;
        }

        public static void Complete(this Tween t)
        {
            if (t != null && !t.killed && !t.completed)
            {
                t.Advance(t.duration - t.elapsed);
            }
        }

        public static void Pause(this Tween t)
        {
            if (t != null)
            {
                t.paused = true;
            }
        }

        public static bool IsPlaying(this Tween t) => t != null && !t.killed && !t.paused && !t.completed;
        public static bool IsComplete(this Tween t) => t != null && t.completed;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        /// <summary>The tween is killed when the game object is destroyed.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.link = gameObject;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMove, while the library rounds the
        /// moved values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.position, x => target.position = x, endValue, duration, target);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration, target);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var tween = DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration);
            tween.target = target;
            return tween;
        }
    }
}
