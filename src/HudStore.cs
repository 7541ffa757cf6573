using UnityEngine;

/// <summary>
/// Store panel of the in-app purchases.
/// </summary>
public class HudStore : MonoBehaviour
{
    public static HudStore Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LoadInfoStore()
    {
    }
}
