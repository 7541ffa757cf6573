using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    static void Yes(Action open)
    {
        open();
        Player.Run(1);
        HudController.Instance._dialog.OnButtonYes();
        Player.Run(3);
    }

    [Fact]
    public void AStarPackIsGrantedOnlyWhenPaid()
    {
        Game.Load();
        StoreStandIn.TestPaymentSucceeds = false;
        Yes(() => HudController.Instance.PopupDialogStar(50));
        Assert.Equal(0, SaveGame._this.dataSaveDetail._star);
        Assert.False(LoadingMini.Instance._isShow);
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);

        StoreStandIn.TestPaymentSucceeds = true;
        try
        {
            Yes(() => HudController.Instance.PopupDialogStar(50));
        }
        finally
        {
            StoreStandIn.TestPaymentSucceeds = false;
        }
        Assert.Equal(80, SaveGame._this.dataSaveDetail._star);
        Assert.False(LoadingMini.Instance._isShow);
    }

    [Fact]
    public void TheCoinPopupSuggestsTheFirstPackCoveringTheShortfall()
    {
        Game.Load();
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
    public void EachShopTypeGrantsItsGoods()
    {
        Game.Load();
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        HudController.Instance.BuyIAPProduct("shop_coin_500");
        HudController.Instance.BuyIAPProduct("shop_star_10");
        Assert.Equal(500, d.currentCoin);
        Assert.Equal(10, d._star);
        foreach (string id in new[] { "shop_triple_coin", "shop_double_star", "shop_collector" })
        {
            d.isDoubleCoin = d._isDoubleStar = d._isCollector = false;
            HudController.Instance.BuyIAPProduct(id);
            Assert.True(d.isDoubleCoin && d._isDoubleStar && d._isCollector, id);
        }
        Assert.False(d.isPremium);
        HudController.Instance.BuyIAPProduct("shop_remove");
        Assert.True(d.isPremium);
        int actions = d.ActionPlay;
        HudController.Instance.BuyIAPProduct("unknown");
        Assert.Equal(500, d.currentCoin);
        Assert.Equal(actions + 1, d.ActionPlay);
    }

    static void BuyOffer(PromotionConfig.Promotion type)
    {
        HudController.Instance._typePromo = type;
        StoreStandIn.TestPaymentSucceeds = true;
        try
        {
            Yes(() => HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, "", "", null, null, false, false));
        }
        finally
        {
            StoreStandIn.TestPaymentSucceeds = false;
        }
    }

    [Fact]
    public void OffersGrantTheirRewardsOnlyWhenPaid()
    {
        Game.Load();
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        HudController.Instance._typePromo = PromotionConfig.Promotion.Best_Seller;
        Yes(() => HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, "", "", null, null, false, false));
        Assert.Equal(0, d.currentCoin);
        Assert.False(d.isPayingUser);

        BuyOffer(PromotionConfig.Promotion.Best_Seller);
        Assert.Equal(5000, d.currentCoin);
        Assert.Equal(50, d._star);
        Assert.Equal(3, d._numActiveCoin);
        Assert.Equal(SaveGame.CharacterState.bough, d.listCharacterShop[5].state);
        Assert.True(d.isPayingUser);

        BuyOffer(PromotionConfig.Promotion.Head_Start);
        Assert.Equal(5, d._numHeadStart);
        Assert.Equal(6000, d.currentCoin);

        BuyOffer(PromotionConfig.Promotion.Remove_Ads);
        Assert.True(d.isPremium);
        Assert.Equal(SaveGame.RetensionFlow.Status.BOUGHT, d._retentionFlow._state);

        d._retentionFlow._state = SaveGame.RetensionFlow.Status.ACTIVE;
        BuyOffer(PromotionConfig.Promotion.Collector_Pack);
        Assert.True(d._isCollector);
        Assert.Equal(SaveGame.RetensionFlow.Status.BOUGHT, d._retentionFlow._state);
    }

    [Fact]
    public void TheRetentionOfferAppearsAfterTheSetNumberOfPlays()
    {
        Game.Load(null, save => { save.StateTutorial = SaveGame.StateTutorial.Complete; save._countPlay = 3; save._dailyReward._nextTime = DateTime.Now.AddDays(1); });
        HudController.Instance.InHudAfterGame();
        Player.Run(3);
        Assert.Equal(PromotionConfig.Promotion.None, SaveGame._this.dataSaveDetail._retentionFlow._typePromo);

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

        GameManagerConrol.Instance.AddTimePromo(PromotionConfig.Promotion.Remove_Ads, DateTime.Now.AddSeconds(-1));
        Player.Run(1.5f);

        Assert.Equal(SaveGame.RetensionFlow.Status.CLOSE, SaveGame._this.dataSaveDetail._retentionFlow._state);
        Assert.Null(HudController.Instance._hudRetentionFlow);
    }
}
