// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseFailureReason (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        PaymentDeclined
    }
}
