/*
 * Shows the day-14 VIP reward from the saved daily-reward data and lets the player claim it.
 * Config turns the saved state into a time left and UpdateTime renders it. A click while the
 * reward is active locks it, saves, hides the widget and opens the VIP chest.
 */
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
        SaveGame.DailyReward daily = SaveGame._this.dataSaveDetail._dailyReward;
        // An active reward counts as zero time left, so UpdateTime shows CLAIM; otherwise the wait
        // is the saved next time minus now.
        UpdateTime(daily._stateVip14 == SaveGame.DailyReward.State._ACTIVE ? TimeSpan.Zero : daily._nextTimeVip - DateTime.Now);
    }

    public void UpdateTime(TimeSpan time)
    {
        _strTime.text = time.TotalSeconds <= 0 ? "CLAIM" : Pine.Util.StaticFunction.FormatTime(time);
    }

    public void OnButtonClick()
    {
        if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 == SaveGame.DailyReward.State._ACTIVE && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            // The state is locked and saved before the reward opens, so a second click finds it
            // not active and does nothing.
            SaveGame._this.dataSaveDetail._dailyReward._stateVip14 = SaveGame.DailyReward.State._LOCK;
            SaveGame._this.DataSave();
            SetActive(false);
            HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Vip, 0);
        }
    }
}
