using System.Collections.Generic;
using Newtonsoft.Json;
using Tile;
using UnityEngine;

/// <summary>
/// Builds the road of the current world ahead of the character, for a normal run or a special
/// event run, and gives the passed segments back to the pool.
/// </summary>
public class SegmentManager : MonoBehaviour
{
    /// <summary>
    /// Road layout of a world (Data/Road/&lt;world&gt;): the first segment and the ones picked after it.
    /// </summary>
    [System.Serializable]
    public class WorldConfig
    {
        public string _start;
        public string[] _listSegment;
    }

    public static SegmentManager _this;

    public TileInterface _tileInterface;
    [HideInInspector]
    public bool _isSpecialEvent;
    [HideInInspector]
    public int CurrentHintHighJumpPass;
    [HideInInspector]
    public int _maxRoadEvent = 20;
    [Range(0, 100)]
    public float _percentSnow = 30f;
    public int _numSegment = 5;
    // How far the character must be past a segment's end before it is recycled.
    public float _distanceRecycle = 5f;
    [HideInInspector]
    public TextureManager.WorldMap _currentWorld;
    // Built segments, oldest first; the first one's index is _segmentCount - _listSegment.Count.
    [HideInInspector]
    public List<GameObject> _listSegment = new List<GameObject>();
    [HideInInspector]
    public int _segmentCount;
    WorldConfig _config;
    Vector3 _nextPosition;
    Quaternion _nextRotation;

    void Awake()
    {
        _this = this;
    }

    /// <summary>
    /// Selects the world whose road layout the next Respawn builds; isRebuild asks for the road
    /// already built to be rebuilt in the new world.
    /// </summary>
    public void LoadSegmentWorldConfig(TextureManager.WorldMap world, bool isRebuild)
    {
        _currentWorld = world;
        if (isRebuild)
        {
            Respawn(false);
        }
    }

    public void Init()
    {
        _isSpecialEvent = false;
        CurrentHintHighJumpPass = 0;
        _tileInterface.Init();
    }

    /// <summary>
    /// Rebuilds the road from the start, as an event road (in the jungle) when isEvent. A player
    /// past the high-jump hints counts as having passed them (more than 1).
    /// </summary>
    public void Respawn(bool isEvent)
    {
        _isSpecialEvent = isEvent;
        while (_listSegment.Count > 0)
        {
            RecycleSegment();
        }
        CurrentHintHighJumpPass = SaveGame._this.dataSaveDetail.passHintJump ? 2 : 0;
        TrophyManager._this.ReSpawn(false);
        TextureManager.WorldMap world = isEvent ? TextureManager.WorldMap.Jungle_Map : _currentWorld;
        _config = JsonConvert.DeserializeObject<WorldConfig>(Resources.Load<TextAsset>("Data/Road/" + world).text);
        _segmentCount = 0;
        _nextPosition = Vector3.zero;
        _nextRotation = Quaternion.identity;
        AddSegment(_config._start);
        while (_listSegment.Count < _numSegment)
        {
            AddSegment(PickSegment());
        }
    }

    public void StartEventMode(int mode)
    {
        Respawn(true);
    }

    void Update()
    {
        if (_listSegment.Count == 0 || MainCharacter._this == null)
        {
            return;
        }
        Transform end = _listSegment[0].transform.Find("End");
        if (Vector3.Dot(MainCharacter._this._transform.position - end.position, end.forward) > _distanceRecycle)
        {
            RecycleSegment();
            if (!_isSpecialEvent || _segmentCount < _maxRoadEvent)
            {
                AddSegment(PickSegment());
            }
        }
    }

    /// <summary>
    /// A random segment of the world whose exit does not turn the road back towards the start.
    /// </summary>
    string PickSegment()
    {
        string path;
        do
        {
            path = _config._listSegment[Random.Range(0, _config._listSegment.Length)];
        }
        while (Mathf.Abs(Mathf.DeltaAngle(0f, (_nextRotation * Resources.Load<GameObject>(path).transform.Find("End").localRotation).eulerAngles.y)) > 91f);
        return path;
    }

    /// <summary>
    /// Places a pooled segment at the end of the road and builds its tiles, models and item spots.
    /// </summary>
    void AddSegment(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject road = RoadPoolManager.instance.getPoolObject(prefab.name, prefab);
        road.name = prefab.name + "_" + _segmentCount;
        road.transform.position = _nextPosition;
        road.transform.rotation = _nextRotation;
        road.SetActive(true);
        foreach (PathModel model in road.GetComponentsInChildren<PathModel>())
        {
            model.InitTileInterface();
        }
        foreach (PathModelCurve curve in road.GetComponentsInChildren<PathModelCurve>())
        {
            curve.InitValue();
        }
        foreach (ObstacleGenModel model in road.GetComponentsInChildren<ObstacleGenModel>())
        {
            model.InitPrefab(true);
        }
        foreach (ObstacleGenModelParticalSystem model in road.GetComponentsInChildren<ObstacleGenModelParticalSystem>())
        {
            model.InitPrefab();
        }
        foreach (ItemConfig item in road.GetComponentsInChildren<ItemConfig>())
        {
            TrophyManager._this.AddTrophy(item, item.transform.position, _segmentCount);
        }
        Transform spot = road.transform.Find("HintHighJump");
        if (spot != null && CurrentHintHighJumpPass <= 1)
        {
            GameObject hint = HighJumpHintPool._this.GetHint();
            if (hint != null)
            {
                hint.transform.SetParent(spot, false);
                hint.SetActive(true);
            }
        }
        Transform end = road.transform.Find("End");
        _nextPosition = end.position;
        _nextRotation = end.rotation;
        _listSegment.Add(road);
        _segmentCount++;
    }

    /// <summary>
    /// Gives the oldest segment back to the pools: its trophies, tiles and high-jump hint (a hint
    /// recycled behind the character counts as passed).
    /// </summary>
    void RecycleSegment()
    {
        GameObject road = _listSegment[0];
        TrophyManager._this.Destroy(_segmentCount - _listSegment.Count);
        _listSegment.RemoveAt(0);
        foreach (PathModel model in road.GetComponentsInChildren<PathModel>())
        {
            foreach (Transform tile in model.transform)
            {
                tile.gameObject.SetActive(false);
            }
        }
        Transform spot = road.transform.Find("HintHighJump");
        if (spot != null && spot.childCount > 0)
        {
            CurrentHintHighJumpPass++;
            Transform hint = spot.GetChild(0);
            hint.gameObject.SetActive(false);
            hint.SetParent(HighJumpHintPool._this.transform, false);
        }
        road.SetActive(false);
    }
}
