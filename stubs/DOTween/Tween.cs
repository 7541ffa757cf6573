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
        internal float _delay;
        internal float _duration;
        internal float _elapsed;
        internal Ease _ease = Ease.OutQuad;
        internal bool _isIndependentUpdate;
        internal bool _started;
        internal bool _done;
        internal TweenCallback _onComplete;

        internal abstract bool IsTargetAlive();
        internal abstract void Begin();
        internal abstract void Apply(float easedRatio);

        internal void Step()
        {
            if (!IsTargetAlive())
            {
                _done = true;
                return;
            }
            float dt = _isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (_delay > 0)
            {
                _delay -= dt;
                if (_delay > 0)
                {
                    return;
                }
                dt = -_delay;
                _delay = 0;
            }
            if (!_started)
            {
                _started = true;
                Begin();
            }
            _elapsed += dt;
            float t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
            Apply(Evaluate(_ease, t));
            if (t >= 1)
            {
                _done = true;
                if (_onComplete != null)
                {
                    try
                    {
                        _onComplete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("DOTween OnComplete: " + e);
                    }
                }
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.OutQuart:
                    return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
                case Ease.OutBack:
                    const float c1 = 1.70158f;
                    return 1 + (c1 + 1) * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
                default:
                    return t;
            }
        }
    }

    /// A tween of one value on one target, built by the DO* shortcuts.
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
            DOTweenComponent.Add(this);
        }

        internal override bool IsTargetAlive()
        {
            return _target != null;
        }

        internal override void Begin()
        {
            _begin();
        }

        internal override void Apply(float easedRatio)
        {
            _apply(easedRatio);
        }
    }
}
