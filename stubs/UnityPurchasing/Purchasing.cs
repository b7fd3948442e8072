// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no billing behind it. It knows the configured products,
// tells nothing of their prices, and answers every purchase unpaid unless a test first calls StandardPurchasingModule.PayFor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum Result { True, False, Unsupported }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AmazonApps { public const string Name = "AmazonAppStore"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    public static class MiniJson
    {
        public static object JsonDecode(string json) { return MiniJSON.Json.Deserialize(json); }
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
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { Dictionary<string, string> GetIntroductoryPriceDictionary(); }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores) { foreach (var store in stores) idByStore[store] = id; }
        internal string For(string store, string fallback) { return idByStore.TryGetValue(store, out var id) ? id : fallback; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return idByStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; } = string.Empty;
        public string localizedTitle { get; } = string.Empty;
        public string localizedDescription { get; } = string.Empty;
        public string isoCurrencyCode { get; } = string.Empty;
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public override string ToString() { return definition.id; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        internal const string StoreName = "fake";
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        internal static readonly List<string> paidProducts = new List<string>();

        public static StandardPurchasingModule Instance() { return instance; }

        // Test hook: the next purchase of this product is paid.
        public static void PayFor(string productId) { paidProducts.Add(productId); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs.For(StandardPurchasingModule.StoreName, id) });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls OnInitialized before returning, with one object as both controller and extension
        /// provider, and never calls OnInitializeFailed; Unity IAP reports initialization later,
        /// once the store has answered.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products.Select(d => new Product { definition = d }).ToArray());
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly List<Product> pending = new List<Product>();

            public Store(IStoreListener listener, Product[] products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            /// <summary>
            /// ProcessPurchase or OnPurchaseFailed runs inside this call here, while Unity IAP
            /// answers a purchase later through the store's callbacks.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                if (product == null || !StandardPurchasingModule.paidProducts.Remove(productId))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                var payload = JsonConvert.SerializeObject(new { productId, orderId = product.transactionID });
                product.receipt = JsonConvert.SerializeObject(new { Store = StandardPurchasingModule.StoreName, TransactionID = product.transactionID, Payload = payload });
                pending.Add(product);
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                    pending.Remove(product);
            }

            public void ConfirmPendingPurchase(Product product) { pending.Remove(product); }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(IStoreExtension)this; }

            /// <summary>
            /// Always empty here, while Unity IAP fills it from the App Store's introductory price
            /// data.
            /// </summary>
            public Dictionary<string, string> GetIntroductoryPriceDictionary() { return new Dictionary<string, string>(); }
        }
    }

    public class SubscriptionInfo
    {
        readonly DateTime expireDate;

        internal SubscriptionInfo(DateTime expireDate) { this.expireDate = expireDate; }
        public Result isSubscribed() { return expireDate > DateTime.UtcNow ? Result.True : Result.False; }
        public TimeSpan getRemainingTime() { return expireDate - DateTime.UtcNow; }
    }

    public class SubscriptionManager
    {
        readonly Product product;

        public SubscriptionManager(Product product, string introPriceJson) { this.product = product; }

        /// <summary>
        /// Always throws here, since the receipts this stub writes name its own store; Unity IAP
        /// reads subscription dates from App Store and Google Play receipts.
        /// </summary>
        public SubscriptionInfo getSubscriptionInfo()
        {
            var receipt = MiniJson.JsonDecode(product.receipt) as Dictionary<string, object>;
            throw new NotSupportedException("Store not supported: " + (receipt != null && receipt.TryGetValue("Store", out var store) ? store : null));
        }
    }
}
