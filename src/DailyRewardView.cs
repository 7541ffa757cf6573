using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen view of the daily reward calendar: the day reached and the claim button.
/// </summary>
public class DailyRewardView : MonoBehaviour
{
    public Text _strDay;
    public Button _btClaim;

    void OnEnable()
    {
        Config();
    }

    void Config()
    {
        SaveGame.DailyReward daily = SaveGame._this.dataSaveDetail._dailyReward;
        _strDay.text = "DAY " + (daily._day + 1);
        _btClaim.interactable = daily._state == SaveGame.DailyReward.State._ACTIVE;
    }

    /// <summary>Claims today's reward, which opens in the reward pop-up.</summary>
    public void OnButtonClaim()
    {
        SaveGame.DailyReward daily = SaveGame._this.dataSaveDetail._dailyReward;
        if (daily._state != SaveGame.DailyReward.State._ACTIVE)
        {
            return;
        }
        daily.Claim();
        SaveGame._this.DataSave();
        if (HudController.Instance._hudDailyRewardCollect != null)
        {
            HudController.Instance._hudDailyRewardCollect.ConfigValue();
        }
        if (daily.IsEnableVip() && !HudController.Instance._vip14.gameObject.activeSelf)
        {
            HudController.Instance._vip14.SetActive(true);
            GameManagerConrol.Instance.StartUpdateVip14();
        }
        Config();
        HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Daily_Reward, 0);
    }

    /// <summary>Brings the menu back; its fade-in removes this view.</summary>
    public void OnButtonExit()
    {
        CameraControl._this.DisableBlurCamera();
        HudController.Instance.SetIn_Exit_Game();
        if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Claim_Reaward)
        {
            HudController.Instance.SetDoneAppear();
        }
    }
}
