using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Side-panel button of the daily reward: "COLLECT" when ready, else the time left.
/// </summary>
public class HudDailyRewardCollect : MonoBehaviour
{
    public Text _strTime;

    public void Init(bool effectMove)
    {
        ConfigValue();
    }

    public void ConfigValue()
    {
        if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE)
        {
            _strTime.text = "COLLECT";
        }
        else
        {
            UpdateTimeCoolDown(SaveGame._this.dataSaveDetail._dailyReward._nextTime - DateTime.Now);
        }
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        if (time.TotalSeconds <= 0)
        {
            _strTime.text = "COLLECT";
            return;
        }
        _strTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }
}
