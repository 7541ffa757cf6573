using UnityEngine;

/// <summary>
/// Relic pictures shown over the character in the shop; all hidden until a relic is shown.
/// </summary>
public class RelicHudObject : MonoBehaviour
{
    public static RelicHudObject _this;
    public GameObject[] _listTexture;

    void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        SetOffAllTexture();
    }

    public void SetOffAllTexture()
    {
        foreach (GameObject texture in _listTexture)
        {
            texture.SetActive(false);
        }
    }
}
