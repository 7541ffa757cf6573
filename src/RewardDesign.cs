/*
 * Looks up the main and bonus rewards of a promotion pack. The JSON asset is read the first time
 * any lookup runs, and the parsed array is kept for the rest of the session.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Rewards of the promotion packs (read from Data/RewardPromo, rewards numbered from 1) and the
/// power-up names used by analytics.
/// </summary>
public static class RewardDesign
{
    public enum RewardPromo
    {
        Coin,
        Star,
        Slo_mo,
        Coin_magnet,
        Head_start,
        Score_doubler,
        Coin_tripler,
        Star_doubler
    }

    public enum PowerItems
    {
        Slo_Mo,
        Coin_Magnet,
        Double_Score,
        Head_Start,
        Star_Magnet
    }

    [Serializable]
    public class Reward
    {
        public RewardPromo _type;
        public int _value;
    }

    [Serializable]
    public class PromoReward
    {
        public PromotionConfig.Promotion _type;
        public Reward[] _main;
        public Reward[] _bonus;
    }

    static PromoReward[] _promoReward;

    public static int GetMainValueRewardPromo(PromotionConfig.Promotion type, int index, ref RewardPromo rewardType)
    {
        PromoReward promo = GetPromoReward(type);
        // A pack missing from the data gives 0 and leaves rewardType as the caller passed it.
        return promo == null ? 0 : GetValue(promo._main, index, ref rewardType);
    }

    public static int GetBonusValueRewardPromo(PromotionConfig.Promotion type, int index, ref RewardPromo rewardType)
    {
        PromoReward promo = GetPromoReward(type);
        return promo == null ? 0 : GetValue(promo._bonus, index, ref rewardType);
    }

    public static PromoReward GetPromoReward(PromotionConfig.Promotion type)
    {
        if (_promoReward == null)
        {
            _promoReward = JsonConvert.DeserializeObject<PromoReward[]>(Resources.Load<TextAsset>("Data/RewardPromo").text);
        }
        // Array.Find returns the first pack of that type, or null when there is none.
        return Array.Find(_promoReward, p => p._type == type);
    }

    static int GetValue(Reward[] rewards, int index, ref RewardPromo rewardType)
    {
        // Indexes are 1-based: index 1 reads rewards[0]. Index 0, negatives and anything past the
        // length give 0 and leave rewardType unchanged; for example, index 4 of a three-entry
        // list.
        if (index < 1 || index > rewards.Length)
        {
            return 0;
        }
        rewardType = rewards[index - 1]._type;
        return rewards[index - 1]._value;
    }
}
