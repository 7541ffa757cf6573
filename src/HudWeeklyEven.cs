/*
 * Drives the main-menu weekly event panel. ConfigValue reads the special event state from the save
 * and shows one of three panels: open, start or close. It then fills the title, the bonus
 * character or pet, and a countdown. InHud, OutHud and BackEvent fade and scale the panel with
 * DOTween, and _isPlayEffect keeps these transitions to one at a time. GetStringTime,
 * GetStringTimeFromRemote and UpdateTimeCoolDown turn a remaining TimeSpan into the countdown
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.U2D;
using Facebook.Unity;
using System;

public class HudWeeklyEven : MonoBehaviour
{
    /// <summary>
    /// Set while a transition tween runs and cleared in its completion. InHud and OutHud return at
    /// once while it is set, and OnButtonClick ignores taps.
    /// </summary>
    bool _isPlayEffect;

    // dien vao box khi co char ap dung duoc
    public Image _iconChar;
    public Text _charName;
    /// <summary>
    /// These hold the ids last chosen by GetCharBonus, GetPetBonus or ConfigCharFromRemote. -1
    /// means no character or pet bonus.
    /// </summary>
    public int _charBonus;
    public int _PetBonus;
    public Text _strTimeEnd;

    public RectTransform _open, _close, _start;

    // Event close
    public Text _hClose, _mClose, _sClose;

    // Event start
    public Text _strStartEvent;

    // Title event

    public Text _strTitle;
    
    public Button _button;

    public SpriteAtlas SpriteCharactersAvatarCircle;
    public SpriteAtlas SpritePetsAvatarCircle;
    void Start()
    {
                _isPlayEffect = false;
        // Overwrites any inspector value with the Button on this object, which ConfigValue and the
        // tweens toggle.
        _button = gameObject.GetComponent<Button>();

        if (DeviceSpecific.IphoneX())
        {
            this.gameObject.transform.localPosition = new Vector2(0f, 60f);
        }
    }
    #region Public Functions
    /// <summary>
    /// With Appear true, InHud refreshes the content and fades in after 0.5 s. Otherwise only the
    /// content is refreshed.
    /// </summary>
    public void Init(bool Appear)
    {
        if (Appear)
        {
            InHud(.5f);
        }
        else
        {
            ConfigValue();
        }
    }
    #endregion
    #region Config value
    /// <summary>
    /// week indexes the event line sheet directly, so it must be inside its range. The id is also
    /// kept in _charBonus, which ConfigValue reads after the call.
    /// </summary>
    public int GetCharBonus(int week)
    {
        _charBonus = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[week].character_id;
        return _charBonus;
    }
    public int GetPetBonus(int week)
    {
        _PetBonus = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[week].pet_id;
        return _PetBonus;
    }
    public void ConfigValue()
    {
        // IsEnable's result is ignored. It runs before _state is read, so any update it makes is
        // seen below.
        SaveGame._this.dataSaveDetail._specialEvent.IsEnable();
        // ACTIVE and FREEE both show the open panel with a live button. The title comes from
        // remote config when IsInRemoteSpecialEvent is true.
        if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE || SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.FREEE)
        {
            _open.gameObject.SetActive(true);
            _close.gameObject.SetActive(false);
            _start.gameObject.SetActive(false);
            _button.interactable = true;
            if (SaveGame._this.dataSaveDetail._specialEvent.IsInRemoteSpecialEvent())
            {
                _strTitle.text = SaveGame._this.dataSaveDetail._specialEventRemoteConfig._eventName;
            }
            else
            {
                _strTitle.text = "EVENT WEEKLY TREASURE HUNT";
            }

            
            // Local events take the bonus from the week's row. The character wins when both ids
            // are set, and the pet is used only when the character is -1.
            if (SaveGame._this.dataSaveDetail._specialEvent._eventFromRemote == false)
            {
                GetCharBonus(SaveGame._this.dataSaveDetail._specialEvent._week);
                GetPetBonus(SaveGame._this.dataSaveDetail._specialEvent._week);
                if (_charBonus != -1)
                {
                    _charName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_charBonus].name;
                    _iconChar.sprite = HudAvatarCharacter.SetSpriteAvatar(_charBonus, 0, SpriteCharactersAvatarCircle);
                    _iconChar.preserveAspect = true;
                }
                else if (_PetBonus != -1)
                {
                    _charName.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[_PetBonus].name;
                    _iconChar.sprite = HudPetShop.SetSpriteAvatar(_PetBonus, SpritePetsAvatarCircle);
                    _iconChar.preserveAspect = true;
                }
            }
            else
            {
                // Remote events also refresh the countdown here, measured against the device clock
                // through DateTime.Now.
                ConfigCharFromRemote();
                GetStringTime(SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now);
            }
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.START)
        {
            // START shows the start panel with its fixed unlock message and a disabled button.
            _open.gameObject.SetActive(false);
            _close.gameObject.SetActive(false);
            _start.gameObject.SetActive(true);
            _strStartEvent.fontSize = 18;
            _strStartEvent.text = "REACH INTERMEDIATE AREA IN MARS SKYLAND TO UNLOCK THIS EVENT";
            _button.interactable = false;
        }
        else
        {
            // Every other state, such as CLOSE, shows the close panel with the button disabled.
            _button.interactable = false;
            _open.gameObject.SetActive(false);
            _close.gameObject.SetActive(true);
            _start.gameObject.SetActive(false);

        }
        
        // check free event
        if (SaveGame._this.dataSaveDetail._specialEvent._state != SaveGame.SpecialEvent.Status.START && SaveGame._this.dataSaveDetail._specialEvent._stateFree != SaveGame.SpecialEvent.Status.FREEE)
        {
            // This runs for every state except START and only when _stateFree is not FREEE. The
            // remaining time is stored on GameManagerConrol.Instance. For an ACTIVE remote event
            // this is a second countdown refresh after the one above.
            GameManagerConrol.Instance._timeSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;
            GetStringTime(GameManagerConrol.Instance._timeSpecialEvent);
        }
    }
    void ConfigCharFromRemote()
    {
        SaveGame.SpecialEventRemoteConfig remoteConfig = SaveGame._this.dataSaveDetail._specialEventRemoteConfig;
        // With no remote config, the ids and labels keep their previous values.
        if (remoteConfig != null)
        {
            _charBonus = SaveGame._this.dataSaveDetail._specialEventRemoteConfig._charId;
            _PetBonus = SaveGame._this.dataSaveDetail._specialEventRemoteConfig._petId;
            // Each id is range-checked against its sheet before indexing, so an id past the
            // sheet's end is skipped like -1. The character is tried first.
            if (_charBonus != -1 && _charBonus < GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail.Length)
            {
                _charName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_charBonus].name;
                _iconChar.sprite = HudAvatarCharacter.SetSpriteAvatar(_charBonus, 0, SpriteCharactersAvatarCircle);
                _iconChar.preserveAspect = true;
            }
            else if (_PetBonus != -1 && _PetBonus < GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail.Length)
            {
                _charName.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[_PetBonus].name;
                _iconChar.sprite = HudPetShop.SetSpriteAvatar(_PetBonus, SpritePetsAvatarCircle);
                _iconChar.preserveAspect = true;
            }
        }
    }
    void GetTimeEnd()
    {
    }
    #endregion
    #region Effect
    /// <summary>
    /// With true, asks HudController to load the event HUD, then fades out while scaling to 5 over
    /// 0.75 s. With false, snaps alpha to 1 and fades over 0.35 s. Both end with the button off,
    /// the flag cleared and the object inactive.
    /// </summary>
    public void OutHud(bool playEvent)
    {
        // Ignored while another transition runs or when the panel is already inactive.
        if (_isPlayEffect || !gameObject.activeSelf)
        {
            return;
        }
        if (playEvent)
        {
            HudController.Instance.LoadHudEventPlaying(0);
            _isPlayEffect = true;
            transform.GetComponent<CanvasGroup>().DOFade(0, 0.75f).SetEase(Ease.OutQuart);
            transform.DOScale(new Vector3(5, 5, 5), 0.75f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                _button.interactable = false;
                _isPlayEffect = false;
                gameObject.SetActive(false);
            });
        }
        else // TH close
        {
            _isPlayEffect = true;
            transform.GetComponent<CanvasGroup>().alpha = 1;
            transform.GetComponent<CanvasGroup>().DOFade(0, 0.35f).OnComplete(() =>
            {
                _button.interactable = false;
                _isPlayEffect = false;
                gameObject.SetActive(false);
            });
        }
    }
    public void InHud(float delay)
    {
        if (_isPlayEffect || !gameObject.activeSelf)
        {
            return;
        }
      
        ConfigValue();
        _isPlayEffect = true;
        // Scale goes back to 1 because OutHud(true) leaves the panel at 5. Alpha is set to 0 so
        // the fade always runs from transparent.
        transform.localScale = new Vector2(1, 1);
            HudManager._this.IsEffectDoing = true;
            transform.GetComponent<CanvasGroup>().alpha = 0;
            transform.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetDelay(delay).OnComplete(() =>
            {
                _button.interactable = true;
                _isPlayEffect = false;
                // The controller is told the appearance is done only when the current appear type
                // is Event_Main.
                if(HudController.Instance._currentTypeAppear == HudController.TypeAppear.Event_Main)
                {
                    HudController.Instance.SetDoneAppear();
                }
                HudManager._this.IsEffectDoing = false;
            });
        
    }
    #endregion
    #region Button
    public void OnButtonClick()
    {
        // Acts only for an ACTIVE event, with no transition running and HudController reporting
        // the menu effects done.
        if (!_isPlayEffect && SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            OutHud(true);
            HudController.Instance.ShowAdsPopup();
        }
    }
    #endregion
    /// <summary>
    /// Only the ACTIVE and CLOSE states write text. On Sunday, a local ACTIVE event shows hours and
    /// minutes, or minutes and seconds in the last hour. On other days it shows whole days,
    /// truncated and then increased by one. For example, 2.3 days shows 3 DAYS and 0.5 days shows 1
    /// DAYS.
    /// </summary>
    public void GetStringTime(TimeSpan time)
    {
        if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE)
        {
            int day = 0;
            if(SaveGame._this.dataSaveDetail._specialEvent._eventFromRemote == false)
            {
                if (DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
                {
                    if (time.Hours > 0)
                    {
                        _strTimeEnd.text = string.Format("Ends in: {0:D2}h {1:D2}m", time.Hours, time.Minutes);
                    }
                    else
                    {
                        _strTimeEnd.text = string.Format("Ends in: {0:D2}m {1:D2}s", time.Minutes, time.Seconds);
                    }
                    // On Sunday, UpdateTimeCoolDown writes the same text again in the same format.
                    UpdateTimeCoolDown(time);
                }
                else
                {
                    day = (int)time.TotalDays + 1;
                    _strTimeEnd.text = string.Format("Ends in: {0} DAYS", day);
                }
            }
            else
            {
                GetStringTimeFromRemote(time);
            }
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
        {
            UpdateTimeCoolDown(time);
        }

    }
    /// <summary>
    /// Shows truncated whole days when at least one day remains, so 2.9 days shows 2 DAYS. Under a
    /// day the span shows as hours and minutes, such as 21h 36m for 0.9 days. Under an hour it
    /// shows minutes and seconds.
    /// </summary>
    void GetStringTimeFromRemote(TimeSpan time)
    {
    
        int day = (int) time.TotalDays;
        if (day > 0)
        {
            day = (int)time.TotalDays;
            _strTimeEnd.text = string.Format("Ends in: {0} DAYS", day);
        }
        else
        {
            if (time.Hours > 0)
            {
                _strTimeEnd.text = string.Format("Ends in: {0:D2}h {1:D2}m", time.Hours, time.Minutes);
            }
            else
            {
                _strTimeEnd.text = string.Format("Ends in: {0:D2}m {1:D2}s", time.Minutes, time.Seconds);
            }
            UpdateTimeCoolDown(time);
        }
        
    }
    /// <summary>
    /// WAIT writes nothing, and ACTIVE rewrites the end text. CLOSE splits the span into three
    /// two-digit fields, so 5 h 7 m 9 s gives 05, 07 and 09. Hours is the 0 to 23 part, so a span
    /// of 1 day 5 h also shows 05.
    /// </summary>
    public void UpdateTimeCoolDown(TimeSpan timeSpanEnd)
    {
        if (SaveGame._this.dataSaveDetail._specialEvent._state != SaveGame.SpecialEvent.Status.WAIT)
        {
            if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE)
            {
                if (timeSpanEnd.Hours > 0)
                {
                    _strTimeEnd.text = string.Format("Ends in: {0:D2}h {1:D2}m", timeSpanEnd.Hours, timeSpanEnd.Minutes);
                }
                else
                {
                    _strTimeEnd.text = string.Format("Ends in: {0:D2}m {1:D2}s", timeSpanEnd.Minutes, timeSpanEnd.Seconds);
                }
            }
            else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
            {
                _hClose.text = string.Format("{0:D2}", timeSpanEnd.Hours);
                _mClose.text = string.Format("{0:D2}", timeSpanEnd.Minutes);
                _sClose.text = string.Format("{0:D2}", timeSpanEnd.Seconds);
            }
        }
    }
    /// <summary>
    /// Reverses OutHud(true): starts at scale 5 and alpha 0 and returns to full size and opacity
    /// over 0.5 s. IsEffectDoing and the local flag stay set until it finishes. Unlike InHud, it
    /// does not refresh the content.
    /// </summary>
    public void BackEvent()
    {
        gameObject.transform.localScale = new Vector3(5, 5, 5);
        gameObject.GetComponent<CanvasGroup>().alpha = 0;
        _isPlayEffect = true;
        HudManager._this.IsEffectDoing = true;
        float t = (0.5f);
        transform.GetComponent<CanvasGroup>().DOFade(1, t).SetEase(Ease.OutQuart);
        transform.DOScale(Vector3.one, t).SetEase(Ease.OutQuart).OnComplete(() =>
        {
            HudManager._this.IsEffectDoing = false;
            _button.interactable = true;
            _isPlayEffect = false;
           
        });
    }

}
