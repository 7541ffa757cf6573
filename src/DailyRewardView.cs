using UnityEngine;

/// <summary>
/// Full-screen view of the daily reward calendar.
/// </summary>
public class DailyRewardView : MonoBehaviour
{
    public void OnButtonExit()
    {
    }
}
