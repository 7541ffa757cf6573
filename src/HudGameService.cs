using DG.Tweening;
using UnityEngine;

/// <summary>
/// Game service screen (leaderboards and achievements): fades in, and fades out back to the menu.
/// </summary>
public class HudGameService : BaseHUDScreen
{
    public override void InitIn()
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        canvas.alpha = 0f;
        canvas.DOFade(1, 0.5f).SetEase(Ease.OutQuad);
    }

    /// <summary>The back key pops the screen itself; a tap on the button leaves it on top, so it is popped here.</summary>
    public void OnButtonTapOut()
    {
        GetComponent<CanvasGroup>().DOFade(0, 0.4f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            gameObject.SetActive(false);
            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._GAME_SERVICE)
            {
                HudController.Instance.RemoveLastScreen();
            }
        });
    }
}
