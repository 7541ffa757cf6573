using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel listing the running promotion offers with their countdowns.
/// </summary>
public class HudPromos : MonoBehaviour
{
    [Serializable]
    public class Promo
    {
        public PromotionConfig.Promotion _typePromo;
        public Text _strTime;

        public void UpdateTimeCoolDown(TimeSpan time)
        {
            if (time.TotalSeconds < 0)
            {
                time = TimeSpan.Zero;
            }
            _strTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }

    public static HudPromos Instance;

    public List<Promo> _listPromo = new List<Promo>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
    }
}
