/*
 * Shows the overlay at once and times its in and out phases in unscaled time, so a time scale of
 * zero does not stall them. _isLoading tells callers a phase is still running. Each call stops the
 * routine before it, so only the latest phase completes.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small loading overlay: _isLoading stays true while the overlay is coming in or going out (unscaled time).
/// </summary>
public class LoadingMini : MonoBehaviour
{
    public static LoadingMini Instance;

    public float _timeOut = 0.3f;
    [HideInInspector]
    public bool _isLoading;
    [HideInInspector]
    public bool _isShow;

    CanvasGroup _canvasGroup;
    Coroutine _routine;

    void Awake()
    {
        Instance = this;
        _isLoading = false;
        _isShow = false;
        _canvasGroup = GetComponent<CanvasGroup>();
        SetAlpha(0f);
    }

    public void SetInLoading(float delay = 0, Action onComplete = null)
    {
        // Stopping the older routine here keeps a pending SetOutLoading from hiding an overlay
        // that has just been shown again.
        StopRoutine();
        _isShow = true;
        _isLoading = true;
        SetAlpha(1f);
        _routine = StartCoroutine(WaitLoading(delay, onComplete));
    }

    public void SetOutLoading()
    {
        StopRoutine();
        // When the overlay is not shown there is nothing to hide, so loading ends at once without
        // a wait.
        if (!_isShow)
        {
            _isLoading = false;
            return;
        }
        _isShow = false;
        _isLoading = true;
        // The overlay stays fully visible for _timeOut seconds (0.3 by default), then hides.
        _routine = StartCoroutine(WaitLoading(_timeOut, () => SetAlpha(0f)));
    }

    IEnumerator WaitLoading(float time, Action onComplete)
    {
        yield return new WaitForSecondsRealtime(time);
        _isLoading = false;
        _routine = null;
        if (onComplete != null)
        {
            onComplete();
        }
    }

    void StopRoutine()
    {
        if (_routine != null)
        {
            StopCoroutine(_routine);
            _routine = null;
        }
    }

    void SetAlpha(float alpha)
    {
        if (_canvasGroup != null)
        {
            _canvasGroup.alpha = alpha;
            _canvasGroup.interactable = alpha > 0f;
        }
    }
}
