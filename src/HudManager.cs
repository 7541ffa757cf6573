using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD: end of run, revive, dark screen, fade layer and the quest check after a run.
/// When the runner dies a revive is offered for stars or a reward video, until the player skips
/// or its time runs out; then (after the rating, while not rated) the quests are checked, the result
/// is shown, and the menu comes back (or a new run starts).
/// </summary>
public class HudManager : MonoBehaviour
{
    public static HudManager _this;

    public CanvasGroup _fadeInOut;
    public GameObject TutorialHintHighJumpAll;
    public CanvasGroup _darkScreen;
    public GameObject _revivePanel;
    public Text _txtReviveStar;
    public Text _txtReviveTime;
    public int _starRevive = 5;
    public int _timeRevive = 5;

    [HideInInspector]
    public bool IsEffectDoing;
    [HideInInspector]
    public bool hadCheckCompleteQuest;
    [HideInInspector]
    public bool touchRevive;
    [HideInInspector]
    public bool _isEndEvent;

    private bool _canTouchSkip;
    private bool _isDie;
    private Coroutine _coroutineRevive;

    private void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        IsEffectDoing = false;
        hadCheckCompleteQuest = false;
        touchRevive = false;
        _isEndEvent = false;
        _canTouchSkip = false;

        _fadeInOut.alpha = 1f;
        _fadeInOut.interactable = true;
        TutorialHintHighJumpAll.SetActive(false);
        _darkScreen.alpha = 0f;
        _revivePanel.SetActive(false);
        SaveGame._this.dataSaveDetail.dailyQuest.ConfigValue();
    }

    private void Update()
    {
        bool isDie = HudController.Instance._isPlayGame && MainCharacter._this.IsDie();
        if (isDie && !_isDie)
        {
            OnCharacterDie();
        }
        _isDie = isDie;
    }

    /// <summary>
    /// Offers the revive for _timeRevive seconds; an event run ends at once.
    /// </summary>
    private void OnCharacterDie()
    {
        hadCheckCompleteQuest = false;
        HudQuestInGame.Instance.ForceCloseQuestHud();
        SetCanTouchSkip(true);
        HudController.Instance._btPause.gameObject.SetActive(false);
        if (SegmentManager._this._isSpecialEvent)
        {
            OnButtonTapToSkip();
            return;
        }
        OpenDarkScreen();
        _txtReviveStar.text = _starRevive.ToString();
        _revivePanel.SetActive(true);
        _coroutineRevive = StartCoroutine(PlayTimeRevive());
    }

    private IEnumerator PlayTimeRevive()
    {
        for (int time = _timeRevive; time > 0; time--)
        {
            _txtReviveTime.text = time.ToString();
            yield return new WaitForSeconds(1f);
        }
        OnButtonTapToSkip();
    }

    private void StopTimeRevive()
    {
        if (_coroutineRevive != null)
        {
            StopCoroutine(_coroutineRevive);
            _coroutineRevive = null;
        }
    }

    /// <summary>The revive and skip buttons answer only while this is true.</summary>
    public void SetCanTouchSkip(bool canTouch)
    {
        _canTouchSkip = canTouch;
    }

    public void OnButtonTapToSkip()
    {
        if (!_canTouchSkip)
        {
            return;
        }
        _canTouchSkip = false;
        StopTimeRevive();
        _revivePanel.SetActive(false);
        // Not rated yet: the rating comes first, and its close checks the quests.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete && SaveGame._this.dataSaveDetail.RatingState == 0)
        {
            HudController.Instance.InitDialog(Dialog.TypeDialog.Ratting, string.Empty, "How many stars would you give us?");
        }
        else if (!hadCheckCompleteQuest)
        {
            hadCheckCompleteQuest = true;
            CheckCompleteQuest();
        }
    }

    /// <summary>Revives for stars, or offers stars to buy when the player has too few.</summary>
    public void OnButtonReviveCoin()
    {
        if (!_canTouchSkip)
        {
            return;
        }
        StopTimeRevive();
        if (SaveGame._this.dataSaveDetail._star >= _starRevive)
        {
            ReviveCharacter();
        }
        else
        {
            SetCanTouchSkip(false);
            HudController.Instance.PopupDialogStar(_starRevive);
        }
    }

    public void OnButtonReviveAds()
    {
        if (!_canTouchSkip)
        {
            return;
        }
        StopTimeRevive();
        SetCanTouchSkip(false);
        HudController.Instance.ShowVideoAds(HudController.TypeAds.Revive);
    }

    /// <summary>
    /// Pays the revive in stars; still short (nothing bought), the player may only skip.
    /// </summary>
    public void ReviveCharacter()
    {
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        if (d._star < _starRevive)
        {
            SetCanTouchSkip(true);
            return;
        }
        d._star -= _starRevive;
        d.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
        Revive();
    }

    public void CompleteViewAds()
    {
        Revive();
    }

    public void CancelViewAds()
    {
        SetCanTouchSkip(true);
    }

    /// <summary>
    /// Puts the runner back on the road; it runs on after the 3-2-1 countdown.
    /// </summary>
    private void Revive()
    {
        SetCanTouchSkip(false);
        _revivePanel.SetActive(false);
        touchRevive = true;
        MainCharacter._this.Revive();
        HudController.Instance._touchPause = true;
        HudController.Instance.SetReadyEffectPrepare();
        HudController.Instance.SetReadyEffectStart();
        HudController.Instance.StartHudQuest();
    }

    /// <summary>
    /// Counts the run towards the current quests and the daily challenge, paying their rewards;
    /// shows the challenges when a quest got done (their tap goes on to the result), else the result.
    /// </summary>
    public void CheckCompleteQuest()
    {
        CloseDarkScreen();
        bool complete = false;
        if (!SegmentManager._this._isSpecialEvent && !TutorialControl._this.IsInTutorialState())
        {
            SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
            GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
            for (int i = 0; i < d._questProgress.Count; i++)
            {
                GameDesign.FileSkyDance_Challenges.Sheetquest_design.PropertyDetail quest = sheet._propertyDetail[d.currentQuestGroup * 3 + i];
                if (d._questProgress[i] >= quest.target)
                {
                    continue;
                }
                int value = quest.type == "score" ? MainCharacter._this._score : (int)MainCharacter._this._distance;
                d._questProgress[i] = quest.type == "play" ? d._questProgress[i] + 1 : Mathf.Max(d._questProgress[i], value);
                if (d._questProgress[i] >= quest.target)
                {
                    complete = true;
                    d.currentCoin += quest.reward_coin;
                }
            }

            if (d.dailyQuest.QuestState == DailyQuest.QuestStates.New && MainCharacter._this._distance >= d.dailyQuest.GetTarget())
            {
                d.dailyQuest.QuestState = DailyQuest.QuestStates.Same;
                d.dailyQuest.CurrentIndex++;
                HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Daily_Quest, 0);
            }
        }

        if (complete)
        {
            HudController.Instance.LoadChallenges(0, true);
        }
        else
        {
            SetEndGame();
        }
    }

    /// <summary>
    /// Ends the run: clears the run's panels, shows the result and tries the popup ad.
    /// </summary>
    public void SetEndGame()
    {
        _isEndEvent = SegmentManager._this._isSpecialEvent;
        HudRelicUnlockProcess.Instance.SetRunOutRelicUnlock();
        if (HudController.Instance._hudFriendChallenge != null)
        {
            HudController.Instance.LoadFriendChallenge(0f);
        }
        HudController.Instance.LoadHudResult();
        if (MainCharacter._this._isChestReward)
        {
            HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Chest_In_Game, 0);
        }
        // The event road's segments passed (given back to the pool): the runner reached its last road.
        if (_isEndEvent && SegmentManager._this._segmentCount - SegmentManager._this._listSegment.Count >= SegmentManager._this._maxRoadEvent - 1)
        {
            HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Special_Event, 0);
        }
        FBController.Instance.SetScore(MainCharacter._this._score);
        HudController.Instance.ShowAdsPopup();
    }

    /// <summary>A new run on a new road, from the result or the boost dialog.</summary>
    public void OnButtonRestartNow()
    {
        if (HudController.Instance._hudResult != null)
        {
            Destroy(HudController.Instance._hudResult.gameObject);
        }
        SegmentManager._this.Respawn(false);
        MainCharacter._this.SetIde();
        MainTopHud.Instance.PlayOnHighScore();
        HudController.Instance.StartGameClick(true);
    }

    /// <summary>Back to the menu on a new road; the menu queues its pop-ups.</summary>
    public void OnButtonTapToMainMenu()
    {
        if (IsEffectDoing)
        {
            return;
        }
        if (HudController.Instance._hudResult != null)
        {
            Destroy(HudController.Instance._hudResult.gameObject);
        }
        SegmentManager._this.Respawn(false);
        SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());
        CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());
        CameraControl._this.BeginRotate();
        SoundBackGroundManager._this.SetBackgroundMusicMainMenu();
        HudController.Instance.InHudAfterGame();
    }

    /// <summary>Redraws the HUD and applies the settings of the save the cloud sync has just loaded.</summary>
    public void ReloadFormIClound()
    {
        MainTopHud.Instance.Init();
        MainCharacter._this.UpdateShadow(SaveGame._this.dataSaveDetail._isShadow);
        GameManagerConrol.Instance.InitSaveSetting();
    }

    public void OpenDarkScreen()
    {
        _darkScreen.DOFade(1f, 0.3f);
    }

    public void CloseDarkScreen()
    {
        _darkScreen.DOFade(0f, 0.3f);
    }
}
