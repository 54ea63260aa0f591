// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products added and
// answers every purchase unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product item, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedTitle;
        public string localizedDescription = string.Empty;
        public string isoCurrencyCode = "USD";
        public decimal localizedPrice = 0.99m;
        public string localizedPriceString = "$0.99";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        public Product[] all;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }
        public void SetPublicKey(string key) { }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedTitle = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool AnswerPaid;

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener Listener;
            public ProductCollection products { get; set; }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
            public void RestoreTransactions(Action<bool> callback) { Engine.OnMainThread(() => callback(true)); }

            public void InitiatePurchase(string productId)
            {
                Product product = Array.Find(products.all, p => p.definition.id == productId);
                Engine.Print("store " + productId);
                Engine.OnMainThread(() =>
                {
                    if (product == null) Listener.OnPurchaseFailed(null, PurchaseFailureReason.PaymentDeclined);
                    else if (AnswerPaid) Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    else Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { Listener = listener, products = new ProductCollection { all = builder.Products.ToArray() } };
            Engine.OnMainThread(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }
}
