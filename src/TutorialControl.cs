/*
 * Runs the tutorial as a step counter checked each frame while the character runs:
 * ConfigTutorialState resets it, and Update shows only the current step's hint, advances when its
 * action is seen, then saves Complete and switches the control type.
 */
using UnityEngine;

/// <summary>
/// The tutorial run: its hints show one after the other (steer, then jump) until the player does
/// what each asks; past _distanceComplete after the last one the tutorial is complete and saved.
/// </summary>
public class TutorialControl : MonoBehaviour
{
    public static TutorialControl _this;
    public AnimHint[] _listHint;
    public float _distanceComplete = 100f;
    [HideInInspector]
    public SaveGame.StateTutorial _stateTutorial;
    [HideInInspector]
    public int _step;
    bool _isInTutorial;
    /// <summary>
    /// Character distance when the previous step was passed; the distance step measures from here.
    /// </summary>
    float _distanceLastHint;

    void Awake()
    {
        _this = this;
    }

    public void ConfigTutorialState(bool inTutorial)
    {
        _isInTutorial = inTutorial;
        _stateTutorial = SaveGame._this.dataSaveDetail.StateTutorial;
        _step = 0;
    }

    public bool IsInTutorialState()
    {
        return _isInTutorial;
    }

    void Update()
    {
        MainCharacter character = MainCharacter._this;
        if (!_isInTutorial || !character._isRunning)
        {
            return;
        }
        // Step 0 waits for a left or right touch, step 1 for upward velocity, and any later step
        // for _distanceComplete of travel.
        bool done = _step == 0 ? character._isTouchLeft || character._isTouchRight : _step == 1 ? character._velocityY > 0f : character._distance - _distanceLastHint >= _distanceComplete;
        for (int i = 0; i < _listHint.Length; i++)
        {
            _listHint[i].gameObject.SetActive(i == _step && !done);
        }
        if (!done)
        {
            return;
        }
        _step++;
        _distanceLastHint = character._distance;
        // With two hints, step 2 shows no hint and only waits for distance; reaching step 3 ends
        // the tutorial.
        if (_step > _listHint.Length)
        {
            _isInTutorial = false;
            _stateTutorial = SaveGame.StateTutorial.Complete;
            SaveGame._this.dataSaveDetail.StateTutorial = _stateTutorial;
            SaveGame._this.DataSave();
            character.OnSwitchControlType(MainCharacter.enumCharacterTypeControl.ControlType1);
        }
    }
}
