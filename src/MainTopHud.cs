using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar: coin and star totals from the save, the run score and the high score.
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

    [HideInInspector]
    public bool _isEfffectHighScore;
    int _score;
    int _highScore;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        _isEfffectHighScore = false;
        _score = 0;
        _strScore.color = colorStarScore;
        _strHighScore.color = colorStarHighScore;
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
        if (MainCharacter._this != null && MainCharacter._this._score != _score)
        {
            _score = MainCharacter._this._score;
            _strScore.text = _score.ToString();
        }
    }

    public void Respawn()
    {
        _isEfffectHighScore = false;
        _score = 0;
        UpdateCoinScoreStar();
    }

    public void StartGame()
    {
    }

    public void StopBlinking()
    {
    }

    public void PlayOnHighScore()
    {
        if (_score > _highScore)
        {
            _highScore = _score;
            _strHighScore.text = _highScore.ToString();
        }
    }

    public void StartCollectChest(Vector3 position)
    {
    }

    public void StartCollectShard(Vector3 position)
    {
    }
}
