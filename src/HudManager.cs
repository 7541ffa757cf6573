using UnityEngine;

/// <summary>
/// In-run HUD: end of run, revive, dark screen, fade layer and the quest check after a run.
/// </summary>
public class HudManager : MonoBehaviour
{
    public static HudManager _this;

    public CanvasGroup _fadeInOut;
    public GameObject TutorialHintHighJumpAll;

    [HideInInspector]
    public bool IsEffectDoing;
    [HideInInspector]
    public bool hadCheckCompleteQuest;
    [HideInInspector]
    public bool touchRevive;
    [HideInInspector]
    public bool _isEndEvent;

    private bool _canTouchSkip;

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
    }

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
    }

    public void SetEndGame()
    {
    }

    public void ReviveCharacter()
    {
    }

    public void CheckCompleteQuest()
    {
    }

    public void OnButtonRestartNow()
    {
    }

    public void OnButtonTapToMainMenu()
    {
    }

    /// <summary>Redraws the HUD from the save the cloud sync has just loaded.</summary>
    public void ReloadFormIClound()
    {
        MainTopHud.Instance.SynNewValue();
    }

    public void OpenDarkScreen()
    {
    }

    public void CloseDarkScreen()
    {
    }

    public void OnButtonReviveCoin()
    {
    }

    public void OnButtonReviveAds()
    {
    }

    public void CompleteViewAds()
    {
    }

    public void CancelViewAds()
    {
    }
}
