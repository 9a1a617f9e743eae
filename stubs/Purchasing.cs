// Stand-in for Unity IAP (UnityEngine.Purchasing, a billing service, not rebuilt): a stand-in store written for this project; only the members the game's code calls.
// Initialize succeeds at once and lists the products added. Every purchase is answered unpaid (OnPurchaseFailed, PaymentDeclined);
// only a test's own call to UnityPurchasing.ApproveNextPurchaseInTest() makes the next single purchase go to ProcessPurchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum AndroidStore { GooglePlay }
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance(AndroidStore store) { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped here; Unity IAP keeps it in the product's definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly string storeSpecificId;

        public ProductDefinition(string id) { this.id = storeSpecificId = id; }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly bool availableToPurchase;

        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        public readonly Product[] all;

        public ProductCollection(Product[] all) { this.all = all; }

        public Product WithID(string id)
        {
            foreach (var p in all)
                if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public static class UnityPurchasing
    {
        static bool approveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            // Each product is marked available to purchase without asking any store, and carries
            // no price or other metadata, unlike the products Unity IAP reports.
            foreach (var d in builder.products) products.Add(new Product(d, true));
            // OnInitialized runs inside Initialize, before it returns; in Unity IAP the listener
            // hears back later, once the store has answered.
            listener.OnInitialized(new Store(listener, new ProductCollection(products.ToArray())), new Extensions());
        }

        // Host/test only: the next single purchase is approved instead of declined.
        public static void ApproveNextPurchaseInTest() { approveNext = true; }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (approveNext)
                {
                    approveNext = false;
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Debug.Log("Store stand-in: no billing here, purchase declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
