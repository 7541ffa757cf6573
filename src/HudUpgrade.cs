using UnityEngine;

/// <summary>
/// Upgrade screen: pages of power-ups, each upgraded a level at a time for coins. Page 0 is the
/// first page; the back key returns there before closing.
/// </summary>
public class HudUpgrade : BaseHUDScreen
{
    public GameObject[] _listPage;

    private int _currentPage;

    public override void InitIn()
    {
        SwitchPage(0);
    }

    public override void InitOut()
    {
    }

    public int getCurrentPage()
    {
        return _currentPage;
    }

    public void SwitchPage(int page)
    {
        _currentPage = page;
        Pine.Util.StaticFunction.ShowOnly(_listPage, page);
        foreach (UpgradeInterface item in _listPage[page].GetComponentsInChildren<UpgradeInterface>())
        {
            item.LoadPower();
        }
    }

    /// <summary>Opens the upgrade of the power-up (short of coins: the coin offer); the last level is final.</summary>
    public void OnButtonUpgrade(SaveGame.PowerUp.enumPowerUp type)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        UpgradeInterface item = System.Array.Find(GetComponentsInChildren<UpgradeInterface>(true), i => i._type == type);
        item.LoadPower();
        var sheet = GameDesign.Instance._FileSkyDance_Shop.GetPowerUp(type);
        int level = item._lvlUpgrade;
        if (level >= sheet.totalData)
        {
            return;
        }
        int price = sheet._propertyDetail[level].coin_price;
        if (SaveGame._this.dataSaveDetail.currentCoin < price)
        {
            HudController.Instance.PopupDialogCoin(price);
            return;
        }
        HudController.Instance.InitDialog(Dialog.TypeDialog.Upgrade_Power_Up, type.ToString(), "Upgrade to level " + level + " for " + price + " coins?", null, item);
    }
}
