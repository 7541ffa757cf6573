/*
 * Shows the special event screen: it fades in, fills the reward name, description, 3D model and
 * lock icon from the weekly design table or from a remote config, and shows the play panels that
 * match the saved event status. Start runs Init, which chooses sprites and content, calls Config
 * and starts the fade-in. While a fade runs, _isPlayEffect is set and both buttons do nothing.
 * OnButtonPlay chooses between free play, star play and the star purchase popup. OnButtonOut fades
 * the screen out, returns to the weekly event screen and removes the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudEventPlaying : MonoBehaviour
{

    public static HudEventPlaying Instance;
    /// <summary>
    /// Set while PlayIn or PlayOut runs; OnButtonPlay and OnButtonOut return early while it is set,
    /// so a tap cannot start a second transition.
    /// </summary>
    bool _isPlayEffect;
    public Image _bg;
    public Image _title;
    public Text _name;
    public Text _descrip;
    public Image _statusReward;
    public Sprite _rewardlock;
    public Sprite _rewardUnlock;
    /// <summary>
    /// Config toggles these panels by status: _rectFree and _rectPlayFree for free play, _rectStar
    /// and _rectTime for the star price and countdown.
    /// </summary>
    public RectTransform _rectFree;
    public RectTransform _rectStar;
    public RectTransform _rectTime;
    public RectTransform _rectPlayFree;
    public Text _strH;
    public Text _strM;
    public Text _strS;

    [Header("Iphone X")]
    public RectTransform _leftInfo;
    public RectTransform _rectButton;
    public RectTransform _rectReward;
    public Image _imgTitle;
    public Text _txtBottom;

    TimeSpan _timeCoolDown;
    /// <summary>
    /// bgNormal and titleNormal serve the weekly event and are the fallbacks when the remote config
    /// has no sprite.
    /// </summary>
    [Header("Resources")]
    public Sprite bgNormal;
    public Sprite bgNoel;
    public Sprite titleNormal;
    public Sprite titleNoel;

    /// <summary>
    /// Init runs first, so content and panels are set before the layout changes; on that device the
    /// reward, info block, buttons, bottom text and title move to fixed anchored positions, and the
    /// info block is scaled to 90%.
    /// </summary>
    void Start()
    {
        this._isPlayEffect = false;
        this.Init();
        if (DeviceSpecific.IphoneX())
        {
            this._rectReward.anchoredPosition = new Vector2(-66.0f, 50.0f);
            this._leftInfo.anchoredPosition = new Vector2(66.0f, 55.0f);
            this._leftInfo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            this._rectButton.anchoredPosition = new Vector2(0.0f, 140.0f);
            this._txtBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 150.0f);
            this._imgTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, -50.0f);
        }
    }
    /// <summary>
    /// ACTIVE and any unlisted status show only _rectFree; FREEE adds the play-free panel and
    /// replaces the bottom line with a last-chance message; CLOSE shows the star price and
    /// countdown instead. The FREE branch reads _name.text, so the name must be filled first.
    /// </summary>
    public void Config()
    {
        _txtBottom.text = "You can play free once every 4 hours";

        if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.ACTIVE)
        {
            this._rectStar.gameObject.SetActive(false);
            this._rectTime.gameObject.SetActive(false);
            this._rectPlayFree.gameObject.SetActive(false);
            this._rectFree.gameObject.SetActive(true);
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.FREEE)
        {
            _txtBottom.text ="Today is your last chance to unlock " + "\"" + this._name.text + "\"";


            this._rectStar.gameObject.SetActive(false);
            this._rectTime.gameObject.SetActive(false);
            this._rectPlayFree.gameObject.SetActive(true);
            this._rectFree.gameObject.SetActive(true);
        }
        else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
        {
            this._rectStar.gameObject.SetActive(true);
            this._rectTime.gameObject.SetActive(true);
            this._rectFree.gameObject.SetActive(false);
            this._rectPlayFree.gameObject.SetActive(false);
            this._timeCoolDown = SaveGame._this.dataSaveDetail._specialEvent._timeResetDay - DateTime.Now;
            // The displayed countdown comes from the controller's _timeResetSpecialEvent, not from
            // _timeCoolDown.
            this.UpdateTimeCoolDown(GameManagerConrol.Instance._timeResetSpecialEvent);
        }
        else
        {
            this._rectStar.gameObject.SetActive(false);
            this._rectTime.gameObject.SetActive(false);
            this._rectPlayFree.gameObject.SetActive(false);
            this._rectFree.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Fills content from the weekly design row at the saved week, or, for a remote event, from the
    /// remote sprites and ConfigEventFromRemote; then it sizes the icon to its new sprite, applies
    /// Config and starts the fade-in.
    /// </summary>
    private void Init()
    {
        if (!SaveGame._this.dataSaveDetail._specialEvent._eventFromRemote)
        {
            _bg.sprite = bgNormal;
            _title.sprite = titleNormal;
            var weeklyEvent = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[SaveGame._this.dataSaveDetail._specialEvent._week];
            // A character id wins over a pet id, and -1 means no reward of that kind; when both
            // are -1, the text and icon keep their prefab values.
            if (weeklyEvent.character_id != -1)
            {
                this._name.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[weeklyEvent.character_id].name.ToUpper();
                this._descrip.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[weeklyEvent.character_id].description;

                HudCharacter3dModel._this.InitModel(weeklyEvent.character_id, 0);

                // Only the LOCATED state selects the locked icon; every other character state
                // shows the unlocked one.
                if (SaveGame._this.dataSaveDetail.listCharacterShop[weeklyEvent.character_id].state == SaveGame.CharacterState.LOCATED)
                {
                    this._statusReward.sprite = _rewardlock;
                }
                else
                {
                    this._statusReward.sprite = _rewardUnlock;
                }
            }

            else if (weeklyEvent.pet_id != -1)
            {
                this._name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[weeklyEvent.pet_id].name.ToUpper();
                this._descrip.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[weeklyEvent.pet_id].desc;
                HudCharacter3dModel._this.InitPetModel(weeklyEvent.pet_id);
                if (SaveGame._this.dataSaveDetail._listPet[weeklyEvent.pet_id]._state == SaveGame.PetState.LOCKED)
                {
                    this._statusReward.sprite = _rewardlock;
                }
                else
                {
                    this._statusReward.sprite = _rewardUnlock;
                }
            }
        }
        else
        {
            // Unity's object-to-bool test is false for a missing sprite, so background and title
            // each fall back to the normal art on their own.
            if (GameManagerConrol.Instance._specialEventConfig.eventBackground)
            {
                _bg.sprite = GameManagerConrol.Instance._specialEventConfig.eventBackground;
            }
            else _bg.sprite = bgNormal;

            if (GameManagerConrol.Instance._specialEventConfig.eventTitle)
            {
                _title.sprite = GameManagerConrol.Instance._specialEventConfig.eventTitle;
            }
            else _title.sprite = titleNormal;

            ConfigEventFromRemote();
        }

        this._statusReward.SetNativeSize();

        // Config must come after the content step because its FREEE branch uses the name written
        // above.
        this.Config();

        this.StartCoroutine(this.PlayIn());
    }

    /// <summary>
    /// Does the same content fill as the weekly path, but takes the ids from the saved remote
    /// config and checks them against the table lengths. With a null config, or no id in range,
    /// nothing changes. Example: charId 3 with 10 character rows shows character 3; charId -1 and
    /// petId 12 with 8 pet rows leaves the screen as it was.
    /// </summary>
    private void ConfigEventFromRemote()
    {
        SaveGame.SpecialEventRemoteConfig specialEventConfig = SaveGame._this.dataSaveDetail._specialEventRemoteConfig;
        if (specialEventConfig != null)
        {
            var charId = specialEventConfig._charId;
            var petId = specialEventConfig._petId;
            if (charId != -1 && charId < GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail.Length)
            {
                this._name.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[charId].name.ToUpper();
                this._descrip.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[charId].description;

                HudCharacter3dModel._this.InitModel(charId, 0);

                if (SaveGame._this.dataSaveDetail.listCharacterShop[charId].state == SaveGame.CharacterState.LOCATED)
                {
                    this._statusReward.sprite = _rewardlock;
                }
                else
                {
                    this._statusReward.sprite = _rewardUnlock;
                }
            }

            else if (petId != -1 && petId < GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail.Length)
            {
                this._name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[petId].name.ToUpper();
                this._descrip.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[petId].desc;
                HudCharacter3dModel._this.InitPetModel(petId);
                if (SaveGame._this.dataSaveDetail._listPet[petId]._state == SaveGame.PetState.LOCKED)
                {
                    this._statusReward.sprite = _rewardlock;
                }
                else
                {
                    this._statusReward.sprite = _rewardUnlock;
                }
            }
        }
    }

    /// <summary>
    /// Starts fully transparent and fades to opaque over 0.75 s, but keeps the flag set for a full
    /// second, so input stays blocked for 0.25 s after the fade ends.
    /// </summary>
    private IEnumerator PlayIn()
    {
        this._isPlayEffect = true;

        this.transform.GetComponent<CanvasGroup>().alpha = 0;
        LeanTween.alphaCanvas(this.transform.GetComponent<CanvasGroup>(), 1.0f, 0.75f);

        yield return new WaitForSeconds(1.0f);

        this._isPlayEffect = false;
    }

    /// <summary>
    /// After the 0.65 s fade, destroys the event screen that HudController holds and clears that
    /// reference, pops the last screen, and removes the 3D model and its light.
    /// </summary>
    private IEnumerator PlayOut()
    {
        this._isPlayEffect = true;

        LeanTween.alphaCanvas(this.transform.GetComponent<CanvasGroup>(), 0.0f, 0.65f);

        yield return new WaitForSeconds(0.65f);
        this._isPlayEffect = false;

        if (HudController.Instance._hudEventPlaying != null)
        {
            GameObject.Destroy(HudController.Instance._hudEventPlaying.gameObject);
            HudController.Instance._hudEventPlaying = null;
        }
        HudController.Instance.RemoveLastScreen();
        HudCharacter3dModel._this.DestroyModel();
        HudCharacter3dModel._this.OffLight();
    }


    private bool ShowSubMenu()
    {
        if (SaveGame._this.dataSaveDetail._numHeadStart > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// FREEE always plays free. ACTIVE plays free only while _numPlay is below 1. CLOSE plays for
    /// stars when the balance meets the price in row 0 of the parameter sheet. Every other outcome
    /// opens the star popup with that price. Example: with a price of 10 and 7 stars in CLOSE,
    /// check stays false and PopupDialogStar(10) runs; ACTIVE with _numPlay 1 also reaches the
    /// popup.
    /// </summary>
    public void OnButtonPlay(int mode)
    {
        if (!this._isPlayEffect)
        {
            bool check = false;
            if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.FREEE)
            {
                check = true;
                HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_FREE);
            }
            else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.ACTIVE)
            {
                if (SaveGame._this.dataSaveDetail._specialEvent._numPlay < 1)
                {
                    HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_FREE);
                    check = true;
                }
            }
            else if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
            {
                if (SaveGame._this.dataSaveDetail._star >= GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price)
                {
                    HudController.Instance.SetTypePlayEvent(HudController.TypePlayEvent.PLAY_STAR);
                    check = true;
                }
            }


            // With head starts saved, blur and the controller flags are set before the boost
            // dialog opens; without them, the event starts at once.
            if (check)
            {
                if (this.ShowSubMenu())
                {
                    CameraControl._this.EnableBlurCamera();
                    HudController.Instance._playEvent = true;
                    HudController.Instance._isRestartGame = false;
                    HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run, "Select Boosts", string.Empty, null, null, true, true, "No", "Yes");
                }
                else
                {

                    HudController.Instance.PlayEvent();
                }
            }
            else
            {

                HudController.Instance.PopupDialogStar(GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price);
            }
        }
    }

    /// <summary>
    /// Shows the weekly event screen again if it is hidden and calls its BackEvent before this
    /// screen fades out and removes itself.
    /// </summary>
    public void OnButtonOut()
    {
        if (!this._isPlayEffect)
        {
            if (HudController.Instance._hudWeeklyEvent != null)
            {
                if (!HudController.Instance._hudWeeklyEvent.gameObject.activeSelf)
                {
                    HudController.Instance._hudWeeklyEvent.gameObject.SetActive(true);
                }
                HudController.Instance._hudWeeklyEvent.BackEvent();
            }
            this.StartCoroutine(this.PlayOut());
        }
    }


    /// <summary>
    /// Writes only in CLOSE status. Hours, Minutes and Seconds are TimeSpan components, so 1 day 3
    /// h 5 min 9 s shows 03, 05 and 09, and the day is dropped.
    /// </summary>
    public void UpdateTimeCoolDown(TimeSpan time)
    {


        if (SaveGame._this.dataSaveDetail._specialEvent._stateFree == SaveGame.SpecialEvent.Status.CLOSE)
        {

            this._strH.text = string.Format("{0:D2}", time.Hours);
            this._strM.text = string.Format("{0:D2}", time.Minutes);
            this._strS.text = string.Format("{0:D2}", time.Seconds);
        }
    }
}
