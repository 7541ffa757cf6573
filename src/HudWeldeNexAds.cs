using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// House-ad button on the right menu panel, showing the ad service's icon.
/// </summary>
public class HudWeldeNexAds : MonoBehaviour
{
    public Image _icon;

    public void Init(bool loadAsync)
    {
        GameManagerConrol.Instance.SetIcon(_icon);
    }

    public void InHud(float delay)
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        canvas.alpha = 0f;
        canvas.DOFade(1f, 0.5f).SetDelay(delay);
    }
}
