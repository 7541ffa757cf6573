using System;
using UnityEngine.UI;

/// <summary>
/// Dialog panel showing a timed promotion offer and its countdown.
/// </summary>
public class DialogOffer : DialogInterface
{
    public PromotionConfig.Promotion _typePromo;
    public int _indexBonus;
    public Text _strTime;

    public void Init(PromotionConfig.Promotion type)
    {
        _typePromo = type;
        _indexBonus = 0;
    }

    public string GetNamePromotion(PromotionConfig.Promotion type)
    {
        return type.ToString().Replace('_', ' ').ToUpper();
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        if (time.TotalSeconds < 0)
        {
            time = TimeSpan.Zero;
        }
        _strTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }
}
