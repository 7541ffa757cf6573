/*
 * Maps each game event to one FirebaseAnalytics.LogEvent call, with no state and no order needed
 * between calls. Most methods send a fixed event name with at most one named parameter: ints go as
 * numbers, strings as given and enum values by their ToString name. Two methods instead build the
 * event name from their argument, so each promotion type and each character index is logged as a
 * separate event.
 */
using Firebase.Analytics;

/// <summary>
/// The game's analytics events, each sent to Firebase Analytics.
/// </summary>
public static class Firebase_Analytics
{
    public static void Analytics_game_ratingit(int stars)
    {
        FirebaseAnalytics.LogEvent("game_ratingit", "stars", stars);
    }

    public static void Analytics_Promotion_Performance(PromotionConfig.Promotion type, string action)
    {
        // Concatenating type calls its ToString, so a member named X is logged as the event
        // promotion_performance_X, with action as its only parameter.
        FirebaseAnalytics.LogEvent("promotion_performance_" + type, "action", action);
    }

    public static void Analytics_Promotion_Revenue(PromotionConfig.Promotion type)
    {
        FirebaseAnalytics.LogEvent("promotion_revenue", "promotion", type.ToString());
    }

    public static void Analytics_spend_star_character_skin(int indexChar, int skin)
    {
        // Character and skin go as one string parameter: character 3 with skin 2 is logged as
        // "3_2".
        FirebaseAnalytics.LogEvent("spend_star_character_skin", "character", indexChar + "_" + skin);
    }

    public static void Analytics_spend_coin_multi_shard_character(int indexChar, int numberOfShard)
    {
        // Character 4 buying 10 shards logs the event spend_coin_multi_shard_character_4 with the
        // number 10 as shard.
        FirebaseAnalytics.LogEvent("spend_coin_multi_shard_character_" + indexChar, "shard", numberOfShard);
    }

    public static void Analytics_spend_star_pet(int indexPet)
    {
        FirebaseAnalytics.LogEvent("spend_star_pet", "pet", indexPet);
    }

    public static void Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems item)
    {
        FirebaseAnalytics.LogEvent("spend_star_buy_power_up", "item", item.ToString());
    }

    public static void Analytics_spend_star_world(TextureManager.WorldMap world)
    {
        FirebaseAnalytics.LogEvent("spend_star_world", "world", world.ToString());
    }

    public static void Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems item)
    {
        FirebaseAnalytics.LogEvent("spend_coin_upgrade_power_up", "item", item.ToString());
    }

    public static void Analytics_Facebook(string state)
    {
        FirebaseAnalytics.LogEvent("facebook", "state", state);
    }

    public static void Analytics_Init_Game_State(int state)
    {
        FirebaseAnalytics.LogEvent("init_game_state", "state", state);
    }

    public static void Analytics_Firebase_Authentication(string state)
    {
        FirebaseAnalytics.LogEvent("firebase_authentication", "state", state);
    }

    public static void Analytics_Firebase_Database_GetME(string state)
    {
        FirebaseAnalytics.LogEvent("firebase_database_getme", "state", state);
    }

    public static void Analytics_free_start()
    {
        // Events with no parameter send only their name.
        FirebaseAnalytics.LogEvent("free_start");
    }

    public static void Analytics_star_start()
    {
        FirebaseAnalytics.LogEvent("star_start");
    }

    public static void Analytics_spend_star_skip_event()
    {
        FirebaseAnalytics.LogEvent("spend_star_skip_event");
    }

    public static void Analytics_Play_Performance_Event(string mode)
    {
        FirebaseAnalytics.LogEvent("play_performance_event", "mode", mode);
    }

    public static void Analytics_Play_Performance_Normal(TextureManager.WorldMap world)
    {
        FirebaseAnalytics.LogEvent("play_performance_normal", "world", world.ToString());
    }
}
