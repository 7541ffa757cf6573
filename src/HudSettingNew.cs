/*
 * Mirrors four saved switches on the settings page, flips them on tap and applies each change to
 * its system at once; it also swaps between the setting and top-run pages. Each toggle follows one
 * order: flip the save flag, apply it, play the button sound, then redraw all switches from the
 * save.
 */
using UnityEngine;

/// <summary>
/// Settings screen with its top-run page: the music, sound, shadow and notification switches,
/// kept in the save. Back from TopRun leads to Setting, back from Setting closes.
/// </summary>
public class HudSettingNew : BaseHUDScreen
{
    /// <summary>
    /// Values are page indices in _listPage, so the page order must match.
    /// </summary>
    public enum Tag
    {
        Setting,
        TopRun,
        NONE,
    }

    public GameObject[] _listPage;
    public GameObject _onMusic;
    public GameObject _onSound;
    public GameObject _onShadow;
    public GameObject _onNotify;

    /// <summary>
    /// Starts on Setting; InitShop or the top-run button change it.
    /// </summary>
    private Tag _tag = Tag.Setting;
    private Tag _prevTag = Tag.NONE;

    public override void InitIn()
    {
        LoadSwitch();
    }

    public override void InitOut()
    {
    }

    void LoadSwitch()
    {
        // Each on-marker is active exactly when its saved flag is true.
        SaveGame.DataSaveDetail data = SaveGame._this.dataSaveDetail;
        _onMusic.SetActive(data.isMusicOn);
        _onSound.SetActive(data.isSoundOn);
        _onShadow.SetActive(data._isShadow);
        _onNotify.SetActive(data.enabledNotify);
    }

    public void OnButtonMusic()
    {
        SaveGame.DataSaveDetail data = SaveGame._this.dataSaveDetail;
        data.isMusicOn = !data.isMusicOn;
        SoundBackGroundManager._this.SetMusicStatus(data.isMusicOn);
        CharacterSoundPlay._this.PlaySoundButton();
        LoadSwitch();
    }

    public void OnButtonSound()
    {
        SaveGame.DataSaveDetail data = SaveGame._this.dataSaveDetail;
        data.isSoundOn = !data.isSoundOn;
        CharacterSoundPlay._this.SetSoundStatus(data.isSoundOn);
        CharacterSoundPlay._this.PlaySoundButton();
        LoadSwitch();
    }

    public void OnButtonShadow()
    {
        SaveGame.DataSaveDetail data = SaveGame._this.dataSaveDetail;
        data._isShadow = !data._isShadow;
        MainCharacter._this.UpdateShadow(data._isShadow);
        CharacterSoundPlay._this.PlaySoundButton();
        LoadSwitch();
    }

    public void OnButtonNotify()
    {
        SaveGame.DataSaveDetail data = SaveGame._this.dataSaveDetail;
        data.enabledNotify = !data.enabledNotify;
        // Pushing follows the switch; turning it off also clears notifications already scheduled,
        // while turning it on schedules none here.
        HudController.Instance._pushLocalNotification.isCanPush = data.enabledNotify;
        if (!data.enabledNotify)
        {
            HudController.Instance._pushLocalNotification.ClearAllScheduleLocalNotification();
        }
        CharacterSoundPlay._this.PlaySoundButton();
        LoadSwitch();
    }

    public void OnButtonTopRun()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.TopRun, true);
    }

    /// <summary>
    /// Opens straight on the given page, without the top-run button.
    /// </summary>
    public void InitShop(Tag tag)
    {
        SwitchTag(tag, false);
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    public Tag GetCurrentTag()
    {
        return _tag;
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
        _tag = tag;
        // Setting has nothing behind it; any other page leads back to Setting, e.g. TopRun gives
        // Setting.
        _prevTag = (tag == Tag.Setting) ? Tag.NONE : Tag.Setting;
        Pine.Util.StaticFunction.ShowOnly(_listPage, (int)tag);
        if (tag == Tag.TopRun)
        {
            // The top-run content is set up again each time that page opens.
            HudTopRun.Instance.InitIn();
        }
    }
}
