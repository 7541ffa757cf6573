/*
 * Opens dialogs of many types, some through menu buttons and some directly through
 * HudController.InitDialog. It then presses their buttons and checks the stars, coins, shards,
 * unlocks, time scale and save file that result. Open and Yes each advance one second of play
 * after acting, so that the dialog's results are in place before the asserts. Dancer builds a bare
 * HudDancer for the character-shard dialog, and RateWithStar taps one star of the rating dialog.
 * Save is Game.Save, reached through the static import of Game.
 */
using System.IO;
using Firebase.Database;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class DialogTests
{
    /// <summary>
    /// The title, text and button labels are fixed. Only the type and obj vary, where obj carries
    /// the item or the index the dialog acts on.
    /// </summary>
    static void Open(Dialog.TypeDialog type, object obj = null)
    {
        HudController.Instance.InitDialog(type, "Title", "Text", null, obj, true, true, "No", "Yes");
        Player.Run(1);
    }

    static void Yes()
    {
        Dialog.Instance.OnButtonYes();
        Player.Run(1);
    }

    /// <summary>The dancer screen showing a character and skin at a star price.</summary>
    static HudDancer Dancer(int index, int skin, int price)
    {
        HudDancer dancer = new GameObject("HudDancer").AddComponent<HudDancer>();
        dancer.ReLoadCharacter(index, skin);
        dancer._price = price;
        return dancer;
    }

    [Fact]
    public void BuyingASkinWithStarsUnlocksChoosesAndTeleportsIt()
    {
        Game.Load(null, s => s._star = 50);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
        Player.Run(1.2f);
        // Five swipes move the dancer screen to the character that the asserts read at index 5 of
        // listCharacterShop.
        for (int i = 0; i < 5; i++)
            HudDancer.Instance.OnSwipe(1);
        HudDancer.Instance.OnButtonSkin(2);
        HudDancer.Instance.OnButtonChoose();
        Player.Run(1);
        Assert.Equal(Dialog.TypeDialog.Buy_Character, Dialog.Instance._type);
        Yes();
        // The teleport effect is checked straight after Yes, while it is still running.
        Assert.True(EffectTeleport._this.IsEffectDoing());
        Player.Run(1);

        // The save began with 50 stars and ends with 30, so this skin cost 20.
        Assert.Equal(30, Save._star);
        Assert.True(Save.listCharacterShop[5]._listSkin[2]);
        Assert.Equal(SaveGame.CharacterState.chossing, Save.listCharacterShop[5].state);
        Assert.Equal(2, Save.listCharacterShop[5]._skinChoosing);
        JObject saved = JObject.Parse(File.ReadAllText(Game.SavePath));
        Assert.Equal(30, (int)saved["_star"]);
        // The JSON on disk must show the same stars and state as the in-memory save.
        Assert.Equal("chossing", (string)saved["listCharacterShop"][5]["state"]);
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);
        Assert.Equal(new[] { HudController.ScreenStatus._MAINMENU }, HudController.Instance._listScreenStatus);
    }

    [Fact]
    public void APetIsBoughtAndThenASkillSlotOfIt()
    {
        Game.Load(null, s => s._star = 500);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
        Player.Run(1.2f);
        // The Felix button leads to the pet shop, whose first pet is bought below.
        Object.FindObjectOfType<HudCharacterShop>().OnClickButtonFelix();
        Player.Run(1);
        HudPetShop.Instance.OnButtonChoose();
        Player.Run(1);
        Yes();
        Assert.NotEqual(SaveGame.PetState.LOCKED, Save._listPet[0]._state);
        Assert.Equal("Pet_0", MainCharacter._this._petModel.name);
        // Slot 1 is still locked after the pet is bought, and it opens only with its own purchase.
        Assert.False(Save._listPet[0]._slot[1]);

        HudPetShop.Instance.OnButtonSlot(1);
        Player.Run(1);
        Yes();
        Assert.True(Save._listPet[0]._slot[1]);
    }

    [Fact]
    public void OnlyTheFirstPressCountsUntilTheNextDialog()
    {
        Game.Load(null, s => s._star = 50);
        SingleUseInterface item = new GameObject("Item").AddComponent<SingleUseInterface>();
        item._type = SingleUseInterface.TypeSingleUse.CoinMagnet;

        Open(Dialog.TypeDialog.Single_Use, item);
        // Two Yes presses and a No within one frame charge only once. The counter becomes 1 and
        // the stars go from 50 to 48, so one magnet costs 2.
        Dialog.Instance.OnButtonYes();
        Dialog.Instance.OnButtonYes();
        Dialog.Instance.OnButtonNo();
        Player.Run(1);
        Assert.Equal(1, Save._numActiveCoin);
        Assert.Equal(48, Save._star);

        Open(Dialog.TypeDialog.Single_Use, item);
        Yes();
        Assert.Equal(2, Save._numActiveCoin);
        // The item's own label shows the new count.
        Assert.Equal("2", item._strNumber.text);
    }

    [Fact]
    public void ShardsAreBoughtBelowAndAtTheTargetAndPastItUnlockFree()
    {
        Game.Load(null, s => { s.currentCoin = 5000; s._star = 50; s.listCharacterShop[4].currentShard = 8; });
        // A HudDancer for character 3 is made before the shard dialog is opened with the same
        // index.
        Dancer(3, 0, 0);
        Open(Dialog.TypeDialog.ShardCharacter, 3);
        DialogShardCharacter panel = Dialog.Instance._dialogShardCharacter;

        // Six presses of the right arrow set the amount to the 7 shards that the asserts below
        // charge for, at 200 coins each: 5000 - 1400 = 3600.
        for (int i = 0; i < 6; i++)
            Dialog.Instance.OnClickButtonArrowRight();
        panel.OnButtonBuy((int)DialogShardCharacter.TypePurchase.Coin);
        Assert.Equal(5000 - 7 * 200, Save.currentCoin);
        Assert.Equal(7, Save.listCharacterShop[3].currentShard);
        Assert.Equal(SaveGame.CharacterState.LOCATED, Save.listCharacterShop[3].state);
        // 3 shards remain to buy, and 7 held plus 3 make 10 for this character.
        Assert.Equal(3, panel._numShard);

        // The remaining 3 shards cost 2 stars each (50 → 44). Buying them moves the character to
        // chossing and closes the dialog.
        panel.OnButtonBuy((int)DialogShardCharacter.TypePurchase.Star);
        Player.Run(1);
        Assert.Equal(50 - 3 * 2, Save._star);
        Assert.Equal(SaveGame.CharacterState.chossing, Save.listCharacterShop[3].state);
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);

        Dancer(4, 0, 0);
        Open(Dialog.TypeDialog.ShardCharacter, 4);
        // Character 4 already holds 8 shards, and buying 5 more would pass the target. No coins
        // are taken and the shard count stays 8, but skin 0 is unlocked.
        Dialog.Instance.BuyShardCharacter(5, DialogShardCharacter.TypePurchase.Coin);
        Assert.Equal(5000 - 7 * 200, Save.currentCoin);
        Assert.Equal(8, Save.listCharacterShop[4].currentShard);
        Assert.True(Save.listCharacterShop[4]._listSkin[0]);
    }

    [Fact]
    public void AHeadStartPressedWithNoneHeldIsConfirmedThenBoughtForStars()
    {
        Game.Load(null, s => { s._star = 50; s._countPlay = 3; });
        HudController.Instance.OnButtonStartClick();
        Player.Run(1);
        // With no head start held, the button asks for confirmation first and only then shows the
        // buy dialog.
        Dialog.Instance._dialogSellectRun.OnButtonHeadStart();
        Player.Run(1);
        Assert.Equal(Dialog.TypeDialog.ConfirmBoostBuy, Dialog.Instance._type);
        Yes();
        Assert.Equal(Dialog.TypeDialog.BoostBuyNew, Dialog.Instance._type);
        Dialog.Instance._dialogBoostBuyNew.OnButtonBuy();

        Assert.Equal(1, Save._numHeadStart);
        // One head start costs 4 stars.
        Assert.Equal(50 - 4, Save._star);
    }

    [Fact]
    public void FiveSingleUseItemsCostFour()
    {
        Game.Load(null, s => s._star = 50);
        SingleUseInterface item = new GameObject("Item").AddComponent<SingleUseInterface>();
        item._type = SingleUseInterface.TypeSingleUse.HeadStart;

        Open(Dialog.TypeDialog.Single_Use_X5, item);
        Yes();

        Assert.Equal(5, Save._numHeadStart);
        // Five head starts cost 4 × 4 = 16 stars (50 → 34), the price of four.
        Assert.Equal(50 - 4 * 4, Save._star);
    }

    [Fact]
    public void AnUpgradeChargesTheNextLevelsPrice()
    {
        Game.Load(null, s => { s.currentCoin = 3000; s._listPowerUp[0]._level = 1; });
        UpgradeInterface item = new GameObject("Item").AddComponent<UpgradeInterface>();
        // One frame passes so that the new UpgradeInterface gets its first frame before the dialog
        // is given it.
        Player.Frame();

        Open(Dialog.TypeDialog.Upgrade_Power_Up, item);
        Yes();

        // 3000 - 2000: going from level 1 to 2 costs 2000 coins, and the item then shows 3 as the
        // next level.
        Assert.Equal(2000, Save.currentCoin);
        Assert.Equal(2, Save._listPowerUp[0]._level);
        Assert.Equal(3, item._lvlUpgrade);
    }

    [Fact]
    public void AWorldIsUnlockedForItsStarsAndTrophiesTurnIntoCoins()
    {
        Game.Load(null, s => { s._star = 25; s._numTrophy = 7; });

        Open(Dialog.TypeDialog.Unlock_World, 1);
        Yes();
        // World 1 costs 20 stars (25 → 5).
        Assert.Equal(5, Save._star);
        Assert.True(Save._listWorld[1]._unlock);

        Open(Dialog.TypeDialog.Convert_Trophies);
        // 7 trophies convert to 70 coins, 10 each, and the label shows this before the press.
        Assert.Equal("70", Dialog.Instance._dialogConvertTrpophy._strText_1.text);
        Yes();
        Assert.Equal(70, Save.currentCoin);
        Assert.Equal(2, Save._stateConvertTrophy);
    }

    static void RateWithStar(int star)
    {
        Open(Dialog.TypeDialog.Ratting);
        // Stars are counted from 1, so star n is child n - 1 of _btClick. The x and y of its
        // position are used as the touch point.
        Vector3 at = Dialog.Instance._btClick.transform.GetChild(star - 1).position;
        Player.Touch(0, at.x, at.y, TouchPhase.Began);
        Player.Frame();
        Dialog.Instance.OnButtonClickStar();
        Player.Run(1);
    }

    [Fact]
    public void ThreeStarsAskForAReviewAndFourOpenTheStore()
    {
        Game.Load();
        // The reference the rating is sent to, read back after each rating.
        DatabaseReference sent = FirebaseDatabase.DefaultInstance.GetReference("ratting/guest");

        RateWithStar(3);
        Assert.True(Dialog.Instance._rectReview.gameObject.activeSelf);
        Dialog.Instance._inputReview.text = "too hard";
        Yes();
        Assert.Contains("too hard", sent.GetRawJsonValue());
        // A 3-star rating sends the review text but opens no store page.
        Assert.Null(Player.LastOpenedUrl);

        RateWithStar(4);
        Assert.False(Dialog.Instance._rectReview.gameObject.activeSelf);
        Assert.Contains("\"star\":\"4\"", sent.GetRawJsonValue());
        Assert.StartsWith("market://", Player.LastOpenedUrl);
    }

    [Fact]
    public void NoOnTheQuitDialogRestoresTheTimeScale()
    {
        Game.Load();
        // A scale other than 1 is set before the quit dialog, so the test can tell a restored 0.5
        // from a reset to 1.
        Time.timeScale = 0.5f;

        Open(Dialog.TypeDialog.Quit_Game);
        Assert.Equal(0f, Time.timeScale);
        Dialog.Instance.OnButtonNo();
        Player.Run(1);

        // No gives back the 0.5 in force before the dialog, and the app is not asked to quit.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Player.QuitRequested);
    }
}
