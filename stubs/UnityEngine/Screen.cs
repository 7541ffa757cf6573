// Stand-in for Unity's UnityEngine.Screen and SleepTimeout (size from Player).
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return Player.ScreenWidth; } }

        public static int height { get { return Player.ScreenHeight; } }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
