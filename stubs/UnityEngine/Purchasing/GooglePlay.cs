// Stand-in for Unity IAP's UnityEngine.Purchasing.GooglePlay (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
