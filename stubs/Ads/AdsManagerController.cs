// Stand-in for the ad service's AdsManagerController (no real ads: inventory only when VideoReady/PopupReady are set).
using System;
using UnityEngine;

public class AdsManagerController : MonoBehaviour
{
    public static AdsManagerController Instance;

    public static bool VideoReady;
    public static bool PopupReady;

    public AdmobController _admobController = new AdmobController();

    private void Awake()
    {
        Instance = this;
    }

    public bool HasVideoAds()
    {
        return VideoReady;
    }

    public bool IsHaveAdsPopup()
    {
        return PopupReady;
    }

    public void LoadAdsPopup()
    {
    }

    public void ShowAdsPopup(Action onComplete, Action onFail, Action onClose)
    {
        Action answer = PopupReady ? onComplete : onFail;
        if (answer != null)
        {
            answer();
        }
    }

    public void LoadVideoAds(Action onTimeout, Action<float, bool> onReward, Action onFail, Action onOpen, Action onClose)
    {
        _admobController._isCloseAds = false;
        if (VideoReady)
        {
            if (onReward != null)
            {
                onReward(1, true);
            }
        }
        else if (onFail != null)
        {
            onFail();
        }
        _admobController._isCloseAds = true;
    }

    public bool IsCloseAds()
    {
        return _admobController._isCloseAds;
    }
}

/// The AdMob wrapper held by AdsManagerController.
[Serializable]
public class AdmobController
{
    public bool _isCloseAds;

    public void LoadAdsVideoReward()
    {
    }
}
