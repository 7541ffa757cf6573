/*
 * Loads the promotion list from the JSON text asset Data/PromotionConfig when the component wakes,
 * and publishes the component as Instance. Each entry pairs a Promotion with its store, Apple and
 * Google product ids.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The promotion packs sold in offers, one detail per Promotion (index = enum value), read from Data/PromotionConfig.
/// </summary>
public class PromotionConfig : MonoBehaviour
{
    public enum Promotion
    {
        Coin_Tripler,
        Star_Doubler,
        Head_Start,
        Score_Doubler,
        Best_Seller,
        Remove_Ads,
        Collector_Pack,
        Collector_Nor,
        Remove_Ads_Nor,
        None
    }

    [Serializable]
    public class PromotionDetail
    {
        public Promotion _type;
        public string _storeID;
        public string _appleID;
        public string _googleID;
    }

    public static PromotionConfig Instance;

    public PromotionDetail[] _promotionDetail;

    void Awake()
    {
        Instance = this;
        LoadData();
    }

    public void LoadData()
    {
        TextAsset data = Resources.Load<TextAsset>("Data/PromotionConfig");
        // Each call replaces the whole array, so a second LoadData reads the asset again.
        _promotionDetail = JsonConvert.DeserializeObject<PromotionDetail[]>(data.text);
    }
}
