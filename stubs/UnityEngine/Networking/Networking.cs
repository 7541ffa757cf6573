// Stand-in for Unity's UnityEngine.Networking namespace (engine runtime replacement, not the real engine): only imported, so only the namespace exists.
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace
    {
    }
}
