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
        for (int i = 0; i < _listPage.Length; i++)
        {
            _listPage[i].SetActive(i == page);
        }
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
        var shop = GameDesign.Instance._FileSkyDance_Shop;
        int level = item._lvlUpgrade;
        // The four power-up sheets have the same levels.
        if (level >= shop._SheetCoin_Magnet.totalData)
        {
            return;
        }
        int price = type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet ? shop._SheetCoin_Magnet._propertyDetail[level].coin_price
            : type == SaveGame.PowerUp.enumPowerUp.Star_Magnet ? shop._SheetStar_Magnet._propertyDetail[level].coin_price
            : type == SaveGame.PowerUp.enumPowerUp.Timeshift ? shop._SheetTimeshift._propertyDetail[level].coin_price
            : shop._SheetHead_Start._propertyDetail[level].coin_price;
        if (SaveGame._this.dataSaveDetail.currentCoin < price)
        {
            HudController.Instance.PopupDialogCoin(price);
            return;
        }
        HudController.Instance.InitDialog(Dialog.TypeDialog.Upgrade_Power_Up, type.ToString(), "Upgrade to level " + level + " for " + price + " coins?", null, item);
    }
}
