using UnityEngine;

/// <summary>
/// The dancer: its run state, score, steering and jump input, control type and shadow.
/// </summary>
public class MainCharacter : MonoBehaviour
{
    public enum enumCharacterTypeControl
    {
        ControlType1,
        ControlType3
    }

    public static MainCharacter _this;

    [HideInInspector]
    public Transform _transform;
    public float _currentSpeedMove = 10f;
    public float CurveDeltaSpeed = 1f;

    [HideInInspector]
    public enumCharacterTypeControl _typeControl;
    [HideInInspector]
    public bool _isCanControl;
    [HideInInspector]
    public bool _isChestReward;
    [HideInInspector]
    public string _roadChestDie = string.Empty;
    [HideInInspector]
    public int _score;
    [HideInInspector]
    public bool _isRunning;
    [HideInInspector]
    public bool _isTouchLeft;
    [HideInInspector]
    public bool _isTouchRight;
    [HideInInspector]
    public bool _isHoldJump;
    [HideInInspector]
    public bool _isShadow;
    bool _isDie;

    void Awake()
    {
        _this = this;
        _transform = transform;
    }

    public void Init()
    {
        _isDie = false;
        _isRunning = false;
        _isCanControl = false;
        _isChestReward = false;
        _roadChestDie = string.Empty;
        _score = 0;
        _isTouchLeft = false;
        _isTouchRight = false;
        _isHoldJump = false;
    }

    public void UpdateShadow(bool isShadow)
    {
        _isShadow = isShadow;
    }

    public void OnSwitchControlType(enumCharacterTypeControl typeControl)
    {
        _typeControl = typeControl;
    }

    public void InitPet()
    {
    }

    public void MainCharacterUpdate(float dt)
    {
    }

    public void MainCharacterFixedUpdate(float dt)
    {
    }

    public bool IsDie()
    {
        return _isDie;
    }

    public void SetStartRun()
    {
        _isDie = false;
        _isChestReward = false;
    }

    public void ResetScore()
    {
        _score = 0;
    }

    public void StartGame()
    {
        _isRunning = true;
        _isCanControl = true;
    }

    public void SetIde()
    {
        _isRunning = false;
        _isCanControl = false;
    }

    public void SetPauseSloMo()
    {
    }

    public void ResumePauseSlomo()
    {
    }

    public void StartBoost()
    {
    }

    public void StarSlow()
    {
    }

    public void StarCoinMagnet()
    {
    }

    public void OnTakeTrophy(ItemConfig.TypeItem typeItem, int count)
    {
    }

    public void TouchLeftBegin()
    {
        _isTouchLeft = true;
    }

    public void TouchLeftEnd()
    {
        _isTouchLeft = false;
    }

    public void TouchRightBegin()
    {
        _isTouchRight = true;
    }

    public void TouchRightEnd()
    {
        _isTouchRight = false;
    }

    public void Jump()
    {
        _isHoldJump = true;
    }

    public void JumpEnd()
    {
        _isHoldJump = false;
    }
}
