/*
 * Shows which boosts are on during a run. PlayIn reads the save flags for the four boost icons,
 * passes each through SetActive, then fades the group's CanvasGroup in over 1 s. PlayOut fades it
 * out over 0.5 s and deactivates it when done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BoostsActive : MonoBehaviour
{
    public CanvasGroup _canvas;
    public RectTransform _coinTriple, _starDouble, _headStart, _doubleScore;

    public void PlayIn()
    {
        // neu la iphone x, điều chỉnh vị trí
        if (DeviceSpecific.IphoneX())
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(440, 70);
        }
        // The coin and star icons show when either their own flag or _isCollector is set. Head
        // start and score doubler need their save value to equal 1.
        SetActive(PromotionConfig.Promotion.Coin_Tripler, SaveGame._this.dataSaveDetail.isDoubleCoin || SaveGame._this.dataSaveDetail._isCollector == true);
        SetActive(PromotionConfig.Promotion.Star_Doubler, SaveGame._this.dataSaveDetail._isDoubleStar || SaveGame._this.dataSaveDetail._isCollector == true);
        SetActive(PromotionConfig.Promotion.Head_Start, SaveGame._this.dataSaveDetail._autoHeadStart == 1);
        SetActive(PromotionConfig.Promotion.Score_Doubler, SaveGame._this.dataSaveDetail._autoDoubleScore == 1);
        _canvas.gameObject.SetActive(true);
        _canvas.DOFade(1, 1).OnComplete(() =>
        {
        });
    }
    public void PlayOut()
    {
        _canvas.DOFade(0, 0.5f).OnComplete(() =>
        {
            _canvas.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Until the tutorial is complete every icon is hidden, whatever val says. The score doubler
    /// icon is also hidden whenever SegmentManager reports a special event.
    /// </summary>
    public void SetActive(PromotionConfig.Promotion type, bool val)
    {
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            val = false;
        }
        if (type == PromotionConfig.Promotion.Coin_Tripler)
        {
            _coinTriple.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Star_Doubler)
        {
            _starDouble.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Head_Start)
        {
            _headStart.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Score_Doubler)
        {
            if (SegmentManager._this._isSpecialEvent == true)
            {
                _doubleScore.gameObject.SetActive(false);
            }
            else
            {
                _doubleScore.gameObject.SetActive(val);
            }
        }
    }
}
