using UnityEngine;

/// <summary>
/// Materials of the track and decor, chosen by the lowercase name of the model, and the models a
/// world swaps for others.
/// </summary>
public class TextureManager : MonoBehaviour
{
    public enum WorldMap
    {
        Mars_Map,
        Jungle_Map
    }

    public static TextureManager Instance;

    public Material _materialIslandHold;
    public Material _materialIsland;
    public Material _materialLeafAlpha;
    public Material _materialMountain;
    public Material _materialDecor;
    public Material _materialPortal;
    public Material _materialPlatform;

    // A model name containing one of these parts gets that material.
    public string[] _listIslandHold = { "islandhold" };
    public string[] _listIsland = { "island" };
    public string[] _listLeafAlpha = { "leaf", "tree" };
    public string[] _listMountain = { "mountain" };

    // _listReplaceTo[i] is used in place of the model named like _listReplaceFrom[i].
    public GameObject[] _listReplaceFrom;
    public GameObject[] _listReplaceTo;

    void Awake()
    {
        Instance = this;
    }

    bool HasPart(string[] list, string prefabName)
    {
        foreach (string part in list)
        {
            if (prefabName.Contains(part))
            {
                return true;
            }
        }
        return false;
    }

    public bool HasUseIslandHold(string prefabName)
    {
        return HasPart(_listIslandHold, prefabName);
    }

    public bool HasUseIsland(string prefabName)
    {
        return HasPart(_listIsland, prefabName);
    }

    public bool HasUseLeafAlpha(string prefabName)
    {
        return HasPart(_listLeafAlpha, prefabName);
    }

    public bool HasUseMountain(string prefabName)
    {
        return HasPart(_listMountain, prefabName);
    }

    public Material GetMaterialIslandHold()
    {
        return _materialIslandHold;
    }

    public Material GetMaterialIsland()
    {
        return _materialIsland;
    }

    public Material GetMaterialLeafAlpha()
    {
        return _materialLeafAlpha;
    }

    public Material GetMaterialMountain()
    {
        return _materialMountain;
    }

    public Material GetMaterialDecor()
    {
        return _materialDecor;
    }

    public Material GetMaterialPortal()
    {
        return _materialPortal;
    }

    public Material GetMaterialPlatform()
    {
        return _materialPlatform;
    }

    /// <summary>
    /// The model to use in place of model, or null when it is not replaced.
    /// </summary>
    public GameObject HasReplaceObject(GameObject model)
    {
        for (int i = 0; i < _listReplaceFrom.Length && i < _listReplaceTo.Length; i++)
        {
            if (_listReplaceFrom[i] != null && _listReplaceFrom[i].name == model.name)
            {
                return _listReplaceTo[i];
            }
        }
        return null;
    }
}
