/*
 * Writes the saved count of one boost kind, chosen by _type, into a text label when the object
 * starts and again whenever LoadInfo is called after a purchase or use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop item of a single-use boost; shows how many the player holds.
/// </summary>
public class SingleUseInterface : MonoBehaviour
{
    public enum TypeSingleUse
    {
        Timeshifft,
        CoinMagnet,
        DoubleScore,
        HeadStart
    }

    public TypeSingleUse _type;
    public Text _strNumber;

    void Start()
    {
        LoadInfo();
    }

    public void LoadInfo()
    {
        var d = SaveGame._this.dataSaveDetail;
        // Each kind reads its own counter from the save data, so CoinMagnet shows _numActiveCoin;
        // a _type outside the four cases leaves the label unchanged.
        switch (_type)
        {
            case TypeSingleUse.Timeshifft:
                _strNumber.text = d._numTimeShift.ToString();
                break;
            case TypeSingleUse.CoinMagnet:
                _strNumber.text = d._numActiveCoin.ToString();
                break;
            case TypeSingleUse.DoubleScore:
                _strNumber.text = d._numDoubleScore.ToString();
                break;
            case TypeSingleUse.HeadStart:
                _strNumber.text = d._numHeadStart.ToString();
                break;
        }
    }
}
