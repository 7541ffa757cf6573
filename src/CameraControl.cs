using UnityEngine;

/// <summary>
/// Camera rig: turns slowly around the character in the menu, moves in behind it when a run
/// starts and then follows it, blurs behind dialogs, and says when a pause is allowed (not while
/// the camera is moving into the run).
/// </summary>
public class CameraControl : MonoBehaviour
{
    public static CameraControl _this;
    public GameObject RockMonkey;
    public float _speedRotate = 5f;
    public float _speedMove = 30f;
    public Vector3 _offsetMenu = new Vector3(0f, 3f, 8f);
    public Vector3 _offsetRun = new Vector3(0f, 4f, -7f);
    public float _lookAhead = 5f;
    [HideInInspector]
    public bool _isMoveCamera;
    [HideInInspector]
    public bool _isBlur;
    bool _isRotate;
    float _angle;

    void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        _isRotate = false;
        _isMoveCamera = false;
        DisableBlurCamera();
    }

    public void BeginRotate()
    {
        _angle = 0f;
        _isRotate = true;
        _isMoveCamera = false;
        SetActiceRockMonkey();
    }

    public void CameraLateUpdate()
    {
        Transform target = MainCharacter._this._transform;
        if (HudController.Instance._isPlayGame)
        {
            if (_isRotate)
            {
                _isRotate = false;
                _isMoveCamera = true;
                RockMonkey.SetActive(false);
            }
            if (MainCharacter._this.IsDie())
            {
                return;
            }
            Vector3 position = target.position + target.rotation * _offsetRun;
            transform.position = _isMoveCamera ? Vector3.MoveTowards(transform.position, position, _speedMove * Time.deltaTime) : position;
            _isMoveCamera = _isMoveCamera && Vector3.Distance(transform.position, position) > 0.1f;
            transform.LookAt(target.position + target.forward * _lookAhead);
        }
        else if (_isRotate)
        {
            _angle += _speedRotate * Time.deltaTime;
            transform.position = target.position + Quaternion.Euler(0f, _angle, 0f) * _offsetMenu;
            transform.LookAt(target.position + Vector3.up);
        }
    }

    public bool IsValidForPauseHud()
    {
        return !_isMoveCamera;
    }

    public void EnableBlurCamera()
    {
        _isBlur = true;
    }

    public void DisableBlurCamera()
    {
        _isBlur = false;
    }

    /// <summary>
    /// The rock monkey stands by the menu in the jungle only.
    /// </summary>
    public void SetActiceRockMonkey()
    {
        RockMonkey.SetActive(SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Jungle_Map);
    }
}
