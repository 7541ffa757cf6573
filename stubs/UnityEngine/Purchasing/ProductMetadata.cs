// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductMetadata (billing stand-in): invented store prices.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string priceString)
        {
            localizedPriceString = priceString;
        }
    }
}
