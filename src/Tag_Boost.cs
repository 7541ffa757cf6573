using UnityEngine;

/// <summary>
/// Boost page of the character shop: the single-use boosts held, bought for stars one or five at a time.
/// </summary>
public class Tag_Boost : MonoBehaviour
{
    public void Load()
    {
        foreach (SingleUseInterface item in GetComponentsInChildren<SingleUseInterface>(true))
        {
            item.LoadInfo();
        }
    }

    /// <summary>Five cost as four.</summary>
    public void OnButtonBuy(int index, bool x5)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SingleUseInterface item = GetComponentsInChildren<SingleUseInterface>(true)[index];
        var data = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)item._type];
        int price = x5 ? data.coin_price * 4 : data.coin_price;
        DialogInterface.OpenStarPurchase(price, x5 ? Dialog.TypeDialog.Single_Use_X5 : Dialog.TypeDialog.Single_Use, data.name,
            "Buy " + (x5 ? 5 : 1) + " for " + price + " stars?", item);
    }
}
