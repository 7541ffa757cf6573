using Pine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store panel of the in-app purchases: one price text per shop sheet row, "OWNED" once a one-time pack is bought.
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
}
