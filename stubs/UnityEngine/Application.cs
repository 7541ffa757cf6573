// Stand-in for Unity's UnityEngine.Application, NetworkReachability and RuntimePlatform (values from Player).
namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    /// The running app as an Android player.
    public static class Application
    {
        public static string persistentDataPath { get { return Player.PersistentDataPath; } }

        public static NetworkReachability internetReachability
        {
            get { return Player.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static string identifier { get { return "com.example.game"; } }

        public static string version { get { return "1.0"; } }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { Player.LastOpenedUrl = url; }

        public static void Quit() { Player.QuitRequested = true; }
    }
}
