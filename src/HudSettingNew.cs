using UnityEngine;

/// <summary>
/// Settings screen with its top-run page. Back from TopRun leads to Setting, back from Setting closes.
/// </summary>
public class HudSettingNew : BaseHUDScreen
{
    public enum Tag
    {
        Setting,
        TopRun,
        NONE,
    }

    private Tag _tag = Tag.Setting;
    private Tag _prevTag = Tag.NONE;

    public override void InitIn()
    {
    }

    public override void InitOut()
    {
    }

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
        _prevTag = (tag == Tag.Setting) ? Tag.NONE : Tag.Setting;
    }
}
