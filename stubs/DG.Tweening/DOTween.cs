// Stand-in for DOTween's DOTween class and its per-frame runner (this project's tween stand-in; see README).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Add(new Tweener(null, duration,
                () => from = getter(),
                e => setter(from + (endValue - from) * e)));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Add(new Tweener(null, duration,
                () => from = getter(),
                e => setter((int)Math.Round(from + (endValue - from) * (double)e))));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            // The runner is made on demand, and made again if it was destroyed.
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        // One frame: steps the tweens that exist at its start; ones added meanwhile start next frame.
        internal static void Update(float scaledDt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                try
                {
                    t.Step(t.unscaled ? unscaledDt : scaledDt);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void RunnerDestroyed(TweenRunner r)
        {
            if (ReferenceEquals(runner, r))
            {
                runner = null;
                tweens.Clear();
            }
        }
    }

    // Hidden runner that steps all tweens each frame; its loss drops every tween.
    internal class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }

        void OnDestroy()
        {
            DOTween.RunnerDestroyed(this);
        }
    }
}
