/*
 * Drives the main menu through its public button handlers and the Escape key. It then checks the
 * screen stack that HudController keeps, which tab each shop page shows, and the last button the
 * menu remembers. Each test starts from Game.Load, so the menu begins with only the main screen on
 * the stack. Every action is followed by real frames so that slide animations finish before the
 * asserts read state.
 */
using UnityEngine;
using Xunit;
using Button = HudMainMenu.TypeButton;
using Screen = HudController.ScreenStatus;

public class MenuTests
{
    /// <summary>
    /// Clicks a main-menu button through the same handler the UI uses, then runs 1.2 seconds of
    /// frames so the screen's opening transition has finished.
    /// </summary>
    static void Press(Button button)
    {
        HudMainMenu.Instance.OnButtonClick(button);
        Player.Run(1.2f);
    }

    /// <summary>
    /// Escape acts as the back key; the same 1.2 second wait lets a closing screen or tab finish
    /// sliding out.
    /// </summary>
    static void Back()
    {
        Player.PressKey(KeyCode.Escape);
        Player.Run(1.2f);
    }

    /// <summary>
    /// The stack is copied to an array so Assert.Equal compares its order, bottom screen first.
    /// </summary>
    static Screen[] Stack => HudController.Instance._listScreenStatus.ToArray();

    [Fact]
    public void TheCharacterShopOpensGoesToThePetsAndBacksOutToTheMainMenu()
    {
        Game.Load();
        Press(Button.BT_Dancers);
        Assert.Equal(new[] { Screen._MAINMENU, Screen._DANCER }, Stack);
        // _oldButton holds the open button; it is reset to BT_None once only the main menu is left
        // on the stack.
        Assert.Equal(Button.BT_Dancers, HudMainMenu.Instance._oldButton);

        HudCharacterShop.Instance.OnClickButtonFelix();
        Player.Run(1);
        Assert.Equal(HudCharacterShop.Tag.Felix, HudCharacterShop.Instance.GetCurrentTag());
        Assert.True(HudPetShop.Instance.gameObject.activeInHierarchy);

        // The first Escape only leaves the pet page and returns to the dancer tab; the screen
        // itself stays open until the second.
        Back();
        Assert.Equal(HudCharacterShop.Tag.Dancer, HudCharacterShop.Instance.GetCurrentTag());
        Assert.Equal(new[] { Screen._MAINMENU, Screen._DANCER }, Stack);
        Back();
        Assert.Equal(new[] { Screen._MAINMENU }, Stack);
        Assert.Equal(Button.BT_None, HudMainMenu.Instance._oldButton);
        Assert.False(HudController.Instance._hudCharacterShop.gameObject.activeSelf);
    }

    [Fact]
    public void ATabLeadsBackToTheDancerTabAndTheDancerTabToNone()
    {
        Game.Load();
        Press(Button.BT_Dancers);
        HudCharacterShop shop = HudCharacterShop.Instance;

        shop.OnClickButtonWorld();
        Player.Run(1);
        // From World the previous tag is Dancer, and going back to Dancer clears it to None, so
        // one more back closes the screen.
        Assert.Equal(HudCharacterShop.Tag.Dancer, shop.GetPreviousTag());
        Assert.False(shop._tagDancer.gameObject.activeSelf);

        // The open tab tapped again stays in.
        shop.OnClickButtonWorld();
        Player.Run(1);
        Assert.True(shop._tagWorld.gameObject.activeSelf);

        shop.OnClickButtonDancer();
        Player.Run(1);
        Assert.Equal(HudCharacterShop.Tag.None, shop.GetPreviousTag());
        Assert.False(shop._tagWorld.gameObject.activeSelf);

        // Away and back before the page has slid out: it stays in.
        shop.OnClickButtonWorld();
        Player.Run(0.1f);
        shop.OnClickButtonDancer();
        Player.Run(1);
        Assert.True(shop._tagDancer.gameObject.activeSelf);
        Assert.False(shop._tagWorld.gameObject.activeSelf);
        // The selected tab's label is drawn at font size 28 and the others at 24, so these checks
        // show which tab the quick switch left selected.
        Assert.Equal(28, shop._listTag[(int)HudCharacterShop.Tag.Dancer]._text.fontSize);
        Assert.Equal(24, shop._listTag[(int)HudCharacterShop.Tag.World]._text.fontSize);
    }

