/*
 * Runs the menu and in-game HUD as a singleton. It animates panels in and out with DOTween,
 * creates sub-screens from prefabs or Resources and reuses them, and queues menu popups that
 * UpdateAppear shows one at a time. It also keeps the screen-status list that the Android back key
 * walks, and handles pause with a realtime 3-2-1 countdown while timeScale is 0. Starting runs,
 * local notifications, in-app purchases and ad results pass through here too. The _isPlayEffect*,
 * _isActive* and _isPlayGame flags, the appear queue and the start button's active state are
 * shared state read by CheckDoneEffecctMainMenu, which gates both starting a run and showing the
 * next popup. Awake must run before Init, because Init uses the notification object and the status
 * list that Awake creates.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using Pine.Unity;
using Pine.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using DG.Tweening;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reached through the static Instance set in Awake. Most work is delegated to other components
/// through their static singletons, such as SaveGame._this, HudMainMenu.Instance, HudManager._this
/// and GameManagerConrol.Instance.
/// </summary>
public class HudController : MonoBehaviour
{
    /// <summary>
    /// Entries of _listScreenStatus; the last entry decides what OnButtonAndroidBackKey does. This
    /// class pushes _MAINMENU, _VIEW_DAILY_REWARD, _GAME_SERVICE, _SCREEN_EVENT, _DIALOG and
    /// _PLAYGAME itself. The back key also handles _SHOP, _DANCER, _UPGRADE and _SETTING when one
    /// of them is on top.
    /// </summary>
    public enum ScreenStatus
    {
        _NONE,
        _MAINMENU,
        _WORLD,
        _DANCER,
        _UPGRADE,
        _SHOP,
        _SETTING,
        _PLAYGAME,
        _GAME_SERVICE,
        _SCREEN_EVENT,
        _DIALOG,
        _VIEW_DAILY_REWARD
    }

    /// <summary>
    /// Assigned in Awake, so if more than one HudController wakes, the last one to wake is the one
    /// every caller reaches.
    /// </summary>
    public static HudController Instance;

    /// <summary>
    /// Slides from anchored y 0 down to -200 when hidden and back to 0 when shown, fading its
    /// CanvasGroup at the same time.
    /// </summary>
    public RectTransform _bottomHud;
    /// <summary>
    /// Fades in place and is deactivated once hidden. It parents the weekly event HUD.
    /// </summary>
    public RectTransform _midHud;
    /// <summary>
    /// Init puts the _parkour sprite on this logo's Image and resizes it to the sprite's native
    /// size.
    /// </summary>
    public RectTransform _logoSky;
    public Sprite _parkour;
    public Sprite _falling;

    /// <summary>
    /// Its active state doubles as the "start allowed" flag. CanStartGame toggles it, and
    /// StartGameClick only proceeds from the menu while it is active.
    /// </summary>
    public Button _btStartGame;
    public RectTransform _ingameHud;
    /// <summary>
    /// Hidden and made non-interactable on pause. It is shown again at the end of a pause countdown
    /// only once the high-jump hint counter is past 1.
    /// </summary>
    public Button _btPause;

    /// <summary>
    /// Cleared at the end of every InitMidHudAfterRun; it is read and written only through
    /// SetGameOver and IsGameOver.
    /// </summary>
    private bool isGameOver = false;
    public void SetGameOver(bool val)
    {
        this.isGameOver = val;
    }

    public bool IsGameOver()
    {
        return this.isGameOver;
    }

    /// <summary>
    /// Each _isPlayEffect* flag is true while its panel tween runs and is cleared in that tween's
    /// OnComplete. While any of them is true, CheckDoneEffecctMainMenu reports the menu busy, so
    /// the run cannot start and no queued popup is shown.
    /// </summary>
    [HideInInspector]
    private bool _isPlayEffectBottom;
    [HideInInspector]
    private bool _isPlayEffectMid;
    [HideInInspector]
    private bool _isPlayEffectMove;
    [HideInInspector]
    private bool _isPlayEffectLeftRight;
    private bool _isPlayEffectTopLeft;
    private bool _isPlayEffectTopRight;
    private bool _isPlayEffectTopCenter;

    /// <summary>
    /// Whether each panel is currently shown. The PlayIn/PlayOut methods check them as guards but
    /// flip them only in OnComplete, so repeating a call in the same direction during the 0.5 s
    /// tween passes the guard again and restarts the tween from its start pose.
    /// </summary>
    private bool _isActiveTopLeft;
    private bool _isActiveTopRight;
    private bool _isActiveTopCenter;
    private bool _isActiveBottom;
    private bool _isActiveMid;
    private bool _isActiveLeftRight;

    /// <summary>
    /// _isPlayGame is true from StartGameClick until InHudAfterGame. _isPauseGame is set in
    /// OnPauseRun and cleared in OnButtonResume. _canPause is set in StartGameClick only once the
    /// tutorial is complete.
    /// </summary>
    public bool _isPlayGame;
    public bool _isPauseGame;
    public bool _canPause;

    public CanvasGroup _canvasMainMenu;

    /// <summary>
    /// Created in Init when null and refreshed by ResetTime after the app resumes.
    /// </summary>
    [HideInInspector]
    public DailyQuest _dailyQuest;

    /// <summary>
    /// Side columns of the main menu. Free gift and daily reward collect are placed in the left
    /// one. Daily flow, retention flow, like, weekly sale and ads HUDs are placed in the right one.
    /// </summary>
    public RectTransform _mainLeftHud;
    public RectTransform _mainRightHud;

    /// <summary>
    /// Set by InHudAfterGame when a login prompt is due, and consumed by SetAppearDialog, which
    /// queues Dialog_Login and clears it.
    /// </summary>
    private bool _hasLoginShow;

    /// <summary>
    /// Stack of screen statuses. SetScreenStatus never adds a duplicate, and RemoveLastScreen never
    /// removes the last remaining entry.
    /// </summary>
    public List<ScreenStatus> _listScreenStatus;

    /// <summary>
    /// Horizontal inset for the top-left (+x) and top-right (-x) panels. It is 0 by default and 60
    /// when DeviceSpecific.IphoneX() is true, and every top-left/right tween reuses it so the inset
    /// survives the animations.
    /// </summary>
    private float _topLeftRight_X;
    private CanvasScaler _canvasScaler;

    public RectTransform _rectTopLeft;
    public RectTransform _rectTopRight;
    public RectTransform _rectTopCenter;

    /// <summary>
    /// Parent for the event playing HUD loaded by PlayLoadHudEventPlaying.
    /// </summary>
    public CanvasGroup _fadeInOut;

    /// <summary>
    /// OnButtonStartClick clears _playEvent and _isRestartGame before opening the boost selection
    /// dialog.
    /// </summary>
    public bool _playEvent;
    public bool _isRestartGame;
    public bool _useBoostInGame;

    /// <summary>
    /// Copied from the retention flow or daily flow promotion when SetAppearDialog activates one.
    /// </summary>
    public PromotionConfig.Promotion _typePromo;

	/// <summary>
	/// Marks every panel as shown and idle, allocates the status list, the appear queue and the
	/// notification helper, then chooses how the CanvasScaler weighs width against height.
	/// </summary>
	private void Awake()
	{
		Instance = this;

        _isActiveBottom = true;
        _isActiveMid = true;
        _isActiveLeftRight = true;

        _isPlayEffectTopLeft = false;
        _isPlayEffectTopRight = false;
        _isPlayEffectTopCenter = false;

        _isPlayEffectBottom = false;
        _isPlayEffectMid = false;
        _isPlayEffectMove = false;
        _isPlayEffectLeftRight = false;

        _isActiveTopLeft = true;
        _isActiveTopRight = true;
        _isActiveTopCenter = true;

        _listScreenStatus = new List<ScreenStatus>();

        _pushLocalNotification = new PushLocalNotification();
        _listAppear = new List<TypeAppear>(32);

        _canvasScaler = this.GetComponent<CanvasScaler>();

        // Landscape-wide screens get a match of 0.8, which leans toward height; others get 0.2,
        // which leans toward width. For example, 1920x1080 gives about 1.78, so 0.8; 1080x1920
        // gives 0.5625, so 0.2.
        float ratio = (float)Screen.width / Screen.height;
        if (ratio >= 1.5f)
        {
            _canvasScaler.matchWidthOrHeight = 0.8f;
        }
        else
        {
            _canvasScaler.matchWidthOrHeight = 0.2f;
        }
    }

    /// <summary>
    /// Runs after Awake, so the inset is known before any top-panel tween reads _topLeftRight_X.
    /// </summary>
    private void Start()
    {
        _topLeftRight_X = 0f;
        if (DeviceSpecific.IphoneX())
        {
            _topLeftRight_X = 60f;
            _rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 0);
            _rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 0);
        }
    }

    /// <summary>
    /// Resets per-session state for the main menu: pushes _MAINMENU, clears any notifications
    /// scheduled on the last pause, and sets the game service button's icon and label. On IphoneX
    /// devices it shifts the side columns and in-game buttons. Call it after Awake, because it uses
    /// _pushLocalNotification and _listScreenStatus.
    /// </summary>
    public void Init()
    {
        _addBuyIAP = false;
        _canTouchShop = true;
        _isPlayGame = false;
        _hasHudPlayGame= false;
        _charTelePort = -1;

        // Puts the like/rating state machine shared by ProcessingLikeKong and ProcessingRatting
        // back at idle.
        _varLike._state = 0;

        if(_dailyQuest==null)
        {
            _dailyQuest = new DailyQuest();
        }
        // After Awake the list is empty, so this becomes the base entry. Because RemoveLastScreen
        // keeps at least one entry, the base entry is never removed through it.
        SetScreenStatus(ScreenStatus._MAINMENU);
        _isShowLoginFB= false;
        #region Local notification
        // The saved setting decides whether the helper may push at all. Clearing here drops what
        // PushLocalNotify scheduled when the app went to the background.
        _pushLocalNotification.isCanPush = SaveGame._this.dataSaveDetail.enabledNotify;
        _pushLocalNotification.ClearAllScheduleLocalNotification();
        _iconGameService.sprite = _iconGoogle;
        _textGameService.text = "Game Service";
        _iconGameService.SetNativeSize();
        #endregion

        _logoSky.GetComponent<Image>().sprite = _parkour;
        _logoSky.GetComponent<Image>().SetNativeSize();

        // The values (x ±66, y -40, scale 0.9) match the targets PlayInLeft_RightHud uses on the
        // same devices, so the columns start where later slide-ins end.
        if (DeviceSpecific.IphoneX())
        {
            Vector2 pos = _mainLeftHud.anchoredPosition;
            if (DeviceSpecific.IphoneX())
            {
                pos.y = -40f;
                pos.x = 66f;
                _mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            _mainLeftHud.anchoredPosition = pos;

            Vector2 posRight = _mainRightHud.anchoredPosition;
            if (DeviceSpecific.IphoneX())
            {
                posRight.y = -40f;
                posRight.x = -66;
                _mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            _mainRightHud.anchoredPosition = posRight;

            // Places the in-game time shift and active coin buttons for IphoneX devices; x is -140
            // and -290, with the same y of 110.
            _btTimeShift.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140f,  110);
            _btActiveCoin.GetComponent<RectTransform>().anchoredPosition = new Vector2(-290,  110);

            _btPause.transform.localPosition =new Vector2(0,17);
        }
        // Also zeroes _timeNextShow, so UpdateAppear waits at least one second of accumulated
        // frame time before the first popup.
        SetDoneAppear();       
    }

    //===========================================
    #region Move hud
    public void PlayIn_TopLeft()
    {
        // Drops the top-left panel from y 200 to 0 while its alpha goes from 0 to 1 over 0.5 s. It
        // does nothing when the panel is already shown.
        if (_isActiveTopLeft == false)
        {
            _isPlayEffectTopLeft = true;
            // Snapping to the start pose first means the tween always covers the full distance,
            // whatever position an interrupted earlier tween left.
            _rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 200f);
            _rectTopLeft.GetComponent<CanvasGroup>().alpha = 0f;

            _rectTopLeft.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutQuad);
            _rectTopLeft.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopLeft = true;
                _isPlayEffectTopLeft = false;
            });
        }
    }

    public void PlayOut_TopLeft()
    {
        // Lifts the top-left panel from y 0 to 200 while its alpha goes from 1 to 0. The panel
        // stays active; it is only transparent and moved up.
        if (_isActiveTopLeft == true)
        {
            _isPlayEffectTopLeft = true;
            _rectTopLeft.anchoredPosition = new Vector2(_topLeftRight_X, 0f);
            _rectTopLeft.GetComponent<CanvasGroup>().alpha = 1f;

            _rectTopLeft.DOAnchorPosY(200f, 0.5f).SetEase(Ease.OutQuad);
            _rectTopLeft.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopLeft = false;
                _isPlayEffectTopLeft = false;
            });
        }
    }

    public void PlayIn_TopRight()
    {
        // Mirror of PlayIn_TopLeft, with the x inset negated for the right-hand side.
        if (_isActiveTopRight == false)
        {
            _isPlayEffectTopRight = true;
            _rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 200f);
            _rectTopRight.GetComponent<CanvasGroup>().alpha = 0f;

            _rectTopRight.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutQuad);
            _rectTopRight.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopRight = true;
                _isPlayEffectTopRight = false;
            });
        }
    }
    public void PlayOut_TopRight()
    {
        // Mirror of PlayOut_TopLeft, with the x inset negated for the right-hand side.
        if (_isActiveTopRight == true)
        {
            _isPlayEffectTopRight = true;
            _rectTopRight.anchoredPosition = new Vector2(-_topLeftRight_X, 0);
            _rectTopRight.GetComponent<CanvasGroup>().alpha = 1f;

            _rectTopRight.DOAnchorPosY(200, 0.5f).SetEase(Ease.OutQuad);
            _rectTopRight.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopRight = false;
                _isPlayEffectTopRight = false;
            });
        }
    }
    public void PlayIn_TopCenter()
    {
        // Same 200-unit drop and fade as the corner panels, but centred at x 0 with no device
        // inset.
        if (_isActiveTopCenter == false)
        {
            _isPlayEffectTopCenter = true;
            _rectTopCenter.anchoredPosition = new Vector2(0f, 200f);
            _rectTopCenter.GetComponent<CanvasGroup>().alpha = 0f;

            _rectTopCenter.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutQuad);
            _rectTopCenter.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopCenter = true;
                _isPlayEffectTopCenter = false;
            });
        }
    }
    public void PlayOut_TopCenter()
    {
        // Center panel exit. SetOut_Enter_Game uses it, while the corner panels are left to each
        // caller.
        if (_isActiveTopCenter == true)
        {
            _isPlayEffectTopCenter = true;
            _rectTopCenter.anchoredPosition = new Vector2(0f, 0);
            _rectTopCenter.GetComponent<CanvasGroup>().alpha = 1f;

            _rectTopCenter.DOAnchorPosY(200, 0.5f).SetEase(Ease.OutQuad);
            _rectTopCenter.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveTopCenter = false;
                _isPlayEffectTopCenter = false;
            });
        }
    }

    public void SetOutMidHud()
    {
        // Hides the mid HUD: the side columns slide out, the weekly event HUD is told to leave,
        // and the mid HUD fades out over 0.5 s and is then deactivated. _isActiveMid turns false
        // only when the fade completes.
        if (_isActiveMid == true)
        {
            PlayOutLeft_RightHud();

            _isPlayEffectMid = true;
            if(_hudWeeklyEvent != null)
            {
                _hudWeeklyEvent.OutHud(false);
            }
            _midHud.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
            {
                _midHud.gameObject.SetActive(false);
                _isPlayEffectMid = false;
                _isActiveMid = false;
            });
        }
    }
    /// <summary>
    /// Caps the dancer notification badge to one showing for the lifetime of this component; it
    /// goes from 0 to 1 and is not reset in this class.
    /// </summary>
    private short countNotiDancer = 0;
    public void SetInMidHud()
    {
        // Shows the mid HUD again and tidies menu extras. When the fade completes it pops a
        // leftover _PLAYGAME status, removes the daily reward view, and enables the start button.
        if (_isActiveMid == false)
        {
            if(SaveGame._this.dataSaveDetail._notifyDancer && countNotiDancer == 0)
            {
                HudMainMenu.Instance._notifyDancer.gameObject.SetActive(true);
                countNotiDancer++;
            }
            _isPlayEffectMid = true;
            PlayInLeft_RightHud();
            if (_hudWeeklySaveOff != null)
            {
                // Once the weekly sale is bought (BuyIAPProduct sets _bough when formSaveOff is
                // true), its HUD's coroutine is stopped and the object destroyed. Clearing the
                // field lets InitMidHudAfterRun queue a new one only while the weekly event is
                // still enabled.
                if(SaveGame._this.dataSaveDetail._weeklyEvent._bough && SaveGame._this.dataSaveDetail._weeklyEvent._bough)
                {
                    if(_hudWeeklySaveOff._coroutine!=null)
                    {
                        StopCoroutine(_hudWeeklySaveOff._coroutine);
                    }

                    if (_hudWeeklySaveOff != null)
                    {
                        Destroy(_hudWeeklySaveOff.gameObject);
                        _hudWeeklySaveOff = null;
                    }
                }
            }
            if (_hudWeeklyEvent != null)
            {
                if (_hudWeeklyEvent.gameObject.activeSelf == false)
                {
                    _hudWeeklyEvent.gameObject.SetActive(true);
                }
                // Called with 0.5, the same length as the mid HUD fade started below.
                _hudWeeklyEvent.InHud(0.5f);
            }
            if (_hudWeldenexAds != null)
            {
                if (_hudWeldenexAds.gameObject.activeSelf == false)
                {
                    _hudWeldenexAds.gameObject.SetActive(true);
                }
                _hudWeldenexAds.InHud(0.5f);
            }

            _midHud.gameObject.SetActive(true);
            _midHud.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
            {
                _isActiveMid = true;
                _isPlayEffectMid = false;

                // InHudAfterGame already pops the run's status synchronously before this fade
                // ends, so this check only acts when _PLAYGAME is still on top 0.5 s later.
                if (GetLastScreenStatus() == ScreenStatus._PLAYGAME)
                {
                    RemoveLastScreen();
                }

                if (_hudDailyInfo != null)
                {
                    // HasScreen searches the whole list, while RemoveLastScreen pops the top
                    // entry. That entry is _VIEW_DAILY_REWARD when nothing was pushed after
                    // LoadDailyInfo.
                    if (HasScreen(ScreenStatus._VIEW_DAILY_REWARD))
                    {
                        RemoveLastScreen();
                    }
                    Destroy(_hudDailyInfo.gameObject);
                    _hudDailyInfo = null;
                }

                // The start button comes back only after the fade, so a run cannot start while the
                // menu is still half visible.
                CanStartGame(true);
            }
            );
        }
    }
    void PlayOutLeft_RightHud()
    {
        // Slides the left column to x -250 and the right column to x +250 while both fade out over
        // 0.5 s, then deactivates them. Only the right column's completion clears
        // _isActiveLeftRight; both tweens have the same length, so they end together.
        if (_isActiveLeftRight == true)
        {
            {
                Vector2 pos = _mainLeftHud.anchoredPosition;
                if (DeviceSpecific.IphoneX())
                {
                    pos.y = -40f;
                    _mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                // Re-applying the device y and scale before sliding keeps the column on its
                // IphoneX row during the exit.
                _mainLeftHud.anchoredPosition = pos;
                _mainLeftHud.GetComponent<CanvasGroup>().alpha = 1f;

                _mainLeftHud.DOAnchorPosX(-250, 0.5f).SetEase(Ease.InOutQuad);
                _mainLeftHud.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    _mainLeftHud.gameObject.SetActive(false);
                });
            }
            {
                Vector2 pos = _mainRightHud.anchoredPosition;
                if (DeviceSpecific.IphoneX())
                {
                    pos.y = -40f;
                    _mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                _mainRightHud.anchoredPosition = pos;
                _mainRightHud.GetComponent<CanvasGroup>().alpha = 1f;

                _mainRightHud.DOAnchorPosX(250, 0.5f).SetEase(Ease.InOutQuad);
                _mainRightHud.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    _mainRightHud.gameObject.SetActive(false);
                    _isActiveLeftRight = false;
                });
            }

        }
    }
    void PlayInLeft_RightHud()
    {
        // Activates both columns, puts them off-screen at x ±250 with alpha 0, and slides them to
        // x 0, or ±66 on IphoneX, over 0.5 s. _isActiveLeftRight turns true when the right column
        // finishes.
        if (_isActiveLeftRight == false)
        {
            {
                _mainLeftHud.gameObject.SetActive(true);
                _mainLeftHud.anchoredPosition = new Vector2(-250, _mainLeftHud.anchoredPosition.y);
                _mainLeftHud.GetComponent<CanvasGroup>().alpha = 0f;

                int xOffeset = 0;
                Vector2 pos = _mainLeftHud.anchoredPosition;
                if (DeviceSpecific.IphoneX())
                {
                    pos.y = -40f;
                    xOffeset = 66;
                    _mainLeftHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                _mainLeftHud.anchoredPosition = pos;

                // Only x is tweened; y was already fixed above, so the column enters horizontally
                // on its final row.
                _mainLeftHud.DOAnchorPosX(xOffeset, 0.5f).SetEase(Ease.InOutQuad);
                _mainLeftHud.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.InOutQuad);
            }

            {
                _mainRightHud.gameObject.SetActive(true);
                _mainRightHud.anchoredPosition = new Vector2(250, _mainLeftHud.anchoredPosition.y);
                _mainRightHud.GetComponent<CanvasGroup>().alpha = 0f;

                int xOffeset = 0;
                Vector2 pos = _mainRightHud.anchoredPosition;
                if (DeviceSpecific.IphoneX())
                {
                    pos.y = -40f;
                    xOffeset = -66;
                    _mainRightHud.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                _mainRightHud.anchoredPosition = pos;

                _mainRightHud.DOAnchorPosX(xOffeset, 0.5f).SetEase(Ease.InOutQuad);
                _mainRightHud.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    _isActiveLeftRight = true;
                });
            }
        }
    }

    public void SetOutBottomHud()
    {
        // Moves the bottom bar from y 0 to -200 and fades it out over 0.5 s; the bar stays active.
        if (_isActiveBottom == true)
        {
            _isPlayEffectBottom = true;
            _bottomHud.anchoredPosition = new Vector2(0f, 0f);
            _bottomHud.GetComponent<CanvasGroup>().alpha = 1f;

            _bottomHud.DOAnchorPosY(-200, 0.5f).SetEase(Ease.OutQuad);
            _bottomHud.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveBottom = false;
                _isPlayEffectBottom = false;
            });
        }
    }
    public void SetInBottomHud()
    {
        // Starts the bottom bar at y -200 with alpha 0 and brings it up to y 0 fully visible.
        if (_isActiveBottom == false)
        {
            _isPlayEffectBottom = true;
            _bottomHud.anchoredPosition = new Vector2(0, -200);
            _bottomHud.GetComponent<CanvasGroup>().alpha = 0f;

            _bottomHud.DOAnchorPosY(0, 0.5f).SetEase(Ease.OutQuad);
            _bottomHud.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _isActiveBottom = true;
                _isPlayEffectBottom = false;
            });
        }
    }

    /// <summary>
    /// Brings a sub-screen in from x +300, or from x -300 for LeftToRight, to x 0 over 0.4 s while
    /// its alpha goes 0 to 1 over 0.5 s. _isPlayEffectMove clears when the fade ends, 0.1 s after
    /// the slide.
    /// </summary>
    void PlayInHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform)
    {
        _isPlayEffectMove = true;
        Vector2 pos = new Vector2(300, rectTransform.anchoredPosition.y);
        if (typeMove == HudMainMenu.TypeMove.LeftToRight)
        {
            pos.x = -300;
        }
        rectTransform.anchoredPosition = pos;
        canvas.alpha = 0f;

        // OutQuart makes most of the 300-unit travel happen early, so the screen is nearly in
        // place well before the fade finishes.
        rectTransform.DOAnchorPosX(0, 0.4f).SetEase(Ease.OutQuart);
        canvas.DOFade(1, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            _isPlayEffectMove = false;
        });
    }

    void PlayOutHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform)
    {
        // Sends a sub-screen out to x -300, or to x +300 for LeftToRight. A LeftToRight screen
        // therefore enters from the left and leaves to the right. The fade lasts 0.4 s and the
        // slide 0.5 s, so the completion callback runs before the slide ends.
        _isPlayEffectMove = true;
        float offset = -300;
        if (typeMove == HudMainMenu.TypeMove.LeftToRight)
        {
            offset = 300;
        }

        rectTransform.DOAnchorPosX(offset, 0.5f).SetEase(Ease.OutQuart);
        canvas.DOFade(0, 0.4f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            _isPlayEffectMove = false;

            // _oldButton is read when the fade finishes, not when PlayOutHud was called. The
            // screen chosen then has InitOut called and is deactivated.
            switch (HudMainMenu.Instance._oldButton)
            {
                case HudMainMenu.TypeButton.BT_Dancers:
                    {
                        _hudCharacterShop.InitOut();
                        _hudCharacterShop.gameObject.SetActive(false);
                    }
                    break;
                case HudMainMenu.TypeButton.BT_Upgrade:
                    {
                        _hudUpgrade.InitOut();
                        _hudUpgrade.gameObject.SetActive(false);
                    }
                    break;
                case HudMainMenu.TypeButton.BT_Setting:
                    {
                        _hudSetting.InitOut();
                        _hudSetting.gameObject.SetActive(false);
                    }
                    break;
                case HudMainMenu.TypeButton.BT_Shop:
                    {
                        _hudShop.InitOut();
                        _hudShop.gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }

            _isPlayEffectMove = false;
        }
        );
    }

    public void OutHud()
    {
        // Chooses the open sub-screen from HudMainMenu's _oldButton and slides it out in the
        // current move direction. Dancers and Upgrade also turn off the 3D character light;
        // BT_None and unlisted buttons do nothing.
        switch (HudMainMenu.Instance._oldButton)
        {
            case HudMainMenu.TypeButton.BT_Dancers:
                {
                    HudCharacter3dModel._this.OffLight();
                    PlayOutHud(HudMainMenu.Instance._typeMove, _hudCharacterShop.GetComponent<CanvasGroup>(), _hudCharacterShop.GetComponent<RectTransform>());
                }
                break;
            case HudMainMenu.TypeButton.BT_Upgrade:
                {
                    HudCharacter3dModel._this.OffLight();
                    PlayOutHud(HudMainMenu.Instance._typeMove, _hudUpgrade.GetComponent<CanvasGroup>(), _hudUpgrade.GetComponent<RectTransform>());
                }
                break;
            case HudMainMenu.TypeButton.BT_Setting:
                {
                    PlayOutHud(HudMainMenu.Instance._typeMove, _hudSetting.GetComponent<CanvasGroup>(), _hudSetting.GetComponent<RectTransform>());
                }
                break;
            case HudMainMenu.TypeButton.BT_Shop:
                {
                    PlayOutHud(HudMainMenu.Instance._typeMove, _hudShop.GetComponent<CanvasGroup>(), _hudShop.GetComponent<RectTransform>());
                }
                break;
            case HudMainMenu.TypeButton.BT_None:
                break;
            default:
                break;
        }

    }

    public void SetOut_Bottom_Left_Right()
    {
        // Hides the bottom bar and both side columns together; the mid and top panels are left as
        // they are.
        SetOutBottomHud();
        PlayOutLeft_RightHud();
    }

    public void SetIn_Bottom_Left_Right()
    {
        // Shows the bottom bar and both side columns together.
        SetInBottomHud();
        PlayInLeft_RightHud();
    }

    public void SetOut_Enter_Game()
    {
        // Clears the main menu for play: mid, bottom, sides and the top center panel go out. The
        // top corners are left to the caller; StartGameClick brings them in and LoadDailyInfo
        // sends them out.
        SetOutMidHud();
        SetOut_Bottom_Left_Right();
        PlayOut_TopCenter();
    }

    public void SetIn_Exit_Game()
    {
        // Reverse of SetOut_Enter_Game, plus bringing both top corners in. Each part is skipped by
        // its own guard if already shown.
        SetInMidHud();
        SetIn_Bottom_Left_Right();
        PlayIn_TopCenter();
        PlayIn_TopLeft();
        PlayIn_TopRight();
    }
    #endregion
    //===========================================

    //=============================Load Hud Menu===============
    #region Hud character
    public void LoadCharacterShop(HudCharacterShop.Tag tag)
    {
        // Created once under _opacityScreen and reused afterwards. InitIn runs before
        // InitShop(tag) on every open, then the screen slides in using HudMainMenu's current move
        // direction.
        if (_hudCharacterShop == null)
        {
            _hudCharacterShop = Instantiate(prefabHUDCharacterShop, _opacityScreen.transform);
        }
        _hudCharacterShop.gameObject.SetActive(true);
        _hudCharacterShop.InitIn();
        _hudCharacterShop.InitShop(tag);
        PlayInHud(HudMainMenu.Instance._typeMove, _hudCharacterShop.GetComponent<CanvasGroup>(), _hudCharacterShop.GetComponent<RectTransform>());
    }
   
    #endregion

	#region Hud upgrade
	public void LoadUpgrade()
	{
		// Same create-once pattern as the character shop, with no tag to select.
		if (_hudUpgrade == null)
		{
			_hudUpgrade = Instantiate(prefabHUDUpgrade, _opacityScreen.transform);
		}

        _hudUpgrade.gameObject.SetActive(true);
        _hudUpgrade.InitIn();
        PlayInHud(HudMainMenu.Instance._typeMove, _hudUpgrade.GetComponent<CanvasGroup>(), _hudUpgrade.GetComponent<RectTransform>());
    }

    #endregion
    #region Hud Shop
    public void LoadShop() {
        // Creates the shop once, then on each call reactivates it, runs InitIn and slides it in.
        if(_hudShop == null) {
            _hudShop = Instantiate(prefabHUDShop, _opacityScreen.transform);
        }

        _hudShop.gameObject.SetActive(true);
        _hudShop.InitIn();
        PlayInHud(HudMainMenu.Instance._typeMove, _hudShop.GetComponent<CanvasGroup>(), _hudShop.GetComponent<RectTransform>());
    }
    #endregion

    #region Daily Reward
    public void LoadDailyInfo(float waite)
    {
        // Blurs the camera, hides the start button and every menu panel including the top corners,
        // shows the daily reward view (creating it once), and pushes _VIEW_DAILY_REWARD so the
        // back key can close it.
        CameraControl._this.EnableBlurCamera();
        Instance.CanStartGame(false);
        SetOut_Enter_Game();
        PlayOut_TopLeft();
        PlayOut_TopRight();
        
        if (_hudDailyInfo == null)
        {
            _hudDailyInfo = Instantiate(prefabHUDDailyInfo, _opacityScreen.transform);
        }
        _hudDailyInfo.gameObject.SetActive(true);
        SetScreenStatus(ScreenStatus._VIEW_DAILY_REWARD);
    }

    IEnumerator PlayLoadDailyInfo(float waite)
    {
        // Waits one frame, then creates the daily reward view once and activates it.
        yield return null;

        if (_hudDailyInfo == null) {
            _hudDailyInfo = Instantiate(prefabHUDDailyInfo, _opacityScreen.transform);
        }
        _hudDailyInfo.gameObject.SetActive(true);
    }
    #endregion

    #region Challenges
    public void LoadChallenges(float waite, bool instanceComplete = false, bool isPause = false)
    {
        // A newly instantiated screen is active as the prefab is; an existing one is reactivated
        // here.
        if (_hudChallenge == null)
        {
            _hudChallenge = Instantiate(prefabHUDChallenge, _opacityScreen.transform);
        }
        else
        {
            _hudChallenge.gameObject.SetActive(true);
        }
        _hudChallenge.InitIn();

        // Branch outcomes: isPause gives Init(true, false); neither flag gives Init(false, true);
        // instanceComplete gives Init(false, false) plus InitTextCompete. With both flags set,
        // Init runs twice, the paused call first.
        if (isPause)
        {
            _hudChallenge.Init(isPause, false);
        }
        else if(instanceComplete==false)
        {
            if (isPause==false)
            {
                _hudChallenge.Init(false, true);
            }
            else
            {
                _hudChallenge.Init(false, false);
            }
        }


        if (instanceComplete)
        {
            _hudChallenge.Init(false, false);
            _hudChallenge.QuestHudManagerChallenge.InitTextCompete();
        }
        HudMainMenu.TypeMove typeMove = HudMainMenu.Instance._typeMove;
        // The pause and completion screens always enter from the left, whatever direction the menu
        // last used.
        if (instanceComplete || isPause)
        {
            typeMove = HudMainMenu.TypeMove.LeftToRight;
        }

        CanvasGroup _canvasGroup = _hudChallenge.GetComponent<CanvasGroup>();
        RectTransform _rectTransform = _hudChallenge.GetComponent<RectTransform>();
        PlayInHud(typeMove, _canvasGroup, _rectTransform);
    }

    #endregion
    #region Game Services
    public void LoadHudGameService(float waite)
    {
        // If already signed in, pushes _GAME_SERVICE and opens the HUD. Otherwise it shows the
        // mini loader and starts a manual sign-in; the callback only records the result in
        // _signInGoogle and hides the loader, so the HUD opens on a later call.
        if(GoogleService._this.IsAuthenticated())
        {
            SetScreenStatus(ScreenStatus._GAME_SERVICE);
            PlayLoadHudGameService(waite);
        }
        else
        {
            LoadingMini.Instance.SetInLoading(1,null);
            GoogleService._this.SignInManual((bool complete) =>
            {
                if (complete)
                {
                    LoadingMini.Instance.SetOutLoading();
                    SaveGame._this.dataSaveDetail._signInGoogle = true;
                }
                else
                {
                    LoadingMini.Instance.SetOutLoading();
                    SaveGame._this.dataSaveDetail._signInGoogle = false;
                }
            });
        }
    }

    private void PlayLoadHudGameService(float waite)
    {
        // Creates the game service HUD once under _opacityScreen, then activates it and runs
        // InitIn.
        if (_hudGameService == null)
        {
            _hudGameService = Instantiate(prefabHUDGameService, _opacityScreen.transform);
        }

        _hudGameService.gameObject.SetActive(true);
        _hudGameService.InitIn();
    }
    #endregion
    #region Free Gift
    public void LoadFreeGift(bool loadAsync)
    {
        // Every call creates a new free gift HUD and overwrites _hudFreeGift; InitMidHudAfterRun
        // queues one only while the field is null.
        StartCoroutine(PlayLoadFreeGift(loadAsync));
    }

    IEnumerator PlayLoadFreeGift(bool loadAsync)
    {
        string path = "Hud/FreeGift";
        // With loadAsync false there is no yield on this path, so the whole coroutine body runs
        // inside StartCoroutine before LoadFreeGift returns. With true, the HUD appears a frame or
        // more later.
        if (loadAsync == true)
        {
            ResourceRequest resoure = Resources.LoadAsync(path);
            yield return resoure;
            if (resoure.isDone)
            {
                _hudFreeGift = Instantiate(resoure.asset as GameObject).GetComponent<HudFreeGift>();
            }
        }
        else
        {
            var resoure = Resources.Load(path);
            _hudFreeGift = Instantiate(resoure as GameObject).GetComponent<HudFreeGift>();
        }

        // worldPositionStays false keeps the prefab's local layout under the column. First sibling
        // places it at the start of the left column.
        _hudFreeGift.transform.SetParent(_mainLeftHud, false);
        _hudFreeGift.transform.SetAsFirstSibling();

        _hudFreeGift.Init(loadAsync);
    }
    #endregion
    #region Daily Flow
    public void LoadDailyFlow(bool loadAsync)
    {
        // Same load pattern as the free gift. The daily flow goes last in the right column and is
        // initialised with true; the retention flow uses the same component type with false.
        StartCoroutine(PlayDailyFlow(loadAsync));
    }

    IEnumerator PlayDailyFlow(bool loadAsync)
    {
        string path = "Hud/DailyFlow";
        if (loadAsync == true)
        {
            ResourceRequest resoure = Resources.LoadAsync(path);
            yield return resoure;
            if (resoure.isDone)
            {
                _hudDailyFlow = Instantiate(resoure.asset as GameObject).GetComponent<HudStartPack>();
            }
        }
        else
        {
            var resoure = Resources.Load(path);
            _hudDailyFlow = Instantiate(resoure as GameObject).GetComponent<HudStartPack>();
        }

        _hudDailyFlow.transform.SetParent(_mainRightHud, false);
        _hudDailyFlow.transform.SetAsLastSibling();

        // The second Init argument (true here) matches the ConfigValue(true) calls elsewhere for
        // this HUD.
        _hudDailyFlow.Init(loadAsync, true);
    }
    #endregion
    #region Retention Flow
    public void LoadRetentionFlow(bool loadAsync)
    {
        // Twin of LoadDailyFlow that loads the retention flow prefab and passes false as the flag.
        StartCoroutine(PlayRetentionFlow(loadAsync));
    }

    IEnumerator PlayRetentionFlow(bool loadAsync)
    {
        string path = "Hud/RetentionFlow";
        if (loadAsync == true)
        {
            ResourceRequest resoure = Resources.LoadAsync(path);
            yield return resoure;
            if (resoure.isDone)
            {
                _hudRetentionFlow = Instantiate(resoure.asset as GameObject).GetComponent<HudStartPack>();
            }
        }
        else
        {
            var resoure = Resources.Load(path);
            _hudRetentionFlow = Instantiate(resoure as GameObject).GetComponent<HudStartPack>();
        }

        _hudRetentionFlow.transform.SetParent(_mainRightHud, false);
        _hudRetentionFlow.transform.SetAsLastSibling();

        // The false flag distinguishes the retention flow in Init here and in later
        // ConfigValue(false) calls.
        _hudRetentionFlow.Init(loadAsync, false);
    }
    #endregion
    #region Hud Weekly Event
    public void LoadHudWeeklyEvent(bool loadAsync)
    {
        // Waits one frame, then creates the weekly event HUD under _midHud once and reuses it
        // afterwards.
        StartCoroutine(PlayHudWeeklyEvent(loadAsync));
    }

    IEnumerator PlayHudWeeklyEvent(bool loadAsync)
    {
        yield return null;

        if (_hudWeeklyEvent == null)
        {
            _hudWeeklyEvent = Instantiate(prefabHUDWeeklyEvent, _midHud);
        }

        // Reparenting to the same parent with worldPositionStays false keeps the local layout and
        // is harmless for an existing instance.
        _hudWeeklyEvent.transform.SetParent(_midHud.transform, false);
        _hudWeeklyEvent.gameObject.SetActive(true);
        _hudWeeklyEvent.transform.SetAsLastSibling();

        _hudWeeklyEvent.Init(loadAsync);
    }

    #endregion  
    #region Hud Event
    public void StartEvent(int mode)
    {
        // Runs the event start sequence as a coroutine, so the loading screen can cover the
        // switch.
        StartCoroutine(PlayStartEvent(mode));
    }

    IEnumerator PlayStartEvent(int mode)
    {
        // Waits until the mini loader reports it is no longer loading, then replaces the world
        // while it is covered.
        LoadingMini.Instance.SetInLoading(1f, null);

        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        if (_hudEventPlaying != null)
        {
            Destroy(_hudEventPlaying.gameObject);
            _hudEventPlaying = null;
        }

        // Pops whatever status is on top; from the event screen that is the _SCREEN_EVENT pushed
        // by LoadHudEventPlaying.
        RemoveLastScreen();
        SegmentManager._this.StartEventMode(mode);
        SunFollow._this.Init(TextureManager.WorldMap.Jungle_Map);
        SunFollow._this.SetFollow(false);
        CloudConfig.Instance.SwitchMap(TextureManager.WorldMap.Jungle_Map);

        // Scaled wait, so it only passes while timeScale is above 0.
        yield return new WaitForSeconds(1.5f);
        LoadingMini.Instance.SetOutLoading();

        // playNow true bypasses StartGameClick's button, screen and menu-effect checks.
        StartGameClick(true);

        HudCharacter3dModel._this.DestroyModel();
        HudCharacter3dModel._this.OffLight();
    }

    public void LoadHudEventPlaying(float waite)
    {
        // The status is pushed at once, but the HUD arrives only after waite realtime seconds plus
        // the async load. A back key in that gap finds _hudEventPlaying null and only pops the
        // status.
        SetScreenStatus(ScreenStatus._SCREEN_EVENT);
        StartCoroutine(PlayLoadHudEventPlaying(waite));
    }

    IEnumerator PlayLoadHudEventPlaying(float waite)
    {
        // Realtime wait, so a frozen timeScale does not hold up the event screen.
        yield return new WaitForSecondsRealtime(waite);
        string path = "Hud/EventPlaying";
        ResourceRequest resoure = Resources.LoadAsync(path);
        yield return resoure;
        if (resoure.isDone)
        {
            _hudEventPlaying = Instantiate(resoure.asset as GameObject).GetComponent<HudEventPlaying>();
            _hudEventPlaying.transform.SetParent(_fadeInOut.transform, false);
            _hudEventPlaying.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Chosen through SetTypePlayEvent before PlayEvent; it decides which analytics are sent and
    /// whether stars are charged.
    /// </summary>
    private TypePlayEvent _typePlayEvent;
    public void SetTypePlayEvent(TypePlayEvent type)
    {
        _typePlayEvent = type;
    }

    public enum TypePlayEvent
    {
        PLAY_FREE,
        PLAY_STAR
    }

    public void PlayEvent()
    {
        // PLAY_STAR subtracts the star price from the first parameter row of the weekly treasure
        // hunt sheet without checking the balance, so callers must ensure the player has enough
        // stars.
        if(_typePlayEvent == TypePlayEvent.PLAY_FREE)
        {
            Firebase_Analytics.Analytics_free_start();
            Firebase_Analytics.Analytics_Play_Performance_Event("Play Free");
        }
        else if(_typePlayEvent == TypePlayEvent.PLAY_STAR)
        {
            Firebase_Analytics.Analytics_star_start();
            Firebase_Analytics.Analytics_spend_star_skip_event();
            Firebase_Analytics.Analytics_Play_Performance_Event("Play By Star");
            SaveGame._this.dataSaveDetail._star -= GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price;
        }

        SaveGame._this.dataSaveDetail._specialEvent._numPlay++;
        // Only the first play, moving _numPlay from 0 to 1, can schedule the next free play, and
        // only when the free state is not already FREEE. Later plays skip this.
        if (SaveGame._this.dataSaveDetail._specialEvent._numPlay == 1 && SaveGame._this.dataSaveDetail._specialEvent._stateFree != SaveGame.SpecialEvent.Status.FREEE)
        {
            SaveGame._this.dataSaveDetail._specialEvent.SetNextPlayFree();
            GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
        }

        HudCharacter3dModel._this.OffLight();

        StartEvent(2);
    }
    #endregion  
    #region Hud Daily Reward Collect
    public void LoadHudDailyRewardCollect(bool effectMove)
    {
        // Created once under the left column and kept last there. UpdateAppear passes true for
        // effectMove and InitMidHud passes false.
        if (_hudDailyRewardCollect == null)
        {
            _hudDailyRewardCollect = Instantiate(prefabHUDDailyRewardCollect, _mainLeftHud);
        }
        _hudDailyRewardCollect.gameObject.SetActive(true);
        _hudDailyRewardCollect.transform.SetAsLastSibling();
        _hudDailyRewardCollect.Init(effectMove);
    }
    #endregion
    #region Hud WeldeNex Ads
    public void LoadWeldenexAds(bool loadAsync)
    {
    }

    /// <summary>
    /// Loads the ads HUD from Resources, synchronously or asynchronously, places it first in the
    /// right column and initialises it with the same flag.
    /// </summary>
    private IEnumerator PlayLoadWeldenexAds(bool loadAsync)
    {
        string path = "Hud/WeldeNexAds";
        if (loadAsync == true)
        {
            ResourceRequest resoure = Resources.LoadAsync(path);
            yield return resoure;
            if (resoure.isDone)
            {
                _hudWeldenexAds = Instantiate(resoure.asset as GameObject).GetComponent<HudWeldeNexAds>();
            }
        }
        else
        {
            var resoure = Resources.Load(path);
            _hudWeldenexAds = Instantiate(resoure as GameObject).GetComponent<HudWeldeNexAds>();
        }

        _hudWeldenexAds.transform.SetParent(_mainRightHud, false);
        _hudWeldenexAds.transform.SetAsFirstSibling();

        _hudWeldenexAds.Init(loadAsync);
    }
    #endregion
    #region Hud Like FB
    [HideInInspector]
    public HudLikeFB _hudLikeFB;

    /// <summary>
    /// _state 0 is idle. The pause handlers move it from 1 to 2 when the app pauses, storing UtcNow
    /// in _timePressYes, and from 2 back to 0 on resume. Init also resets it to 0.
    /// </summary>
    public struct varLikeConfig
    {
        public int _state;
        public DateTime _timePressYes;
    }
    public varLikeConfig _varLike;

    public void LoadLikeFB(bool loadAsync)
    {
        // Every call creates a new like HUD, placed first in the right column. InitMidHudAfterRun
        // loads it only while _hudLikeFB is null.
        StartCoroutine(PlayLoadLikeFB(loadAsync));
    }

    private IEnumerator PlayLoadLikeFB(bool loadAsync)
    {
        string path = "Hud/LikeFB";
        if (loadAsync == true)
        {
            ResourceRequest resoure = Resources.LoadAsync(path);
            yield return resoure;
            if (resoure.isDone)
            {
                _hudLikeFB = Instantiate(resoure.asset as GameObject).GetComponent<HudLikeFB>();
            }
        }
        else
        {
            var resoure = Resources.Load(path);
            _hudLikeFB = Instantiate(resoure as GameObject).GetComponent<HudLikeFB>();
        }

        _hudLikeFB.transform.SetParent(_mainRightHud, false);
        _hudLikeFB.transform.SetAsFirstSibling();

        _hudLikeFB.Init(loadAsync);
    }
    #endregion
    #region Hud Save Off
    public void LoadSaveOff(bool loadAsync)
    {
        // Waits one frame, then creates the weekly sale HUD once under the right column and keeps
        // it last there.
        StartCoroutine(PlayLoadSaveOff(loadAsync));
    }

    IEnumerator PlayLoadSaveOff(bool loadAsync)
    {
        yield return null;

        if (_hudWeeklySaveOff == null)
        {
            _hudWeeklySaveOff = Instantiate(prefabHUDWeeklySaveOff, _mainRightHud);
        }

        _hudWeeklySaveOff.gameObject.SetActive(true);
        _hudWeeklySaveOff.transform.SetAsLastSibling();

        _hudWeeklySaveOff.Init(loadAsync);
    }
    #endregion

    #region Hud setting
    public void LoadHudSetting(float waite)
    {
        // Created once and reused. InitShop(Setting) runs on every open, so the screen opens on
        // the Setting tab.
        if (_hudSetting == null)
        {
            _hudSetting = Instantiate(prefabHUDSetting, _opacityScreen.transform);
        }
        
        _hudSetting.gameObject.SetActive(true);
        _hudSetting.InitIn();
        
        _hudSetting.InitShop(HudSettingNew.Tag.Setting);
        PlayInHud(HudMainMenu.Instance._typeMove, _hudSetting.GetComponent<CanvasGroup>(), _hudSetting.GetComponent<RectTransform>());
    }
    #endregion

    #region Push Local Notification
    /// <summary>
    /// Created in Awake. Init and OnApplicationPause clear or fill its schedule.
    /// </summary>
    public PushLocalNotification _pushLocalNotification;
    /// <summary>
    /// Called when the app goes to the background with notifications enabled. It schedules the
    /// daily challenge, free gift and special event reminders in that order.
    /// </summary>
    void PushLocalNotify()
    {
        PushDailyReward();
        PushFreeGift();
        PushSpecialEvent();
    }

    void PushDailyReward()
    {
        // The delay is the reset time minus now. For example, a reset at 22:00 checked at 18:30
        // gives 3 h 30 min; a reset time already passed gives a negative span, which is passed on
        // as it is.
        TimeSpan timeSpan = SaveGame._this.dataSaveDetail.dailyQuest.TimeToReset - DateTime.Now;
        TimeSpan RemainTimeOffset = new TimeSpan(4,0,0);
        // Every case, including default, does the same thing: it schedules only when QuestState is
        // not Same. CurrentIndex therefore does not change the outcome.
        switch (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
        {
            case 0:
                {
                    if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == DailyQuest.QuestStates.Same)
                    {
                    }
                    else
                    {
                        _pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", timeSpan);
                    }
                }
                break;
            case 1:
                {
                    if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == DailyQuest.QuestStates.Same)
                    {
                    }
                    else
                    {
                        _pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", timeSpan);
                    }
                }
                break;
            case 2:
                {
                    if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == DailyQuest.QuestStates.Same)
                    {
                    }
                    else
                    {
                        _pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", timeSpan);
                    }
                }
                break;
            case 3:
                {
                    if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == DailyQuest.QuestStates.Same)
                    {
                    }
                    else
                    {
                        _pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", timeSpan);
                    }
                }
                break;
            default:
                {
                    if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == DailyQuest.QuestStates.Same)
                    {
                    }
                    else
                    {
                        _pushLocalNotification.AddNotification("Daily Challenge is ON! Come back and claim your reward!", timeSpan);
                    }
                }
                break;
        }
    }

    void PushWellcomeBonus()
    {
        // Only while the bonus is locked. Day 1 and day 2 have their own messages; any other day
        // schedules nothing.
        if (SaveGame._this.dataSaveDetail.dailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Lock)
        {
            TimeSpan timeSpan = SaveGame._this.dataSaveDetail.dailyBonus._timeNextBonus - DateTime.Now;
            if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 1)
            {
                _pushLocalNotification.AddNotification("Your mystical dancer is ready! Hurry!", timeSpan);
            }
            else if (SaveGame._this.dataSaveDetail.dailyBonus.dayBonus == 2)
            {
                _pushLocalNotification.AddNotification("Your gold chest is ready! Hurry!", timeSpan);
            }
        }
    }

    void PushFreeGift()
    {
        // Scheduled only during COOL_DOWN, to fire when _timeNext is reached.
        if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.COOL_DOWN)
        {
            TimeSpan timeSpan = SaveGame._this.dataSaveDetail._freeGift._timeNext - DateTime.Now;
            _pushLocalNotification.AddNotification("Free Gift is ready! Hurry!", timeSpan);
        }
    }

    void PushSpecialEvent()
    {
        // Scheduled only while the special event is CLOSE, to fire at its _timeEnd.
        if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
        {
            TimeSpan timeSpan = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;
            _pushLocalNotification.AddNotification("New Treasure Hunt Event Opens!", timeSpan);
        }
    }

    public void AskPushNotification()
    {
        // Runs once per save: it enables notifications and records that the question was asked, so
        // later calls do nothing.
        if (SaveGame._this.dataSaveDetail.isShowAskNotify == false)
        {
            _pushLocalNotification.EnableLocalNotification();
            SaveGame._this.dataSaveDetail.enabledNotify = true;
            SaveGame._this.dataSaveDetail.isShowAskNotify = true;
        }
    }
    #endregion
    #region Hud Open Reward
    /// <summary>
    /// At most one open-reward HUD exists. Unity's == treats a destroyed object as null, so
    /// destroying it is enough to allow the next LoadOpenReward.
    /// </summary>
    [HideInInspector]
    public HudOpenReward _hudOpenReward;
    [HideInInspector]
    public bool _characterPlayNow = false;

    /// <summary>
    /// The reason a reward screen was opened, kept in _typeOpenChest. WaiteEffectTelePort resets
    /// the daily reward and both character rewards to _None.
    /// </summary>
    public enum TypeOpenChest
    {
        _None,
        _Daily_Quest,
        _Free_Gift,
        _Character_LikeFB,
        _Character_LoginFB,
        _Relic_Unlock,
        _Buy_Shop,
        _Vip,
        _Special_Event,
        _Daily_Reward,
        _Chest_In_Game,
        _Big_coin
    }
    public TypeOpenChest _typeOpenChest;
    public void LoadOpenReward(TypeOpenChest type, float waite)
    {
        // A request made while a reward screen is open is dropped, not queued.
        if (_hudOpenReward != null)
            return;
        _typeOpenChest = type;
        // Parented to this HUD and moved to the last sibling so it draws above the other children.
        _hudOpenReward = Instantiate(prefabHUDOpenReward, transform);
        _hudOpenReward.transform.SetAsLastSibling();
        _hudOpenReward.Init(type);
    }
    #endregion
    #region Ready effect
    /// <summary>
    /// Panel and text for the 3-2-1 countdown. OnApplicationPause skips auto-pausing while the
    /// panel is active.
    /// </summary>
    [Header("Ready effect")]
    public RectTransform ReadyEffectPannel;
    public Text ReadyEffectText;
    private Coroutine ReadyEffectCoroutine;

    /// <summary>
    /// Set by OnPauseRun, it blocks a second pause click until the countdown that follows resume
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool _touchPause = false;

    /// <summary>
    /// The timeScale that was running before the pause, restored when the countdown ends. For
    /// example, a 0.5 slow-motion is paused at 0 and resumes at 0.5.
    /// </summary>
    private float _lastTimeScalePrepare;

    public void OutHudChallenge(bool isPause)
    {
        // The challenges screen opened by a pause resumes play; otherwise leaving it ends the game
        // through HudManager.
        if (isPause)
        {
            OnButtonResume();
        }
        else
        {
            HudManager._this.SetEndGame();
            HudManager._this.IsEffectDoing = true;
        }
    }

    public void OnPauseRun()
    {
        // Hides in-run extras, stops slow motion and the boosts bar, hides the pause button,
        // darkens and blurs the screen, and opens challenges in pause mode. SetReadyEffectPrepare
        // freezes timeScale near the end of this sequence.
        if (HudRelicUnlockProcess.Instance.gameObject.activeSelf)
        {
            HudRelicUnlockProcess.Instance.SetRunOutRelicUnlock();
        }
        DisappearTimeShift();
        DisappearActiveCoin();

        MainCharacter._this.SetPauseSloMo();
        Instance._boostsActive.PlayOut();
        _isPauseGame = true;
        CharacterSoundPlay._this.PlaySoundButton();
        _touchPause = true;
        _btPause.gameObject.SetActive(false);
        _btPause.interactable = false;
        HudManager._this.OpenDarkScreen();
        PlayOut_TopLeft();
        PlayOut_TopRight();
        // The challenges screen opens in pause mode and always slides in from the left.
        LoadChallenges(0, false, true);
        EffectInstantGame.Instance.FakeOut(true);
        SetReadyEffectPrepare();
        CameraControl._this.EnableBlurCamera();
    }

    public void OnButtonPauseClick()
    {
        // Ignored while _touchPause is set. The in-game quest panel is closed before the pause
        // sequence runs.
        if (_touchPause == false)
        {
            HudQuestInGame.Instance.ForceCloseQuestHud();
            OnPauseRun();
        }
    }

    public void OnButtonResume()
    {
        // Brings the top corners, relic progress and boosts back. The time shift and coin buttons
        // return only when the high-jump hint counter is past 1. The game stays frozen until the
        // countdown ends, even though _isPauseGame is cleared here.
        PlayIn_TopLeft();
        PlayIn_TopRight();

        HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();

        if(SegmentManager._this.CurrentHintHighJumpPass > 1)
        {
            AppearTimeShift();
            AppearActiveCoin();
        }

        _boostsActive.PlayIn();
        SetReadyEffectStart();
        _isPauseGame = false;
    }

    public void SetReadyEffectPrepare()
    {
        // The current scale is stored only when it is not already 0, so calling this twice while
        // frozen keeps the real pre-pause value.
        if (Time.timeScale != 0f)
        {
            _lastTimeScalePrepare = Time.timeScale;
        }
        Time.timeScale = 0f;
    }

    public void SetReadyEffectStart()
    {
        // Stopping an earlier countdown first ensures only one coroutine drives the text and
        // timeScale.
        if (ReadyEffectCoroutine != null)
        {
            StopCoroutine(ReadyEffectCoroutine);
        }
        HudManager._this.CloseDarkScreen();
        ReadyEffectCoroutine = StartCoroutine(PlayAnimReadyEffectStart());
    }

    IEnumerator PlayAnimReadyEffectStart()
    {
        // Blocks control and forces timeScale to 0, then shows "3", "2", "1" and "ready!". Each
        // step moves and fades in over 0.7 s, then starts fading out and waits 0.3 s, so each step
        // takes 1.0 s and the whole countdown about 4 s.
        MainCharacter._this._isCanControl = false;
        Time.timeScale = 0f;
        ReadyEffectPannel.gameObject.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                ReadyEffectText.text = "3";
            }
            else if (i == 1)
            {
                ReadyEffectText.text = "2";
            }
            else if (i == 2)
            {
                ReadyEffectText.text = "1";
            }
            else
            {
                ReadyEffectText.text = "ready!";
            }

            // The start is set in world space at y 500, while the tween below targets local y 180.
            ReadyEffectText.transform.position = new Vector3(ReadyEffectText.transform.position.x, 500f);
            ReadyEffectText.GetComponent<CanvasGroup>().alpha = 0.5f;

            ReadyEffectText.gameObject.transform.DOLocalMoveY(180, 0.7f).SetEase(Ease.OutQuart);
            ReadyEffectText.GetComponent<CanvasGroup>().DOFade(1, 0.7f).SetEase(Ease.OutQuart);
            // Realtime waits are required here, because scaled waits never elapse while timeScale
            // is 0.
            yield return new WaitForSecondsRealtime(0.7f);
            ReadyEffectText.GetComponent<CanvasGroup>().DOFade(0, 0.7f).SetEase(Ease.OutQuart);
            yield return new WaitForSecondsRealtime(0.3f);
        }

        // Play resumes at the stored scale before control returns, so the character moves as soon
        // as input is allowed.
        Time.timeScale = _lastTimeScalePrepare;
        ReadyEffectPannel.gameObject.SetActive(false);
        HudManager._this.touchRevive = false;
        MainCharacter._this._isCanControl = true;

        MainCharacter._this.ResumePauseSlomo();

        // The pause-specific cleanup (pause button, blur, effect fake-in) runs only when this
        // countdown followed a pause; other countdowns leave those parts as they are.
        if (_touchPause)
        {
            _touchPause = false;

            // Same threshold as OnButtonResume: before the hint counter passes 1, the pause button
            // stays hidden.
            if(SegmentManager._this.CurrentHintHighJumpPass > 1)
            {
                _btPause.gameObject.SetActive(true);
                _btPause.interactable = true;
                _touchPause = false;
            }
            else
            {
                _btPause.gameObject.SetActive(false);
            }

            CameraControl._this.DisableBlurCamera();

            EffectInstantGame.Instance.FakeIn(false);
        }
    }
    #endregion
    #region Hud Result
    [HideInInspector]
    public HudResult _hudResult;
    public void LoadHudResult()
    {
        // Each call loads the result prefab asynchronously, creates a new copy under the in-game
        // HUD and starts it.
        StartCoroutine(PlayHudHudResult());
    }

    IEnumerator PlayHudHudResult()
    {
        string path = "Hud/HudResult";
        ResourceRequest resoure = Resources.LoadAsync(path);
        yield return resoure;
        if (resoure.isDone)
        {
            _hudResult = Instantiate(resoure.asset as GameObject).GetComponent<HudResult>();
            _hudResult.transform.SetParent(_ingameHud, false);
            _hudResult.StartResult();
        }
    }
    #endregion
    #region Time Shift
    [Header("Time Shift")]
    public Button _btTimeShift;
    public Text _numbetTimeShift;

    public GameObject _parTimeShift;

    /// <summary>
    /// Counters for the slow-motion hint: total time shown and time since the last sound.
    /// </summary>
    private float _timePlaySound;
    private float _timePlay;
    private Coroutine _playHint;
    public void SetActiveHint()
    {
        // Checking whether the hint object is active stops a second hint coroutine from starting
        // while one is running.
        if (_parTimeShift.activeSelf == false)
        {
            _timePlaySound = 0;
            _timePlay = 0;
            _playHint = StartCoroutine(PlayHintSlow());
        }
    }
    private IEnumerator PlayHintSlow()
    {
        // Shows the hint, waits one scaled second, then runs until _timePlay passes
        // _timeDelayHintSlo. The score sound plays whenever the sound timer is at 0, and that
        // timer resets at 1.5 s, so the sound repeats about every 1.5 s plus a frame.
        _parTimeShift.SetActive(true);
        yield return new WaitForSeconds(1f);
        while (_timePlay <= GameDesignParam.Instance._timeDelayHintSlo)
        {
            if (_timePlaySound == 0)
            {
                CharacterSoundPlay._this.PlaySoundScore();
            }
            // Driven by deltaTime, so the hint holds still while timeScale is 0.
            _timePlaySound += Time.deltaTime;
            _timePlay += Time.deltaTime;
            if (_timePlaySound >= 1.5f)
            {
                _timePlaySound = 0;
            }
            yield return null;
        }

        yield return null;
        _parTimeShift.SetActive(false);
    }

    public void OnButtonTimeShift()
    {
        // Uses one charge only when at least one is left. When the count reaches 0 the button is
        // disabled; for example, 1 becomes 0 and the button locks. The "n0" format shows the count
        // with group separators and no decimals.
        if (SaveGame._this.dataSaveDetail._numTimeShift > 0)
        {
            SaveGame._this.dataSaveDetail._numTimeShift--;

            if (SaveGame._this.dataSaveDetail._numTimeShift <= 0)
            {
                _btTimeShift.interactable = false;
            }
            _numbetTimeShift.text = SaveGame._this.dataSaveDetail._numTimeShift.ToString("n0");
            MainCharacter._this.StarSlow();

            // Using the power ends the running hint and hides its indicator at once.
            if (_playHint != null)
            {
                StopCoroutine(_playHint);
                _parTimeShift.gameObject.SetActive(false);
            }
        }
    }

    public void AppearTimeShift()
    {
        // Only after the tutorial and only when the button is hidden. It fades in
        // non-interactable, and is enabled, with the hint started, only if charges remain when the
        // fade ends.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (_btTimeShift.gameObject.activeSelf == false)
            {
                _btTimeShift.gameObject.SetActive(true);
                _btTimeShift.interactable = false;
                _btTimeShift.GetComponent<CanvasGroup>().alpha = 0f;
                _numbetTimeShift.text = SaveGame._this.dataSaveDetail._numTimeShift.ToString("n0");
                _btTimeShift.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
                {
                    if (SaveGame._this.dataSaveDetail._numTimeShift > 0)
                    {
                        _btTimeShift.interactable = true;
                        SetActiveHint();
                    }
                });
            }
        }
    }

    public void DisappearTimeShift()
    {
        // Disabled at once but deactivated only after the 0.5 s fade. An AppearTimeShift call
        // during that fade sees the button active and does nothing.
        _btTimeShift.interactable = false;
        _btTimeShift.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            _btTimeShift.gameObject.SetActive(false);
        });
    }
    #endregion
    #region Active Coin
    /// <summary>
    /// Slides out on pause and back in on resume.
    /// </summary>
    public BoostsActive _boostsActive;

    [Header("Active Coin")]
    public Button _btActiveCoin;
    public Text _numberActiveCoin;

    public void OnButtonActiveCoin()
    {
        // Same charge pattern as the time shift button, but starts the coin magnet and has no
        // hint.
        if (SaveGame._this.dataSaveDetail._numActiveCoin > 0)
        {
            SaveGame._this.dataSaveDetail._numActiveCoin--;

            if (SaveGame._this.dataSaveDetail._numActiveCoin <= 0)
            {
                _btActiveCoin.interactable = false;
            }
            _numberActiveCoin.text = SaveGame._this.dataSaveDetail._numActiveCoin.ToString("n0");
            MainCharacter._this.StarCoinMagnet();
        }
    }

    public void AppearActiveCoin()
    {
        // Like AppearTimeShift, but also stays hidden during special event runs and starts no
        // hint.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (_btActiveCoin.gameObject.activeSelf == false && SegmentManager._this._isSpecialEvent == false)
            {
                _btActiveCoin.gameObject.SetActive(true);
                _btActiveCoin.interactable = false;
                _btActiveCoin.GetComponent<CanvasGroup>().alpha = 0f;
                _numberActiveCoin.text = SaveGame._this.dataSaveDetail._numActiveCoin.ToString("n0");
                _btActiveCoin.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() =>
                {
                    if (SaveGame._this.dataSaveDetail._numActiveCoin > 0)
                    {
                        _btActiveCoin.interactable = true;
                    }
                });
            }
        }
    }

    public void DisappearActiveCoin()
    {
        // Same immediate disable and delayed deactivation as DisappearTimeShift.
        _btActiveCoin.interactable = false;
        _btActiveCoin.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            _btActiveCoin.gameObject.SetActive(false);
        });
    }
    #endregion
    #region Friend Challenge
    [HideInInspector]
    public HudFriendChallenge _hudFriendChallenge;
    public string _friendID;

    public bool _passFriendChalenge;

    public void LoadFriendChallenge(float waite)
    {
        // Works as a toggle: an existing friend challenge screen is destroyed; otherwise one is
        // loaded after waite realtime seconds and parented to this HUD.
        if(_hudFriendChallenge!=null)
        {
            Destroy(_hudFriendChallenge.gameObject);
            _hudFriendChallenge = null;
        }
        else
        {
            StartCoroutine(PlayFriendChallenge(waite));
        }
    }

    IEnumerator PlayFriendChallenge(float waite)
    {
        yield return new WaitForSecondsRealtime(waite);
        string path = "Hud/FriendChallenge";
        ResourceRequest resoure = Resources.LoadAsync(path);
        yield return resoure;
        if (resoure.isDone)
        {
            _hudFriendChallenge = Instantiate(resoure.asset as GameObject).GetComponent<HudFriendChallenge>();
            _hudFriendChallenge.transform.SetParent(transform, false);
        }
    }
    #endregion
    #region Dialog
    /// <summary>
    /// A single dialog instance, created on first use and reactivated afterwards by InitDialog.
    /// </summary>
    [HideInInspector]
    public Dialog _dialog;
    public Dialog prefabDialog;
    
    /// <summary>
    /// The last dialog type and its data. Buy-more-star and buy-more-coin prompts are not recorded,
    /// so a purchase prompt shown over another dialog keeps the earlier record.
    /// </summary>
    public Dialog.TypeDialog _lastDialog;
    public object _lastObjectData;
    public bool _isSpawnChest;

    /// <summary>
    /// Set to 1 by SetValueNewRun while _isSpawnChest is true.
    /// </summary>
    public int _isActiveChest = 0;
    /// <summary>
    /// Character id for the teleport effect. -1 means none; Init and WaiteEffectTelePort reset it
    /// to -1.
    /// </summary>
    [HideInInspector]
    public int _charTelePort;

    /// <summary>
    /// Set once the character offer dialog has been shown. After that, ShouldOfferCharacter returns
    /// false and LoadDialogOfferCharacter skips the dialog.
    /// </summary>
    public bool _showedOffer;
    /// <summary>
    /// While true, BuyIAPProduct also marks the weekly sale as bought.
    /// </summary>
    public bool formSaveOff = false;

    public void CanStartGame(bool val)
    {
        // The start button's active state is the gate StartGameClick checks, so hiding it blocks
        // starting a run from the menu.
        _btStartGame.gameObject.SetActive(val);
    }
    
    public void SetScreenStatus(ScreenStatus status)
    {
        // Adds the status only if it is absent anywhere in the list, so an entry deeper in the
        // stack is not moved to the top. For example, pushing _DIALOG onto [_MAINMENU, _DIALOG,
        // _SETTING] leaves the list unchanged with _SETTING on top.
        bool resuilt = false;
        for (int i = 0; i < _listScreenStatus.Count; i++)
        {
            if (_listScreenStatus[i] == status)
            {
                resuilt = true;
                break;
            }
        }

        if (resuilt == false)
        {
            _listScreenStatus.Add(status);
        }
    }

    public void RemoveLastScreen()
    {
        // With one entry left this does nothing, so the list never becomes empty through this
        // method.
        if (_listScreenStatus.Count > 1)
        {
            _listScreenStatus.RemoveAt(_listScreenStatus.Count - 1);
        }
    }

    public void OnButtonAndroidBackKey()
    {
        // Ignored when the camera does not allow a pause screen, when the game is frozen unless a
        // dialog is on top, or when the main menu's ready effect is not done. Otherwise the top
        // status picks the action, and resuilt decides whether that status is popped afterwards.
        ScreenStatus lastStatus = GetLastScreenStatus();
        if(CameraControl._this.IsValidForPauseHud() == false || (Time.timeScale == 0f && lastStatus != ScreenStatus._DIALOG) || HudMainMenu.Instance.IsReadyEffect() == false)
        {
            return;
        }

        bool resuilt = true;
        switch (lastStatus)
        {
            // Closes the daily reward view and then lets the status be popped.
            case ScreenStatus._VIEW_DAILY_REWARD:
                if (_hudDailyInfo != null)
                {
                    _hudDailyInfo.OnButtonExit();
                }
                break;
            case ScreenStatus._MAINMENU:
                {
                    // Opens the quit dialog and keeps _MAINMENU. InitDialog pushes _DIALOG, so the
                    // next back key goes to the dialog.
                    InitDialog(Dialog.TypeDialog.Quit_Game, "Are you sure?", "Do you want to quit this game?", null, null, true, true, "No", "Yes");
                    resuilt = false;
                }
                break;
            case ScreenStatus._SHOP:
                {
                    // At the shop's root tab, the shop's menu button is clicked and the status
                    // popped; otherwise the shop steps back one tab and the status stays.
                    if (HudShopNew.Instance.GetPreviousTag() == HudShopNew.Tag.NONE)
                    {
                        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Shop);
                    }
                    else
                    {
                        HudShopNew.Instance.SwitchTag(HudShopNew.Instance.GetPreviousTag(), true);
                        resuilt = false;
                    }
                }
                break;
            case ScreenStatus._DANCER:
                {
                    // Dancer tab: steps back within the dancer view if it has a previous tag,
                    // otherwise clicks the Dancers menu button and pops. Felix tab: steps back
                    // within the pet shop, or else returns to the shop's previous tag. Any other
                    // tab returns to the previous tag. Every step-back keeps the status.
                    if (_hudCharacterShop != null)
                    {
                        if (HudCharacterShop.Instance.GetCurrentTag() == HudCharacterShop.Tag.Dancer)
                        {
                            bool canClick = true;
                            if (HudDancer.Instance != null)
                            {
                                if (HudDancer.Instance.GetPrevTag() == HudDancer.Tag.NONE)
                                {
                                    canClick = true;
                                }
                                else
                                {
                                    canClick = false;
                                    resuilt = false;
                                    HudDancer.Instance.SwitchTag(HudDancer.Instance.GetPrevTag(), true);
                                }
                            }
                            if (canClick)
                            {
                                HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
                                resuilt = true;
                            }
                        }
                        else if (HudCharacterShop.Instance.GetCurrentTag() == HudCharacterShop.Tag.Felix)
                        {
                            bool canClick = true;
                            if (HudPetShop.Instance != null)
                            {
                                if (HudPetShop.Instance.GetPrevTag() == HudPetShop.Tag.NONE)
                                {
                                    canClick = true;
                                }
                                else
                                {
                                    canClick = false;
                                    resuilt = false;
                                    HudPetShop.Instance.SwitchTag(HudPetShop.Instance.GetPrevTag(), true);
                                }
                            }
                            if (canClick)
                            {
                                HudCharacterShop.Instance.SwitchTag(HudCharacterShop.Instance.GetPreviousTag(), true);
                                resuilt = false;
                            }
                        }
                        else
                        {
                            HudCharacterShop.Instance.SwitchTag(HudCharacterShop.Instance.GetPreviousTag(), true);
                            resuilt = false;
                        }
                    }
                }
                break;
            case ScreenStatus._UPGRADE:
                {
                    if (_hudUpgrade != null)
                    {
                        // Page 0 closes the upgrade screen through its menu button and pops; any
                        // other page returns to page 0 and keeps the status.
                        if (_hudUpgrade.getCurrentPage() == 0)
                        {
                            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Upgrade);
                        }
                        else
                        {
                            _hudUpgrade.SwitchPage(0);
                            resuilt = false;
                        }
                    }
                }
                break;
            case ScreenStatus._SETTING:
                {
                    if (_hudSetting != null)
                    {
                        // With no previous tag the settings screen closes through its menu button
                        // and pops. The TopRun tab first steps back inside the leaderboard view,
                        // and otherwise the screen returns to its previous tag; both keep the
                        // status.
                        if (_hudSetting.GetPrevTag() == HudSettingNew.Tag.NONE)
                        {
                            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
                            resuilt = true;
                        }
                        else if (_hudSetting.GetCurrentTag() == HudSettingNew.Tag.TopRun)
                        {
                            bool canClick = true;
                            if (HudTopRun.Instance.GetPrevTag() == HudTopRun.Tag.NONE)
                            {
                                canClick = true;
                            }
                            else
                            {
                                canClick = false;
                                resuilt = false;
                                HudTopRun.Instance.SwitchTag(HudTopRun.Instance.GetPrevTag(), true);
                            }
                            if (canClick)
                            {
                                resuilt = false;
                                _hudSetting.SwitchTag(_hudSetting.GetPrevTag(), true);
                            }
                        }
                        else
                        {
                            resuilt = false;
                            _hudSetting.SwitchTag(_hudSetting.GetPrevTag(), true);
                        }
                    }
                }
                break;
            case ScreenStatus._GAME_SERVICE:
                {
                    // Closes through the HUD's tap-out handler, then the status is popped below.
                    if (_hudGameService != null)
                    {
                        _hudGameService.OnButtonTapOut();
                    }
                }
                break;
            case ScreenStatus._SCREEN_EVENT:
                {
                    if (_hudEventPlaying != null)
                    {
                        _hudEventPlaying.OnButtonOut();
                    }
                }
                break;
            case ScreenStatus._DIALOG:
                {
                    // With an active dialog, the back key presses No and leaves the list to that
                    // handler. Afterwards the base status for the current mode, _PLAYGAME or
                    // _MAINMENU, is appended if it is missing.
                    if (_dialog != null)
                    {
                        if (_dialog.gameObject.activeSelf)
                        {
                            _dialog.OnButtonNo();
                            resuilt = false;
                        }
                    }

                    if (_isPlayGame)
                    {
                        if (HasScreen(ScreenStatus._PLAYGAME) == false)
                        {
                            SetScreenStatus(ScreenStatus._PLAYGAME);
                        }
                    }
                    else
                    {
                        if (HasScreen(ScreenStatus._MAINMENU) == false)
                        {
                            SetScreenStatus(ScreenStatus._MAINMENU);
                        }
                    }
                }
                break;
            // A run that cannot pause (dying, dead, its result) keeps its screen.
            case ScreenStatus._PLAYGAME:
                resuilt = false;
                break;
            default:
                break;
        }

        // The pop needs both the handler's consent and at least two entries, which keeps the base
        // status in place.
        if (_listScreenStatus.Count > 1 && resuilt)
        {
            _listScreenStatus.RemoveAt(_listScreenStatus.Count - 1);
        }
    }

    public bool HasScreen(ScreenStatus screen)
    {
        for (int i = 0; i < _listScreenStatus.Count; i++)
        {
            if (_listScreenStatus[i] == screen)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Before any status is pushed, the empty list reports _MAINMENU.
    /// </summary>
    public ScreenStatus GetLastScreenStatus()
    {
        if (_listScreenStatus.Count > 0)
        {
            return _listScreenStatus[_listScreenStatus.Count - 1];
        }

        return ScreenStatus._MAINMENU;
    }

    public bool ShowSubMenu()
    {
        // True from the third counted play. For example, _countPlay 2 starts directly and 3 opens
        // the boost selection dialog.
        if (SaveGame._this.dataSaveDetail._countPlay >= 3)
        {
            return true;
        }
        return false;
    }

    public void InitDialog(Dialog.TypeDialog type, string title, string desc, DialogInterface.BoxConfig config = null, object obj = null, bool No = true, bool Yes = true, string strNo = "No", string strYes = "Yes")
    {
        // Reuses the single dialog and fixes it at sibling index 3 among this HUD's children,
        // which sets its draw order against the other children.
        if (_dialog == null)
        {
            _dialog = Instantiate(prefabDialog, transform);
        }
        else
        {
            _dialog.gameObject.SetActive(true);
        }

        _dialog.transform.SetSiblingIndex(3);

        _dialog.InitDialog(type, title, desc, config, obj, No, Yes, strNo, strYes);

        if (type != Dialog.TypeDialog.Buy_More_Star && type != Dialog.TypeDialog.Buy_More_Coin)
        {
            _lastDialog = type;
            _lastObjectData = obj;
        }
        // Every dialog pushes _DIALOG, so the back key reaches OnButtonAndroidBackKey's dialog
        // branch next.
        SetScreenStatus(ScreenStatus._DIALOG);
    }
    #endregion

    public void StartHudQuest()
    {
        // Same gate PlayAnimStartGame uses, except without the special event check.
        if(TutorialControl._this.IsInTutorialState() == false && SaveGame._this.CompleteGroupQuest() == false)
        {
            HudQuestInGame.Instance.StartEffectQuestHud();
        }
    }
    public bool _addBuyIAP = false;
    public string _ProductID;
    public int _charOffer;
    public int _skinOffer;
    IEnumerator PlayAnimStartGame()
    {
        // The first 0.5 s is a scaled wait, letting the menu panels start leaving. Then the
        // character, score and top bar are reset and the run begins.
        yield return new WaitForSeconds(0.5f);
        MainCharacter._this.SetStartRun();
        _passFriendChalenge = false;
        MainCharacter._this.ResetScore();
        MainTopHud.Instance.Respawn();
        MainCharacter._this.StartGame();

        // A completed quest group is finalised and the score multiplier recalculated before the
        // quest HUD check below.
        if(SaveGame._this.CompleteGroupQuest() == true)
        {
            SaveGame._this.ComplateAllQuest();
            SaveGame._this.ConfigCurrentMultiScore();
        }

        if(TutorialControl._this.IsInTutorialState()==false && SaveGame._this.CompleteGroupQuest() == false && !SegmentManager._this._isSpecialEvent)
        {
            HudQuestInGame.Instance.StartEffectQuestHud();
        }
        HudCharacter3dModel._this.OffLight();

        MainTopHud.Instance.StartGame();
        SoundBackGroundManager._this.SetBackgroundMusicGamePlay();

        // SetValueNewRun pushes _PLAYGAME and charges auto boosts, so it must run once per run
        // start.
        SetValueNewRun();

        // Normal runs get the daily or friend challenge effect, relic progress and performance
        // analytics. Special events show the event road length instead.
        if (!SegmentManager._this._isSpecialEvent)
        {
            StartCoroutine(WaiteStartHUD_Quest(false));
            HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();
            Firebase_Analytics.Analytics_Play_Performance_Normal(SaveGame._this.GetCurrentWorldPlay());
        }
        else
        {
            EffectInstantGame.Instance.AddSpecialEvent(SegmentManager._this._maxRoadEvent, true);
        }

        yield return new WaitForSeconds(0.5f);

        // countPlayGame was incremented in SetValueNewRun, so the jump hint is marked passed from
        // the sixth run start onward.
        if(SaveGame._this.dataSaveDetail.countPlayGame>5)
        {
            SaveGame._this.dataSaveDetail.passHintJump = true;
        }

        // _fullControl makes this analytics state report once per session.
        if(!GameManagerConrol.Instance._fullControl)
        {
            
            Firebase_Analytics.Analytics_Init_Game_State(7);
            GameManagerConrol.Instance._fullControl = true;
            
        }
        
        Firebase_Data.Instance.StopLoadFreind();
    }

    public void SetValueNewRun()
    {
        // An auto value of 1 means the boost is used automatically. The count is decremented each
        // run; going below 0 clamps it to 0 and sets auto to 2, which stops auto-use. For example,
        // a count of 0 becomes -1, then is clamped to 0 with auto set to 2. Double score is
        // skipped in special events; head start is not.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1 && !SegmentManager._this._isSpecialEvent)
            {
                SaveGame._this.dataSaveDetail._numDoubleScore--;
                if (SaveGame._this.dataSaveDetail._numDoubleScore < 0)
                {
                    SaveGame._this.dataSaveDetail._numDoubleScore = 0;
                    SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
                }
            }

            if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
            {
                SaveGame._this.dataSaveDetail._numHeadStart--;
                if (SaveGame._this.dataSaveDetail._numHeadStart < 0)
                {
                    SaveGame._this.dataSaveDetail._numHeadStart = 0;
                    SaveGame._this.dataSaveDetail._autoHeadStart = 2;
                }
            }
        }

        SaveGame._this.dataSaveDetail.countPlayGame++;
        SaveGame._this.dataSaveDetail._countRun++;

        // Runs count toward a chest only outside events, with no chest pending, and while today's
        // collected chests are below the spawn list's row count. Reaching play_time_to_spawn_chest
        // (for example, the third such run when it is 3) sets _isSpawnChest and preloads a
        // rewarded video if none is ready.
        if (!SegmentManager._this._isSpecialEvent && !_isSpawnChest && SaveGame._this.dataSaveDetail._chestCollectInDay < GameDesign.Instance._FileSkyDance_ChestInGame._Sheetspawn_list.totalData)
        {
            SaveGame._this.dataSaveDetail._numRunCollectChest++;
            if (SaveGame._this.dataSaveDetail._numRunCollectChest >= GameDesign.Instance._FileSkyDance_ChestInGame._Sheetparam._propertyDetail[0].play_time_to_spawn_chest)
            {
                if (!AdsManagerController.Instance.HasVideoAds())
                {
                    AdsManagerController.Instance._admobController.LoadAdsVideoReward();
                }

                _isSpawnChest = true;
            }
        }
        // While _isSpawnChest stays true, every run start sets _isActiveChest to 1.
        if (_isSpawnChest)
        {
            _isActiveChest = 1;
        }

        SaveGame._this.dataSaveDetail._dayLogin.SetDayLogin();
        // This is the entry InHudAfterGame pops and SetInMidHud's completion removes if it is
        // still on top.
        Instance.SetScreenStatus(HudController.ScreenStatus._PLAYGAME);
        MainCharacter._this.StartBoost();
    }

    public VipDay14 _vip14;

    /// <summary>
    /// True while the top bar's high-score effect or the quest HUD effect is playing.
    /// </summary>
    public bool IsPlayEffect()
    {
        if (MainTopHud.Instance._isEfffectHighScore)
        {
            return true;
        }

        if (HudQuestInGame.Instance._isPlayEffect)
        {
            return true;
        }

        return false;
    }
    IEnumerator WaiteStartHUD_Quest(bool hasQ)
    {
        // Waits one frame, then adds the daily challenge effect. The friend challenge is added
        // only if no daily challenge effect was registered.
        yield return null;

        EffectInstantGame.Instance.AddDailyChallenge(SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex,true);

        if (EffectInstantGame.Instance.HasEffect(EffectInstantGame.TypeEffectInstant._DailyChallenge) == false)
        {
            EffectInstantGame.Instance.AddFriendChallenge(true);
        }
    }

    /// <summary>
    /// Cleared by Init and by InitMidHudAfterRun.
    /// </summary>
    [HideInInspector]
    public bool _hasHudPlayGame = false;
    public void InHudAfterGame()
	{
        // Returns from a run: the menu panels come back, the top bar colours reset, and a login
        // prompt is flagged if due. InitMidHudAfterRun then queues popups, and the status list
        // swaps _PLAYGAME for _MAINMENU.
        _hasLoginShow = false;
        _isPlayGame = false;

        SetIn_Exit_Game();
        MainTopHud.Instance.UpdateCoin();
        MainTopHud.Instance._strHighScore.color = MainTopHud.Instance.colorStarHighScore;
        MainTopHud.Instance._strScore.color = MainTopHud.Instance.colorStarScore;
        MainTopHud.Instance.StopBlinking();
        MainTopHud.Instance.PlayOnHighScore();

        // The login prompt is flagged when this session has not shown it, the player is not logged
        // in, more than one play is counted, and the run did not end an event. It must be set
        // before InitMidHudAfterRun, whose SetAppearDialog consumes it.
        if (!_isShowLoginFB && !SaveGame._this.dataSaveDetail._isLoginFB && SaveGame._this.dataSaveDetail._countPlay > 1
          && !HudManager._this._isEndEvent)
        {
            _hasLoginShow = true;
        }
        else
        {

        }

        InitMidHudAfterRun();
        // Removes the run's status, then makes sure _MAINMENU is present; it stays the only entry
        // if the list was [_MAINMENU, _PLAYGAME].
        RemoveLastScreen();
        SetScreenStatus(ScreenStatus._MAINMENU);
	}

    public void InitMidHudAfterRun()
    {
        // After the tutorial, queues popups for enabled features that have no HUD yet. Flows are
        // loaded or refreshed directly. The like and ads HUD state is advanced, and
        // SetAppearDialog adds reward, promotion, unlock and login popups.
        MainCharacter._this.SetIde();
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable() && _hudDailyRewardCollect == null)
            {
                ShowAppear(TypeAppear.Daily_Reaward);
            }

            if (SaveGame._this.dataSaveDetail._freeGift.IsEnable() && _hudFreeGift == null)
            {
                ShowAppear(TypeAppear.Free_Gift);
            }

            if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable() && _hudWeeklySaveOff == null)
            {
                ShowAppear(TypeAppear.Save_Off);
            }

            if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
            {
                if (_hudDailyFlow == null)
                {
                    LoadDailyFlow(true);
                }
                else
                {
                    if (_hudDailyFlow.gameObject.activeSelf)
                    {
                        _hudDailyFlow.ConfigValue(true);
                    }
                }
            }

            if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
            {
                if (_hudRetentionFlow == null)
                {
                    LoadRetentionFlow(true);
                }
                else
                {
                    if (_hudRetentionFlow.gameObject.activeSelf)
                    {
                        _hudRetentionFlow.ConfigValue(false);
                    }
                }
            }

            if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable() && _hudWeeklyEvent == null)
            {
                ShowAppear(TypeAppear.Event_Main);
            }
            if (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex >= 3)
            {
                // Once CurrentIndex reaches 3, a state of 0 moves to 1 and loads the like HUD if
                // the character at index 14 is still LOCATED. Otherwise the state is set to 2,
                // which ends that path.
                if (SaveGame._this.dataSaveDetail.listCharacterShop[14].state == SaveGame.CharacterState.LOCATED)
                {
                    if (SaveGame._this.dataSaveDetail._stateLikeFB == 0)
                    {
                        SaveGame._this.dataSaveDetail._stateLikeFB = 1;
                        if (_hudLikeFB == null)
                        {
                            LoadLikeFB(true);
                        }
                    }
                }
                else
                {
                    SaveGame._this.dataSaveDetail._stateLikeFB = 2;
                }
            }

            if (GameManagerConrol.Instance._weldenexAdsComplete)
            {
                // The ads HUD state moves from 0 to 1 and loads only after the like state reaches
                // 2 and the ads flag is complete; state 2 stops it.
                if (SaveGame._this.dataSaveDetail._stateLikeFB == 2 && SaveGame._this.dataSaveDetail._stateTopboxAds != 2)
                {
                    if(SaveGame._this.dataSaveDetail._stateTopboxAds == 0)
                    {
                        SaveGame._this.dataSaveDetail._stateTopboxAds = 1;
                    }
                    
                    if (_hudWeldenexAds == null)
                    {
                        LoadWeldenexAds(true);
                    }
                }
            }

            _hasHudPlayGame = false;
            SetAppearDialog();
        }
        // Runs whether or not the tutorial is complete.
        SetGameOver(false);
    }

    public void InitMidHud()
    {
        // Session-start twin of InitMidHudAfterRun. HUDs are loaded directly, most of them
        // synchronously, instead of being queued. The timers below are started for features that
        // need a countdown.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable())
            {
                LoadHudDailyRewardCollect(false);            
            }

            if (SaveGame._this.dataSaveDetail._freeGift.IsEnable())
            {
                LoadFreeGift(false);
            }

            if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
            {
                LoadSaveOff(false);             
            }

            if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
            {
                LoadDailyFlow(false);
            }

            if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
            {
                LoadRetentionFlow(false);
            }

            if (SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
            {
                LoadHudWeeklyEvent(false);
            }

            // A like state of 1 saved from an earlier session reloads the HUD while the character
            // is still LOCATED, and otherwise moves to 2.
            if (SaveGame._this.dataSaveDetail._stateLikeFB == 1)
            {
                if (SaveGame._this.dataSaveDetail.listCharacterShop[14].state == SaveGame.CharacterState.LOCATED)
                {
                    LoadLikeFB(false);
                }
                else
                {
                    SaveGame._this.dataSaveDetail._stateLikeFB = 2;
                }
            }
        }
        if (SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
        {
            GameManagerConrol.Instance.StartUpdateTimeStarRule();
        }

        if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateSaveOff();
        }

        if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateSpecialOffer();
        }

        // Hidden first, then shown only while the VIP daily reward is enabled, so it is never left
        // visible from an earlier state.
        _vip14.SetActive(false);
        if (SaveGame._this.dataSaveDetail._dailyReward.IsEnableVip())
        {
            _vip14.SetActive(true);
            GameManagerConrol.Instance.StartUpdateVip14();
        }

        if (SaveGame._this.dataSaveDetail._dailyReward.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateDailyReward();
        }

        //Update Special Event
        if(SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
        {
            if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
            {
                GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
            }
            GameManagerConrol.Instance.StartUpdateTimeSpecialEvent();
        }
        testAds.gameObject.SetActive(false);
    }

    public IEnumerator WaiteWeldenexAdsComptete()
    {
        // Polls once per frame until the ads flag turns true, then loads the ads HUD only if its
        // state is 1.
        while(!GameManagerConrol.Instance._weldenexAdsComplete)
        {
            yield return null;
        }

        if(SaveGame._this.dataSaveDetail._stateTopboxAds ==1)
        {
            LoadWeldenexAds(true);
        }
    }

    public void SetOffBoost()
    {
        // Moves each auto boost from 1 to 2, so SetValueNewRun stops charging it on later runs.
        if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
        {
            SaveGame._this.dataSaveDetail._autoHeadStart = 2;
        }

        if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1)
        {
            SaveGame._this.dataSaveDetail._autoDoubleScore = 2;
        }
    }

    public void OnButtonRevice()
    {
        // This and the next two buttons forward the revive-with-coins, revive-with-ad and skip
        // choices to HudManager.
        HudManager._this.OnButtonReviveCoin();
    }

    public void OnButtonReviceAds()
    {
        HudManager._this.OnButtonReviveAds();
    }

    public void OnButtonSkipRevice()
    {
        HudManager._this.OnButtonTapToSkip();
    }

    public void OnButtonStartClick()
    {
        // From the third play, the blurred boost selection dialog opens instead of starting at
        // once; otherwise the run starts with playNow true.
        if (ShowSubMenu())
        {
            CameraControl._this.EnableBlurCamera();
            _playEvent = false;
            _isRestartGame = false;
            InitDialog(Dialog.TypeDialog.Sellect_Run, "Select Boosts", string.Empty, null, null, true, true, "No", "Yes");
        }
        else
        {
            StartGameClick(true);
        }
    }
    public void StartGameClick(bool playNow = false)
    {
        // && binds tighter than ||, so this reads as (start button active && _MAINMENU on top &&
        // menu idle with no queued popups) || playNow.
        if (_btStartGame.gameObject.activeSelf && GetLastScreenStatus() == ScreenStatus._MAINMENU && CheckDoneEffecctMainMenu(true) == true || playNow)
        {
            _btStartGame.gameObject.SetActive(false);
            SaveGame._this.dataSaveDetail.ActionPlay++;
            CameraControl._this.DisableBlurCamera();

            // Before the tutorial is complete the menu panels stay put and _canPause stays as it
            // was, while the pause button is still shown.
            if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
            {
                SetOut_Enter_Game();
                PlayIn_TopLeft();
                PlayIn_TopRight();
            }
            _isPlayGame = true;
            _btPause.gameObject.SetActive(true);
            _btPause.interactable = true;

            if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
            {
                _canPause = true;
            }

            StartCoroutine(PlayAnimStartGame());
        }
    }

    public void OnTestAdsBtnClick()
    {
        hudTestAds.OpenPopup();
    }

    public void LoadDialogOfferCharacter()
    {
        // The dialog needs both the saved remote config and the special event config, with
        // ShouldShowDialogOffer true. It shows at most once, and only while the offered character
        // is LOCATED; the character id becomes the dialog's data.
        ReskinSpecialEventParams reskinSpecialEventParams = GameManagerConrol.Instance._specialEventConfig;

        if (SaveGame._this.dataSaveDetail._specialEventRemoteConfig == null 
            || reskinSpecialEventParams == null
            || !reskinSpecialEventParams.ShouldShowDialogOffer)
        {
            return;
        }

        var _charOffer = SaveGame._this.dataSaveDetail._specialEventRemoteConfig._charId;

        if (_showedOffer == false && SaveGame._this.dataSaveDetail.listCharacterShop[_charOffer].state == SaveGame.CharacterState.LOCATED)
        {
            Instance.InitDialog(Dialog.TypeDialog.OfferCharacter, "Special Offer",string.Empty, null, _charOffer, true, true, "No", "Yes");
            _showedOffer = true;
        }
    }

    public bool ShouldOfferCharacter()
    {
        // False once the offer has been shown. Otherwise it requires the character to be LOCATED
        // and the special event to be enabled and to come from remote config.
        if (SaveGame._this.dataSaveDetail._specialEventRemoteConfig == null
            || _showedOffer == true)
            return false;
        var _charOffer = SaveGame._this.dataSaveDetail._specialEventRemoteConfig._charId;
        if (SaveGame._this.dataSaveDetail.listCharacterShop[_charOffer].state == SaveGame.CharacterState.LOCATED
            && SaveGame._this.dataSaveDetail._specialEvent.IsEnable() && SaveGame._this.dataSaveDetail._specialEvent._eventFromRemote
            && SaveGame._this.dataSaveDetail._specialEventRemoteConfig != null)
            return true;
        else
            return false;
    }

    public void PopupDialogCoin(double coin)
    {
        // remain is the shortfall. The scan keeps the latest coin row and stops at the first coin
        // row whose value covers remain. For example, rows of 1000, 5000 and 20000 with 3500
        // missing pick the 5000 row. If no row covers it, the last coin row is used; with no coin
        // rows, index stays 3.
        double remain = coin - SaveGame._this.dataSaveDetail.currentCoin;
        int index = 3;
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
        {
            var currentSheetIAP = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
            if (currentSheetIAP.type.Equals("coin"))
            {
                index = i;
                if (remain <= currentSheetIAP.value)
                {
                    break;
                }
            }
        }

        var info = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[index];
        int productValue = info.value;
        // Used when the store returns no metadata for the row's Store_ID; otherwise the localized
        // price replaces it.
        string priceString = "$0.99";
        var product = IAPPurchasing._this.GetProductMetaData(info.Store_ID);
        if (product != null)
        {
            priceString = IAPPurchasing._this.GetLocalizedPriceString(product);
        }

        string title = "Not enough coins!";
        string desc = "You need " + remain.ToString("n0") + " more coins. Buy " + productValue.ToString("n0") + " for " + priceString + " ?";
        // The row index travels as the dialog's data, and Buy_More_Coin leaves _lastDialog
        // unchanged.
        InitDialog(Dialog.TypeDialog.Buy_More_Coin, title, desc, null, index, true, true, "No", "Yes");
    }

    public void PopupDialogStar(double star)
    {
        // Same row choice as PopupDialogCoin, over star rows, with 6 as the index when no star row
        // exists.
        double remain = star - SaveGame._this.dataSaveDetail._star;
        int index = 6;
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
        {
            var currentSheetIAP = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
            if (currentSheetIAP.type.Equals("star"))
            {
                index = i;
                if (remain <= currentSheetIAP.value)
                {
                    break;
                }
            }
        }

        var info = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[index];
        int productValue = info.value;
        string priceString = "$0.99";
        var product = IAPPurchasing._this.GetProductMetaData(info.Store_ID);
        if (product != null)
        {
            priceString = IAPPurchasing._this.GetLocalizedPriceString(product);
        }

        string title = "Not enough stars!";
        string desc = "You need " + remain.ToString("n0") + " more stars. Buy " + productValue.ToString("n0") + " for " + priceString + " ?";
        InitDialog(Dialog.TypeDialog.Buy_More_Star, title, desc, null, index, true, true, "No", "Yes");
    }

    /// <summary>
    /// Hides the menu, waits for the teleport effect to finish, then restores it. The character
    /// waiting for it and the reward types that triggered the teleport are cleared.
    /// </summary>
    public IEnumerator WaiteEffectTelePort()
    {
        SetOut_Enter_Game();
        PlayOut_TopLeft();
        // The id is handed to the effect and reset to -1 at once, so each teleport uses it only
        // once.
        EffectTeleport._this.StartEffect(_charTelePort);
        _charTelePort = -1;

        // Polls once per frame until the effect reports it has finished.
        while (EffectTeleport._this.IsEffectDoing())
        {
            yield return null;
        }

        if(_typeOpenChest == TypeOpenChest._Daily_Reward || _typeOpenChest == TypeOpenChest._Character_LikeFB || _typeOpenChest == TypeOpenChest._Character_LoginFB)
        {
            _typeOpenChest = TypeOpenChest._None;
        }
        SetIn_Exit_Game();
    }

    public void ResetTime()
    {
        // Refreshes every existing timed HUD after the app resumes and restarts the
        // GameManagerConrol timers whose state still needs a countdown. The daily reward timer is
        // gated on _COUNT_DOWN here, unlike InitMidHud, which gates it on IsEnable.
        if (_hudFreeGift != null)
        {
            _hudFreeGift.ConfigValue();
        }

        if (_hudDailyRewardCollect != null)
        {
            _hudDailyRewardCollect.ConfigValue();
        }

        if (_hudWeeklyEvent != null)
        {
            _hudWeeklyEvent.ConfigValue();
        }

        if (_hudWeeklySaveOff != null)
        {
            _hudWeeklySaveOff.ConfigValue();
        }

        if (_hudDailyFlow != null)
        {
            _hudDailyFlow.ConfigValue(true);
        }

        if (_hudRetentionFlow != null)
        {
            _hudRetentionFlow.ConfigValue(false);
        }

        if (_dailyQuest != null)
        {
            _dailyQuest.ConfigValue();
        }

        if (SaveGame._this.dataSaveDetail._starRule != null && SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
        {
            GameManagerConrol.Instance.StartUpdateTimeStarRule();
        }

        if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateSaveOff();
        }

        if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateSpecialOffer();
        }

        if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._COUNT_DOWN)
        {
            GameManagerConrol.Instance.StartUpdateDailyReward();
        }

        if(SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
        {
            GameManagerConrol.Instance.StartUpdateTimeSpecialEvent();
            if(SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
            {
                GameManagerConrol.Instance.StartUpdateTimeRestSpecialEvent();
            }
        }
    }

    void OnApplicationPause(bool isPause)
    {
        // Unity calls this with true when the app goes to the background and false when it
        // returns. The order is: like/rating checks, refresh on resume, schedule or clear
        // notifications, then auto-pause.
        ProcessingLikeKong(isPause);
        ProcessingRatting(isPause);

        if (isPause)
        {
        }
        else
        {
            ResetTime();
        }

        if (SaveGame._this.dataSaveDetail.enabledNotify)
        {
            if (isPause)
            {
                PushLocalNotify();
            }
            else
            {
                _pushLocalNotification.ClearAllScheduleLocalNotification();
            }
        }

        // No auto-pause while the high-jump hint, the countdown or an active dialog is showing.
        if (HudManager._this.TutorialHintHighJumpAll.gameObject.activeSelf || ReadyEffectPannel.gameObject.activeSelf || (_dialog != null && _dialog.gameObject.activeSelf == true))
        {
            return;
        }

        // A live run that is not dead, allows a pause screen and is not frozen pauses on
        // backgrounding. In the tutorial past StartTutorial, the game pauses the same way.
        if (_isPlayGame && !MainCharacter._this.IsDie() && CameraControl._this.IsValidForPauseHud())
        {
            if (isPause && Time.timeScale > 0)
            {
                HudQuestInGame.Instance.ForceCloseQuestHud();
                OnButtonPauseClick();
            }
        }
        else if (TutorialControl._this.IsInTutorialState())
        {
            if (isPause && Time.timeScale > 0 && SaveGame._this.dataSaveDetail.StateTutorial > SaveGame.StateTutorial.StartTutorial)
            {
                OnButtonPauseClick();
            }
        }
        else if (!isPause && !_isPlayGame && !_isPauseGame && !_hasHudPlayGame)
        {

        }
    }

    private void ProcessingLikeKong(bool isPause)
    {
        // If the player pressed yes and then stayed away more than 3 seconds, thanks are shown on
        // return. For example, leaving at 10:00:00 and returning at 10:00:05 gives 5 s, which is
        // more than 3. UtcNow keeps the gap free of clock-zone changes.
        if (SaveGame._this.dataSaveDetail._stateLikeFB == 1)
        {
            if (_varLike._state == 1)
            {
                if (isPause)
                {
                    _varLike._timePressYes = DateTime.UtcNow;
                    _varLike._state = 2;
                }
            }
            else if (_varLike._state == 2)
            {
                if (isPause == false)
                {
                    if ((DateTime.UtcNow - _varLike._timePressYes).TotalSeconds > 3)
                    {
                        Dialog.Instance.ThankforRate();
                    }
                    _varLike._state = 0;
                }
            }
        }
    }

    private void ProcessingRatting(bool isPause)
    {
        // Same timing as ProcessingLikeKong on the shared _varLike. When OnApplicationPause runs
        // both, ProcessingLikeKong acts on the state first. An absence over 3 s sets RatingState
        // to -1 and closes the dialog.
        if (SaveGame._this.dataSaveDetail.RatingState > 0)
        {
            if (_varLike._state == 1)
            {
                if (isPause)
                {
                    _varLike._timePressYes = DateTime.UtcNow;
                    _varLike._state = 2;
                }
            }
            else if (_varLike._state == 2)
            {
                if (isPause == false)
                {
                    if ((DateTime.UtcNow - _varLike._timePressYes).TotalSeconds > 3)
                    {
                        SaveGame._this.dataSaveDetail.RatingState = -1;
                        Dialog.Instance.CloseDialog(false, null);
                    }
                    _varLike._state = 0;
                }
            }
        }
    }

    public void BuyIAPProduct(string id)
    {
        // Finds the first IAP row whose Store_ID matches. Coin and star rows add their value;
        // triple_coin, double_star and collector set the three bonus flags; remove sets premium.
        // An id with no matching row grants nothing, but the steps after the loop still run.
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
        {
            var currentSheetIAP = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
            if (currentSheetIAP.Store_ID.Equals(id))
            {
                if (currentSheetIAP.type.Equals("coin"))
                {
                    SaveGame._this.dataSaveDetail.currentCoin += GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i].value;
                }
                else if (currentSheetIAP.type.Equals("star"))
                {
                    SaveGame._this.dataSaveDetail._star += GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i].value;
                }
                else if (currentSheetIAP.type.Equals("triple_coin"))
                {
                    SaveGame._this.dataSaveDetail.isDoubleCoin = true;
                    SaveGame._this.dataSaveDetail._isDoubleStar = true;
                    SaveGame._this.dataSaveDetail._isCollector = true;
                }
                else if (currentSheetIAP.type.Equals("double_star"))
                {
                    SaveGame._this.dataSaveDetail.isDoubleCoin = true;
                    SaveGame._this.dataSaveDetail._isDoubleStar = true;
                    SaveGame._this.dataSaveDetail._isCollector = true;
                }
                else if (currentSheetIAP.type.Equals("collector"))
                {
                    SaveGame._this.dataSaveDetail.isDoubleCoin = true;
                    SaveGame._this.dataSaveDetail._isDoubleStar = true;
                    SaveGame._this.dataSaveDetail._isCollector = true;

                    Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Collector_Nor);
                }
                else if (currentSheetIAP.type.Equals("remove"))
                {
                    SaveGame._this.dataSaveDetail.isPremium = true;
                    Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Remove_Ads_Nor);
                }
                break;
            }
        }

        // A purchase made in the store opened from the weekly sale buys the sale.
        if (formSaveOff)
        {
            SaveGame._this.dataSaveDetail._weeklyEvent._bough = true;
        }
        // Refreshes the store's displayed info if it is open, so it shows what was just bought.
        if(HudStore.Instance != null && HudStore.Instance.gameObject.activeSelf)
        {
            HudStore.Instance.LoadInfoStore();
        }
        SaveGame._this.dataSaveDetail.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
  
    }
    #region popup ads
    private bool shouldShowAdsPopup = true;

    /// <summary>
    /// The play-time counter resets only once it has reached the threshold; the daily count goes up
    /// on every shown popup.
    /// </summary>
    private void ResetTimeShowPopup()
    {
        if(SaveGame._this.dataSaveDetail._timeShowAds >= GameDesignParam.Instance._timeShowAdsAfterGame)
        {
            SaveGame._this.dataSaveDetail._timeShowAds = 0f;
        }
        SaveGame._this.dataSaveDetail._numAdsShowInDay++;
    }

    public bool ShowAdsPopup()
    {
        // Returns false, with no popup, while popups are queued, for premium users, when
        // isNewUserApr2017 is false, or once the daily cap is reached (remote setting, default
        // 30). True only means an attempt started; the outcome arrives through
        // ActionWhenShowAdsComplete.
        if(_listAppear.Count >0)
        {
            Debug.Log("<==##==> Don't show _listAppear.Count");
            return false;
        }

        if(SaveGame._this.dataSaveDetail.isPremium)
        {
            Debug.Log("<==##==> Don't show isPremium");
            return false;
        }

        if (SaveGame._this.dataSaveDetail.isNewUserApr2017 == false)
        {
            Debug.Log("<==##==> Don't show isNewUserApr2017");
            return false;
        }

        int MAX_ADS_IN_DAY = RemoteSettings.GetInt(RemoteConfigConstant.MAX_ADS_IN_DAY, 30);
        if (SaveGame._this.dataSaveDetail._numAdsShowInDay >= MAX_ADS_IN_DAY)
        {
            Debug.Log("<==##==> Don't show " + SaveGame._this.dataSaveDetail._numAdsShowInDay);
            return false;
        }

        Debug.Log("<==##==> ShowAdsPopup <==##==>");

        StartCoroutine(WaiteShowAdsPopup());
        return true;
    }

    public void FreeMemShowAds()
    {
        StartCoroutine(PlayFreeMemShowAds());
    }

    private IEnumerator PlayFreeMemShowAds()
    {
        // Waits 0.5 scaled seconds, then runs a garbage collection and unloads unused assets.
        yield return new WaitForSeconds(0.5f);
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private IEnumerator WaiteShowAdsPopup()
    {
        // After 0.5 realtime seconds, an ad shows only if enough play time has built up and one is
        // loaded. Each other branch calls ShowAdsCompleteFail, so the callback still gets a false.
        yield return new WaitForSecondsRealtime(0.5f);
        float timeplay = SaveGame._this.dataSaveDetail._timeShowAds;
        if (timeplay >= GameDesignParam.Instance._timeShowAdsAfterGame)
        {
            Debug.Log("<==##==> ShowAdsPopup <==##==>");
            if (AdsManagerController.Instance.IsHaveAdsPopup())
            {
                AdsManagerController.Instance.ShowAdsPopup(ShowAdsComplete, ShowAdsCompleteFail, null);
            }
            else
            {
                ShowAdsCompleteFail();
            }
            
        }
        else
        {
            ShowAdsCompleteFail();
        }
    }

    /// <summary>
    /// One-shot callback: it is invoked with true or false and then cleared, so each caller must
    /// set it again.
    /// </summary>
    public System.Action<bool> ActionWhenShowAdsComplete;
    void ShowAdsComplete()
    {
        Debug.Log("<== Show Popup Ads ==> COMPLETE");

        // A shown ad resets the play-time counter and starts loading the next popup ad.
        ResetTimeShowPopup();
        AdsManagerController.Instance.LoadAdsPopup();
        if(ActionWhenShowAdsComplete != null)
        {
            ActionWhenShowAdsComplete(true);
            ActionWhenShowAdsComplete = null;
        }
    }

    void ShowAdsCompleteFail()
    {
        Debug.Log("<== Show Popup Ads ==> FAIL");

        if (ActionWhenShowAdsComplete != null)
        {
            ActionWhenShowAdsComplete(false);
            ActionWhenShowAdsComplete = null;
        }

        AdsManagerController.Instance.LoadAdsPopup();
    }
    #endregion
    #region video ads
    public void ShowVideoAds(TypeAds type)
    {
        // Stops a pending ad flow started here before starting a new one, so only one runs at a
        // time.
        if (showads != null)
        {
            StopCoroutine(showads);
        }
        showads = StartCoroutine(WaiteShowAds(type));
    }

    public enum TypeAds
    {
        FreeGift,
        Revive,
        Double,
        ChestInGame
    }
    private Coroutine showads;
    IEnumerator WaiteShowAds(TypeAds type)
    {
        // state 0 means waiting, 1 means watched to the end, and 2 means timed out, cancelled or
        // failed. The loop ends when a callback sets the state or the ad reports closed; a close
        // while still 0 counts as a cancel.
        LoadingMini.Instance.SetInLoading(0.9f, null);
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        int state = 0;
        AdsManagerController.Instance.LoadVideoAds(() =>
        {
            Debug.Log("<== Show Video Ads ==> TIME OUT");
            state = 2;
            AdsManagerController.Instance._admobController._isCloseAds = true;
        },
        (float rewardAmount, bool isWatchedRewardVideo) =>
        {
            if (isWatchedRewardVideo)
            {
                Debug.Log("<== Show Video Ads ==> COMPLETE");
                AdsManagerController.Instance._admobController._isCloseAds = true;
                state = 1;
            }
            else
            {
                Debug.Log("<== Show Video Ads ==> CANCEL");
                state = 2;
                AdsManagerController.Instance._admobController._isCloseAds = true;
            }
        },
        () =>
        {
            Debug.Log("<== Show Video Ads ==> FALIE");
            state = 2;
            AdsManagerController.Instance._admobController._isCloseAds = true;
        }, null, null);

        while (state == 0)
        {
            if (AdsManagerController.Instance.IsCloseAds())
            {
                break;
            }
            yield return null;
        }

        // The loader is hidden and fully gone before the reward or cancel handler runs.
        LoadingMini.Instance.SetOutLoading();
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        if (state == 1)
        {
            CompleteViewAds(type);
        }
        else
        {
            CancelViewAds(type);
        }

        FreeMemShowAds();
    }

    private void CompleteViewAds(TypeAds type)
    {
        // Double and ChestInGame both go to the open reward HUD, and only if it still exists.
        switch (type)
        {
            case TypeAds.FreeGift:
                {
                    if (_hudFreeGift != null)
                    {
                        _hudFreeGift.CompleteViewAds();
                    }
                }
                break;
            case TypeAds.Revive:
                {
                    HudManager._this.CompleteViewAds();
                }
                break;
            case TypeAds.Double:
                {
                    if(_hudOpenReward != null)
                    {
                        _hudOpenReward.CompleteViewAds();
                    }
                }
                break;
            case TypeAds.ChestInGame:
                {
                    if (_hudOpenReward != null)
                    {
                        _hudOpenReward.CompleteViewAds();
                    }
                }
                break;
            default:
                break;
        }
    }

    private void CancelViewAds(TypeAds type)
    {
        // ChestInGame has no case here and falls to default, doing nothing.
        switch (type)
        {
            case TypeAds.FreeGift:
                {
                    if (_hudFreeGift != null)
                    {
                        _hudFreeGift.CancelViewAds();
                    }
                }
                break;
            case TypeAds.Revive:
                {
                    HudManager._this.CancelViewAds();
                }
                break;
            case TypeAds.Double:
                {
                    if (_hudOpenReward != null)
                    {
                        _hudOpenReward.CancelViewAds();
                    }
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region  change world
    public IEnumerator ChangeWorld()
    {
        // Covers the screen, then after a scaled second reloads segments, sun and clouds for the
        // current world. It runs SetActiceRockMonkey if that object is active, frees memory, opens
        // the Dancers screen, and uncovers after two more seconds.
        LoadingMini.Instance.SetInLoading(1f, null);
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        SegmentManager._this.LoadSegmentWorldConfig(SaveGame._this.GetCurrentWorldPlay(), true);
        SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());

        CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());
        if (CameraControl._this.RockMonkey.activeSelf)
        {
            CameraControl._this.SetActiceRockMonkey();
        }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(1f);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);

        yield return new WaitForSeconds(2f);
        LoadingMini.Instance.SetOutLoading();
    }
    #endregion

    #region appear controller
    /// <summary>
    /// Items of the popup queue, shown by UpdateAppear. Dialog_Convert_Trophies and None have no
    /// case there, and Event_Play's case is empty.
    /// </summary>
    public enum TypeAppear
    {
        Daily_Reaward,
        Claim_Reaward,
        Free_Gift,
        Promotion,
        Save_Off,
        Event_Main,
        Event_Play,
        Dialog_Ask_Notify,
        Dialog_Unlock_Mode,
        Dialog_Login,
        Dialog_Convert_Trophies,

        None
    }

    /// <summary>
    /// The item being shown; SetDoneAppear resets it to None.
    /// </summary>
    public TypeAppear _currentTypeAppear = TypeAppear.None;
    /// <summary>
    /// FIFO queue, allocated in Awake with capacity 32. Duplicates are allowed, and while it is
    /// non-empty both the ad popup and starting from the menu are blocked.
    /// </summary>
    private List<TypeAppear> _listAppear;

    /// <summary>
    /// _isPlayAppear is true from the moment an item is shown until SetDoneAppear. _timeNextShow
    /// counts frame time since the last SetDoneAppear.
    /// </summary>
    bool _isPlayAppear = false;
    float _timeNextShow = 0;

    private void SetAppearDialog()
    {
        // Queues the daily reward claim, one promotion, the unlock-mode dialog and the login
        // dialog. Only the first promotion branch whose condition holds is tried: the retention
        // flow at 4 plays by default, otherwise the daily flow at 8 by default.
        if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE && !HudManager._this._isEndEvent)
        {
            ShowAppear(TypeAppear.Claim_Reaward);
        }

        bool addPromotion = true;
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if(SaveGame._this.dataSaveDetail._retentionFlow._typePromo == PromotionConfig.Promotion.None && SaveGame._this.dataSaveDetail._countPlay >= RemoteSettings.GetInt(RemoteConfigConstant.COUNT_PLAY_SHOW_PROMO_1,4))
            {
                SaveGame._this.dataSaveDetail._retentionFlow.SetRetensionFlow();
                // The promotion is queued only if SetRetensionFlow actually picked one; the notify
                // flag and _typePromo follow it.
                if(SaveGame._this.dataSaveDetail._retentionFlow._typePromo != PromotionConfig.Promotion.None)
                {
                    SaveGame._this.dataSaveDetail._notifyPromo = true;
                    _typePromo = SaveGame._this.dataSaveDetail._retentionFlow._typePromo;
                    GameManagerConrol.Instance.StartUpdateSpecialOffer();
                    ShowAppear(TypeAppear.Promotion);
                    addPromotion = false;
                }
            }
            else if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo == PromotionConfig.Promotion.None && SaveGame._this.dataSaveDetail._countPlay >= RemoteSettings.GetInt(RemoteConfigConstant.COUNT_PLAY_SHOW_PROMO_2,8))
            {
                SaveGame._this.dataSaveDetail._dailyFlow.SetDailyFlow();
                if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo!=PromotionConfig.Promotion.None)
                {
                    SaveGame._this.dataSaveDetail._notifyPromo = true;
                    _typePromo = SaveGame._this.dataSaveDetail._dailyFlow._typePromo;
                    GameManagerConrol.Instance.StartUpdateSpecialOffer();
                    ShowAppear(TypeAppear.Promotion);
                    addPromotion = false;
                }
            }
        }

        if (SaveGame._this.dataSaveDetail._isNewUnlockMode)
        {
            ShowAppear(TypeAppear.Dialog_Unlock_Mode);
            SaveGame._this.dataSaveDetail._isNewUnlockMode = false;
        }

        if (_hasLoginShow)
        {
            _hasLoginShow = false;
            _isShowLoginFB = true;
            ShowAppear(TypeAppear.Dialog_Login);
        }

        if (HudManager._this._isEndEvent && addPromotion)
        {
        }
        // The end-of-event flag only suppresses this round's claim and login prompts, then it is
        // cleared.
        HudManager._this._isEndEvent = false;
    }

    public void ShowAppear(TypeAppear type, bool addFirst = false)
    {
        // With addFirst, the new item swaps places with the head, so the old head moves to the
        // end. For example, adding D first to [A, B, C] gives [D, B, C, A].
        _listAppear.Add(type);

        if (addFirst)
        {
            TypeAppear outTemp = _listAppear[0];
            _listAppear[0] = _listAppear[_listAppear.Count - 1];
            _listAppear[_listAppear.Count - 1] = outTemp;
        }
    }

    public bool CheckDoneEffecctMainMenu(bool checkTouch)
    {
        // The menu is busy while popups are queued (only when checkTouch is true), while a popup
        // is showing, during any panel tween, during a run, during a teleport, or while the main
        // menu effect plays. UpdateAppear passes false because its own queue is non-empty by
        // design.
        if (_listAppear.Count > 0 && checkTouch == true)
        {
            return false;
        }

        if (_isPlayAppear)
        {
            return false;
        }

        if (_isPlayEffectTopLeft || _isPlayEffectTopRight || _isPlayEffectTopCenter ||
              _isPlayEffectBottom || _isPlayEffectLeftRight || _isPlayEffectMid ||
              _isPlayEffectMove || _isPlayGame)
        {
            return false;
        }

        if (EffectTeleport._this.IsEffectDoing())
        {
            return false;
        }

        if(HudMainMenu.Instance._playingEffect)
        {
            return false;
        }
        return true;
    }

    public void SetDoneAppear()
    {
        // Called when a popup is done. It frees the gate and restarts the one-second gap before
        // the next popup.
        _currentTypeAppear = TypeAppear.None;
        _isPlayAppear = false;
        _timeNextShow = 0;
    }

    public void UpdateAppear()
    {
        if (_listAppear == null)
        {
            return;
        }

        // Each call adds Time.deltaTime, so the one-second gap assumes one call per frame and
        // stalls while timeScale is 0.
        _timeNextShow += Time.deltaTime;

        if (_listAppear.Count > 0 && _isPlayAppear == false && _timeNextShow >= 1f && CheckDoneEffecctMainMenu(false))
        {
            // The start button stays hidden while a popup runs; closing the mid-HUD fade or other
            // callers bring it back.
            CanStartGame(false);
            _currentTypeAppear = _listAppear[0];
            switch (_currentTypeAppear)
            {
                case TypeAppear.Daily_Reaward:
                    {
                        LoadHudDailyRewardCollect(true);
                    }
                    break;
                case TypeAppear.Claim_Reaward:
                    {
                        LoadDailyInfo(0);
                    }
                    break;
                case TypeAppear.Free_Gift:
                    {
                        LoadFreeGift(true);
                    }
                    break;
                case TypeAppear.Promotion:
                    {
                        InitDialog(Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
                        if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
                        {
                            if (_hudDailyFlow == null)
                            {
                                LoadDailyFlow(true);
                            }
                            else
                            {
                                if (_hudDailyFlow.gameObject.activeSelf)
                                {
                                    _hudDailyFlow.ConfigValue(true);
                                }
                            }
                        }

                        if (SaveGame._this.dataSaveDetail._retentionFlow.IsEnable())
                        {
                            if (_hudRetentionFlow == null)
                            {
                                LoadRetentionFlow(true);
                            }
                            else
                            {
                                if (_hudRetentionFlow.gameObject.activeSelf)
                                {
                                    _hudRetentionFlow.ConfigValue(false);
                                }
                            }
                        }
                    }
                    break;
                case TypeAppear.Save_Off:
                    {
                        LoadSaveOff(true);
                    }
                    break;
                case TypeAppear.Event_Main:
                    {
                        LoadHudWeeklyEvent(true);
                    }
                    break;
                case TypeAppear.Event_Play:
                    {
                    }
                    break;
                case TypeAppear.Dialog_Unlock_Mode:
                    {
                        DialogInterface.BoxConfig box = new DialogInterface.BoxConfig(700, 430, 28, 25, new Color(0, 0, 0, StaticFunction.GetValueColor(50)));
                        Instance.InitDialog(Dialog.TypeDialog.Comfirm, "AWESOME!", "You're ready to take a higher!", box, null, true, false, "OK", "OK");
                    }
                    break;
                case TypeAppear.Dialog_Login:
                    {
                        InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!", string.Empty, null, null, false, false, string.Empty, string.Empty);
                    }
                    break;
                case TypeAppear.Dialog_Ask_Notify:
                    {
                        DialogInterface.BoxConfig box = new DialogInterface.BoxConfig(650, 380, 28, 25, new Color(0, 0, 0, StaticFunction.GetValueColor(50)));
                        Instance.InitDialog(Dialog.TypeDialog.Ask_Push_Notify, "Notification!", "Would you like to be notified about free gifts?", box, null, true, true, "No", "Yes");
                    }
                    break;
                default:
                    break;
            }
            // The item is marked shown and removed, so one item is dispatched per opening of the
            // gate.
            _isPlayAppear = true;
            _listAppear.RemoveAt(0);
        }
    }
    #endregion

    #region Config Light Shop
    [Header("Config Light Shop")]
    public Color _lightColor;
    public float _intensity;
    #endregion

    #region Animation setting music
    /// <summary>
    /// Set when the login dialog is queued and cleared in Init, so the prompt is asked at most once
    /// per session.
    /// </summary>
    public bool _isShowLoginFB;
    #endregion
    
    #region Character Shop
    [HideInInspector]
    public HudCharacterShop _hudCharacterShop;

    /// <summary>
    /// Each prefab field is instantiated once into its matching field, which is then reused.
    /// </summary>
    public HudCharacterShop prefabHUDCharacterShop;

    /// <summary>
    /// Parent for the full-screen sub-screens (shops, upgrade, settings, daily reward, challenges,
    /// game service).
    /// </summary>
    public CanvasGroup _opacityScreen;
    #endregion

    #region Upgrade

    [HideInInspector]
    public HudUpgrade _hudUpgrade;
	public HudUpgrade prefabHUDUpgrade;
	#endregion

    #region Shop
    [HideInInspector]
    public HudShopNew _hudShop;
    public HudShopNew prefabHUDShop;

    #endregion

	#region Daily info
	[HideInInspector]
	public DailyRewardView _hudDailyInfo;
	public DailyRewardView prefabHUDDailyInfo;
	#endregion

    #region Challenges
    [HideInInspector]
    public HudChallenges _hudChallenge;
    public HudChallenges prefabHUDChallenge;
    #endregion

    #region Game Service
    public Sprite _iconGG;
    /// <summary>
    /// Init puts this sprite on the game service button and resizes the icon to its native size.
    /// </summary>
    public Sprite _iconGoogle;

    public Image _iconGameService;
    public Text _textGameService;

    [HideInInspector]
    public HudGameService _hudGameService;
    public HudGameService prefabHUDGameService;
    #endregion

    #region Free Gift
    [HideInInspector]
    public HudFreeGift _hudFreeGift;
    #endregion
    #region Daily flow
    [HideInInspector]
    public HudStartPack _hudDailyFlow;
    #endregion
    #region retention flow
    [HideInInspector]
    public HudStartPack _hudRetentionFlow;
    #endregion

    #region Hud Weekly Event
    /// <summary>
    /// Set to true in Init.
    /// </summary>
    public bool _canTouchShop;
    [HideInInspector]
    public HudWeeklyEven _hudWeeklyEvent;
    public HudWeeklyEven prefabHUDWeeklyEvent;
    #endregion

    #region Hud Event
    [HideInInspector]
    public HudEventPlaying _hudEventPlaying;
    #endregion

    #region Hud Daily Reward Collect
    [HideInInspector]
    public HudDailyRewardCollect _hudDailyRewardCollect;
    public HudDailyRewardCollect prefabHUDDailyRewardCollect;
    #endregion

    #region Hud Weldenex Ads
    [HideInInspector]
    public HudWeldeNexAds _hudWeldenexAds;
    #endregion
    #region Hud Save Off
    [HideInInspector]
    public HudWeeklySaveOff _hudWeeklySaveOff;
    public HudWeeklySaveOff prefabHUDWeeklySaveOff;
    #endregion
    #region Hud Setting
    [HideInInspector]
    public HudSettingNew _hudSetting;
    public HudSettingNew prefabHUDSetting;
    #endregion

    #region Open Reward
    public HudOpenReward prefabHUDOpenReward;
    #endregion

    #region Test Ads
    [Header("Test Ads")]
    public Button testAds;
    public HudTestAds hudTestAds;
    #endregion
}
