using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen shown at the end of a run: the score, the stars and the best score, with the
/// buttons to run again or go back to the menu (HudManager.OnButtonTapToMainMenu).
/// </summary>
public class HudResult : MonoBehaviour
{
    public Text _txtScore;
    public Text _txtStar;
    public Text _txtBest;
    public GameObject _newBest;
    public CanvasGroup _canvasGroup;

    /// <summary>
    /// Saves a new best score and fades the screen in; its buttons wait for the fade.
    /// </summary>
    public void StartResult()
    {
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        int score = MainCharacter._this._score;
        _newBest.SetActive(score > d._highScore);
        d._highScore = Mathf.Max(d._highScore, score);
        SaveGame._this.DataSave();

        _txtScore.text = score.ToString();
        _txtStar.text = d._star.ToString();
        _txtBest.text = d._highScore.ToString();

        HudManager._this.IsEffectDoing = true;
        _canvasGroup.alpha = 0f;
        _canvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
        {
            HudManager._this.IsEffectDoing = false;
        });
    }

    /// <summary>
    /// Runs again at once, or after the boost dialog from the third play.
    /// </summary>
    public void OnButtonRestart()
    {
        if (HudManager._this.IsEffectDoing)
        {
            return;
        }
        CharacterSoundPlay._this.PlaySoundButton();
        HudController.Instance._isRestartGame = true;
        HudController.Instance._playEvent = false;
        if (HudController.Instance.ShowSubMenu())
        {
            HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run, "Select Boosts", string.Empty, null, null, true, true, "No", "Yes");
        }
        else
        {
            HudManager._this.OnButtonRestartNow();
        }
    }
}
