using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of track and decor models by name; an inactive pooled object is free for reuse.
/// </summary>
public class RoadPoolManager : MonoBehaviour
{
    public static RoadPoolManager instance;
    Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns a free (inactive) object of that name, making one from prefab when none is free;
    /// null when there is none and no prefab. The caller activates and places it.
    /// </summary>
    public GameObject getPoolObject(string name, GameObject prefab)
    {
        List<GameObject> list;
        if (!_pool.TryGetValue(name, out list))
        {
            list = new List<GameObject>();
            _pool.Add(name, list);
        }
        list.RemoveAll(obj => obj == null);
        foreach (GameObject obj in list)
        {
            if (!obj.activeSelf)
            {
                return obj;
            }
        }
        if (prefab == null)
        {
            return null;
        }
        GameObject newObj = Instantiate(prefab, transform);
        newObj.name = name;
        newObj.SetActive(false);
        list.Add(newObj);
        return newObj;
    }
}
