using UnityEngine;

/// <summary>
/// The quest lines shown in the run and on the challenge screen.
/// </summary>
public class QuestHudManager : MonoBehaviour
{
    public QuestHud[] listQuestHud;

    public void InitText(bool isPause)
    {
    }

    public void InitTextCompete()
    {
    }
}
