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
        _model = NewModel("Character_" + charIndex + "_" + skin, transform);
        _light.SetActive(true);
    }

    public void InitPetModel(int petIndex)
    {
        Destroy(_petModel);
        _petModel = NewPetModel(petIndex, transform);
        _light.SetActive(true);
    }

    /// <summary>A pet's model (a blank placeholder) under <paramref name="parent"/>: the menu's and the runner's.</summary>
    public static GameObject NewPetModel(int petIndex, Transform parent)
    {
        return NewModel("Pet_" + petIndex, parent);
    }

    static GameObject NewModel(string name, Transform parent)
    {
        GameObject model = new GameObject(name);
        model.transform.SetParent(parent, false);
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
