// Stand-in for DOTween's shortcut extensions on Transform and CanvasGroup (this project's tween stand-in; see README).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => from = target.localScale,
                e => target.localScale = from + (endValue - from) * e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// DOTween's DOMove, DOLocalMove and DOLocalMoveY also take an optional snapping flag that
        /// rounds values to whole numbers. This stub has no such flag.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => from = target.position,
                e => target.position = from + (endValue - from) * e));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => from = target.localPosition,
                e => target.localPosition = from + (endValue - from) * e));
        }

        // Moves only the local y; x and z are left as they are at each step.
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration,
                () => from = target.localPosition.y,
                e =>
                {
                    Vector3 p = target.localPosition;
                    p.y = from + (endValue - from) * e;
                    target.localPosition = p;
                }));
        }

        // Turns to the given euler angles, each axis the short way round.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // DOTween's DORotate also takes a RotateMode argument, Fast by default. This stub
            // takes none, so no other mode can be asked for.
            Vector3 from = Vector3.zero;
            Vector3 change = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    from = target.eulerAngles;
                    change = new Vector3(ShortWay(from.x, endValue.x),
                        ShortWay(from.y, endValue.y), ShortWay(from.z, endValue.z));
                },
                e => target.rotation = Quaternion.Euler(from + change * e)));
        }

        // The signed turn from a to b in degrees, within -180..180.
        static float ShortWay(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration,
                () => from = target.alpha,
                e => target.alpha = from + (endValue - from) * e));
        }
    }
}
