// Stand-in for Unity IAP, the billing service. It answers unpaid: Initialize hands the builder's
// products to OnInitialized, every purchase fails (answered on the next frame), and the Apple restore
// restores nothing. Only a test makes a purchase succeed, by calling the listener's ProcessPurchase itself.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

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
        void InitiatePurchase(Product product, string payload);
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

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        //! レシート(代役のストアは出さないので、購入を通すテストが入れる)
        public string receipt;
    }

    public class ProductCollection
    {
        internal readonly List<Product> m_products = new List<Product>();

        public Product[] all
        {
            get { return m_products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return m_products.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct_)
        {
            purchasedProduct = purchasedProduct_;
        }

        public Product purchasedProduct { get; private set; }
    }

    //! ストアごとの商品ID(代役のストアは一つなので、商品そのもののIDで売る)
    public class IDs
    {
        public void Add(string id, params string[] stores)
        {
        }
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored, and each call returns a new, empty builder.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            // Casts the builder itself, so any T other than IGooglePlayConfiguration throws
            // InvalidCastException, where Unity returns that store's configuration.
            return (T)(object)this;
        }

        //! レシートを照合するストアが無いので鍵は使わない
        public void SetPublicKey(string key)
        {
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            return AddProduct(id, type);
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener);
            foreach (ProductDefinition definition in builder.m_products)
            {
                controller.products.m_products.Add(new Product { definition = definition, metadata = new ProductMetadata(), availableToPurchase = true });
            }
            // Runs before Initialize returns, and every product is marked available with empty
            // metadata. Unity IAP answers later, with the store's own product data.
            listener.OnInitialized(controller, controller);
        }
    }

    //! 支払いを受けないストア: 購入は次のフレームに失敗で答え、復元は何も戻さず成功で答える
    internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener m_listener;

        internal StoreController(IStoreListener listener_)
        {
            m_listener = listener_;
            products = new ProductCollection();
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product, string payload)
        {
            EngineHost.CallNextFrame(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            // Any T other than IAppleExtensions throws InvalidCastException, where Unity returns
            // that store's extension.
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Answers at once, before RestoreTransactions returns, while Unity's Apple restore
            // answers later.
            callback(true);
        }
    }

    [Serializable]
    public class StoreID
    {
        public string store;
        public string id;
    }

    [Serializable]
    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        [SerializeField]
        private List<StoreID> storeIDs = new List<StoreID>();

        public ICollection<StoreID> allStoreIDs
        {
            get { return storeIDs; }
        }
    }

    //! Resources/IAPProductCatalog.json の商品カタログ
    [Serializable]
    public class ProductCatalog
    {
        [SerializeField]
        private List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts
        {
            get { return products; }
        }

        public static ProductCatalog LoadDefaultCatalog()
        {
            // A missing file makes File.ReadAllText throw, where Unity's loader returns an empty
            // catalog.
            return JsonUtility.FromJson<ProductCatalog>(File.ReadAllText(Resources.GetFilePath("IAPProductCatalog.json")));
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing.Security
{
    //! ストアの公開鍵を隠して持つ生成ファイルの代役: 鍵は持たず、何も解かない
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
