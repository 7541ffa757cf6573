// Stand-in only (no Unity counterpart): the tween stepping and the hidden updater objects shared by the DOTween, LeanTween, Facebook and Firebase stand-ins (internal).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// One eased change on a target: waits out the delay, calls begin on its first step, then apply(eased ratio) each frame until done.
    internal sealed class StandInTween
    {
        readonly Object _target;
        readonly float _duration;
        readonly Action _begin;
        readonly Action<float> _apply;
        readonly string _library;
        float _elapsed;
        bool _started;
        internal float Delay;
        internal bool Unscaled;
        internal Func<float, float> Ease;
        internal Action OnComplete;
        internal bool Done;
        internal Object Target { get { return _target; } }

        internal StandInTween(string library, Object target, float duration, Func<float, float> ease, Action begin, Action<float> apply)
        {
            _library = library;
            _target = target;
            _duration = duration;
            Ease = ease;
            _begin = begin;
            _apply = apply;
        }

        // Steps each unfinished tween once and drops the finished ones.
        internal static void StepAll(List<StandInTween> tweens)
        {
            foreach (StandInTween t in tweens.ToArray())
                if (!t.Done) t.Step();
            tweens.RemoveAll(t => t.Done);
        }

        void Step()
        {
            if (_target == null)
            {
                Done = true;
                return;
            }
            float dt = Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (Delay > 0)
            {
                Delay -= dt;
                if (Delay > 0) return;
                dt = -Delay;
                Delay = 0;
            }
            if (!_started)
            {
                _started = true;
                _begin();
            }
            _elapsed += dt;
            float t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
            _apply(Ease(t));
            if (t < 1) return;
            Done = true;
            try
            {
                OnComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(_library + ": " + e);
            }
        }
    }

    /// The easing curves of the tween stand-ins, on a 0..1 ratio.
    internal static class Easing
    {
        internal static float InOutQuad(float t) { return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2; }
        internal static float OutQuad(float t) { return 1 - (1 - t) * (1 - t); }
        internal static float InQuart(float t) { return t * t * t * t; }
        internal static float OutQuart(float t) { return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t); }

        internal static float OutBack(float t)
        {
            const float c1 = 1.70158f;
            return 1 + (c1 + 1) * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
        }
    }

    /// The hidden, never-destroyed object a library makes on first use.
    internal static class Hidden
    {
        internal static T Get<T>(ref T instance, string name) where T : MonoBehaviour
        {
            if (instance == null)
            {
                GameObject go = new GameObject(name);
                instance = go.AddComponent<T>();
                Object.DontDestroyOnLoad(go);
            }
            return instance;
        }
    }
}
