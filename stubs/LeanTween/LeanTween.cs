// Stand-in for LeanTween (global LeanTween, LTDescr, LeanTweenType): small working tween replacement, not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeanTween's own LeanTweenType has many more curves, such as easeOutBack; only these five exist
/// here.
/// </summary>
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
    private readonly List<StandInTween> _tweens = new List<StandInTween>();

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = 0;
        return new LTDescr(canvasGroup, time, () => from = canvasGroup.alpha, e => canvasGroup.alpha = from + (to - from) * e);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return new LTDescr(gameObject, time, () => from = gameObject.transform.localScale, e =>
        {
            gameObject.transform.localScale = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
        });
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
        return descr;
    }

    /// Stops every tween on the object or on one of its components, without their OnComplete.
    public static void cancel(GameObject gameObject)
    {
        if (_instance != null)
        {
            _instance._tweens.ForEach(t => t.Done |= t.Target == gameObject || t.Target is Component c && c.gameObject == gameObject);
        }
    }

    /// <summary>
    /// LeanTween keeps a fixed pool of tween slots and reports an error when it is full; this list
    /// grows without limit.
    /// </summary>
    internal static void Add(StandInTween tween)
    {
        Hidden.Get(ref _instance, "~LeanTween")._tweens.Add(tween);
    }

    private void Update()
    {
        StandInTween.StepAll(_tweens);
    }
}

/// One LeanTween tween: target, time, easing and callbacks.
public class LTDescr
{
    private readonly StandInTween _core;
    internal Action<float> _onUpdate;

    internal LTDescr(UnityEngine.Object target, float time, Action begin, Action<float> apply)
    {
        _core = new StandInTween("LeanTween onComplete", target, time, Curve(LeanTweenType.linear), begin, apply);
        LeanTween.Add(_core);
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        _core.Ease = Curve(easeType);
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _core.OnComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        _onUpdate = onUpdate;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        _core.Unscaled = useEstimatedTime;
        return this;
    }

    private static Func<float, float> Curve(LeanTweenType easeType)
    {
        switch (easeType)
        {
            case LeanTweenType.easeInOutQuad: return Easing.InOutQuad;
            case LeanTweenType.easeInQuart: return Easing.InQuart;
            case LeanTweenType.easeOutQuad: return Easing.OutQuad;
            case LeanTweenType.easeOutQuart: return Easing.OutQuart;
            default: return t => t;
        }
    }
}