    [Fact]
    public void TheBackKeyStepsBackATagOrClosesTheScreen()
    {
        Game.Load();
        Press(Button.BT_Dancers);
        HudDancer.Instance.OnButtonSkins();
        Back();
        Assert.Equal(HudDancer.Tag.NONE, HudDancer.Instance.GetPrevTag());
        // Back from Skins only clears HudDancer's previous tag; _DANCER stays the top screen.
        Assert.Equal(Screen._DANCER, HudController.Instance.GetLastScreenStatus());
        HudCharacterShop.Instance.OnClickButtonFelix();
        Player.Run(1);
        HudPetShop.Instance.OnButtonSlot(0);
        Back();
        Assert.Equal(HudPetShop.Tag.NONE, HudPetShop.Instance.GetPrevTag());
        Assert.True(HudCharacterShop.Instance._tagFelix.gameObject.activeSelf);

        // Another button swaps the open screen.
        Press(Button.BT_Upgrade);
        Assert.Equal(new[] { Screen._MAINMENU, Screen._UPGRADE }, Stack);
        Assert.False(HudController.Instance._hudCharacterShop.gameObject.activeSelf);
        // Back first undoes the page switch, returning to page 0, and only the next Back closes
        // the upgrade screen.
        HudController.Instance._hudUpgrade.SwitchPage(1);
        Back();
        Assert.Equal(0, HudController.Instance._hudUpgrade.getCurrentPage());
        Back();
        Assert.Equal(new[] { Screen._MAINMENU }, Stack);

        Press(Button.BT_Setting);
        HudSettingNew setting = HudController.Instance._hudSetting;
        setting.OnButtonTopRun();
        // Three backs unwind settings: the first clears the top-run tag, the second returns to the
        // Setting tag, the third closes the screen.
        HudTopRun.Instance.SwitchTag(HudTopRun.Tag.Friend, true);
        Back();
        Assert.Equal(HudTopRun.Tag.NONE, HudTopRun.Instance.GetPrevTag());
        Back();
        Assert.Equal(HudSettingNew.Tag.Setting, setting.GetCurrentTag());
        Back();
        Assert.False(setting.gameObject.activeSelf);

        Press(Button.BT_Shop);
        HudShopNew.Instance.OnButtonPromos();
        Back();
        Assert.Equal(HudShopNew.Tag.NONE, HudShopNew.Instance.GetPreviousTag());
        Assert.Equal(Screen._SHOP, HudController.Instance.GetLastScreenStatus());
        Back();
        Assert.Equal(new[] { Screen._MAINMENU }, Stack);
        Assert.Equal(Button.BT_None, HudMainMenu.Instance._oldButton);
    }

    [Fact]
    public void ChoosingAnOpenWorldLoadsItAndClosesTheShop()
    {
        // The edit unlocks world 1 in the save written before loading, so the world page can
        // choose it.
        Game.Load(null, save => save._listWorld[1]._unlock = true);
        Press(Button.BT_Dancers);
        HudCharacterShop.Instance.OnClickButtonWorld();
        Player.Run(1);
        HudWorld.Instance.OnSwipe(1);
        HudWorld.Instance.OnButtonChoose();
        // Six seconds cover the world reload; afterwards the save, cloud config and segment
        // manager all report Jungle_Map, and the loading overlay is off.
        Player.Run(6);

        Assert.Equal(1, SaveGame._this.dataSaveDetail._currentWorld);
        Assert.Equal(TextureManager.WorldMap.Jungle_Map, CloudConfig.Instance._currentMap);
        Assert.Equal(TextureManager.WorldMap.Jungle_Map, SegmentManager._this._currentWorld);
        Assert.Equal(new[] { Screen._MAINMENU }, Stack);
        Assert.False(LoadingMini.Instance._isLoading);
    }
}
