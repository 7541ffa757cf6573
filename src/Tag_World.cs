using UnityEngine;

/// <summary>
/// World page of the character shop.
/// </summary>
public class Tag_World : MonoBehaviour
{
    public void Load()
    {
    }
}
