/*
 * Fills the promotion dialog: Init records the offer, builds the description and sets the
 * countdown from GameManagerConrol's time for that offer. The description starts as the offer's
 * enum name, upper-cased with underscores turned to spaces, but is replaced by one line per main
 * reward when RewardDesign has rewards for it. The store's localized price is appended when
 * product metadata for the offer's store ID is found.
 */
using System;
using Pine.Unity;
using UnityEngine.UI;

/// <summary>
/// Dialog panel showing a timed promotion offer: its rewards, its price and its countdown.
/// </summary>
public class DialogOffer : DialogInterface
{
    public PromotionConfig.Promotion _typePromo;
    public int _indexBonus;
    public Text _strTime;

    public void Init(PromotionConfig.Promotion type)
    {
        _typePromo = type;
        _indexBonus = 1;
        string desc = GetNamePromotion(type);
        RewardDesign.PromoReward reward = RewardDesign.GetPromoReward(type);
        if (reward != null)
        {
            desc = "";
            foreach (RewardDesign.Reward item in reward._main)
            {
                // The n0 format groups thousands and drops decimals under the current culture,
                // e.g. 2500 shows as 2,500 in an English culture.
                desc += "+" + item._value.ToString("n0") + " " + item._type + "\n";
            }
        }
        var product = IAPPurchasing._this.GetProductMetaData(PromotionConfig.Instance._promotionDetail[(int)type]._storeID);
        if (product != null)
        {
            desc += " " + IAPPurchasing._this.GetLocalizedPriceString(product);
        }
        _strDesc.text = desc;
        UpdateTimeCoolDown(GameManagerConrol.Instance.GetTimeSpan(type));
    }

    public string GetNamePromotion(PromotionConfig.Promotion type)
    {
        return type.ToString().Replace('_', ' ').ToUpper();
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        _strTime.text = Pine.Util.StaticFunction.FormatTimeLeft(time);
    }
}
