using UnityEngine;

/// <summary>
/// Main menu buttons: which menu screen is open, the direction screens slide in, and the badges.
/// </summary>
public class HudMainMenu : MonoBehaviour
{
    public static HudMainMenu Instance;

    public enum TypeButton
    {
        BT_Setting,
        BT_Dancers,
        BT_Upgrade,
        BT_Shop,
        BT_None,
    }

    public enum TypeMove
    {
        LeftToRight,
        RightToLeft,
    }

    public GameObject _notify;
    public GameObject _notifyDancer;

    [HideInInspector]
    public TypeButton _oldButton = TypeButton.BT_None;
    [HideInInspector]
    public TypeMove _typeMove;
    [HideInInspector]
    public bool _playingEffect;

    private void Awake()
    {
        Instance = this;
        _oldButton = TypeButton.BT_None;
        _playingEffect = false;
    }

    public bool IsReadyEffect()
    {
        return !_playingEffect;
    }

    public void OnButtonClick(TypeButton type)
    {
    }
}
