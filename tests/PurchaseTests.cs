/*
 * Exercises the paid offers: star and coin popups, store rows, promotions, the weekly sale and the
 * retention flow. A purchase goes from a dialog or store row through the store to the save. The
 * tests check that rewards land in the save only when StoreStandIn.TestPaymentSucceeds is set,
 * which Paid does around one action. Timed flows are set up by editing the save before loading,
 * with end times relative to DateTime.Now, and frames are run so countdowns and dialogs update.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Opens a dialog, waits one second for it to show, confirms it, then waits three seconds for
    /// the purchase to finish.
    /// </summary>
    static void Yes(Action open)
    {
        open();
        Player.Run(1);
        HudController.Instance._dialog.OnButtonYes();
        Player.Run(3);
    }

    /// <summary>
    /// TestPaymentSucceeds is static and shared by every test; the finally restores it even when
    /// the action throws, so a failed assert cannot leave later purchases paid.
    /// </summary>
    static void Paid(Action buy)
    {
        bool was = StoreStandIn.TestPaymentSucceeds;
        StoreStandIn.TestPaymentSucceeds = true;
        try
        {
            buy();
        }
        finally
        {
            StoreStandIn.TestPaymentSucceeds = was;
        }
    }

    static void OpenShop()
    {
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Shop);
        Player.Run(1.2f);
    }

    /// <summary>
    /// Buys the store row at that index and gives the purchase one second.
    /// </summary>
    static void BuyRow(int row)
    {
        HudStore.Instance.OnButtonBuy(row);
        Player.Run(1);
    }

    [Fact]
    public void PacksFromThePopupAndTheStoreAreGrantedOnlyWhenPaid()
    {
        Game.Load();
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        // Unpaid, the 50-star popup and the first coin row grant nothing, and neither the loading
        // overlay nor the dialog is left open.
        Yes(() => HudController.Instance.PopupDialogStar(50));
        Assert.Equal(0, d._star);
        Assert.False(LoadingMini.Instance._isShow);
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);
        OpenShop();
        BuyRow(0);
        Assert.Equal(0, d.currentCoin);
        Assert.False(LoadingMini.Instance._isShow);

        // Paid, confirming the popup asked for 50 stars gives 80, and the first coin row gives 500
        // coins.
        Paid(() => Yes(() => HudController.Instance.PopupDialogStar(50)));
        Assert.Equal(80, d._star);
        Paid(() => BuyRow(0));
        Assert.Equal(500, d.currentCoin);
        // Each of rows 7, 8 and 9 sets all three flags; the flags are cleared first so each row is
        // checked on its own.
        foreach (int row in new[] { 7, 8, 9 })
        {
            d.isDoubleCoin = d._isDoubleStar = d._isCollector = false;
            Paid(() => BuyRow(row));
            Assert.True(d.isDoubleCoin && d._isDoubleStar && d._isCollector, row.ToString());
        }
        // Row 10 makes the player premium and its price label reads OWNED; none of these buys
        // marks the weekly sale as bought.
        Paid(() => BuyRow(10));
        Assert.True(d.isPremium);
        Assert.Equal("OWNED", HudStore.Instance._strPrice[10].text);
        Assert.False(LoadingMini.Instance._isShow);
        Assert.False(d._weeklyEvent._bough);
    }

    [Fact]
    public void TheCoinPopupSuggestsTheFirstPackCoveringTheShortfall()
    {
        Game.Load();
        // Worked numbers: with 500 coins, needing 1700 leaves 1200 short, and the dialog offers
        // pack 1 (1,200 for $1.99). Needing 600 leaves 100 short, which gives pack 0. Needing
        // 99999 gives pack 3.
        SaveGame._this.dataSaveDetail.currentCoin = 500;
        HudController.Instance.PopupDialogCoin(1700);
        Assert.Equal(1, HudController.Instance._dialog._obj);
        Assert.Contains("Buy 1,200 for $1.99", HudController.Instance._dialog._dialogNormal._strDesc.text);
        HudController.Instance.PopupDialogCoin(600);
        Assert.Equal(0, HudController.Instance._dialog._obj);
        HudController.Instance.PopupDialogCoin(99999);
        Assert.Equal(3, HudController.Instance._dialog._obj);
    }

    [Fact]
    public void ARunningOfferOpensAgainFromTheMenuAndTheShop()
    {
        Game.Load(null, save =>
        {
            save.StateTutorial = SaveGame.StateTutorial.Complete;
            save._retentionFlow._state = SaveGame.RetensionFlow.Status.ACTIVE;
            save._retentionFlow._typePromo = PromotionConfig.Promotion.Remove_Ads;
            save._dailyFlow._typePromo = PromotionConfig.Promotion.Head_Start;
            // Both flows end an hour from now, so they are still running when the menu starts.
            save._retentionFlow._timeEnd = save._dailyFlow._timeEnd = DateTime.Now.AddHours(1);
        });
        Player.Run(1);
        // The retention widget reopens its Remove_Ads offer; No closes the dialog before the shop
        // is opened.
        HudController.Instance._hudRetentionFlow.OnButtonClick();
        Player.Run(1);
        Assert.True(HudController.Instance._dialog.gameObject.activeSelf);
        Assert.Equal(PromotionConfig.Promotion.Remove_Ads, HudController.Instance._dialog._dialogOffer._typePromo);
        HudController.Instance._dialog.OnButtonNo();
        Player.Run(1);

        OpenShop();
        HudShopNew.Instance.OnButtonPromos();
        // Promos button 1 opens the daily flow's Head_Start offer.
        HudPromos.Instance.OnButtonPromo(1);
        Player.Run(1);
        Assert.True(HudController.Instance._dialog.gameObject.activeSelf);
        Assert.Equal(PromotionConfig.Promotion.Head_Start, HudController.Instance._dialog._dialogOffer._typePromo);
    }

    [Fact]
    public void AStorePurchaseFromTheWeeklySaleBuysTheSale()
    {
        Game.Load(null, save => { save.StateTutorial = SaveGame.StateTutorial.Complete; save._weeklyEvent._timeEnd = DateTime.Now.AddHours(1); });
        Player.Run(1);
        // The weekly widget jumps to the shop. Row 4 counts as buying the sale only when paid, and
        // reopening the shop afterwards leaves formSaveOff false.
        HudController.Instance._hudWeeklySaveOff.OnButtonClick();
        Player.Run(1.2f);
        Assert.Equal(HudController.ScreenStatus._SHOP, HudController.Instance.GetLastScreenStatus());
        BuyRow(4);
        Assert.False(SaveGame._this.dataSaveDetail._weeklyEvent._bough);
        Paid(() => BuyRow(4));
        Assert.True(SaveGame._this.dataSaveDetail._weeklyEvent._bough);

        OpenShop();
        Assert.False(HudController.Instance.formSaveOff);
    }

    /// <summary>
    /// Sets the promotion type HudController reads, then opens the promotion dialog and confirms it
    /// with payment allowed.
    /// </summary>
    static void BuyOffer(PromotionConfig.Promotion type)
    {
        HudController.Instance._typePromo = type;
        Paid(() => Yes(() => HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, "", "", null, null, false, false)));
    }

    [Fact]
    public void OffersGrantTheirRewardsOnlyWhenPaid()
    {
        Game.Load();
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        HudController.Instance._typePromo = PromotionConfig.Promotion.Best_Seller;
        // The same dialog confirmed without payment grants nothing and does not mark a paying
        // user.
        Yes(() => HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, "", "", null, null, false, false));
        Assert.Equal(0, d.currentCoin);
        Assert.False(d.isPayingUser);

        // Best_Seller gives 5000 coins, 50 stars, 3 active coins and character 5, and the player
        // becomes paying.
        BuyOffer(PromotionConfig.Promotion.Best_Seller);
        Assert.Equal(5000, d.currentCoin);
        Assert.Equal(50, d._star);
        Assert.Equal(3, d._numActiveCoin);
        Assert.Equal(SaveGame.CharacterState.bough, d.listCharacterShop[5].state);
        Assert.True(d.isPayingUser);

        // Head_Start adds 5 head starts and 1000 coins (5000 to 6000).
        BuyOffer(PromotionConfig.Promotion.Head_Start);
        Assert.Equal(5, d._numHeadStart);
        Assert.Equal(6000, d.currentCoin);

        BuyOffer(PromotionConfig.Promotion.Remove_Ads);
        Assert.True(d.isPremium);
        Assert.Equal(SaveGame.RetensionFlow.Status.BOUGHT, d._retentionFlow._state);

        // The retention state is set back to ACTIVE so the check shows that Collector_Pack itself
        // moves it to BOUGHT.
        d._retentionFlow._state = SaveGame.RetensionFlow.Status.ACTIVE;
        BuyOffer(PromotionConfig.Promotion.Collector_Pack);
        Assert.True(d._isCollector);
        Assert.Equal(SaveGame.RetensionFlow.Status.BOUGHT, d._retentionFlow._state);
    }

    [Fact]
    public void TheRetentionOfferAppearsAfterTheSetNumberOfPlays()
    {
        // After the game with 3 plays, no retention promotion is chosen and the login dialog is
        // the one shown.
        Game.Load(null, save => { save.StateTutorial = SaveGame.StateTutorial.Complete; save._countPlay = 3; save._dailyReward._nextTime = DateTime.Now.AddDays(1); });
        HudController.Instance.InHudAfterGame();
        Player.Run(3);
        Assert.Equal(PromotionConfig.Promotion.None, SaveGame._this.dataSaveDetail._retentionFlow._typePromo);
        // A player not logged in is asked to, once a session.
        Assert.Equal(Dialog.TypeDialog.Login_FB, HudController.Instance._dialog._type);
        Player.PressKey(KeyCode.Escape);
        Player.Run(1);

        // The fourth play starts the retention flow with Collector_Pack, opens its offer and shows
        // its countdown; the countdown text is checked by prefix because its seconds keep ticking.
        SaveGame._this.dataSaveDetail._countPlay = 4;
        HudController.Instance.InHudAfterGame();
        Player.Run(3);
        Assert.Equal(PromotionConfig.Promotion.Collector_Pack, SaveGame._this.dataSaveDetail._retentionFlow._typePromo);
        Assert.Equal(Dialog.TypeDialog.Promotion, HudController.Instance._dialog._type);
        Assert.True(HudController.Instance._dialog.gameObject.activeSelf);
        Assert.Equal(PromotionConfig.Promotion.Collector_Pack, HudController.Instance._hudRetentionFlow._typePromo);
        Assert.StartsWith("47:59:", HudController.Instance._hudRetentionFlow._strTime.text);
    }

    [Fact]
    public void APromotionCountdownClosesItsFlow()
    {
        Game.Load(null, save =>
        {
            save.StateTutorial = SaveGame.StateTutorial.Complete;
            save._retentionFlow._state = SaveGame.RetensionFlow.Status.ACTIVE;
            save._retentionFlow._typePromo = PromotionConfig.Promotion.Remove_Ads;
            save._retentionFlow._timeEnd = DateTime.Now.AddHours(1);
        });
        Player.Run(1);
        Assert.NotNull(HudController.Instance._hudRetentionFlow);

        // Setting Remove_Ads to end one second ago makes the next countdown update close the
        // retention flow and remove its widget.
        GameManagerConrol.Instance.AddTimePromo(PromotionConfig.Promotion.Remove_Ads, DateTime.Now.AddSeconds(-1));
        Player.Run(1.5f);

        Assert.Equal(SaveGame.RetensionFlow.Status.CLOSE, SaveGame._this.dataSaveDetail._retentionFlow._state);
        Assert.Null(HudController.Instance._hudRetentionFlow);
    }
}
