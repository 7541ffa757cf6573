// Stand-in for Unity's UnityEngine.Application and NetworkReachability (values from Player).
namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    /// The running app as an Android player.
    public static class Application
    {
        public static string persistentDataPath { get { return Player.PersistentDataPath; } }

        public static NetworkReachability internetReachability
        {
            get { return Player.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string identifier { get { return "com.example.game"; } }

        public static void OpenURL(string url) { Player.LastOpenedUrl = url; }

        public static void Quit() { Player.Quit(); }
    }
}
