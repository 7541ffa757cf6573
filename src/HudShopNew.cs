using UnityEngine;

/// <summary>
/// Shop screen, with the promotion badge.
/// </summary>
public class HudShopNew : BaseHUDScreen
{
    public static HudShopNew Instance;

    public enum Tag
    {
        NONE,
    }

    public GameObject _notify;

    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public override void InitIn()
    {
        _notify.SetActive(SaveGame._this.dataSaveDetail._notifyPromo);
    }

    public override void InitOut()
    {
    }

    public Tag GetPreviousTag()
    {
        return _prevTag;
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
    }
}
