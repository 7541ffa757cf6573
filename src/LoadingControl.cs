using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading screen of the start: keeps the percent reached by the loading states, shows it on the bar and hides at 100 %.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    public static LoadingControl Instance;

    public float _barWidth = 600f;
    [HideInInspector]
    public int _percent;

    RectTransform _bar;
    Text _textPercent;
    CanvasGroup _canvasGroup;

    void Awake()
    {
        Instance = this;
        _percent = 0;
        _bar = transform.Find("Bar") as RectTransform;
        _textPercent = GetComponentInChildren<Text>();
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void AddStatePercent(int percent, bool updateView)
    {
        _percent = percent;
        Debug.Log("Loading " + _percent + "%");
        if (updateView)
        {
            UpdateView();
        }
    }

    void UpdateView()
    {
        if (_bar != null)
        {
            _bar.sizeDelta = new Vector2(_barWidth * _percent / 100f, _bar.sizeDelta.y);
        }
        if (_textPercent != null)
        {
            _textPercent.text = _percent + "%";
        }
        if (_canvasGroup != null)
        {
            _canvasGroup.alpha = _percent >= 100 ? 0f : 1f;
            _canvasGroup.interactable = _percent < 100;
        }
    }
}
