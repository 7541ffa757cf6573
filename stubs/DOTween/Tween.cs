// Stand-in for DOTween's core types in DG.Tweening (small working tween replacement, not the real library).
using System;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad,
        OutQuart,
        OutBack
    }

    public delegate void TweenCallback();

    /// Delay, duration, easing and completion of one tween; advanced each frame by DOTweenComponent.
    public abstract class Tween
    {
        internal StandInTween _core;
    }

    /// A tween of one value on one target, built by the DO* shortcuts.
    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            _core = new StandInTween("DOTween OnComplete", target, duration, Curve(Ease.OutQuad), begin, apply);
            DOTweenComponent.Add(_core);
        }

        internal static Func<float, float> Curve(Ease ease)
        {
            switch (ease)
            {
                case Ease.InOutQuad: return Easing.InOutQuad;
                case Ease.OutQuad: return Easing.OutQuad;
                case Ease.OutQuart: return Easing.OutQuart;
                case Ease.OutBack: return Easing.OutBack;
                default: return t => t;
            }
        }
    }
}
