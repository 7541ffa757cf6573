/// <summary>
/// Rewards of the promotion packs and the power-up names used by analytics.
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

    public static int GetMainValueRewardPromo(PromotionConfig.Promotion type, int index, ref RewardPromo rewardType)
    {
        return 0;
    }

    public static int GetBonusValueRewardPromo(PromotionConfig.Promotion type, int index, ref RewardPromo rewardType)
    {
        return 0;
    }
}
