using UnityEngine.UI;

/// <summary>
/// Dialog panel choosing the boosts for the next run: head start and score doubler are switched on (auto 1)
/// or off (auto 2) while some are held. Run starts the run (Dialog.OnButtonRun); No turns them off.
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

    public void OnButtonHeadStart()
    {
        var d = SaveGame._this.dataSaveDetail;
        d._autoHeadStart = d._autoHeadStart != 1 && d._numHeadStart > 0 ? 1 : 2;
        Init();
    }

    public void OnButtonDoubleScore()
    {
        var d = SaveGame._this.dataSaveDetail;
        d._autoDoubleScore = d._autoDoubleScore != 1 && d._numDoubleScore > 0 ? 1 : 2;
        Init();
    }
}
