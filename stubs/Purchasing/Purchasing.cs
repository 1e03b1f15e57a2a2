// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing store that answers unpaid. Initialize
// reports the configured products at once (placeholder price string), InitiatePurchase reports
// OnPurchaseFailed(PaymentDeclined) unless a test has set StandInStore.PayForTests, in which case
// it calls ProcessPurchase; restoring reports success and restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        // Only tests set this; no start, setting or scene may.
        public static bool PayForTests;

        // The compiler drops "= false" initializers, so a re-run of the type initializer resets it here.
        static StandInStore() { PayForTests = false; }
    }

    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }
    public enum PurchaseFailureReason { PaymentDeclined, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Every product gets this same string, while Unity IAP fills in the price the store
        /// reports, localized for the user.
        /// </summary>
        public string localizedPriceString = "0.99 (stand-in)";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        /// <summary>
        /// This is always true here, while in Unity IAP it reflects whether the store offers the
        /// product.
        /// </summary>
        public bool availableToPurchase = true;
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        public Product[] all;
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInController c = new StandInController(listener, builder.products.ConvertAll(d => new Product(d)).ToArray());
            Debug.Log("Purchasing stand-in: initialized with " + c.products.all.Length + " products");
            // This is called before Initialize returns, unlike Unity IAP, which reports
            // initialization only after the store has answered.
            listener.OnInitialized(c, c);
        }
    }

    class StandInController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        IStoreListener listener;
        public ProductCollection products { get; private set; }

        public StandInController(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }

        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

        public void InitiatePurchase(Product product)
        {
            if (product == null) { Debug.Log("Purchasing stand-in: unknown product"); return; }
            if (StandInStore.PayForTests) {
                Debug.Log("Purchasing stand-in: " + product.definition.id + " paid (test switch)");
                // The returned Pending or Complete is ignored here, while Unity IAP keeps a
                // Pending purchase and delivers it again until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            } else {
                Debug.Log("Purchasing stand-in: " + product.definition.id + " declined (unpaid)");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Purchasing stand-in: restore, nothing to restore");
            callback(true);
        }
    }
}
