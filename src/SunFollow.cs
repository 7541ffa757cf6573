/*
 * Each LateUpdate, after the character has moved that frame, places the light at the character's
 * position plus _offset while following is on; StartTurn turns it a quarter turn per curve.
 */
using UnityEngine;

/// <summary>
/// Sun light that stays over the character and turns with it on curves.
/// </summary>
public class SunFollow : MonoBehaviour
{
    public static SunFollow _this;
    public Vector3 _offset = new Vector3(0f, 50f, 0f);
    [HideInInspector]
    public TextureManager.WorldMap _currentMap;
    bool _isFollow = true;

    void Awake()
    {
        _this = this;
    }

    public void Init(TextureManager.WorldMap map)
    {
        _currentMap = map;
        _isFollow = true;
    }

    public void SetFollow(bool isFollow)
    {
        _isFollow = isFollow;
    }

    public void StartTurn(PathModelCurve.enumTypeTurn typeTurn)
    {
        // A right turn adds 90 degrees of yaw and any other type subtracts 90; turns add up, and
        // Init does not reset them.
        transform.Rotate(0f, typeTurn == PathModelCurve.enumTypeTurn.TurnRight ? 90f : -90f, 0f);
    }

    void LateUpdate()
    {
        if (_isFollow && MainCharacter._this != null)
        {
            transform.position = MainCharacter._this._transform.position + _offset;
        }
    }
}
