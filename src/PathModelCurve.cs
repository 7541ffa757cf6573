/*
 * Describes a quarter turn as an arc around _circleCenter. InitValue must run first: it settles
 * the turn direction, swapping it when the parent is mirrored by an x scale of -1, and caches a
 * reference point. InitPoint measures where a start point lies on the arc; its first call sets the
 * target heading, starts the SunFollow turn and returns the travel time, while later calls return
 * progress as a fraction. GetCurrentPosition turns that fraction back into a point.
 */
using UnityEngine;
public class PathModelCurve : PathModel
{
	//Type
	public enum enumTypeTurn
	{
		TurnLeft, TurnRight
	}
	public enumTypeTurn _typeTurn = enumTypeTurn.TurnRight;
    [HideInInspector]
    public enumTypeTurn _currentTypeTurn;
	public GameObject _beginCurve;
	public GameObject _endCurve;

	public Transform _circleCenter;
	[HideInInspector]
	public float _targetAngle;
    [HideInInspector]
    public float _baseAngle;//eul of startpoint
	private float _beginAngle;
	private float _toAngle;
	private float _baseBeginAngle;
	private float _distanceToCenter;
    private Vector3 _position0;

    public void InitValue()
    {
        _currentTypeTurn = _typeTurn;
        if (transform.parent.localScale.x == -1)
        {
            switch (_currentTypeTurn)
            {
                case enumTypeTurn.TurnRight:
                    _currentTypeTurn = enumTypeTurn.TurnLeft;
                    break;
                case enumTypeTurn.TurnLeft:
                    _currentTypeTurn = enumTypeTurn.TurnRight;
                    break;
            }
        }

        _position0 = _circleCenter.position;
        // Reference point offset from the center along this piece's right axis by the center's
        // local x; begin angles are measured against it.
        _position0 += transform.right * _circleCenter.localPosition.x;
    }
    public void InitPoint(Transform startPoint, bool isFirstTime, out float currentTime, out float totalTime)
    {
        totalTime = 0.0f;
        Vector3 lookPosition = startPoint.position;
        // Flattened to the center's height so height differences don't enter the angle or the
        // radius.
        lookPosition.y = _circleCenter.position.y;
        _beginAngle = AngleSigned(lookPosition, _position0, _circleCenter.position);

        _distanceToCenter = Vector3.Distance(lookPosition, _circleCenter.position);

        if (isFirstTime)
        {
            _baseAngle = startPoint.eulerAngles.y;

            if (_currentTypeTurn == enumTypeTurn.TurnRight)
            {
                _targetAngle = _baseAngle + 90.0f;
            }
            else if (_currentTypeTurn == enumTypeTurn.TurnLeft)
            {
                _targetAngle = _baseAngle - 90.0f;
            }
            _toAngle = 90.0f;
            SunFollow._this.StartTurn(_currentTypeTurn);
            currentTime = 0.0f;
            _baseBeginAngle = _beginAngle;
            //Calculate total time
            float distance = _distanceToCenter * 2.0f * Mathf.PI;
            float angle =Mathf.Abs(_toAngle - _baseBeginAngle);
            distance *= (angle / 360.0f);
            float speed = MainCharacter._this._currentSpeedMove * MainCharacter._this.CurveDeltaSpeed;
            totalTime = distance / speed;
        }
        else
        {
            // Only currentTime is set here; totalTime stays 0, so callers keep the first call's
            // value. Example: base angle 10 and current 55 give 45/80 = 0.5625.
            float currentDeltaAngle = _beginAngle - _baseBeginAngle;
            float toDeltaAngle = _toAngle - _baseBeginAngle;
            currentTime = Mathf.Abs(currentDeltaAngle / toDeltaAngle);
        }
    }
    public Vector3 GetCurrentPosition(float t)
    {
        t = Mathf.Clamp01(t);

        Vector3 position = _circleCenter.position;

        float angle = Mathf.Lerp(_baseBeginAngle, _toAngle, t);

        // t = 0 gives the base begin angle, and t = 1 gives 90 degrees, the point one radius along
        // this piece's forward axis from the center.
        position += transform.forward * Mathf.Sin(Mathf.Deg2Rad * angle) * _distanceToCenter;
        position += transform.right * Mathf.Cos(Mathf.Deg2Rad * angle) * _distanceToCenter;
        return position;
    }
    public static float AngleSigned(Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 v1 = a - c;
        Vector3 v2 = b - c;
        float angle = Vector3.Angle(v1, v2);//Nho hon 180

        return angle;
    }	
}
