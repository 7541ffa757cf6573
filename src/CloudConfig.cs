using UnityEngine;

/// <summary>
/// Cloud layer of each world: _listCloud[(int)world] is shown, the others hidden.
/// </summary>
public class CloudConfig : MonoBehaviour
{
    public static CloudConfig Instance;
    public GameObject[] _listCloud;
    [HideInInspector]
    public TextureManager.WorldMap _currentMap;

    void Awake()
    {
        Instance = this;
    }

    public void SwitchMap(TextureManager.WorldMap map)
    {
        _currentMap = map;
        Pine.Util.StaticFunction.ShowOnly(_listCloud, (int)map);
    }
}
