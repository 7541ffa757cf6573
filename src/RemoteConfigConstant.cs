/// <summary>
/// Remote config key names read through RemoteSettings.
/// </summary>
public static class RemoteConfigConstant
{
    public const string enable_auto_login = "enable_auto_login";
    public const string MAX_ADS_IN_DAY = "MAX_ADS_IN_DAY";
    public const string COUNT_PLAY_SHOW_PROMO_1 = "COUNT_PLAY_SHOW_PROMO_1";
    public const string COUNT_PLAY_SHOW_PROMO_2 = "COUNT_PLAY_SHOW_PROMO_2";
    // The week's event from the server: a SaveGame.SpecialEventRemoteConfig as JSON; none means the local event.
    public const string SPECIAL_EVENT = "SPECIAL_EVENT";
}
