/*
 * Collects product definitions by store id, hands them to the store in one initialization, and
 * wraps each purchase so that success marks the save as a paying user before the caller's callback
 * runs. A product is registered only if AddProduct runs before InitializeProductPurchasing.
 * GetProductMetaData returns null until the store reports it is initialized, so price lookups have
 * to check for that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Pine.Unity
{
    /// <summary>
    /// The game's in-app purchases over the store: products registered at start, purchases forwarded to callbacks.
    /// </summary>
    public class IAPPurchasing : MonoBehaviour
    {
        public static IAPPurchasing _this;

        List<ProductDefinition> _listProduct = new List<ProductDefinition>();

        void Awake()
        {
            _this = this;
        }

        /// <summary>
        /// A store id already in the list is skipped, so the first product type given for an id is
        /// the one kept.
        /// </summary>
        public void AddProduct(string storeId, ProductType type, IDs ids)
        {
            for (int i = 0; i < _listProduct.Count; i++)
            {
                if (_listProduct[i].id == storeId)
                {
                    return;
                }
            }
            _listProduct.Add(new ProductDefinition(storeId, type));
        }

        public void InitializeProductPurchasing()
        {
            StoreStandIn.Initialize(_listProduct);
            Debug.Log("IAP initialized with " + _listProduct.Count + " products");
        }

        public void BuyProductID(string productId, Action<string> onSuccess, Action<string, string> onFail)
        {
            StoreStandIn.InitiatePurchase(productId,
                (Product product) =>
                {
                    // This is set before onSuccess runs, so IsPayingUser already reads true inside
                    // the caller's callback.
                    SaveGame._this.dataSaveDetail.isPayingUser = true;
                    Debug.Log("IAP purchase success: " + productId);
                    if (onSuccess != null)
                    {
                        onSuccess(productId);
                    }
                },
                (Product product, PurchaseFailureReason reason) =>
                {
                    Debug.Log("IAP purchase fail: " + productId + " " + reason);
                    if (onFail != null)
                    {
                        // The caller gets the failure reason as the enum's name.
                        onFail(productId, reason.ToString());
                    }
                });
        }

        public Product GetProductMetaData(string storeId)
        {
            // HudStore leaves a price text unchanged when it gets null here.
            if (!StoreStandIn.IsInitialized)
            {
                return null;
            }
            return StoreStandIn.WithID(storeId);
        }

        public string GetLocalizedPriceString(Product product)
        {
            // The product must not be null; pass only a result of GetProductMetaData that has been
            // checked.
            return product.metadata.localizedPriceString;
        }

        public bool IsPayingUser()
        {
            return SaveGame._this.dataSaveDetail.isPayingUser;
        }
    }
}
