using Pine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store panel of the in-app purchases: one price text per shop sheet row, "OWNED" once a one-time pack is bought;
/// pressing a row buys it.
/// </summary>
public class HudStore : MonoBehaviour
{
    public static HudStore Instance;

    public Text[] _strPrice;

    void Awake()
    {
        Instance = this;
    }

    public void LoadInfoStore()
    {
        var sheet = GameDesign.Instance._FileSkyDance_Shop._SheetIAP;
        for (int i = 0; i < _strPrice.Length && i < sheet.totalData; i++)
        {
            var product = IAPPurchasing._this.GetProductMetaData(sheet._propertyDetail[i].Store_ID);
            if (product != null)
            {
                _strPrice[i].text = product.hasReceipt ? "OWNED" : IAPPurchasing._this.GetLocalizedPriceString(product);
            }
        }
    }

    /// <summary>A row buys its sheet row's product through the store, as the buy-more dialogs do.</summary>
    public void OnButtonBuy(int index)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        StartCoroutine(Dialog.BuyShopRow(index));
    }
}
