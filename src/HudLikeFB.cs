/*
 * Slides a panel and fades a button in or out, and opens a dialog when the button is tapped. InHud
 * and OutHud start PlayIn and PlayOut on HudController's instance, so their lifetime follows the
 * controller. _isPlayEffect blocks a second transition or a tap while one runs, and PlayIn also
 * holds HudManager's IsEffectDoing for its whole run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HudLikeFB : MonoBehaviour
{
    public Button _button;
    public RectTransform _box;
    bool _isPlayEffect;

    void Start()
    {
        this._isPlayEffect = false;
    }


    /// <summary>
    /// Only true starts the slide-in, after a 0.5 s delay; false leaves the HUD as it is.
    /// </summary>
    public void Init(bool appear)
    {
        if (appear)
        {
            this.InHud(0.5f);
        }
    }

    /// <summary>
    /// Also requires CheckDoneEffecctMainMenu(true) to pass; the dialog uses a 700 by 430 box with
    /// a black tint.
    /// </summary>
    public void OnButtonOpen()
    {
        if (!this._isPlayEffect && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {

            CharacterSoundPlay._this.PlaySoundButton();
            DialogInterface.BoxConfig boxConfig = new DialogInterface.BoxConfig(700, 430, 20, 25, new Color(0, 0, 0, Pine.Util.StaticFunction.GetValueColor(50)));
            HudController.Instance.InitDialog(Dialog.TypeDialog.LikeFB, "Like Sky Dancer!", "Where all folks who play Sky Dancer's having fun as a family!\nWhere everyone can chat with us about everything relating to Sly Dancer too.", boxConfig, null, false, true, string.Empty, "Like Now!");
        }
    }

    public void OutHud()
    {
        if (!this._isPlayEffect)
        {
            HudController.Instance.StartCoroutine(this.PlayOut());
        }
    }

    public void InHud(float delay)
    {
        if (!this._isPlayEffect)
        {
            HudController.Instance.StartCoroutine(this.PlayIn(delay));
        }
    }

    /// <summary>
    /// Slides the box from its current x to 222 while the button fades out over 0.5 s, then hides
    /// the button. When _stateLikeFB is 2, the HUD is destroyed; if _stateTopboxAds was 0, it
    /// becomes 1 and the controller's follow-up coroutine starts, which happens once.
    /// </summary>
    private IEnumerator PlayOut()
    {
        this._isPlayEffect = true;

        LeanTween.value(this._box.gameObject, this._box.anchoredPosition.x, 222, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            this._box.anchoredPosition = new Vector2(pos, this._box.anchoredPosition.y);
        });


        this._button.GetComponent<CanvasGroup>().alpha = 1;
        LeanTween.alphaCanvas(this._button.GetComponent<CanvasGroup>(), 0, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.5f);
        this._button.gameObject.SetActive(false);
        this._isPlayEffect = false;
        if (SaveGame._this.dataSaveDetail._stateLikeFB == 2)
        {
            if (HudController.Instance._hudLikeFB != null)
            {
                Destroy(HudController.Instance._hudLikeFB.gameObject);
                HudController.Instance._hudLikeFB = null;
            }

            if (SaveGame._this.dataSaveDetail._stateTopboxAds == 0)
            {
                SaveGame._this.dataSaveDetail._stateTopboxAds = 1;
                HudController.Instance.StartCoroutine(HudController.Instance.WaiteWeldenexAdsComptete());
            }
        }
    }

    /// <summary>
    /// Resets the box to x 220 and the button to transparent, waits the delay, then slides the box
    /// to x 0 and fades the button in over 0.5 s.
    /// </summary>
    private IEnumerator PlayIn(float delay)
    {
        HudManager._this.IsEffectDoing = true;
        this._isPlayEffect = true;
        this._box.anchoredPosition = new Vector2(220, this._box.anchoredPosition.y);
        this._button.GetComponent<CanvasGroup>().alpha = 0;
        this._button.gameObject.SetActive(true);
        yield return new WaitForSeconds(delay);
        LeanTween.value(this._box.gameObject, this._box.anchoredPosition.x, 0, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            this._box.anchoredPosition = new Vector2(pos, this._box.anchoredPosition.y);
        });
        LeanTween.alphaCanvas(this._button.GetComponent<CanvasGroup>(), 1, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.5f);
        this._isPlayEffect = false;
        HudManager._this.IsEffectDoing = false;
    }

}
