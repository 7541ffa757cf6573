using UnityEngine;

/// <summary>
/// Builds the road of the current world ahead of the character, for a normal run or a special
/// event run.
/// </summary>
public class SegmentManager : MonoBehaviour
{
    public static SegmentManager _this;

    [HideInInspector]
    public bool _isSpecialEvent;
    [HideInInspector]
    public int CurrentHintHighJumpPass;
    [HideInInspector]
    public int _eventMode;
    public int _maxRoadEvent = 20;
    [Range(0, 100)]
    public float _percentSnow = 30f;
    [HideInInspector]
    public TextureManager.WorldMap _currentWorld;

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
    }

    public void Init()
    {
        _isSpecialEvent = false;
        CurrentHintHighJumpPass = 0;
    }

    /// <summary>
    /// Rebuilds the road from the start, as an event road when isEvent. A player past the
    /// high-jump hints counts as having passed them (more than 1).
    /// </summary>
    public void Respawn(bool isEvent)
    {
        _isSpecialEvent = isEvent;
        CurrentHintHighJumpPass = SaveGame._this.dataSaveDetail.passHintJump ? 2 : 0;
    }

    public void StartEventMode(int mode)
    {
        _eventMode = mode;
        Respawn(true);
    }
}
