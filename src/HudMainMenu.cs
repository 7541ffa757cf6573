using System.Collections;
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

    // The screen each button puts on HudController's screen stack, in TypeButton order.
    static readonly HudController.ScreenStatus[] _screens =
    {
        HudController.ScreenStatus._SETTING,
        HudController.ScreenStatus._DANCER,
        HudController.ScreenStatus._UPGRADE,
        HudController.ScreenStatus._SHOP,
    };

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

    /// <summary>
    /// The button of the open screen closes it; another button closes the open screen, then opens
    /// its own. Presses are ignored while a screen is still sliding.
    /// </summary>
    public void OnButtonClick(TypeButton type)
    {
        if (_playingEffect)
        {
            return;
        }
        CharacterSoundPlay._this.PlaySoundButton();
        StartCoroutine(PlayEffect(type == _oldButton ? TypeButton.BT_None : type));
    }

    /// <summary>
    /// HudController decides which panel to hide from _oldButton when the slide-out ends, so the
    /// new button is only taken after that. The new screen joins the stack once it is in.
    /// </summary>
    IEnumerator PlayEffect(TypeButton type)
    {
        _playingEffect = true;
        HudController hud = HudController.Instance;
        // Buttons are ordered left to right; going to one further left slides left to right.
        _typeMove = type < _oldButton ? TypeMove.LeftToRight : TypeMove.RightToLeft;
        if (_oldButton != TypeButton.BT_None)
        {
            hud._listScreenStatus.Remove(_screens[(int)_oldButton]);
            hud.OutHud();
            if (_oldButton == TypeButton.BT_Dancers)
            {
                HudCharacter3dModel._this.DestroyModel();
            }
            yield return new WaitForSeconds(0.5f);
            // A character bought in the dancer screen is teleported in once the screen has gone.
            if (_oldButton == TypeButton.BT_Dancers && hud._charTelePort >= 0)
            {
                hud.StartCoroutine(hud.WaiteEffectTelePort());
            }
        }

        _oldButton = type;
        switch (type)
        {
            case TypeButton.BT_Dancers:
                _notifyDancer.SetActive(false);
                SaveGame._this.dataSaveDetail._notifyDancer = false;
                hud.LoadCharacterShop(HudCharacterShop.Tag.Dancer);
                break;
            case TypeButton.BT_Upgrade:
                hud.LoadUpgrade();
                break;
            case TypeButton.BT_Setting:
                hud.LoadHudSetting(0f);
                break;
            case TypeButton.BT_Shop:
                hud.LoadShop();
                break;
        }
        if (type != TypeButton.BT_None)
        {
            yield return new WaitForSeconds(0.5f);
            hud.SetScreenStatus(_screens[(int)type]);
        }
        _playingEffect = false;
    }
}
