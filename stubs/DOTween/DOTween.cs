// Stand-in for DOTween (not served): DOTween.To/Kill/IsTweening, Tweener and its settings, Ease; tweens advance on each engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only OutQuad exists here, whereas DOTween's Ease has many curves.
    /// </summary>
    public enum Ease
    {
        OutQuad
    }

    public class Tweener
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal float startValue;
        internal bool startValueSet;
        internal float endValue;
        internal float duration;
        internal float delay;
        internal object target;
        internal Action onComplete;
        internal float elapsed;
        internal bool killed;

        // the tween starts from this value (not from the getter) and, when newDuration > 0, lasts that long
        public Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            // Elapsed time is kept as it is, whereas DOTween's ChangeStartValue also rewinds the
            // tween.
            startValue = Convert.ToSingle(newStartValue);
            startValueSet = true;
            if (newDuration > 0)
            {
                duration = newDuration;
            }
            return this;
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return;
            }
            if (!startValueSet)
            {
                startValue = getter();
                startValueSet = true;
            }
            float t = duration > 0 ? Math.Min((elapsed - delay) / duration, 1f) : 1f;
            // OutQuad (DOTween's default ease and the one the game sets)
            float k = t * (2 - t);
            setter(startValue + (endValue - startValue) * k);
            if (t >= 1f && !killed)
            {
                killed = true;
                DOTween.tweens.Remove(this);
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        static DOTween()
        {
            Engine.OnFrame += Update;
            Engine.OnReset += tweens.Clear;
        }

        // tweens a float from the getter's value (read when the tween starts) to endValue over duration seconds
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            Tweener t = new Tweener();
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.duration = duration;
            tweens.Add(t);
            return t;
        }

        // kills the tweens whose target is targetOrId (with complete, first sets their end value and calls OnComplete); returns how many
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (Equals(t.target, targetOrId))
                {
                    if (complete)
                    {
                        t.Advance(t.delay + t.duration);
                    }
                    t.killed = true;
                    tweens.Remove(t);
                    count++;
                }
            }
            return count;
        }

        public static bool IsTweening(object targetOrId)
        {
            if (targetOrId == null)
            {
                return false;
            }
            foreach (Tweener t in tweens)
            {
                if (Equals(t.target, targetOrId))
                {
                    return true;
                }
            }
            return false;
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.killed)
                {
                    t.Advance(dt);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetTarget(this Tweener t, object target)
        {
            t.target = target;
            return t;
        }

        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            // The ease is ignored here: Advance always applies OutQuad, whereas DOTween uses the
            // ease given.
            return t;
        }

        public static Tweener SetDelay(this Tweener t, float delay)
        {
            t.delay = delay;
            return t;
        }

        public static Tweener OnComplete(this Tweener t, Action action)
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // tweens the camera's orthographicSize; the camera is the tween's target
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return DOTween.To(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration).SetTarget(target);
        }
    }
}
