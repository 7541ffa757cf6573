using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialog panel buying shards of a character; the arrows choose how many shards to buy.
/// </summary>
public class DialogShardCharacter : DialogInterface
{
    public enum TypePurchase
    {
        Coin,
        Star
    }

    public Text _strProcess;
    public Text _strNumShard;
    public int _indexChar;
    public int _skin;
    public int _numShard = 1;
    bool _holdRight;
    bool _holdLeft;
    float _timeHold;

    public void InitDialog(int indexChar, int skin)
    {
        _indexChar = indexChar;
        _skin = skin;
        _numShard = 1;
        UpdateProcess(indexChar);
    }

    public void UpdateProcess(int indexChar)
    {
        _strProcess.text = SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].currentShard + "/"
            + GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[indexChar].shard;
        _strNumShard.text = _numShard.ToString();
    }

    int GetShardLeft()
    {
        return GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar].shard
            - SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard;
    }

    public void OnClickButtonArrowRight()
    {
        _numShard = Mathf.Clamp(_numShard + 1, 1, Mathf.Max(1, GetShardLeft()));
        _strNumShard.text = _numShard.ToString();
    }

    public void OnClickButtonArrowLeft()
    {
        _numShard = Mathf.Max(1, _numShard - 1);
        _strNumShard.text = _numShard.ToString();
    }

    void Update()
    {
        if (!_holdRight && !_holdLeft)
        {
            return;
        }
        _timeHold += Time.unscaledDeltaTime;
        if (_timeHold >= 0.15f)
        {
            _timeHold = 0f;
            if (_holdRight)
            {
                OnClickButtonArrowRight();
            }
            else
            {
                OnClickButtonArrowLeft();
            }
        }
    }

    public void OnPointerDownArrowRight()
    {
        _holdRight = true;
        _timeHold = 0f;
    }

    public void OnPointerUpArrowRight()
    {
        _holdRight = false;
    }

    public void OnPointerDownArrowLeft()
    {
        _holdLeft = true;
        _timeHold = 0f;
    }

    public void OnPointerUpArrowLeft()
    {
        _holdLeft = false;
    }
}
