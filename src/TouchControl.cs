/*
 * Turns touches into left and right presses for MainCharacter. The screen is split at half width,
 * each side holds at most one finger id, and presses and releases are forwarded as begin and end
 * calls. UpdateTouch has to be called from outside each frame. _touchState is 0 when idle, 1 for
 * 0.2 seconds after a single side is pressed, and 2 once both sides were pressed within that
 * window and a jump fired. In state 2, new presses are ignored until releases bring the state back
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControl : MonoBehaviour
{

    public static TouchControl _this;

    /// <summary>
    /// Marker for a side with no finger held.
    /// </summary>
    int DefaultTouchId = -255;
    int LastFingerLeftId;

    int LastFingerRightId;


    float _timeDelayTouch;

    int _touchState;

    public bool IsCanTouch = true;

    public Text _text;
    void Awake()
    {
        _this = this;
    }
    void Start()
    {
        Respawn();

    }

    /// <summary>
    /// Clears both sides and the jump window; Start calls it once.
    /// </summary>
    public void Respawn()
    {
        LastFingerLeftId = DefaultTouchId;
        LastFingerRightId = DefaultTouchId;
        _touchState = 0;
        _timeDelayTouch = 0;
    }

    public void UpdateTouch()
    {
        if (IsCanTouch)
        {
            if (UnityEngine.Input.touchSupported)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Touch _touch = Input.GetTouch(i);
                    // Presses in the bottom 150 pixels are ignored; a release counts anywhere.
                    if (_touch.position.y >= 150 || _touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled)
                    {
                        // Moved also counts as a press, so a finger that began in the ignored
                        // bottom strip registers once it slides above it.
                        if (_touch.phase == TouchPhase.Began || _touch.phase == TouchPhase.Moved)
                        {
                            if (_touchState == 0 || _touchState == 1)
                            {
                                OnPointerDown(_touch);
                            }
                        }
                        else if (_touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled)
                        {
                            OnPointerUp(_touch);
                        }
                    }
                }
            }
            // The jump window closes 0.2 s after the first press, which is about 12 frames at 60
            // fps.
            if (_touchState == 1)
            {
                _timeDelayTouch += Time.deltaTime;
                if (_timeDelayTouch >= 0.2f)
                {
                    _touchState = 0;
                }
            }
        }
    }

    /// <summary>
    /// Disabling ends both sides on the character, calls JumpEnd and clears the stored finger ids,
    /// so touches after re-enabling start from a clean state.
    /// </summary>
    public void SetTouchControlCanTouch(bool canTouch)
    {
        IsCanTouch = canTouch;
        if (!IsCanTouch)
        {
            if (LastFingerLeftId != -1)
            {
                MainCharacter._this.TouchLeftEnd();
                LastFingerLeftId = DefaultTouchId;
                MainCharacter._this.JumpEnd();
                if (LastFingerRightId == DefaultTouchId)
                {
                    _touchState = 0;
                }
            }
            if (LastFingerRightId != -1)
            {
                MainCharacter._this.TouchRightEnd();
                LastFingerRightId = DefaultTouchId;
                MainCharacter._this.JumpEnd();
                if (LastFingerLeftId == DefaultTouchId)
                {
                    _touchState = 0;
                }
            }
        }
    }

    void OnPointerDown(Touch touch)
    {
        bool isSuccess = false;
        // Touches at exactly half screen width count as left. A held finger keeps its side.
        if (touch.position.x <= Screen.width / 2)
        {
            // A side accepts a finger only when it is free and that finger is not already holding
            // the other side.
            if (LastFingerLeftId == DefaultTouchId && LastFingerRightId != touch.fingerId)
            {
                LastFingerLeftId = touch.fingerId;
                MainCharacter._this.TouchLeftBegin();
                isSuccess = true;
            }
        }
        else
        {
            if (LastFingerRightId == DefaultTouchId && LastFingerLeftId != touch.fingerId)
            {
                LastFingerRightId = touch.fingerId;
                MainCharacter._this.TouchRightBegin();
                isSuccess = true;
            }
        }
        //Jump by processor
        if (isSuccess)
        {
            // Trace: a left finger is pressed, so the state becomes 1 and the timer 0. A right
            // finger is pressed 0.1 s later: both sides are held and the state is 1, so Jump
            // fires, both touches end on the character and the state becomes 2. If the second
            // press came 0.3 s later, the timer would already have reset the state to 0 and no
            // jump would fire.
            if (LastFingerLeftId != DefaultTouchId && LastFingerRightId != DefaultTouchId)
            {
                if (_touchState == 1)
                {
                    MainCharacter._this.Jump();
                    MainCharacter._this.TouchLeftEnd();
                    MainCharacter._this.TouchRightEnd();
                    _touchState = 2;
                }
            }
            else
            {
                _touchState = 1;
                _timeDelayTouch = 0;
            }
        }
    }
    /// <summary>
    /// Releasing either held finger ends that side and the jump. The state returns to 0 only once
    /// neither side is held.
    /// </summary>
    void OnPointerUp(Touch touch)
    {
        if (LastFingerLeftId == touch.fingerId)//Release finger Left
        {
            MainCharacter._this.TouchLeftEnd();
            LastFingerLeftId = DefaultTouchId;
            MainCharacter._this.JumpEnd();
            if (LastFingerRightId == DefaultTouchId)
            {
                _touchState = 0;
            }
        }
        else if (LastFingerRightId == touch.fingerId)//Release fingerRight
        {
            MainCharacter._this.TouchRightEnd();
            LastFingerRightId = DefaultTouchId;
            MainCharacter._this.JumpEnd();
            if (LastFingerLeftId == DefaultTouchId)
            {
                _touchState = 0;
            }
        }
    }
}
