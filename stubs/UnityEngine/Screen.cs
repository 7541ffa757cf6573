// Stand-in for Unity's UnityEngine.Screen (size from Player).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return Player.ScreenWidth; } }

        public static int height { get { return Player.ScreenHeight; } }
    }
}
