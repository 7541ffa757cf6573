using UnityEngine.UI;

/// <summary>
/// Dialog panel offering a locked character for sale: the shards it still lacks, at the shard sheet's star
/// price, unlock it at once and play it.
/// </summary>
public class DialogOfferCharacter : DialogInterface
{
    public int _indexChar;
    public int _skin;
    public Text _strName;
    public Text _strPrice;

    public void InitDialog(int indexChar, int skin)
    {
        _indexChar = indexChar;
        _skin = skin;
        _strName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[indexChar].name;
        _strPrice.text = GetPrice().ToString();
    }

    int GetPrice()
    {
        var shardData = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar];
        return (shardData.shard - SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar].currentShard) * shardData.star_per_shard;
    }

    /// <summary>Buys the character, or asks for more stars when they fall short (the offer comes back after).</summary>
    public void OnButtonBuy()
    {
        if (SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar]._listSkin[_skin])
        {
            return;
        }
        int price = GetPrice();
        if (SaveGame._this.dataSaveDetail._star < price)
        {
            HudController.Instance.PopupDialogStar(price);
            return;
        }
        SaveGame._this.dataSaveDetail._star -= price;
        SaveGame._this.dataSaveDetail.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
        Dialog.Instance.UnlockAndPlayCharacter(_indexChar, _skin);
    }
}
