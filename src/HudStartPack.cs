using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Side-panel button of a timed starter offer; one prefab type serves the daily flow (isDaily true)
/// and the retention flow (false).
/// </summary>
public class HudStartPack : MonoBehaviour
{
    public PromotionConfig.Promotion _typePromo;
    public Text _strTime;

    public void Init(bool loadAsync, bool isDaily)
    {
        ConfigValue(isDaily);
    }

    public void ConfigValue(bool isDaily)
    {
        if (isDaily)
        {
            _typePromo = SaveGame._this.dataSaveDetail._dailyFlow._typePromo;
            UpdateTimeCoolDown(SaveGame._this.dataSaveDetail._dailyFlow._timeEnd - DateTime.Now);
        }
        else
        {
            _typePromo = SaveGame._this.dataSaveDetail._retentionFlow._typePromo;
            UpdateTimeCoolDown(SaveGame._this.dataSaveDetail._retentionFlow._timeEnd - DateTime.Now);
        }
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        _strTime.text = Pine.Util.StaticFunction.FormatTimeLeft(time);
    }

    /// <summary>Opens the offer's dialog again.</summary>
    public void OnButtonClick()
    {
        if (HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            CharacterSoundPlay._this.PlaySoundButton();
            HudController.Instance._typePromo = _typePromo;
            HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
        }
    }
}
