// Stand-in for Unity IAP (UnityEngine.Purchasing): the store that MyIAPManager initializes, buys
// from and restores from, in the shape of Unity IAP's store listener. It is a billing service that
// takes no payment: every purchase is declined (OnPurchaseFailed, PaymentDeclined) and a restore
// restores nothing, unless a test sets UnityPurchasing.storePays. Everything answers at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        internal ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }

        public bool availableToPurchase
        {
            // This is always true, while in Unity IAP it depends on what the store returned for
            // the product.
            get { return true; }
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products;

        internal ProductCollection(List<Product> products)
        {
            _products = products;
        }

        internal IList<Product> all
        {
            get { return _products; }
        }

        public Product WithID(string id)
        {
            return _products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> _definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module is ignored here, while Unity IAP uses it to choose the store.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// For tests only: when true the store takes payment, so a purchase completes (ProcessPurchase)
        /// and a restore gives back every non-consumable product. Default false: purchases are
        /// declined and restores find nothing. Nothing in src/ or the player sets it.
        /// </summary>
        public static bool storePays = false;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new BillingStore(listener, builder._definitions);
            Debug.Log("-> Store initialized with products: "
                + string.Join(", ", builder._definitions.ConvertAll(d => d.id)));
            // OnInitializeFailed is never called here, while Unity IAP calls it, for instance when
            // no product is available.
            listener.OnInitialized(store, store);
        }
    }

    internal class BillingStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener _listener;

        private readonly ProductCollection _products;

        internal BillingStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            _listener = listener;
            _products = new ProductCollection(definitions.ConvertAll(d => new Product(d)));
        }

        public ProductCollection products
        {
            get { return _products; }
        }

        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.storePays)
            {
                Debug.Log("-> Store: payment taken for " + product.definition.id);
                // The returned result is ignored, so Pending never holds a purchase open until it
                // is confirmed, as it does in Unity IAP.
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("-> Store: payment declined for " + product.definition.id);
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T)
                return (T)(object)this;
            return default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            if (UnityPurchasing.storePays)
            {
                foreach (Product product in _products.all)
                {
                    if (product.definition.type == ProductType.NonConsumable)
                    {
                        Debug.Log("-> Store: restoring " + product.definition.id);
                        _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                }
            }
            else
            {
                Debug.Log("-> Store: no purchases to restore");
            }

            if (callback != null)
                callback(true);
        }
    }
}
