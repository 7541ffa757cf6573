/*
 * Runs the challenge panel shown around a run. Init lays out either a tutorial-only view or the
 * quest view with the score multiplier and quest group level. The tap-to-continue button slides
 * the panel off screen and hands control back to HudController. Instance is set in Awake so other
 * code can reach the live panel.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using I2.Loc;
using UnityEngine.UI;

public class HudChallenges : BaseHUDScreen
{
    public static HudChallenges Instance;
    public QuestHudManager QuestHudManagerChallenge;
    public Text ChallengeHudScoreMulti;
    public Text ChallengeHudGroupQuestLevel;
    public Text ChallengeText;
    public CanvasGroup ChallengeHudCanvasGroupIcon;
    public CanvasGroup ChallengeHudCanvasGroupText;
    public Button ChallengeHudButtonTapToContinue;
    public Text _txtTapToResume;
    public CanvasGroup _canvasGroupChallengeHud;
    public RectTransform _rectTop, _rectBottom, _rectTutorial;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (_canvasGroupChallengeHud == null)
        {
            _canvasGroupChallengeHud = gameObject.GetComponent<CanvasGroup>();
        }

    }
    #region Virtual Functions
    public override void InitIn()
    {
    }
    public override void InitOut()
    {
    }
    #endregion
    /// <summary>
    /// isPause picks the paused variant with the resume text. disTap hides the tap button last, so
    /// the panel can't be dismissed by tapping.
    /// </summary>
    public void Init(bool isPause, bool disTap)
    {
        bool _inTutorial = SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete;
        if (isPause)
        {
            // When paused in the tutorial, or with CurrentHintHighJumpPass at 1 or below, only the
            // tutorial panel is shown and the quest text is not refreshed.
            if (_inTutorial || SegmentManager._this.CurrentHintHighJumpPass <= 1)
            {
                ChallengeHudButtonTapToContinue.gameObject.SetActive(true);
                _rectTop.gameObject.SetActive(false);
                _rectBottom.gameObject.SetActive(false);
                _rectTutorial.gameObject.SetActive(true);
                return;
            }
        }
        ChallengeHudButtonTapToContinue.gameObject.SetActive(true);
        if (!(_rectTop.gameObject.activeSelf))
        {
            _rectTop.gameObject.SetActive(true);
        }
        if (!(_rectBottom.gameObject.activeSelf))
        {
            _rectBottom.gameObject.SetActive(true);
        }
        if (_rectTutorial.gameObject.activeSelf)
        {
            _rectTutorial.gameObject.SetActive(false);
        }
        QuestHudManagerChallenge.InitText(isPause);
       
        // ConfigCurrentMultiScore runs before GetNextMultiScore is read, so the value read next
        // follows whatever it configures.
        SaveGame._this.ConfigCurrentMultiScore();
        ChallengeHudScoreMulti.text = SaveGame._this.GetNextMultiScore().ToString();
        ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 1).ToString();
        // The label normally shows the group index plus one. With integer division, a sheet of 30
        // rows gives a limit of 9. At group 9 or later, with the group complete, the label shows
        // the group plus two.
        if (SaveGame._this.dataSaveDetail.currentQuestGroup >= (GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData) / 3 - 1 && SaveGame._this.CompleteGroupQuest())
        {
            ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 2).ToString();
        }
        // Scale is reset first so a label shrunk earlier returns to full size. From group 99 the
        // shown number has three digits and is drawn at 0.88.
        ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(1, 1);
        if (SaveGame._this.dataSaveDetail.currentQuestGroup >= 99)
        {
            ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(0.88f, 0.88f);
        }
        ChallengeHudButtonTapToContinue.gameObject.SetActive(true);
        if (isPause)
        {
            _txtTapToResume.gameObject.SetActive(true);
        }
        else
        {
            _txtTapToResume.gameObject.SetActive(false);
        }
        if (disTap)
        {
            ChallengeHudButtonTapToContinue.gameObject.SetActive(false);
        }


    }

    public void OnButtonChallengeTapToContinue()
    {
        // The button is hidden first so a second tap can't start another exit while the panel
        // slides away.
        ChallengeHudButtonTapToContinue.gameObject.SetActive(false);
        StartCoroutine(PlayOutHud(HudMainMenu.TypeMove.LeftToRight, HudController.Instance._hudChallenge.GetComponent<CanvasGroup>(), HudController.Instance._hudChallenge.GetComponent<RectTransform>(), HudController.Instance._touchPause));
        CharacterSoundPlay._this.PlaySoundButton();

    }

    /// <summary>
    /// Waits one frame, then slides the panel to x = 300 for LeftToRight or -300 otherwise while
    /// fading it over 0.5 s. On completion the panel is deactivated before OutHudChallenge is told
    /// whether to pause.
    /// </summary>
    IEnumerator PlayOutHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform, bool isPause)
    {
        float pos = -300;
        if (typeMove == HudMainMenu.TypeMove.LeftToRight)
        {
            pos = 300;
        }
        yield return null;
        rectTransform.DOAnchorPosX(pos, 0.5f, false).SetEase(Ease.OutQuart);
        canvas.DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            HudController.Instance._hudChallenge.gameObject.SetActive(false);
            HudController.Instance.OutHudChallenge(isPause);
        });
    }
}
