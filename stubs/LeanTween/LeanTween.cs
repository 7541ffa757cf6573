// Stand-in for LeanTween (global LeanTween, LTDescr, LeanTweenType): small working tween replacement, not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInOutQuad,
    easeInQuart,
    easeOutQuad,
    easeOutQuart
}

/// The hidden object that advances every LTDescr each frame; the static calls start tweens.
public class LeanTween : MonoBehaviour
{
    private static LeanTween _instance;
    private readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = 0;
        return Add(new LTDescr(canvasGroup, time, () => from = canvasGroup.alpha, e => canvasGroup.alpha = from + (to - from) * e));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(new LTDescr(gameObject, time, () => from = gameObject.transform.localScale, e =>
        {
            gameObject.transform.localScale = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        }));
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr descr = null;
        descr = new LTDescr(gameObject, time, () => { }, e =>
        {
            if (descr._onUpdate != null)
            {
                descr._onUpdate(from + (to - from) * e);
            }
        });
        return Add(descr);
    }

    private static LTDescr Add(LTDescr descr)
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("~LeanTween");
            _instance = go.AddComponent<LeanTween>();
            DontDestroyOnLoad(go);
        }
        _instance._tweens.Add(descr);
        return descr;
    }

    private void Update()
    {
        List<LTDescr> tweens = new List<LTDescr>(_tweens);
        for (int i = 0; i < tweens.Count; i++)
        {
            if (!tweens[i]._done)
            {
                tweens[i].Step();
            }
        }
        _tweens.RemoveAll(t => t._done);
    }
}

/// One LeanTween tween: target, time, easing and callbacks.
public class LTDescr
{
    private readonly UnityEngine.Object _target;
    private readonly float _time;
    private readonly Action _begin;
    private readonly Action<float> _apply;
    private LeanTweenType _easeType = LeanTweenType.linear;
    private bool _useEstimatedTime;
    private bool _started;
    private float _passed;
    private Action _onComplete;
    internal Action<float> _onUpdate;
    internal bool _done;

    internal LTDescr(UnityEngine.Object target, float time, Action begin, Action<float> apply)
    {
        _target = target;
        _time = time;
        _begin = begin;
        _apply = apply;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        _easeType = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        _onUpdate = onUpdate;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        _useEstimatedTime = useEstimatedTime;
        return this;
    }

    internal void Step()
    {
        if (_target == null)
        {
            _done = true;
            return;
        }
        if (!_started)
        {
            _started = true;
            _begin();
        }
        _passed += _useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = _time <= 0 ? 1 : Mathf.Clamp01(_passed / _time);
        _apply(Ease(_easeType, t));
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
                    Debug.LogError("LeanTween onComplete: " + e);
                }
            }
        }
    }

    private static float Ease(LeanTweenType easeType, float t)
    {
        switch (easeType)
        {
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
            case LeanTweenType.easeInQuart:
                return t * t * t * t;
            case LeanTweenType.easeOutQuad:
                return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeOutQuart:
                return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
            default:
                return t;
        }
    }
}
