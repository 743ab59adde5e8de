using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

//! ストア購入プロセス
public class StoreProcess : IStoreListener
{
    //! プロセス状態
    public enum ProcessState
    {
        //! 待機
        Standby,
        //! 購入中
        PurchaseProgress,
        //! 購入成功
        PurchaseSuccess,
        //! 購入失敗
        PurchaseFailed,
        //! 復元中
        RstoreProgress,
        //! 復元成功
        RstoreSuccess,
        //! 復元失敗
        RstoreFailed,
    }

    //! プロセス状態
    public ProcessState m_state { get;private set;}

    //! ストアコントローラ
    public IStoreController m_controller { get; private set; }
    //! 拡張プロバイダ
    public IExtensionProvider m_extensions { get; private set; }
    //! Appleストア拡張
    public IAppleExtensions m_appleExtensions { get; private set; }

    //! 初期化
    public void Initialize()
    {
        if (IsInitialized)
        {
            return;
        }
        //待機状態
        m_state = ProcessState.Standby;

        //ビルダー初期化
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        //G-playのサーバーに照合を取る
        //設定無いとインストールの不正チェックをしてくれない
        string key = System.Convert.ToBase64String(GooglePlayTangle.Data());
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(key);

        //プロダクトカタログ
        //Resourcesに生成されてるはず
        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();

        //プロダクト
        foreach (ProductCatalogItem product in catalog.allProducts)
        {
            IDs ids = new IDs();
            foreach (StoreID storeId in product.allStoreIDs)
            {
                ids.Add(storeId.id, storeId.store);
            }
            builder.AddProduct(product.id, product.type, ids);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    //! 初期化済みか
    public bool IsInitialized
    {
        get
        {
            return m_controller != null && m_extensions != null;
        }
    }

    //! 初期化
    public void OnInitialized(IStoreController controller_, IExtensionProvider extensions_)
    {
        //制御対象
        m_controller = controller_;
        m_extensions = extensions_;
    }
    
    //! 初期化失敗
    public void OnInitializeFailed(InitializationFailureReason errorInfo_)
    {

    }

    //! 購入復元
    public void RestorePurchases()
    {
        if (!IsInitialized)
        {
            return;
        }

        //復元中状態
        m_state = ProcessState.RstoreProgress;
        //購入復旧
        IAppleExtensions apple = m_extensions.GetExtension<IAppleExtensions>();
        apple.RestoreTransactions((result) =>
        {
            if (result)
            {
                //成功
                m_state = ProcessState.RstoreSuccess;
            }
            else
            {
                //失敗
                m_state = ProcessState.RstoreFailed;
            }
        });
    }

    //! 復元終了
    public void RestoreEnd()
    {
        m_state = ProcessState.Standby;
    }

    //! 購入
    public void Purchase(string productID_)
    {
        m_state = ProcessState.Standby;

        if (!IsInitialized)
        {
            return;
        }

        Product product = m_controller.products.WithID(productID_);

        if (product != null && product.availableToPurchase)
        {
            m_state = ProcessState.PurchaseProgress;
            m_controller.InitiatePurchase(product, "ShinzouPayload");
        }
        else
        {
            m_state = ProcessState.PurchaseFailed;
        }
    }

    //! 購入処理
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        //レシート検証
        try
        {
            CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
            validator.Validate(e.purchasedProduct.receipt);
        }
        catch (IAPSecurityException)
        {
            //購入失敗
            m_state = ProcessState.PurchaseFailed;
            return PurchaseProcessingResult.Complete;
        }
#endif
        //購入したものを保存する
        LocalSaveData.AddPurchaseProduct(new LocalSaveData.SaveDataIAPReceiptInfo(e.purchasedProduct.definition.id, e.purchasedProduct.receipt));
        LocalSaveData.IAPSave();
        //購入成功
        m_state = ProcessState.PurchaseSuccess;
        return PurchaseProcessingResult.Complete; //これ返したらトランザクション完了処理
    }

    //! 購入失敗
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        //購入失敗
        m_state = ProcessState.PurchaseFailed;
    }

    //! プロダクトメタ情報取得
    public ProductMetadata GetProductMetaData(string productID_)
    {
        foreach (Product product in m_controller.products.all)
        {
            if (product.definition.id == productID_)
            {
                return product.metadata;
            }
        }
        return null;
    }

    //
    //デバックでストア情報抜く用
    //

    public void Debug_ConsumeAllProducts()
    {
        //ビルダー初期化
        ConfigurationBuilder builder
            = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //プロダクトカタログ
        //Resourcesに生成されてるはず
        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
        //プロダクト
        foreach (ProductCatalogItem product in catalog.allProducts)
        {
            builder.AddProduct(product.id, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(new StoreProcess(), builder);
    }
}
