using UnityEngine;

/// <summary>
/// Boost page of the character shop.
/// </summary>
public class Tag_Boost : MonoBehaviour
{
    public void Load()
    {
    }
}
