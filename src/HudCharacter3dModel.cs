using UnityEngine;

/// <summary>
/// 3D preview of a character or pet shown behind the menus.
/// </summary>
public class HudCharacter3dModel : MonoBehaviour
{
    public static HudCharacter3dModel _this;

    private void Awake()
    {
        _this = this;
    }

    public void InitModel(int charIndex, int skin = 0)
    {
    }

    public void InitPetModel(int petIndex)
    {
    }

    public void OffLight()
    {
    }

    public void DestroyModel()
    {
    }
}
