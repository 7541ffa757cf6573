/*
 * Lets the player choose how many shards of one character to buy and pays for them in coins or
 * stars. InitDialog sets the character and skin and resets the count to 1. The arrows move the
 * count between 1 and the shards still missing, and holding an arrow repeats the step every 0.15
 * seconds through Update. OnButtonBuy checks the chosen currency against the per-shard price times
 * the count, opens the coin or star offer when short, and otherwise hands the purchase to Dialog.
 */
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

    /// <summary>Shows the shards owned of the target; the number to buy never passes what is left.</summary>
    public void UpdateProcess(int indexChar)
    {
        // The upper bound is at least 1, so a character with no shards left still shows 1; e.g. 10
        // needed and 7 owned allow at most 3.
        _numShard = Mathf.Clamp(_numShard, 1, Mathf.Max(1, GetShardLeft()));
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
        // Only the floor of 1 is needed here, because the right arrow and UpdateProcess already
        // keep the count within what is left.
        _numShard = Mathf.Max(1, _numShard - 1);
        _strNumShard.text = _numShard.ToString();
    }

    /// <summary>
    /// Buy button (0 = coins, 1 = stars): buys the chosen number of shards, or asks for more coins or stars when
    /// they fall short.
    /// </summary>
    public void OnButtonBuy(int typePurchase)
    {
        var shardData = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar];
        var d = SaveGame._this.dataSaveDetail;
        // The cost is the per-shard price times the count, e.g. 100 coins per shard and 3 shards
        // need 300 coins.
        if (typePurchase == (int)TypePurchase.Coin && d.currentCoin < shardData.coin_per_shard * _numShard)
        {
            HudController.Instance.PopupDialogCoin(shardData.coin_per_shard * _numShard);
        }
        else if (typePurchase == (int)TypePurchase.Star && d._star < shardData.star_per_shard * _numShard)
        {
            HudController.Instance.PopupDialogStar(shardData.star_per_shard * _numShard);
        }
        else
        {
            // The cast relies on the button passing 0 or 1, matching the order of TypePurchase.
            Dialog.Instance.BuyShardCharacter(_numShard, (TypePurchase)typePurchase);
        }
    }

    void Update()
    {
        if (!_holdRight && !_holdLeft)
        {
            return;
        }
        // Unscaled time keeps the repeat working while game time is paused or slowed.
        _timeHold += Time.unscaledDeltaTime;
        if (_timeHold >= 0.15f)
        {
            _timeHold = 0f;
            // When both arrows are held, the right arrow wins.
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
        // Resetting the timer makes the first repeat come 0.15 seconds after the press.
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
