// Stand-in for Unity IAP's UnityEngine.Purchasing.AppleAppStore (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }
}
