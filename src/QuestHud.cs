using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One quest line of a QuestHudManager.
/// </summary>
public class QuestHud : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Text _text;

    [HideInInspector]
    public float CurrentLocalY;
}
