// Stand-in for the ad service's WeldenexAdsController (only its AdsInfo data shape is used by the game).
using System;

public class WeldenexAdsController
{
    [Serializable]
    public class AdsInfo
    {
        public string icon;
    }
}
