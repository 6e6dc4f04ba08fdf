// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): products, the purchase button and the
// listener that receives restored products. The store answers unpaid; only a test's own call sets
// Store.Paid or adds to Store.Owned.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public static class Store
    {
        public static bool Paid;
        public static List<string> Owned = new List<string>();
    }

    /// <summary>
    /// Buys its product from the store when its button is pressed.
    /// </summary>
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public Action<Product> onPurchaseComplete;
        public Action<Product> onPurchaseFailed;

        public void Purchase()
        {
            Product product = new Product { definition = new ProductDefinition { id = productId } };
            Debug.Log("store: purchase " + productId + (Store.Paid ? " paid" : " failed"));
            if (Store.Paid)
            {
                onPurchaseComplete?.Invoke(product);
            }
            else
            {
                onPurchaseFailed?.Invoke(product);
            }
        }
    }

    /// <summary>
    /// Hands each owned product to onPurchaseComplete when the store restores, on enable.
    /// </summary>
    public class IAPListener : MonoBehaviour
    {
        public Action<Product> onPurchaseComplete;

        private void OnEnable()
        {
            foreach (string id in Store.Owned)
            {
                Debug.Log("store: restored " + id);
                onPurchaseComplete?.Invoke(new Product { definition = new ProductDefinition { id = id } });
            }
        }
    }
}
