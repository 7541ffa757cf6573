using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// World page: the shown world's name and star price; an open world is played after a change of
/// world, a locked one is unlocked for stars.
/// </summary>
public class HudWorld : MonoBehaviour
{
    public static HudWorld Instance;

    public Text _txtName;
    public Text _txtPrice;

    private int _index;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void LoadWorldInfo(int worldIndex)
    {
        _index = worldIndex;
        var world = GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[worldIndex];
        _txtName.text = world.name;
        _txtPrice.text = SaveGame._this.dataSaveDetail._listWorld[worldIndex]._unlock ? string.Empty : world.star.ToString();
    }

    /// <summary>A swipe shows the next (1) or previous (-1) world.</summary>
    public void OnSwipe(int direction)
    {
        int count = GameDesign.Instance._FileSkyDance_World._SheetWorld.totalData;
        LoadWorldInfo((_index + direction + count) % count);
    }

    public void OnButtonChoose()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        int price = GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[_index].star;
        if (SaveGame._this.dataSaveDetail._listWorld[_index]._unlock)
        {
            SaveGame._this.dataSaveDetail._currentWorld = _index;
            HudController.Instance.StartCoroutine(HudController.Instance.ChangeWorld());
        }
        else
        {
            DialogInterface.OpenStarPurchase(price, Dialog.TypeDialog.Unlock_World, _txtName.text, "Unlock this world for " + price + " stars?", _index);
        }
    }
}
