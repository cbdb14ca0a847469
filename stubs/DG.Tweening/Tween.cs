// Stand-in for DOTween's Tween, Tweener, Ease and the tween-settings chain methods (this project's tween stand-in; see README).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        OutQuad,
        OutBack,
        OutExpo
    }

    public abstract class Tween
    {
        internal Object target;        // when set, the tween dies with it
        internal bool hasTarget;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal bool started;
        internal bool killed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        // Stops the tween where it is, without its OnComplete.
        public void Kill()
        {
            killed = true;
        }

        // Reads the start value (first step after the delay) and writes an eased 0..1 progress.
        internal abstract void Begin();

        internal abstract void Apply(float eased);

        // Advances by dt seconds; returns false once the tween is over.
        internal bool Step(float dt)
        {
            if (killed)
            {
                return false;
            }
            if (hasTarget && target == null)
            {
                killed = true;
                return false;
            }
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f)
                {
                    return true;
                }
                dt = -delay;
                delay = 0f;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Min(1f, elapsed / duration);
            Apply(Evaluate(ease, t));
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (t >= 1f && !killed)
            {
                killed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            return !killed;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    // Overshoots a little past the end, then settles.
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    // A tween of one value between a start read at its first step and an end value.
    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin()
        {
            begin();
        }

        internal override void Apply(float eased)
        {
            apply(eased);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // True: runs on unscaled time, so it goes on while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
