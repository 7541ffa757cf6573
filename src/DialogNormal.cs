using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain dialog panel: description, an optional icon and one extra text line.
/// </summary>
public class DialogNormal : DialogInterface
{
    public Text _strText_1;
    public Image _icon;
    public Sprite _iconLock;
    public Sprite _iconLikeFB;

    public void SetIcon(Dialog.TypeDialog type)
    {
        _icon.sprite = type == Dialog.TypeDialog.LikeFB ? _iconLikeFB : _iconLock;
    }
}
