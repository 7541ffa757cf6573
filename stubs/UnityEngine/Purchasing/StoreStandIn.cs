// Stand-in for the Unity IAP store (billing stand-in, not a real store): registers products and answers every purchase unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        private static List<Product> _products = new List<Product>();

        public static bool IsInitialized { get; private set; }

        // Set only by a test's own call. While false (the default) every purchase fails with PaymentDeclined.
        public static bool TestPaymentSucceeds { get; set; }

        // Registers the products in order; the n-th one (from 0) is priced "$n.99" in USD.
        public static void Initialize(IEnumerable<ProductDefinition> products)
        {
            _products = new List<Product>();
            foreach (ProductDefinition definition in products)
            {
                decimal price = _products.Count + 0.99m;
                string priceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _products.Add(new Product(definition, new ProductMetadata(priceString)));
            }
            IsInitialized = true;
        }

        // Null when not initialized or the id is unknown.
        public static Product WithID(string id)
        {
            return _products.Find(p => p.definition.id == id);
        }

        // Answers synchronously. Granting is left to the caller's onPurchased.
        public static void InitiatePurchase(string id, Action<Product> onPurchased, Action<Product, PurchaseFailureReason> onFailed)
        {
            Product product = WithID(id);
            if (!IsInitialized)
            {
                onFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }
            else if (product == null || !product.availableToPurchase)
            {
                onFailed(product, PurchaseFailureReason.ProductUnavailable);
            }
            else if (!TestPaymentSucceeds)
            {
                onFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            else
            {
                if (product.definition.type != ProductType.Consumable)
                    product.hasReceipt = true;
                onPurchased(product);
            }
        }
    }
}
