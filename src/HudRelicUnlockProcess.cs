using UnityEngine;

/// <summary>
/// Relic unlock progress shown during a run.
/// </summary>
public class HudRelicUnlockProcess : MonoBehaviour
{
    public static HudRelicUnlockProcess Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void SetAppearRelicUnlock()
    {
    }

    public void SetRunOutRelicUnlock()
    {
    }
}
