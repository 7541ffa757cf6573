using UnityEngine;

/// <summary>
/// House-ad button on the right menu panel.
/// </summary>
public class HudWeldeNexAds : MonoBehaviour
{
    public void Init(bool loadAsync)
    {
    }

    public void InHud(float delay)
    {
    }
}
