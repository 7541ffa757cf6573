/*
 * Runs one shared modal popup for many kinds of prompt. InitDialog picks a content panel by
 * TypeDialog, sizes and colors the box from a BoxConfig, fills the title, text and button labels,
 * then slides and fades the box in with DOTween. Button handlers go through ActiveYes or ActiveNo,
 * which carry out the purchase, unlock, rating or navigation the type asks for. CloseDialog slides
 * the box out and restores the HUD fades, then Close runs per-type follow-up and pops the dialog
 * screen. Shared state is the current type, the _obj payload, the active panel and a one-shot
 * press flag, so each InitDialog overwrites the previous dialog's state.
 */
using DG.Tweening;
using System.Collections;
using System.Text;
using Pine.Unity;
using Pine.Util;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The component is reached through the static Instance. One GameObject serves every dialog type by
/// swapping which child content panel is active.
/// </summary>
public class Dialog : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so whichever Dialog wakes last is the one Instance points to.
    /// </summary>
    public static Dialog Instance;

    [Header("Box Config")]
    public CanvasGroup _canvas;

    /// <summary>
    /// The box that slides in from x -400 and out to x +400. Its sizeDelta and Image color come
    /// from the BoxConfig. It must also carry a CanvasGroup, which is faded separately from
    /// _canvas.
    /// </summary>
    public RectTransform _rectBox;
    public RectTransform _rectTitle;
    public Text _strTitle;

    [Header("Button No")]
    public Button _btNo;

    /// <summary>
    /// Both button labels are reset to size 30 in SetDialog and then overwritten by the config's
    /// _fontButton in InitDialog.
    /// </summary>
    public Text _strButtonNo;
    public Image _spriteNo;

    [Header("Button Yes")]
    public Button _btYes;

    public Text _strButtonYes;
    public Image _spriteYes;

    [Header("Dialog Content")]
    public DialogNormal _dialogNormal;

    /// <summary>
    /// Also used for LikeFB; SetDialog passes the type to SetIcon so one panel can show two looks.
    /// </summary>
    public DialogNormal _dialogDiffcult;
    public DialogChangeMode _dialogChangeMode;
    public DialogNormal _dialogLinkFB;
    public DialogNormal _dialogRate;
    public DialogNormal _dialogConvertTrpophy;
    public DialogOffer _dialogOffer;
    public DialogSellectRun _dialogSellectRun;
    public DialogShardCharacter _dialogShardCharacter;
    public DialogBoostBuyNew _dialogBoostBuyNew;
    public DialogOfferCharacter _dialogOfferBuyCharacter;

    /// <summary>
    /// The content panel chosen by the last SetDialog. InitDialog reads its _boxConfig and
    /// _strDesc, and the Promotion paths cast it to DialogOffer, so it must match _type.
    /// </summary>
    private DialogInterface _dialog;
    /// <summary>
    /// One-shot guard: InitDialog sets it true and the first OnButtonYes or OnButtonNo clears it. A
    /// double tap therefore runs ActiveYes or ActiveNo only once per opening. OnButtonLinkFB and
    /// OnButtonClickStar do not check it.
    /// </summary>
    private bool _pressButton;

    /// <summary>
    /// Chooses the content panel in SetDialog and the behavior in InitDialog, ActiveYes, ActiveNo
    /// and Close. Values with no branch in SetDialog show _dialogNormal.
    /// </summary>
    public enum TypeDialog
    {
        Camera_permission, //Ask Camera permission
        First_Play,
        Convert_Trophies,
        Buy_Character,
        Comfirm,
        Buy_Pet,
        Single_Use,
        Upgrade_Power_Up,
        Change_Mode,
        Diffcult_Lock,
        Login_FB,
        LikeFB,
        Ratting,
        Ask_Push_Notify,
        Buy_More_Star,
        Buy_More_Coin,
        Cloud_New_Data,
        Quit_Game,
        Promotion,
        Unlock_World,
        Sellect_Run,
        ShardCharacter,
        ConfirmBoostBuy,
        BoostBuyNew,
        OfferCharacter,
        Single_Use_X5
    }

    [HideInInspector]
    public object _obj;

    [Header("fore rating")]
    public RectTransform _rectRateStar;
    public RectTransform _rectReview;

    /// <summary>
    /// Updated by ChangeRattingStage after its switch runs, so for REVIEW it changes before the
    /// delayed review UI appears.
    /// </summary>
    public RattingState _rattingState = RattingState.NONE;
    /// <summary>
    /// Read only when a rating of 1 to 3 is confirmed; it is trimmed and sent with the rating.
    /// OnStageReview clears it.
    /// </summary>
    public InputField _inputReview;
    public TypeDialog _type;
    /// <summary>
    /// Stored when a ConfirmBoostBuy dialog opens with a non-null payload. It is read later, when a
    /// BoostBuyNew dialog is set up and its panel is initialised with it. That later dialog is the
    /// one requested from ActiveYes, so the stored value carries across the two openings.
    /// </summary>
    private SingleUseInterface.TypeSingleUse _boostType;
    /// <summary>
    /// Time scale saved when Quit_Game pauses the game with 0. Close restores it for that type.
    /// </summary>
    private float lastTimeScale;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides every content panel so that exactly one is visible after SetDialog turns its own back
    /// on. It also clears both button sprites and hides _btOut, which the open tween's completion
    /// shows again.
    /// </summary>
    private void SetOffDialog()
    {
        Debug.Log("SetOffDialog");
        _dialogNormal.gameObject.SetActive(false);
        _dialogChangeMode.gameObject.SetActive(false);
        _dialogDiffcult.gameObject.SetActive(false);
        _dialogLinkFB.gameObject.SetActive(false);
        _dialogRate.gameObject.SetActive(false);
        _dialogConvertTrpophy.gameObject.SetActive(false);
        _dialogOffer.gameObject.SetActive(false);
        _dialogSellectRun.gameObject.SetActive(false);
        _dialogShardCharacter.gameObject.SetActive(false);
        _dialogOfferBuyCharacter.gameObject.SetActive(false);
        _dialogBoostBuyNew.gameObject.SetActive(false);

        _rectTitle.gameObject.SetActive(true);

        _spriteNo.sprite = null;
        _spriteYes.sprite = null;

        _btOut.gameObject.SetActive(false);
    }

    private void SetDialog(TypeDialog type)
    {
        Debug.Log("SetDialog");
        SetOffDialog();
        // Default label size; InitDialog replaces it with the config's _fontButton once the config
        // is known.
        _strButtonYes.fontSize = 30;
        _strButtonNo.fontSize = 30;

        if (type == TypeDialog.Change_Mode)
        {
            _dialogChangeMode.gameObject.SetActive(true);
            _dialog = _dialogChangeMode;
            // The change-mode panel refreshes its difficulty display each time it is shown.
            _dialogChangeMode.ChangeDifficult();
        }
        else if (type == TypeDialog.Diffcult_Lock || type == TypeDialog.LikeFB)
        {
            _dialogDiffcult.gameObject.SetActive(true);
            _dialog = _dialogDiffcult;
            _dialogDiffcult.SetIcon(type);
        }
        else if (type == TypeDialog.Login_FB)
        {
            _dialogLinkFB.gameObject.SetActive(true);
            _dialog = _dialogLinkFB;
            // Login_FB also loads a 3D character model. CloseDialog destroys it again unless the
            // dancer screen is open.
            HudCharacter3dModel._this.InitModel(16);
        }
        else if (type == TypeDialog.Ratting)
        {
            _dialogRate.gameObject.SetActive(true);
            _dialog = _dialogRate;
        }
        else if (type == TypeDialog.Convert_Trophies)
        {
            _dialogConvertTrpophy.gameObject.SetActive(true);
            // "n0" formats with group separators and no decimals; for example 12500 becomes
            // "12,500" in an English culture.
            _dialogConvertTrpophy._strText_1.text = SaveGame._this.GetCoinConvertTroply().ToString("n0");
            _dialog = _dialogConvertTrpophy;
        }
        else if (type == TypeDialog.Promotion)
        {
            _dialogOffer.gameObject.SetActive(true);
            // The offer panel is built from HudController's current promotion type. InitDialog
            // reads the same value for the title and BuyOffer reads the panel's copy.
            _dialogOffer.Init(HudController.Instance._typePromo);
            _dialog = _dialogOffer;
        }
        else if (type == TypeDialog.Sellect_Run)
        {
            _dialogSellectRun.gameObject.SetActive(true);
            _dialogSellectRun.Init();
            _dialog = _dialogSellectRun;
        }
        else if (type == TypeDialog.ShardCharacter)
        {
            _dialogShardCharacter.gameObject.SetActive(true);
            _dialog = _dialogShardCharacter;
        }
        else if (type == TypeDialog.OfferCharacter)
        {
            _dialogOfferBuyCharacter.gameObject.SetActive(true);
            _dialog = _dialogOfferBuyCharacter;
        }
        else if (type == TypeDialog.BoostBuyNew)
        {
            _dialogBoostBuyNew.gameObject.SetActive(true);
            _dialogBoostBuyNew.Init(_boostType);
            _dialog = _dialogBoostBuyNew;
        }
        else
        {
            _dialogNormal.gameObject.SetActive(true);
            _dialog = _dialogNormal;
        }
    }

    /// <summary>
    /// Returns the panel set by the last SetDialog, or null before any dialog has opened.
    /// </summary>
    public DialogInterface GetDialog()
    {
        return _dialog;
    }

    /// <summary>
    /// Entry point for every popup. It enables the camera blur, swaps in the panel, re-arms the
    /// press guard and stores the payload and type. It then applies the box config, title, text and
    /// labels, shows the requested buttons, runs type-specific setup and starts the open animation.
    /// No and Yes only choose which buttons show; several types hide both regardless.
    /// </summary>
    public void InitDialog(TypeDialog type, string title, string desc, DialogInterface.BoxConfig config = null,
        object obj = null, bool No = true, bool Yes = true, string strNo = "No", string strYes = "Yes")
    {
        Debug.Log("InitDialog");
        // Blur is turned on for every dialog, but each branch in Close or ActiveNo decides whether
        // to turn it off, so some types leave it on after closing.
        CameraControl._this.EnableBlurCamera();
        SetDialog(type);
        _pressButton = true;
        _obj = obj;
        _type = type;
        // The quit prompt freezes gameplay; the previous scale is kept so Close can put it back on
        // the No path.
        if (_type == TypeDialog.Quit_Game)
        {
            lastTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }

        _strTitle.text = title;
        // A null config falls back to the chosen panel's own box settings.
        if (config == null)
        {
            Debug.Log("Dialog Boxconfig width: " + _dialog._boxConfig._with);
            config = _dialog._boxConfig;
        }

        Debug.Log("Boxconfig Width: " + config._with);
        _rectBox.sizeDelta = new Vector2(config._with, config._height);
        _rectBox.GetComponent<Image>().color = config._color;
        _strButtonYes.fontSize = config._fontButton;
        _strButtonNo.fontSize = config._fontButton;

        // Panels without a description text are skipped. Promotion is skipped too, because
        // DialogOffer fills its own content in Init.
        if (_dialog._strDesc != null && type != TypeDialog.Promotion)
        {
            _dialog._strDesc.fontSize = config._fontDescrip;
            _dialog._strDesc.text = desc;
        }

        _strButtonNo.text = strNo;
        _strButtonYes.text = strYes;

        _canvas.gameObject.SetActive(true);
        // Becoming the last sibling makes the popup render over the other children of the same
        // parent.
        _canvas.transform.SetAsLastSibling();
        // Buttons start non-interactable and hidden. The open tween's OnComplete enables them, so
        // taps during the 0.5 s slide do nothing.
        _btNo.interactable = false;
        _btYes.interactable = false;
        _btNo.gameObject.SetActive(false);
        _btYes.gameObject.SetActive(false);

        if (No)
        {
            _btNo.gameObject.SetActive(true);
            _btNo.GetComponent<CanvasGroup>().alpha = 1f;
        }

        if (Yes)
        {
            _btYes.gameObject.SetActive(true);
            _btYes.GetComponent<CanvasGroup>().alpha = 1f;
        }

        // The rating flow uses its own star row instead of Yes/No. The box takes raycasts, and all
        // five stars are reset to the locked sprite before the STAR stage is shown.
        if (type == TypeDialog.Ratting)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
            _rectBox.GetComponent<Image>().raycastTarget = true;
            _numStar = 0;

            // Assumes _btClick has at least five children, one per star.
            for (int i = 0; i < 5; i++)
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starLock;
            }

            ChangeRattingStage(RattingState.STAR);
        }
        else if (type == TypeDialog.Promotion)
        {
            // For promotions the title argument is replaced by the offer's name.
            _strTitle.text = ((DialogOffer)_dialog).GetNamePromotion(HudController.Instance._typePromo);
        }
        else if (type == TypeDialog.Sellect_Run)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
        }
        else if (type == TypeDialog.BoostBuyNew)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
        }
        else if (type == TypeDialog.ConfirmBoostBuy && obj != null)
        {
            // The boost type is kept for the BoostBuyNew dialog that a Yes on this confirmation
            // requests.
            _boostType = (SingleUseInterface.TypeSingleUse) obj;
        }

        if (_type == TypeDialog.ShardCharacter)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);

            if (obj != null)
            {
                // The payload is unboxed as a character index and handed to the shard panel with a
                // second argument of 0.
                int index = (int) obj;
                _dialogShardCharacter.InitDialog(index, 0);
            }
        }
        if (type == TypeDialog.OfferCharacter)
        {
            _btYes.gameObject.SetActive(false);
            _btNo.gameObject.SetActive(false);
            
            if (obj != null)
            {
                int index = (int) obj;
                // Same as the shard case: the payload is the character index for the offer panel.
                _dialogOfferBuyCharacter.InitDialog(index, 0);
            }
        }
        
        PlayEffectOpen();
    }


    /// <summary>
    /// Puts the box at x -400 and fully transparent, then slides it to the centre over 0.5 s while
    /// fading it in. Only when the slide ends are the buttons made interactable and the
    /// outside-close button shown. The HUD fade layers behind are faded to 0 and made
    /// non-interactable so taps cannot reach the HUD; Close sets them interactable again.
    /// </summary>
    private void PlayEffectOpen()
    {
        Debug.Log("PlayEffectOpen");
        gameObject.SetActive(true);
        _rectBox.anchoredPosition = new Vector2(-400, 0);
        _canvas.alpha = 0;
        _rectBox.GetComponent<CanvasGroup>().alpha = 0f;

        _rectBox.DOAnchorPos(new Vector2(0, 0), 0.5f).OnComplete(() =>
        {
            _btNo.interactable = true;
            _btYes.interactable = true;
            _btOut.gameObject.SetActive(true);
        });
        _rectBox.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        // The outer group fades in faster, over 0.3 s, than the box slides.
        _canvas.DOFade(1, 0.3f);
        HudController.Instance._fadeInOut.DOFade(0f, 0.5f);
        HudManager._this._fadeInOut.DOFade(0f, 0.5f);
        HudController.Instance._opacityScreen.DOFade(0f, 0.5f);
        HudController.Instance._fadeInOut.interactable = false;
        HudManager._this._fadeInOut.interactable = false;
    }

    /// <summary>
    /// Called by name through Invoke from CloseDialog, so renaming it silently breaks that delayed
    /// call.
    /// </summary>
    void TurnOnDancerSwipe()
    {
        HudDancer.Instance.canSwipe = true;
    }
    
    /// <summary>
    /// Starts the close animation. The box slides to x +400 over 0.3 s and then Close runs with the
    /// given Yes. The optional callback waits for HudManager's 0.7 s fade, so it runs after Close.
    /// For example, with both tweens started together, Close fires at 0.3 s and complete at 0.7 s.
    /// </summary>
    public void CloseDialog(bool Yes, System.Action complete = null)
    {
        Debug.Log("CloseDialog");
        // Closing the login prompt re-opens the settings menu when a settings HUD exists.
        if(_type==TypeDialog.Login_FB)
        {
            if(HudController.Instance._hudSetting!=null)
            {
                HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
            }
        }

        // Off the dancer screen, the preview model and light are torn down. On it, the model stays
        // and dancer swiping is re-enabled after 1 s.
        if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
        {
            HudCharacter3dModel._this.OffLight();
            HudCharacter3dModel._this.DestroyModel();
        }
        else
        {
            Invoke("TurnOnDancerSwipe",1f);
        }
        
        // The box leaves on the opposite side from where it entered.
        _rectBox.DOAnchorPos(new Vector2(400, 0), 0.3f)
            .OnComplete(() =>
            {
                Close(Yes);
            });
        _rectBox.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
        _canvas.DOFade(0, 0.3f);
        // The HUD layers faded out on open are faded back to full.
        HudController.Instance._opacityScreen.DOFade(1f, 0.4f);
        HudController.Instance._fadeInOut.DOFade(1f, 0.4f);
        HudManager._this._fadeInOut.DOFade(1f, 0.7f).OnComplete(() =>
        {
            if (complete != null)
            {
                complete();
            }
        });
    }

    /// <summary>
    /// Runs when the close slide finishes. It deactivates the popup and this GameObject, then runs
    /// per-type follow-up. Finally it pops the dialog screen if one is on the stack and restores
    /// HUD touch. Yes is true only when the close came from BuyMoreCoin_Star or OnButtonRun;
    /// ActiveYes, ActiveNo and the other purchase paths pass false.
    /// </summary>
    void Close(bool Yes)
    {
        Debug.Log("Close");
        _canvas.gameObject.SetActive(false);
        gameObject.SetActive(false);
        switch (_type)
        {
            case TypeDialog.Buy_More_Star:
                // Only during play: a true close revives the character; otherwise the skip option
                // is enabled again.
                if (HudController.Instance._isPlayGame)
                {
                    if (Yes)
                    {
                        HudManager._this.ReviveCharacter();
                    }
                    else
                    {
                        HudManager._this.SetCanTouchSkip(true);
                    }
                }

                break;
            case TypeDialog.Login_FB:
                // SetDoneAppear is only called when this dialog is the item HudController is
                // currently showing from its appear sequence.
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Login)
                {
                    HudController.Instance.SetDoneAppear();
                }

                break;
            case TypeDialog.LikeFB:
                // The like reward is queued on any close of a LikeFB dialog, whatever the button.
                HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Character_LikeFB, waite: 0);
                break;
            case TypeDialog.Ratting:
                // The quest check runs once, guarded by HudManager's flag.
                if (!HudManager._this.hadCheckCompleteQuest)
                {
                    HudManager._this.hadCheckCompleteQuest = true;
                    HudManager._this.CheckCompleteQuest();
                }
                
                break;
            case TypeDialog.Quit_Game:
                // Restores the scale saved in InitDialog; this runs when the quit prompt is
                // declined.
                Time.timeScale = lastTimeScale;
                if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }
                break;
            case TypeDialog.Promotion:
                // On the dancer or shop screen an open promos HUD is refreshed. Outside play with
                // neither screen open, the blur is removed and the game is sent to its in/exit
                // state.
                if (HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER)
                    || HudController.Instance.HasScreen(HudController.ScreenStatus._SHOP))
                {
                    if (HudPromos.Instance != null
                        && HudPromos.Instance.gameObject.activeSelf)
                    {
                        HudPromos.Instance.Init();
                    }
                }
                else if (!HudController.Instance._isPlayGame)
                {
                    CameraControl._this.DisableBlurCamera();
                    HudController.Instance.SetIn_Exit_Game();
                }

                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Promotion)
                {
                    HudController.Instance.SetDoneAppear();
                }

                break;
            case TypeDialog.ConfirmBoostBuy:
                HudController.Instance.SetDoneAppear();
                CameraControl._this.DisableBlurCamera();
                break;
            case TypeDialog.Sellect_Run:
                // Yes comes from OnButtonRun. It records the run and then restarts, starts a
                // normal game or starts the event, in that order of checks. Otherwise the boosts
                // are cleared, and play returns to the main menu if the play screen is up.
                if (Yes)
                {
                    TrophyManager._this.SetValueRun();

                    if (HudController.Instance._isRestartGame)
                    {
                        HudManager._this.OnButtonRestartNow();
                    }
                    else
                    {
                        if (!HudController.Instance._playEvent)
                        {
                            HudController.Instance.StartGameClick(true);
                        }
                        else
                        {
                            HudController.Instance.PlayEvent();
                        }
                    }
                }
                else
                {
                    HudController.Instance.SetOffBoost();

                    if (HudController.Instance.HasScreen(HudController.ScreenStatus._PLAYGAME))
                    {
                        HudManager._this.OnButtonTapToMainMenu();
                    }
                }

                CameraControl._this.DisableBlurCamera();
                break;
            
            case TypeDialog.BoostBuyNew:
                CameraControl._this.DisableBlurCamera();
                break;
            
            case TypeDialog.Comfirm:
                // The blur is only removed when this confirmation was part of the unlock-mode
                // appear sequence.
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Unlock_Mode)
                {
                    HudController.Instance.SetDoneAppear();
                    CameraControl._this.DisableBlurCamera();
                }

                break;
            case TypeDialog.Ask_Push_Notify:
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Dialog_Ask_Notify)
                {
                    HudController.Instance.SetDoneAppear();
                }


                if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }

                break;
            case TypeDialog.Convert_Trophies:
                if (!HudController.Instance.HasScreen(HudController.ScreenStatus._DANCER))
                {
                    CameraControl._this.DisableBlurCamera();
                }

                break;
        }

        // The dialog screen is popped only if HudController reports one, so closing twice does not
        // pop an unrelated screen.
        if (HudController.Instance.HasScreen(HudController.ScreenStatus._DIALOG))
        {
            HudController.Instance.RemoveLastScreen();
        }

        HudController.Instance._fadeInOut.interactable = true;
        HudManager._this._fadeInOut.interactable = true;
        HudController.Instance._canTouchShop = true;
    }

    /// <summary>
    /// Goes straight to ActiveYes without the _pressButton guard.
    /// </summary>
    public void OnButtonLinkFB()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        ActiveYes();
    }

    public void OnButtonNo()
    {
        if (_pressButton)
        {
            _pressButton = false;
            CharacterSoundPlay._this.PlaySoundButton();
            ActiveNo();
        }
    }

    public void OnButtonYes()
    {
        if (_pressButton)
        {
            _pressButton = false;
            CharacterSoundPlay._this.PlaySoundButton();
            ActiveYes();
        }
    }

    /// <summary>
    /// Performs the Yes action for the current type. By default it then closes with Yes false.
    /// Types that set closeDialog false either close later from a coroutine, stay open for more
    /// input, or hand off to another dialog.
    /// </summary>
    private void ActiveYes()
    {
        bool closeDialog = true;
        switch (_type)
        {
            case TypeDialog.First_Play:
                SaveGame._this.dataSaveDetail._showBeginning = false;
                break;
            case TypeDialog.Buy_Character:
                BuyCharacter();
                break;
            case TypeDialog.Buy_Pet:
                // For a pet already owned, the dialog buys the skill slot chosen in the pet shop.
                if (SaveGame._this.dataSaveDetail._listPet[HudPetShop.Instance.GetIndexPetByShop(HudPetShop.Instance._currentIndex)]._state == SaveGame.PetState.LOCKED)
                {
                    UnlockPet();
                }
                else
                {
                    UnlockPetSkill();
                }
                break;
            case TypeDialog.Comfirm:
                break;
            case TypeDialog.Buy_More_Star:
            case TypeDialog.Buy_More_Coin:
                // BuyMoreCoin_Star closes the dialog itself once the purchase flow ends.
                StartCoroutine(BuyMoreCoin_Star());
                closeDialog = false;
                break;
            case TypeDialog.Unlock_World:
                UnlockWorld();
                break;
            case TypeDialog.Single_Use:
                SingleUse();
                break;
            case TypeDialog.Single_Use_X5:
                SingleUse_X5(5);
                break;
            case TypeDialog.Upgrade_Power_Up:
                UpgradePowerUp();
                break;

            case TypeDialog.Change_Mode:
                break;
            case TypeDialog.Login_FB:
                // Login is only started when not already logged in. The settings menu is opened
                // first and the login coroutine runs on SocialController, so it outlives this
                // dialog.
                if (!SaveGame._this.dataSaveDetail._isLoginFB)
                {
                    SocialController.Instance.stateLogin = 1;
                    HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
                    SocialController.Instance.StartCoroutine(SocialController.Instance.ProcessLoginFBInGame());
                }

                break;
            case TypeDialog.LikeFB:
                // With a connection, the page is opened, the like state is set to 1 and the dialog
                // stays open. Offline, nothing happens and the dialog closes.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Application.OpenURL("https://www.facebook.com/example-game-page");
                    HudController.Instance._varLike._state = 1;
                    closeDialog = false;
                }

                break;
            case TypeDialog.ShardCharacter:

                break;
            case TypeDialog.Ratting:
                // The dialog stays open so the thanks message can show. _numStar is zero-based, so
                // _numStar + 1 is the 1 to 5 rating sent to analytics.
                closeDialog = false;
                Firebase_Analytics.Analytics_game_ratingit(_numStar + 1);
                var d = SaveGame._this.dataSaveDetail;
                // Ratings of 1 to 3 send the trimmed review text and set RatingState to 1.
                // ThankforRate then sets it to -1, so -1 is the stored value in both branches.
                if (_numStar + 1 <= 3)
                {
                    RattingAnalytics.instance.SendRattingAnalytics(d._Auth_ID, d._FB_ID, (_numStar + 1).ToString(),
                        _inputReview.text.Trim());
                    SaveGame._this.dataSaveDetail.RatingState = 1;
                    ThankforRate();
                }
                else
                {
                    RattingAnalytics.instance.SendRattingAnalytics(d._Auth_ID, d._FB_ID, (_numStar + 1).ToString(),
                        string.Empty);
                    StringBuilder url = new StringBuilder();
                    // Builds a market: URI from the running app's identifier, which opens its
                    // store listing.
                    url.AppendFormat(("market://details?id={0}"), Application.identifier);
                    Application.OpenURL(url.ToString());
                    ThankforRate();
                    HudController.Instance._varLike._state = 1;
                }

                break;
            case TypeDialog.Ask_Push_Notify:
                HudController.Instance.AskPushNotification();
                break;
            case TypeDialog.Convert_Trophies:
                // State 2 and the coin grant are applied together, and the coin amount is computed
                // the same way as the figure shown on open.
                SaveGame._this.dataSaveDetail._stateConvertTrophy = 2;
                SaveGame._this.dataSaveDetail.currentCoin += SaveGame._this.GetCoinConvertTroply();
                MainTopHud.Instance.UpdateCoin();
                break;
            case TypeDialog.Cloud_New_Data:
                SaveGame._this.dataSaveDetail._dataCloudStatus = 2;
                break;
            case TypeDialog.Quit_Game:
                Application.Quit();
                break;
            
            case TypeDialog.ConfirmBoostBuy:
                Debug.Log("Confirm boost buy YES");
                // The follow-up dialog gets a fixed box config and is requested through
                // HudController. closeDialog stays false, so no close animation starts against the
                // dialog that replaces this one.
                DialogInterface.BoxConfig config = new DialogInterface.BoxConfig(700, 430, 28, 25,
                    new Color(0, 0, 0, StaticFunction.GetValueColor(50)));
                HudController.Instance.InitDialog(TypeDialog.BoostBuyNew,
                    "Buy Boosts",
                    string.Empty,
                    config,
                    null, 
                    true,
                    true,
                    "No",
                    "Yes");
                closeDialog = false;
                break;

            case TypeDialog.Promotion:
                // The OK choice is logged before the purchase starts; BuyOffer closes the dialog
                // whatever the outcome.
                Firebase_Analytics.Analytics_Promotion_Performance(((DialogOffer)_dialog)._typePromo, "OK");
                StartCoroutine(BuyOffer());
                closeDialog = false;
                break;
        }

        if (closeDialog)
        {
            // Every default close passes Yes as false; see Close for what that means per type.
            CloseDialog(false);
        }
    }

    /// <summary>
    /// Buys the shop row at index _obj, then closes with Yes set to true, whether the purchase
    /// worked or not.
    /// </summary>
    private IEnumerator BuyMoreCoin_Star()
    {
        // Waits for the whole purchase flow, loading overlay included, before closing.
        yield return BuyShopRow((int) _obj);

        CloseDialog(true, () =>
        {
            // After a close from a shop purchase, the character offer is reopened if it was the
            // last dialog shown, with its saved payload.
            if (HudController.Instance._lastDialog == TypeDialog.OfferCharacter)
            {
                HudController.Instance.InitDialog(Dialog.TypeDialog.OfferCharacter, "Special Offer", string.Empty,
                    null, HudController.Instance._lastObjectData,
                    true, true, "No", "Yes");
            }
        });
    }

    /// <summary>
    /// Waits for the loading overlay to appear, then starts the store purchase for the shop row at
    /// index, and waits until loading ends. Only the failure callback ends loading here. On
    /// success, the product id and the _addBuyIAP flag are left for GameManagerConrol, which hands
    /// them to HudController.BuyIAPProduct and ends loading. The store's rows buy through it too.
    /// </summary>
    public static IEnumerator BuyShopRow(int index)
    {
        // SetInLoading followed by a wait while _isLoading is true waits out the overlay's entry
        // before the store is called.
        LoadingMini.Instance.SetInLoading();

        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        string productId = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[index].Store_ID;
        IAPPurchasing._this.BuyProductID(productId, (string suscess) =>
        {
            HudController.Instance._ProductID = productId;
            HudController.Instance._addBuyIAP = true;
        }, (string suscess, string reason) => { LoadingMini.Instance.SetOutLoading(); });
    
        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Buys the offer shown in the DialogOffer panel. status starts at 0, becomes 1 in the success
    /// callback and 2 in the failure callback, and both callbacks end loading. After the wait,
    /// rewards are granted only on success. The dialog then closes with Yes false in either case.
    /// </summary>
    private IEnumerator BuyOffer()
    {
        LoadingMini.Instance.SetInLoading();

        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        PromotionConfig.Promotion type = ((DialogOffer)_dialog)._typePromo;
        PromotionConfig.PromotionDetail des = PromotionConfig.Instance._promotionDetail[(int) type];
        int status = 0;

        IAPPurchasing._this.BuyProductID(des._storeID,
            suscess =>
            {
                status = 1;
                Debug.Log("<== BuyOffer ==> Success");
                LoadingMini.Instance.SetOutLoading();
            },
            (suscess, reason) =>
            {
                Debug.Log("<== BuyOffer ==> Fail");
                LoadingMini.Instance.SetOutLoading();
                status = 2;
            });

        // The store callback sets status; the loop yields a frame at a time until one of them has
        // run.
        while (status == 0)
        {
            yield return null;
        }

        while (LoadingMini.Instance._isLoading)
        {
            yield return null;
        }

        Debug.Log("<== BuyOffer ==> 11111");
        if (status == 1)
        {
            // Rewards are granted once for every promotion entry whose store id equals the bought
            // one. The branch uses the bought type each time, so two entries sharing an id grant
            // it twice.
            for (int i = 0; i < PromotionConfig.Instance._promotionDetail.Length; i++)
            {
                PromotionConfig.PromotionDetail des1 = PromotionConfig.Instance._promotionDetail[i];
                if (des1._storeID.Equals(des._storeID))
                {
                    RewardDesign.RewardPromo rewardType = RewardDesign.RewardPromo.Coin;
                    if (type == PromotionConfig.Promotion.Best_Seller)
                    {
                        // Best_Seller grants main rewards 1, 2 and 3, each with its own reward
                        // kind written into rewardType.
                        int amount = RewardDesign.GetMainValueRewardPromo(type, 1, ref rewardType);
                        AddValue(rewardType, amount);
                        amount = RewardDesign.GetMainValueRewardPromo(type, 2, ref rewardType);
                        AddValue(rewardType, amount);
                        amount = RewardDesign.GetMainValueRewardPromo(type, 3, ref rewardType);
                        AddValue(rewardType, amount);
                        amount = RewardDesign.GetBonusValueRewardPromo(type, 1, ref rewardType);
                        // The bonus value is used as a character index to unlock, skin 0.
                        SaveGame._this.SetUnlockCharacter(amount, 0, true);
                    }
                    else if (type == PromotionConfig.Promotion.Remove_Ads)
                    {
                        SaveGame._this.dataSaveDetail.isPremium = true;
                        Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Remove_Ads);
                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                    else if (type == PromotionConfig.Promotion.Collector_Pack)
                    {
                        SaveGame._this.dataSaveDetail._isCollector = true;
                        Firebase_Analytics.Analytics_Promotion_Revenue(PromotionConfig.Promotion.Collector_Pack);

                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                    else if (type == PromotionConfig.Promotion.Star_Doubler)
                    {
                        SaveGame._this.dataSaveDetail._isDoubleStar = true;
                    }
                    else if (type == PromotionConfig.Promotion.Coin_Tripler)
                    {
                        SaveGame._this.dataSaveDetail.isDoubleCoin = true;
                    }
                    else
                    {
                        // Other promotions grant main reward 1 plus the bonus the offer panel
                        // currently has selected in _indexBonus.
                        int amount = RewardDesign.GetMainValueRewardPromo(type, 1, ref rewardType);
                        AddValue(rewardType, amount);
                        amount = RewardDesign.GetBonusValueRewardPromo(type,
                            ((DialogOffer)_dialog)._indexBonus, ref rewardType);
                        AddValue(rewardType, amount);
                    }
                }
            }

            SaveGame._this.dataSaveDetail.isPayingUser = true;
            Debug.Log("<== BuyOffer ==> 22222");
            // The retention HUD is destroyed only when it shows the promotion just bought and that
            // promotion is Collector_Pack or Remove_Ads.
            if (HudController.Instance._hudRetentionFlow != null
                && HudController.Instance._hudRetentionFlow._typePromo == HudController.Instance._typePromo)
            {
                if (HudController.Instance._hudRetentionFlow._typePromo ==
                    PromotionConfig.Promotion.Collector_Pack
                    || HudController.Instance._hudRetentionFlow._typePromo == PromotionConfig.Promotion.Remove_Ads)
                {
                    Destroy(HudController.Instance._hudRetentionFlow.gameObject);
                    HudController.Instance._hudRetentionFlow = null;
                }
            }
        }

        MainTopHud.Instance.UpdateCoin();
        CloseDialog(false);
    }

    /// <summary>
    /// Adds value to the counter for the reward kind. Coin_tripler and Star_doubler only set their
    /// flag and ignore value; kinds not listed change nothing.
    /// </summary>
    private void AddValue(RewardDesign.RewardPromo type, int value)
    {
        var d = SaveGame._this.dataSaveDetail;
        switch (type)
        {
            case RewardDesign.RewardPromo.Coin:
                d.currentCoin += value;
                break;
            case RewardDesign.RewardPromo.Star:
                d._star += value;
                break;
            case RewardDesign.RewardPromo.Slo_mo:
                d._numTimeShift += value;
                break;
            case RewardDesign.RewardPromo.Coin_magnet:
                d._numActiveCoin += value;
                break;
            case RewardDesign.RewardPromo.Head_start:
                d._numHeadStart += value;
                break;
            case RewardDesign.RewardPromo.Score_doubler:
                d._numDoubleScore += value;
                break;
            case RewardDesign.RewardPromo.Coin_tripler:
                d.isDoubleCoin = true;
                break;
            case RewardDesign.RewardPromo.Star_doubler:
                d._isDoubleStar = true;
                break;
        }
    }

    /// <summary>
    /// Starts the close first. CloseDialog only begins tweens, so the per-type code below runs in
    /// the same frame, before Close.
    /// </summary>
    private void ActiveNo()
    {
        CloseDialog(false);
        switch (_type)
        {
            case TypeDialog.Camera_permission:
                // The time scale is set to 1 here, not to a saved value.
                Time.timeScale = 1f;
                break;
            case TypeDialog.First_Play:
                break;
            case TypeDialog.Ask_Push_Notify:
                if (!SaveGame._this.dataSaveDetail.isShowAskNotify)
                {
                    SaveGame._this.dataSaveDetail.isShowAskNotify = true;
                }

                break;
            case TypeDialog.Ratting:
                // Declining the review stage records 0 as the rating state.
                SaveGame._this.dataSaveDetail.RatingState = 0;
                break;
            case TypeDialog.Change_Mode:
                break;
            case TypeDialog.Buy_More_Star:
            case TypeDialog.Buy_More_Coin:
            // These types end their appear step and remove the blur on No. Their Close branches do
            // not both do this, so this path supplies it.
            case TypeDialog.ConfirmBoostBuy:
            case TypeDialog.OfferCharacter:
                HudController.Instance.SetDoneAppear();
                CameraControl._this.DisableBlurCamera();
                break;

            case TypeDialog.Promotion:
                Firebase_Analytics.Analytics_Promotion_Performance(((DialogOffer)_dialog)._typePromo, "Cancel");
                break;
            case TypeDialog.Login_FB:
                if (HudController.Instance._hudSetting != null)
                {
                    HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Setting);
                }

                break;
        }
    }

    /// <summary>
    /// Skins 1, 2 and 3 cost HudDancer's current _price in stars; any other skin value, 0 included,
    /// is unlocked with no charge. The character is then unlocked, selected, marked for teleport
    /// and reloaded, and the dancers menu is opened.
    /// </summary>
    void BuyCharacter()
    {
        int indexChar = HudDancer.Instance.GetIndexCharByShop();
        int skinChar = HudDancer.Instance._skinChoose;

        switch (skinChar)
        {
            case 1:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(indexChar, skinChar);
                break;
            case 2:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(indexChar, skinChar);
                break;
            case 3:
                SaveGame._this.dataSaveDetail._star -= HudDancer.Instance._price;
                Firebase_Analytics.Analytics_spend_star_character_skin(indexChar, skinChar);
                break;
        }

        SaveGame._this.dataSaveDetail.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
        SaveGame._this.SetUnlockCharacter(indexChar, skinChar, true);
        SaveGame._this.SetCharacterChoosing(indexChar, skinChar);
        HudController.Instance._charTelePort = indexChar;
        HudDancer.Instance.ReLoadCharacter(indexChar, skinChar);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
    }

    /// <summary>
    /// Only skin 0 uses shards. With a target of 10 and 7 owned, buying 2 charges for 2 and keeps
    /// the dialog open. Buying 3 reaches 10, charges for 3, and unlocks the character. Buying 4
    /// would pass 10, so it unlocks without charging. Coins are spent when _typePurchase is Coin,
    /// stars otherwise. For other skins nothing is bought or unlocked, but ActionPlay still goes
    /// up.
    /// </summary>
    public void BuyShardCharacter(int numberOfShard, DialogShardCharacter.TypePurchase _typePurchase)
    {
        int indexChar = HudDancer.Instance.GetIndexCharByShop();
        int skinChar = HudDancer.Instance._skinChoose;

        bool isClose = false;

        var characterData = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[indexChar];
        var characterShardData =
            GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[indexChar];

        // Only skin 0 takes part in the shard rules; for others isClose stays false.
        if (skinChar == 0)
        {
            if (SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].currentShard + numberOfShard <
                characterShardData.shard)
            {
                if (_typePurchase == DialogShardCharacter.TypePurchase.Coin)
                {
                    SaveGame._this.dataSaveDetail.currentCoin -= characterShardData.coin_per_shard * numberOfShard;
                }
                else
                {
                    SaveGame._this.dataSaveDetail._star -= characterShardData.star_per_shard * numberOfShard;
                }

                SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].currentShard += numberOfShard;
                Firebase_Analytics.Analytics_spend_coin_multi_shard_character(indexChar, numberOfShard);
            }
            else if (SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].currentShard + numberOfShard ==
                     characterShardData.shard)
            {
                if (_typePurchase == DialogShardCharacter.TypePurchase.Coin)
                {
                    SaveGame._this.dataSaveDetail.currentCoin -= characterShardData.coin_per_shard * numberOfShard;
                }
                else
                {
                    SaveGame._this.dataSaveDetail._star -= characterShardData.star_per_shard * numberOfShard;
                }

                SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].currentShard += numberOfShard;
                Firebase_Analytics.Analytics_spend_coin_multi_shard_character(indexChar, numberOfShard);
                isClose = true;
            }
            else
            {
                isClose = true;
            }
        }

        if (isClose)
        {
            // The close starts before the unlock and selection, which all run this frame, well
            // before Close runs.
            CloseDialog(false);
            SaveGame._this.SetUnlockCharacter(indexChar, skinChar, true);
            SaveGame._this.SetCharacterChoosing(indexChar, skinChar);
            HudController.Instance._charTelePort = indexChar;
            HudDancer.Instance.ReLoadCharacter(indexChar, skinChar);
            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
        }

        // These run on every call, even when the dialog stays open for more purchases, so the
        // panel's progress reflects the new shard count.
        SaveGame._this.dataSaveDetail.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
        _dialogShardCharacter.UpdateProcess(indexChar);
    }

    /// <summary>
    /// Unlocks and selects a character, closes the dialog, removes the blur and tears down the
    /// daily reward view. It then starts the teleport effect. The coroutine is started on
    /// HudController because this GameObject is deactivated by Close, which would stop a coroutine
    /// started on it.
    /// </summary>
    public void UnlockAndPlayCharacter(int index, int skin)
    {
        CloseDialog(false);
        SaveGame._this.SetUnlockCharacter(index, skin, true);
        SaveGame._this.SetCharacterChoosing(index, skin);
        HudController.Instance._charTelePort = index;

        CameraControl._this.DisableBlurCamera();
        if (HudController.Instance._hudDailyInfo != null)
        {
            // The daily reward screen is only popped when it is on the stack; the HUD object is
            // destroyed either way.
            if (HudController.Instance.HasScreen(HudController.ScreenStatus._VIEW_DAILY_REWARD))
            {
                HudController.Instance.RemoveLastScreen();
            }

            Destroy(HudController.Instance._hudDailyInfo.gameObject);
            HudController.Instance._hudDailyInfo = null;
        }

        HudController.Instance.StartCoroutine(HudController.Instance.WaiteEffectTelePort());
    }

    /// <summary>
    /// Charges the pet's star price from the pets sheet and selects the pet. It then reloads the
    /// shop view at slot 0, re-initialises the character's pet and refreshes the shop and avatar
    /// list. The pet is found through the shop's current index.
    /// </summary>
    void UnlockPet()
    {
        SaveGame._this.dataSaveDetail.ActionPlay++;
        
        int indexPet = HudPetShop.Instance.GetIndexPetByShop(HudPetShop.Instance._currentIndex);
        var petData = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[indexPet];
        
        SaveGame._this.dataSaveDetail._star -= petData.star;
        Firebase_Analytics.Analytics_spend_star_pet(indexPet);
        MainTopHud.Instance.UpdateCoin();
        
        SaveGame._this.SetPetChoosing(indexPet);
        HudPetShop.Instance.ReLoadPet(indexPet, 0);
        MainCharacter._this.InitPet();
        HudPetShop.Instance.InitIn();
        HudPetShop.Instance._avatarPanel.ReloadListAVavatar();
    }
    
    /// <summary>
    /// Marks the shop's chosen slot as owned in the pet's save entry and reloads the shop on that
    /// slot.
    /// </summary>
    void UnlockPetSkill()
    {
        int indexPet = HudPetShop.Instance.GetIndexPetByShop(HudPetShop.Instance._currentIndex);
        var petData = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[indexPet];
        SaveGame._this.dataSaveDetail.ActionPlay++;
        SaveGame._this.dataSaveDetail._listPet[indexPet]._slot[HudPetShop.Instance._slotChoose] = true;
        MainTopHud.Instance.UpdateCoin();
        HudPetShop.Instance.ReLoadPet(indexPet, HudPetShop.Instance._slotChoose);
    }
    
    void UpgradePetSkill()
    {
        
    }
    /// <summary>
    /// The payload's enum value indexes the single-use sheet. For each of the four known types it
    /// adds one to the matching counter and subtracts the row's coin_price from stars. Any other
    /// type changes no counter, but the HUD refresh, LoadInfo and ActionPlay still run.
    /// </summary>
    void SingleUse()
    {
        if (_obj != null)
        {
            SingleUseInterface _item = (SingleUseInterface) _obj;
            var itemData = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_item._type];

            if (_item._type == SingleUseInterface.TypeSingleUse.Timeshifft)
            {
                SaveGame._this.dataSaveDetail._numTimeShift++;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price;
            
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Slo_Mo);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.CoinMagnet)
            {
                SaveGame._this.dataSaveDetail._numActiveCoin++;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price;
            
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Coin_Magnet);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.DoubleScore)
            {
                SaveGame._this.dataSaveDetail._numDoubleScore++;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price;
            
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Double_Score);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.HeadStart)
            {
                SaveGame._this.dataSaveDetail._numHeadStart++;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Head_Start);
            }

            MainTopHud.Instance.UpdateCoin();
            _item.LoadInfo();
            SaveGame._this.dataSaveDetail.ActionPlay++;
        }
    }

    /// <summary>
    /// Grants _num items and charges for _num - 1. With _num 5, paidNum is 4, so a row whose
    /// coin_price is 100 adds 5 items for 400 stars.
    /// </summary>
    void SingleUse_X5(int _num)
    {
        if (_obj != null)
        {
            SingleUseInterface _item = (SingleUseInterface) _obj;
            var itemData = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_item._type];
            int paidNum = _num - 1;

            if (_item._type == SingleUseInterface.TypeSingleUse.Timeshifft)
            {
                SaveGame._this.dataSaveDetail._numTimeShift += _num;
                SaveGame._this.dataSaveDetail._star -= itemData.coin_price * paidNum;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Slo_Mo);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.CoinMagnet)
            {
                SaveGame._this.dataSaveDetail._numActiveCoin += _num;
                SaveGame._this.dataSaveDetail._star -= itemData.coin_price * paidNum;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Coin_Magnet);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.DoubleScore)
            {
                SaveGame._this.dataSaveDetail._numDoubleScore += _num;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price * paidNum;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Double_Score);
            }
            else if (_item._type == SingleUseInterface.TypeSingleUse.HeadStart)
            {
                SaveGame._this.dataSaveDetail._numHeadStart += _num;
                SaveGame._this.dataSaveDetail._star -=
                    itemData.coin_price * paidNum;
                Firebase_Analytics.Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems.Head_Start);
            }

            MainTopHud.Instance.UpdateCoin();
            _item.LoadInfo();
            SaveGame._this.dataSaveDetail.ActionPlay++;
        }
    }

    /// <summary>
    /// The payload is unboxed as the world index; it selects both the star price row and the save
    /// entry to unlock.
    /// </summary>
    void UnlockWorld()
    {
        int index = (int)_obj;
        SaveGame._this.dataSaveDetail._star -= GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[index].star;
        SaveGame._this.dataSaveDetail._listWorld[index]._unlock = true;
        // Analytics receives the value GetWorldPlay returns for the index, not the index itself.
        Firebase_Analytics.Analytics_spend_star_world(SaveGame._this.GetWorldPlay(index));

        if (HudWorld.Instance != null)
        {
            // The world HUD is only refreshed when it exists.
            HudWorld.Instance.LoadWorldInfo(index);
        }
        SaveGame._this.dataSaveDetail.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
    }

    /// <summary>
    /// _lvlUpgrade is both the price row read from the power-up's sheet and the level saved
    /// afterwards. For example, _lvlUpgrade 3 charges row 3's coin_price and stores level 3. Each
    /// of the four power-ups reads its own sheet.
    /// </summary>
    void UpgradePowerUp()
    {
        if (_obj != null)
        {
            UpgradeInterface _item = (UpgradeInterface) _obj;

            if (_item._type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet)
            {
                GameDesign.FileSkyDance_Shop.SheetCoin_Magnet.PropertyDetail data =
                    GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail[_item._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= data.coin_price;
                // The save entry is found by casting the power-up enum to its list index.
                SaveGame._this.dataSaveDetail
                    ._listPowerUp[(int) _item._type]
                    ._level = _item._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Coin_Magnet);
            }
            else if (_item._type == SaveGame.PowerUp.enumPowerUp.Star_Magnet)
            {
                GameDesign.FileSkyDance_Shop.SheetStar_Magnet.PropertyDetail data =
                    GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[_item._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= data.coin_price;
                SaveGame._this.dataSaveDetail
                    ._listPowerUp[(int) _item._type]
                    ._level = _item._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Star_Magnet);
            }
            else if (_item._type == SaveGame.PowerUp.enumPowerUp.Timeshift)
            {
                GameDesign.FileSkyDance_Shop.SheetTimeshift.PropertyDetail data =
                    GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail[_item._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= data.coin_price;
                SaveGame._this.dataSaveDetail
                    ._listPowerUp[(int) _item._type]
                    ._level = _item._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Slo_Mo);
            }
            else if (_item._type == SaveGame.PowerUp.enumPowerUp.Head_Start)
            {
                GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail data =
                    GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail[_item._lvlUpgrade];
                SaveGame._this.dataSaveDetail.currentCoin -= data.coin_price;
                SaveGame._this.dataSaveDetail
                    ._listPowerUp[(int) _item._type]
                    ._level = _item._lvlUpgrade;
                Firebase_Analytics.Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems.Head_Start);
            }

            // Shared tail for any UpgradeInterface payload, even a type not matched above.
            SaveGame._this.dataSaveDetail.ActionPlay++;
            MainTopHud.Instance.UpdateCoin();
            _item.LoadPower();
        }
    }

    #region FORE ++++++++++++++++++++++++

    /// <summary>
    /// Its children are the five stars in order; a child's index is the zero-based rating it stands
    /// for.
    /// </summary>
    public Button _btClick;
    /// <summary>
    /// Outside-close button; it is hidden while the box animates in and during the rating stages
    /// until the thanks text shows.
    /// </summary>
    public Button _btOut;
    public Sprite _starLock;
    public Sprite _starActive;

    /// <summary>
    /// Zero-based star index, 0 to 4; the rating reported is _numStar + 1.
    /// </summary>
    public int _numStar;

    /// <summary>
    /// Picks the star child nearest the pointer position and lights every star up to it. A rating
    /// of 1 to 3 moves to the review stage. Higher ratings confirm straight away through ActiveYes.
    /// </summary>
    public void OnButtonClickStar()
    {
        _numStar = 0;
        float l_dis = Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(_numStar).position);
        for (int i = 1; i < _btClick.transform.childCount; i++)
        {
            // Strict comparison keeps the lower index on a tie. For example, a tap nearest child 3
            // gives _numStar 3, lights four stars and confirms a rating of 4.
            if (l_dis > Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(i).position))
            {
                l_dis = Vector3.Distance(Input.mousePosition, _btClick.transform.GetChild(i).position);
                _numStar = i;
            }
        }

        // Only the first five children are updated.
        for (int i = 0; i < 5; i++)
        {
            if (i <= _numStar)
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starActive;
            }
            else
            {
                _btClick.transform.GetChild(i).GetComponent<Image>().sprite = _starLock;
            }
        }

        Debug.Log("Star Rate: " + (_numStar + 1));
        if (_numStar + 1 <= 3)
        {
            ChangeRattingStage(RattingState.REVIEW);
        }
        else
        {
            ActiveYes();
        }
    }

    /// <summary>
    /// Ends the rating flow. It stores RatingState -1, stops box raycasts, disables and fades out
    /// Yes/No, and hides the description. When the star row's 0.5 s fade ends, the thanks text is
    /// moved down and shown, the star row is hidden and the outside-close button appears.
    /// </summary>
    public void ThankforRate()
    {
        _strTitle.text = "LOVE SKY DANCER?";
        _rectBox.GetComponent<Image>().raycastTarget = false;
        SaveGame._this.dataSaveDetail.RatingState = -1;
        _btYes.interactable = false;
        _btNo.interactable = false;
        _rectRateStar.gameObject.SetActive(true);
        _rectReview.gameObject.SetActive(false);
        // The description is made opaque while hidden, so it appears at full alpha when shown
        // again.
        _dialog._strDesc.GetComponent<CanvasGroup>().alpha = 1;
        _dialog._strDesc.gameObject.SetActive(false);

        _btYes.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        _btNo.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        _btClick.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            _dialog._strDesc.text = "Thanks for your feedback.";
            _dialog._strDesc.transform.localPosition = new Vector2(0, -30);
            _btOut.gameObject.SetActive(true);
            _btClick.gameObject.SetActive(false);

            _dialog._strDesc.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Switches the rating UI to the target stage and records it. STAR lays out the star row and
    /// hides Yes/No. REVIEW builds its UI 0.5 s later through Invoke, and THANKS runs ThankforRate
    /// at once.
    /// </summary>
    public void ChangeRattingStage(RattingState target)
    {
        switch (target)
        {
            case RattingState.NONE:
                break;
            case RattingState.STAR:
                _dialog._strDesc.transform.localPosition = new Vector2(0, 40);
                _strTitle.text = "LOVE SKY DANCER?";
                _btClick.gameObject.SetActive(true);
                _btClick.GetComponent<CanvasGroup>().alpha = 1f;
                _rectRateStar.gameObject.SetActive(true);
                _rectRateStar.GetComponent<CanvasGroup>().alpha = 1f;
                _rectReview.gameObject.SetActive(false);
                _btYes.gameObject.SetActive(false);
                _btNo.gameObject.SetActive(false);
                break;
            case RattingState.REVIEW:
                // Invoked by method name, so renaming OnStageReview breaks this call.
                Invoke("OnStageReview", 0.5f);
                break;
            case RattingState.THANKS:
                ThankforRate();
                break;
            default:
                break;
        }

        _rattingState = target;
    }

    /// <summary>
    /// Shows the review input and the Yes/No buttons, hides the star row and clears the previous
    /// text. The three parts are faded in from 0 over 0.5 s.
    /// </summary>
    void OnStageReview()
    {
        _strTitle.text = "WRITE A REVIEW";
        _inputReview.text = string.Empty;
        _rectRateStar.gameObject.SetActive(false);
        _rectReview.gameObject.SetActive(true);
        _btYes.gameObject.SetActive(true);
        _btNo.gameObject.SetActive(true);

        CanvasGroup groupInputReview = _rectReview.GetComponent<CanvasGroup>();
        CanvasGroup groupButtonYes = _btYes.GetComponent<CanvasGroup>();
        CanvasGroup groupButtonNo = _btNo.GetComponent<CanvasGroup>();

        groupButtonNo.alpha = groupButtonYes.alpha = groupInputReview.alpha = 0;
        groupInputReview.DOFade(1, 0.5f);
        groupButtonYes.DOFade(1, 0.5f);
        groupButtonNo.DOFade(1, 0.5f);
    }

    /// <summary>
    /// The only handler besides the shop purchase path that closes with Yes true; Close uses that
    /// to start the run for Sellect_Run.
    /// </summary>
    public void OnButtonRun()
    {
        CloseDialog(true);
    }

    /// <summary>
    /// The arrow handlers forward button and pointer events to the shard panel, so the scene's
    /// buttons can target this component.
    /// </summary>
    public void OnClickButtonArrowRight()
    {
        _dialogShardCharacter.OnClickButtonArrowRight();
    }

    public void OnClickButtonArrowLeft()
    {
        _dialogShardCharacter.OnClickButtonArrowLeft();
    }

    public void OnPointerDownArrowRight()
    {
        _dialogShardCharacter.OnPointerDownArrowRight();
    }

    public void OnPointerUpArrowRight()
    {
        _dialogShardCharacter.OnPointerUpArrowRight();
    }

    public void OnPointerDownArrowLeft()
    {
        _dialogShardCharacter.OnPointerDownArrowLeft();
    }

    public void OnPointerUpArrowLeft()
    {
        _dialogShardCharacter.OnPointerUpArrowLeft();
    }
    #endregion
}
