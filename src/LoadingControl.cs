using UnityEngine;

/// <summary>
/// Loading screen of the start: keeps the percent reached by the loading states and hides at 100 %.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    public static LoadingControl Instance;

    [HideInInspector]
    public int _percent;

    CanvasGroup _canvasGroup;

    void Awake()
    {
        Instance = this;
        _percent = 0;
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void AddStatePercent(int percent, bool updateView)
    {
        _percent = percent;
        Debug.Log("Loading " + _percent + "%");
        if (updateView)
        {
            _canvasGroup.alpha = _percent >= 100 ? 0f : 1f;
            _canvasGroup.interactable = _percent < 100;
        }
    }
}
