/*
 * Loops a tap hint: a hand icon presses in and out while a circle grows and fades behind it, and
 * the circle tween's completion starts the next pass. All timings use unscaled time, so the hint
 * keeps moving while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimHint : MonoBehaviour
{

    public RectTransform _circle, _hand;
    // Use this for initialization
    void OnEnable()
    {
        this.StartCoroutine(PlayAnim());
    }
    private void OnDisable()
    {
        StopAllCoroutines();
        // The circle's tween would start the animation again beside the one OnEnable starts.
        LeanTween.cancel(_circle.gameObject);
    }

    /// <summary>
    /// One pass lasts about 1 s. The hand shrinks to 0.8 over the first 0.5 s and returns to 1 by
    /// 1.0 s. The circle starts at 0.3 s and reaches 1.3 by 1.0 s. It fades from 0.4 s to 0.8 s.
    /// </summary>
    IEnumerator PlayAnim()
    {
        float time = 0.5f;

        _circle.GetComponent<CanvasGroup>().alpha = 1;
        _circle.transform.localScale = Vector3.zero;
        LeanTween.scale(_hand.gameObject, new Vector3(0.8f, 0.8f, 0.8f), time).setEase(LeanTweenType.easeInQuart).setUseEstimatedTime(true).setOnComplete(() => {
            LeanTween.scale(_hand.gameObject, new Vector3(1f, 1f, 1f), time).setEase(LeanTweenType.easeOutQuart).setUseEstimatedTime(true);

        });
        yield return new WaitForSecondsRealtime(0.3f);
        LeanTween.scale(_circle.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.7f).setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setOnComplete(() => {
            if (gameObject.activeInHierarchy)
            {
                this.StartCoroutine(PlayAnim());
            }

        });
        yield return new WaitForSecondsRealtime(0.1f);

        LeanTween.alphaCanvas(_circle.GetComponent<CanvasGroup>(), 0, 0.4f).setEase(LeanTweenType.easeInQuart).setUseEstimatedTime(true);

    }



    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
