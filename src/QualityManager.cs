using UnityEngine;

/// <summary>
/// Picks the quality level from the screen size: high for a short side of 720 pixels or more, low otherwise.
/// The save keeps the level, whose tier (level % 3: 0 low, 1 middle, 2 high) the track reads.
/// </summary>
public class QualityManager : MonoBehaviour
{
    public static QualityManager instance;

    public int _qualityHigh = 5;
    public int _qualityLow = 3;
    public int _minShortSideHigh = 720;
    [HideInInspector]
    public int _currentQuality;

    void Awake()
    {
        instance = this;
    }

    public void AutoDetectAndChangeQuality()
    {
        int shortSide = Screen.width < Screen.height ? Screen.width : Screen.height;
        _currentQuality = shortSide >= _minShortSideHigh ? _qualityHigh : _qualityLow;
        QualitySettings.SetQualityLevel(_currentQuality);
        SaveGame._this.dataSaveDetail.currentQualitySetting = _currentQuality;
        Debug.Log("Quality level " + _currentQuality);
        if (ParticalCloudSmokeManager._this != null)
        {
            ParticalCloudSmokeManager._this.OnChangeQualitySetting();
        }
    }
}
