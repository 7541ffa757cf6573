/// <summary>
/// Dialog panel buying a boost chosen in the ConfirmBoostBuy step.
/// </summary>
public class DialogBoostBuyNew : DialogInterface
{
    public SingleUseInterface.TypeSingleUse _type;

    public void Init(SingleUseInterface.TypeSingleUse type)
    {
        _type = type;
    }
}
