using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Side-panel button of the weekly sale with the time left. Its countdown runs on HudController,
/// which stops it before destroying this panel.
/// </summary>
public class HudWeeklySaveOff : MonoBehaviour
{
    public Text _strTime;
    public Coroutine _coroutine;

    public void Init(bool loadAsync)
    {
        ConfigValue();
        if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Save_Off)
        {
            HudController.Instance.SetDoneAppear();
        }
    }

    public void ConfigValue()
    {
        if (_coroutine != null)
        {
            HudController.Instance.StopCoroutine(_coroutine);
        }
        _coroutine = HudController.Instance.StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        while (this != null)
        {
            _strTime.text = Pine.Util.StaticFunction.FormatTimeLeft(SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>Opens the shop's store for the sale: a store purchase made before leaving the shop buys it.</summary>
    public void OnButtonClick()
    {
        if (HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            HudController.Instance.formSaveOff = true;
            if (HudMainMenu.Instance._oldButton == HudMainMenu.TypeButton.BT_Shop)
            {
                HudShopNew.Instance.OnButtonStore();
            }
            else
            {
                HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Shop);
            }
        }
    }
}
