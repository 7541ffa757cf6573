using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Widget of the day-14 VIP reward: "CLAIM" when ready, else the time left. Claimed once.
/// </summary>
public class VipDay14 : MonoBehaviour
{
    public Text _strTime;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
        if (active)
        {
            Config();
        }
    }

    public void Config()
    {
        if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 == SaveGame.DailyReward.State._ACTIVE)
        {
            _strTime.text = "CLAIM";
        }
        else
        {
            UpdateTime(SaveGame._this.dataSaveDetail._dailyReward._nextTimeVip - DateTime.Now);
        }
    }

    public void UpdateTime(TimeSpan time)
    {
        if (time.TotalSeconds <= 0)
        {
            _strTime.text = "CLAIM";
            return;
        }
        _strTime.text = Pine.Util.StaticFunction.FormatTime(time);
    }

    public void OnButtonClick()
    {
        if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 == SaveGame.DailyReward.State._ACTIVE && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            SaveGame._this.dataSaveDetail._dailyReward._stateVip14 = SaveGame.DailyReward.State._LOCK;
            SaveGame._this.DataSave();
            SetActive(false);
            HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Vip, 0);
        }
    }
}
