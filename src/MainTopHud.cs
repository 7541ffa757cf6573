/*
 * Keeps the top bar's texts in step with the save and the running score, and flies chest and shard
 * icons to the bar when they are taken. Init and Respawn reset the shown score. On each call,
 * TopHudLateUpdate reads MainCharacter's score and starts the high-score blink at most once per
 * run. The blink coroutine and StopBlinking share the _blinking handle, so either one can end the
 * blink.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Top bar: coin and star totals from the save, the run score and the high score; passing the
/// high score in a run turns the score to the high-score colour and blinks the high score.
/// </summary>
public class MainTopHud : MonoBehaviour
{
    public static MainTopHud Instance;

    public Text _strCoin;
    public Text _strStar;
    public Text _strScore;
    public Text _strHighScore;
    public Color colorStarScore = Color.white;
    public Color colorStarHighScore = Color.yellow;
    public float _timeEffectHighScore = 2f;
    public RectTransform _iconChest;
    public RectTransform _iconShard;
    public Vector2 _posCollect = new Vector2(960f, 1040f);

    [HideInInspector]
    public bool _isEfffectHighScore;
    int _highScore;
    int _score;
    bool _isPassHighScore;
    Coroutine _blinking;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// SaveGame's data must be loaded first, because the high score is read from it here. This
    /// method does not clear the pass flag; StartGame and Respawn do.
    /// </summary>
    public void Init()
    {
        _isEfffectHighScore = false;
        _score = 0;
        _highScore = SaveGame._this.dataSaveDetail._highScore;
        _strScore.color = colorStarScore;
        _strHighScore.color = colorStarHighScore;
        _iconChest.gameObject.SetActive(false);
        _iconShard.gameObject.SetActive(false);
        UpdateCoinScoreStar();
    }

    public void UpdateCoinScoreStar()
    {
        UpdateCoin();
        _strScore.text = _score.ToString();
        _strHighScore.text = _highScore.ToString();
    }

    public void UpdateCoin()
    {
        _strCoin.text = SaveGame._this.dataSaveDetail.currentCoin.ToString();
        _strStar.text = SaveGame._this.dataSaveDetail._star.ToString();
    }

    public void SynNewValue()
    {
        UpdateCoin();
    }

    public void TopHudLateUpdate()
    {
        // The text is rewritten only when the score has changed, and nothing happens while there
        // is no runner.
        if (MainCharacter._this != null && MainCharacter._this._score != _score)
        {
            _score = MainCharacter._this._score;
            _strScore.text = _score.ToString();
            // A high score of 0 never starts the blink, and the flag limits it to once until
            // StartGame or Respawn clears it.
            if (!_isPassHighScore && _highScore > 0 && _score > _highScore)
            {
                _isPassHighScore = true;
                _strScore.color = colorStarHighScore;
                _blinking = StartCoroutine(PlayEffectHighScore());
            }
        }
    }

    IEnumerator PlayEffectHighScore()
    {
        _isEfffectHighScore = true;
        // With the default 2 seconds, the loop runs for times 0 to 1.75, which is eight toggles,
        // so the text ends visible.
        for (float time = 0f; time < _timeEffectHighScore; time += 0.25f)
        {
            _strHighScore.enabled = !_strHighScore.enabled;
            yield return new WaitForSeconds(0.25f);
        }
        // The handle is cleared first so that StopBlinking does not call StopCoroutine on the
        // coroutine that is calling it.
        _blinking = null;
        StopBlinking();
    }

    public void Respawn()
    {
        StopBlinking();
        _isPassHighScore = false;
        _score = 0;
        _strScore.color = colorStarScore;
        UpdateCoinScoreStar();
    }

    public void StartGame()
    {
        _isPassHighScore = false;
    }

    public void StopBlinking()
    {
        if (_blinking != null)
        {
            StopCoroutine(_blinking);
            _blinking = null;
        }
        _strHighScore.enabled = true;
        _isEfffectHighScore = false;
    }

    public void PlayOnHighScore()
    {
        // Only this bar's copy and text change; the save's high score is not written here.
        if (_score > _highScore)
        {
            _highScore = _score;
            _strHighScore.text = _highScore.ToString();
        }
    }

    public void StartCollectChest(Vector3 position)
    {
        PlayCollect(_iconChest, position);
    }

    public void StartCollectShard(Vector3 position)
    {
        PlayCollect(_iconShard, position);
    }

    /// <summary>
    /// The icon of a taken item flies from its place on screen to the top bar, then hides.
    /// </summary>
    void PlayCollect(RectTransform icon, Vector3 position)
    {
        // The screen point's z is dropped when it becomes the icon's anchored position.
        icon.anchoredPosition = Camera.main.WorldToScreenPoint(position);
        icon.gameObject.SetActive(true);
        icon.DOAnchorPos(_posCollect, 0.5f).OnComplete(() => icon.gameObject.SetActive(false));
    }
}
