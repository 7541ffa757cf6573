using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every dialog content panel: the box the panel opens with and its description text.
/// </summary>
public class DialogInterface : MonoBehaviour
{
    /// <summary>
    /// Box size, colour and font sizes for a dialog. The description font comes before the button
    /// font: the long LikeFB text is the one given the smaller third value.
    /// </summary>
    [System.Serializable]
    public class BoxConfig
    {
        public int _with;
        public int _height;
        public int _fontDescrip;
        public int _fontButton;
        public Color _color;

        public BoxConfig(int with, int height, int fontDescrip, int fontButton, Color color)
        {
            _with = with;
            _height = height;
            _fontDescrip = fontDescrip;
            _fontButton = fontButton;
            _color = color;
        }
    }

    /// <summary>Opens the dialog buying something for stars, or the star offer when the player has too few.</summary>
    public static void OpenStarPurchase(int price, Dialog.TypeDialog type, string title, string desc, object obj = null)
    {
        if (SaveGame._this.dataSaveDetail._star < price)
        {
            HudController.Instance.PopupDialogStar(price);
        }
        else
        {
            HudController.Instance.InitDialog(type, title, desc, null, obj);
        }
    }

    public BoxConfig _boxConfig = new BoxConfig(700, 430, 28, 25, new Color(0f, 0f, 0f, 50f / 255f));
    public Text _strDesc;
}
