using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Side-panel button of the free gift, given for a reward video: "FREE" when ready, else the time
/// left. The countdown runs on HudController, as the other side-panel slides do.
/// </summary>
public class HudFreeGift : MonoBehaviour
{
    public Text _strTime;
    Coroutine _countDown;

    public void Init(bool loadAsync)
    {
        ConfigValue();
        if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Free_Gift)
        {
            HudController.Instance.SetDoneAppear();
        }
    }

    public void ConfigValue()
    {
        if (_countDown != null)
        {
            HudController.Instance.StopCoroutine(_countDown);
            _countDown = null;
        }

        SaveGame._this.dataSaveDetail._freeGift.IsEnable();
        if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.COOL_DOWN)
        {
            _countDown = HudController.Instance.StartCoroutine(CountDown());
        }
        else
        {
            _strTime.text = "FREE";
        }
    }

    IEnumerator CountDown()
    {
        while (this != null)
        {
            TimeSpan time = SaveGame._this.dataSaveDetail._freeGift._timeNext - DateTime.Now;
            if (time.TotalSeconds <= 0)
            {
                SaveGame._this.dataSaveDetail._freeGift.IsEnable();
                _strTime.text = "FREE";
                _countDown = null;
                yield break;
            }
            _strTime.text = Pine.Util.StaticFunction.FormatTime(time);
            yield return new WaitForSeconds(1f);
        }
    }

    public void OnButtonClick()
    {
        SaveGame._this.dataSaveDetail._freeGift.IsEnable();
        if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.ACTIVE && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            HudController.Instance.ShowVideoAds(HudController.TypeAds.FreeGift);
        }
    }

    /// <summary>The video was watched: the gift opens in the reward pop-up and cools down.</summary>
    public void CompleteViewAds()
    {
        SaveGame._this.dataSaveDetail._freeGift.SetCoolDown();
        SaveGame._this.DataSave();
        ConfigValue();
        HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Free_Gift, 0);
    }

    /// <summary>No video watched: the gift stays ready.</summary>
    public void CancelViewAds()
    {
    }
}
