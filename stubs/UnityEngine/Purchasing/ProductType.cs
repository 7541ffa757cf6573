// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductType (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
