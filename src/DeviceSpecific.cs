using UnityEngine;

/// <summary>
/// Device layout checks: a screen longer than twice its width is treated as a notched (iPhone X style) screen.
/// </summary>
public static class DeviceSpecific
{
    public static bool IphoneX()
    {
        float shortSide = Mathf.Min(Screen.width, Screen.height);
        float longSide = Mathf.Max(Screen.width, Screen.height);
        if (shortSide <= 0)
        {
            return false;
        }
        return longSide / shortSide > 2f;
    }
}
