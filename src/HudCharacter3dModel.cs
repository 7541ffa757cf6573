using UnityEngine;

/// <summary>
/// 3D preview of a character or pet shown behind the menus, lit while a menu shows it.
/// </summary>
public class HudCharacter3dModel : MonoBehaviour
{
    public static HudCharacter3dModel _this;

    public GameObject _light;
    [HideInInspector]
    public GameObject _model;
    [HideInInspector]
    public GameObject _petModel;

    private void Awake()
    {
        _this = this;
        _light.SetActive(false);
    }

    /// <summary>Replaces the previewed character (and drops its pet).</summary>
    public void InitModel(int charIndex, int skin = 0)
    {
        DestroyModel();
        _model = NewModel("Character_" + charIndex + "_" + skin);
    }

    public void InitPetModel(int petIndex)
    {
        Destroy(_petModel);
        _petModel = NewModel("Pet_" + petIndex);
    }

    GameObject NewModel(string name)
    {
        GameObject model = new GameObject(name);
        model.transform.SetParent(transform, false);
        _light.SetActive(true);
        return model;
    }

    public void OffLight()
    {
        _light.SetActive(false);
    }

    public void DestroyModel()
    {
        Destroy(_model);
        Destroy(_petModel);
    }
}
