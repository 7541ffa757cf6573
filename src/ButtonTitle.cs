using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab button of a menu screen; the selected tab is drawn with the larger font.
/// </summary>
public class ButtonTitle : MonoBehaviour
{
    public Text _text;

    public void Enable(int fontSize)
    {
        _text.fontSize = fontSize;
    }

    public void Disable(int fontSize)
    {
        _text.fontSize = fontSize;
    }
}
