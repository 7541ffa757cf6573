// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductDefinition (billing stand-in, not the real store).
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }
}
