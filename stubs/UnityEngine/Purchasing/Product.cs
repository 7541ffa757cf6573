// Stand-in for Unity IAP's UnityEngine.Purchasing.Product (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public bool hasReceipt { get; internal set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            // This is always true here, while Unity IAP sets it from the product data the store
            // returns.
            availableToPurchase = true;
        }
    }
}
