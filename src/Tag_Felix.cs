using UnityEngine;

/// <summary>
/// Pet (Felix) page of the character shop.
/// </summary>
public class Tag_Felix : MonoBehaviour
{
    public void Load()
    {
        HudPetShop.Instance.InitIn();
    }
}
