// Stand-in for Unity IAP (a billing service): the store initialises with the catalogue the host
// gives (`store ID=PRICE ...`; without one it fails to initialise) and every purchase it is asked
// for fails as unpaid.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable, NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
        public decimal localizedPrice;
    }

    public class Product
    {
        public string id;
        public ProductType type;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase;
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Product WithID(string id);
        void InitiatePurchase(Product product);
    }

    public class ConfigurationBuilder
    {
        internal List<Product> products = new List<Product>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The store's catalogue: each product id with its price in dollars.
        /// </summary>
        public static Dictionary<string, decimal> catalogue = new Dictionary<string, decimal>();

        /// <summary>
        /// Unity IAP answers the listener later, asynchronously, and keeps retrying in the
        /// background while the network is down; this stub calls the listener before Initialize
        /// returns and reports PurchasingUnavailable at once when the device is offline.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (catalogue.Count == 0 || Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Store: initialisation failed");
                listener.OnInitializeFailed(catalogue.Count == 0 ? InitializationFailureReason.NoProductsAvailable : InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            foreach (Product product in builder.products)
            {
                decimal price;
                if (catalogue.TryGetValue(product.id, out price))
                {
                    product.availableToPurchase = true;
                    product.metadata.localizedPrice = price;
                    // The price string here is always dollars with two decimals in the invariant
                    // culture, whereas the real store fills in the price as the platform's store
                    // localises it.
                    product.metadata.localizedPriceString = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
                }
            }
            Debug.Log("Store: initialised with " + catalogue.Count + " products");
            listener.OnInitialized(new Controller(listener, builder.products));
        }

        private class Controller : IStoreController
        {
            private readonly IStoreListener listener;
            private readonly List<Product> products;

            public Controller(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = products;
            }

            public Product WithID(string id)
            {
                return products.Find(p => p.id == id);
            }

            /// <summary>
            /// No payment can be made here: the purchase fails as unpaid.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: purchase of " + product.id + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
