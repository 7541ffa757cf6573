// Stand-in for DOTween's shortcut and settings extension methods (DOTweenModuleUI, ShortcutExtensions, TweenSettingsExtensions).
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The library's DOAnchorPos, DOAnchorPosY and DOLocalMoveY also take a snapping flag; these
    /// overloads have none.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration, () => start = target.anchoredPosition, e =>
            {
                target.anchoredPosition = new Vector2(TweenMath.Lerp(start.x, endValue.x, e), TweenMath.Lerp(start.y, endValue.y, e));
            });
        }

        /// <summary>
        /// In DOTween, snapping set to true rounds the tweened value to whole numbers; this stub
        /// ignores the flag.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.anchoredPosition.x, e =>
            {
                Vector2 pos = target.anchoredPosition;
                pos.x = TweenMath.Lerp(start, endValue, e);
                target.anchoredPosition = pos;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.anchoredPosition.y, e =>
            {
                Vector2 pos = target.anchoredPosition;
                pos.y = TweenMath.Lerp(start, endValue, e);
                target.anchoredPosition = pos;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.alpha, e =>
            {
                target.alpha = TweenMath.Lerp(start, endValue, e);
            });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = target.localPosition.y, e =>
            {
                Vector3 pos = target.localPosition;
                pos.y = TweenMath.Lerp(start, endValue, e);
                target.localPosition = pos;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale, e =>
            {
                target.localScale = new Vector3(TweenMath.Lerp(start.x, endValue.x, e), TweenMath.Lerp(start.y, endValue.y, e), TweenMath.Lerp(start.z, endValue.z, e));
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._core.OnComplete = action == null ? null : new Action(action);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._core.Delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._core.Ease = Tweener.Curve(ease);
            return t;
        }
    }

    internal static class TweenMath
    {
        internal static float Lerp(float from, float to, float ratio)
        {
            return from + (to - from) * ratio;
        }
    }
}
