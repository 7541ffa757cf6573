using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Side-panel button of the daily reward: "COLLECT" when ready, else the time left. It opens the
/// daily reward view.
/// </summary>
public class HudDailyRewardCollect : MonoBehaviour
{
    public Text _strTime;

    public void Init(bool effectMove)
    {
        ConfigValue();
        StartCoroutine(DoneAppear());
    }

    /// <summary>Shown from the pop-up queue, it lets the queue go on a frame later, once the queue has marked it as showing.</summary>
    IEnumerator DoneAppear()
    {
        yield return null;
        if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Daily_Reaward)
        {
            HudController.Instance.SetDoneAppear();
        }
    }

    public void ConfigValue()
    {
        SaveGame.DailyReward daily = SaveGame._this.dataSaveDetail._dailyReward;
        UpdateTimeCoolDown(daily._state == SaveGame.DailyReward.State._ACTIVE ? TimeSpan.Zero : daily._nextTime - DateTime.Now);
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        _strTime.text = time.TotalSeconds <= 0 ? "COLLECT" : Pine.Util.StaticFunction.FormatTime(time);
    }

    public void OnButtonClick()
    {
        if (HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            HudController.Instance.LoadDailyInfo(0);
        }
    }
}
