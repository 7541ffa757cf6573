using UnityEngine;

/// <summary>
/// One quest line of a QuestHudManager.
/// </summary>
public class QuestHud : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    [HideInInspector]
    public float CurrentLocalY;
}
