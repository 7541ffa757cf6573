using UnityEngine;

/// <summary>
/// Camera rig: turns slowly around the character in the menu, blurs behind dialogs, and says
/// when a pause is allowed (not while the camera is moving into the run).
/// </summary>
public class CameraControl : MonoBehaviour
{
    public static CameraControl _this;
    public GameObject RockMonkey;
    public float _speedRotate = 5f;
    [HideInInspector]
    public bool _isMoveCamera;
    [HideInInspector]
    public bool _isBlur;
    bool _isRotate;
    Vector3 _startPosition;
    Quaternion _startRotation;

    void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        _startPosition = transform.position;
        _startRotation = transform.rotation;
        _isRotate = false;
        _isMoveCamera = false;
        DisableBlurCamera();
    }

    public void BeginRotate()
    {
        transform.position = _startPosition;
        transform.rotation = _startRotation;
        _isRotate = true;
    }

    public void CameraLateUpdate()
    {
        if (_isRotate)
        {
            transform.Rotate(0f, _speedRotate * Time.deltaTime, 0f);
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

    public void SetActiceRockMonkey()
    {
    }
}
