using UnityEngine.UI;

/// <summary>
/// Dialog panel buying a boost chosen in the ConfirmBoostBuy step, for the single-use sheet's price in stars,
/// as the boost shop sells it.
/// </summary>
public class DialogBoostBuyNew : DialogInterface
{
    public SingleUseInterface.TypeSingleUse _type;
    public Text _strNumber;
    public Text _strPrice;
    bool _bought;

    public void Init(SingleUseInterface.TypeSingleUse type)
    {
        _type = type;
        _bought = false;
        _strNumber.text = GetNumber(SaveGame._this.dataSaveDetail).ToString();
        _strPrice.text = GetPrice().ToString();
    }

    int GetPrice()
    {
        return GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_type].coin_price;
    }

    ref int GetNumber(SaveGame.DataSaveDetail d)
    {
        switch (_type)
        {
            case SingleUseInterface.TypeSingleUse.Timeshifft:
                return ref d._numTimeShift;
            case SingleUseInterface.TypeSingleUse.CoinMagnet:
                return ref d._numActiveCoin;
            case SingleUseInterface.TypeSingleUse.DoubleScore:
                return ref d._numDoubleScore;
            default:
                return ref d._numHeadStart;
        }
    }

    /// <summary>Buys one boost and closes, or asks for more stars when they fall short.</summary>
    public void OnButtonBuy()
    {
        var d = SaveGame._this.dataSaveDetail;
        if (_bought)
        {
            return;
        }
        if (d._star < GetPrice())
        {
            HudController.Instance.PopupDialogStar(GetPrice());
            return;
        }
        _bought = true;
        d._star -= GetPrice();
        GetNumber(d)++;
        d.ActionPlay++;
        MainTopHud.Instance.UpdateCoin();
        Dialog.Instance.CloseDialog(false);
    }
}
