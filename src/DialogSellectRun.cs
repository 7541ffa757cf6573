using UnityEngine.UI;

/// <summary>
/// Dialog panel choosing the boosts for the next run: head start and score doubler are switched on (auto 1)
/// or off (auto 2) while some are held; with none held, the press asks to buy one (ConfirmBoostBuy). Run starts
/// the run (Dialog.OnButtonRun); No turns them off.
/// </summary>
public class DialogSellectRun : DialogInterface
{
    public Text _strHeadStart;
    public Text _strDoubleScore;

    public void Init()
    {
        var d = SaveGame._this.dataSaveDetail;
        _strHeadStart.text = d._numHeadStart + (d._autoHeadStart == 1 ? " ON" : " OFF");
        _strDoubleScore.text = d._numDoubleScore + (d._autoDoubleScore == 1 ? " ON" : " OFF");
    }

    /// <summary>With none of the boost held, opens the step confirming to buy one.</summary>
    bool AskToBuy(int number, SingleUseInterface.TypeSingleUse type)
    {
        if (number == 0)
        {
            HudController.Instance.InitDialog(Dialog.TypeDialog.ConfirmBoostBuy, "Out of boosts!", "Buy more?", null, type);
        }
        return number == 0;
    }

    public void OnButtonHeadStart()
    {
        var d = SaveGame._this.dataSaveDetail;
        if (AskToBuy(d._numHeadStart, SingleUseInterface.TypeSingleUse.HeadStart))
        {
            return;
        }
        d._autoHeadStart = d._autoHeadStart != 1 && d._numHeadStart > 0 ? 1 : 2;
        Init();
    }

    public void OnButtonDoubleScore()
    {
        var d = SaveGame._this.dataSaveDetail;
        if (AskToBuy(d._numDoubleScore, SingleUseInterface.TypeSingleUse.DoubleScore))
        {
            return;
        }
        d._autoDoubleScore = d._autoDoubleScore != 1 && d._numDoubleScore > 0 ? 1 : 2;
        Init();
    }
}
