using UnityEngine;

/// <summary>
/// Shop screen: the store of coin and star packs, and the promotions page with its badge.
/// </summary>
public class HudShopNew : BaseHUDScreen
{
    public static HudShopNew Instance;

    public enum Tag
    {
        Store,
        Promos,
        NONE,
    }

    public GameObject _notify;
    public GameObject[] _listPage;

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
        SwitchTag(Tag.Store, false);
    }

    public override void InitOut()
    {
        HudController.Instance.formSaveOff = false;
    }

    public void OnButtonStore()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Store, true);
    }

    /// <summary>Seeing the promotions clears their badge here and on the main menu.</summary>
    public void OnButtonPromos()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SaveGame._this.dataSaveDetail._notifyPromo = false;
        SwitchTag(Tag.Promos, true);
    }

    public Tag GetPreviousTag()
    {
        return _prevTag;
    }

    /// <summary>Back from the promotions leads to the store; back from the store closes the shop.</summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        _prevTag = tag == Tag.Store ? Tag.NONE : Tag.Store;
        Pine.Util.StaticFunction.ShowOnly(_listPage, (int)tag);
        if (tag == Tag.Store)
        {
            HudStore.Instance.LoadInfoStore();
        }
        else
        {
            HudPromos.Instance.Init();
        }
    }
}
