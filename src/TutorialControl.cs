using UnityEngine;

/// <summary>
/// Whether the run is the tutorial, and which tutorial step the save has reached.
/// </summary>
public class TutorialControl : MonoBehaviour
{
    public static TutorialControl _this;
    [HideInInspector]
    public SaveGame.StateTutorial _stateTutorial;
    bool _isInTutorial;

    void Awake()
    {
        _this = this;
    }

    public void ConfigTutorialState(bool inTutorial)
    {
        _isInTutorial = inTutorial;
        _stateTutorial = SaveGame._this.dataSaveDetail.StateTutorial;
    }

    public bool IsInTutorialState()
    {
        return _isInTutorial;
    }
}
