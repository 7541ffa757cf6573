using UnityEngine;

/// <summary>
/// Test popup for the ad service.
/// </summary>
public class HudTestAds : MonoBehaviour
{
    public void OpenPopup()
    {
        gameObject.SetActive(true);
    }
}
