using UnityEngine;

/// <summary>
/// Dancer page of the character shop.
/// </summary>
public class Tag_Dancer : MonoBehaviour
{
    public void Load()
    {
        HudDancer.Instance.InitIn();
    }
}
