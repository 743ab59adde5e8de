/*
 * Builds a store manager, initialized or not, and adds one purchase button per default catalog
 * product under a canvas. The tests check that initializing connects with the catalog products. A
 * purchase the store never answers shows a failure until the result is tapped, and one finished by
 * calling ProcessPurchase directly saves the receipt and disables its button. Restore goes through
 * a loading screen to a result popup. Purchases and restores before initializing, and purchases of
 * unknown ids, are refused.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : SceneTest
{
    //! ストアマネージャーとカタログの商品ごとの購入ボタン
    private static StoreManager BuildStore(bool isInitialize_)
    {
        // Fresh save data means no product counts as bought from an earlier test.
        LocalSaveData.m_data = new LocalSaveData.SaveData();
        StoreManager store = BaseSingleton<StoreManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.StoreManager), false, null);
        if (isInitialize_)
        {
            store.Initialize();
        }
        GameObject canvas = new GameObject("Canvas");
        foreach (ProductCatalogItem item in ProductCatalog.LoadDefaultCatalog().allProducts)
        {
            // Buttons follow catalog order, so the tests use index 0 for the first product and
            // index 1 for the second.
            store.m_listStorePurchaseButton.Add(StorePurchaseButton.Create(canvas.transform, item, true));
        }
        return store;
    }

    //! カタログの商品で接続し、メタ情報が引ける
    [Fact]
    public void InitializeConnectsWithTheCatalogProducts()
    {
        StoreManager store = BuildStore(true);
        Assert.True(store.m_storeProcess.IsInitialized);
        Assert.NotNull(store.m_storeProcess.GetProductMetaData("com.example.unlock2"));
        // An unknown id gives null metadata rather than an exception.
        Assert.Null(store.m_storeProcess.GetProductMetaData("com.example.unknown"));
        // Consuming every product must leave the process initialized.
        store.m_storeProcess.Debug_ConsumeAllProducts();
        Assert.True(store.m_storeProcess.IsInitialized);
    }

    //! 支払わないストア: OKで失敗の結果を見せ、結果OKまで待つ。キャンセルで閉じる
    [Fact]
    public void PurchaseShowsTheFailedResultUntilTappedAndCancelCloses()
    {
        StoreManager store = BuildStore(true);
        StorePurchaseButton button = store.m_listStorePurchaseButton[1];
        Assert.Equal("物語の解放\nすべての章が読めるようになります", store.m_listStorePurchaseButton[0].m_textProductName.text);
        Assert.Equal("しおりの解放\nしおりに保存できるセリフが増えます", button.m_textProductName.text);
        // Tapping purchase brings up the popup singleton, which is fully faded in after 20 frames.
        button.OnTapPurchase();
        StorePurchasePopupCanvas popup = BaseSingleton<StorePurchasePopupCanvas>.Instance;
        EngineHost.Frames(20);
        Assert.Equal("【しおりの解放】", popup.m_textProductTtile.text);
        Assert.Equal(1f, popup.m_groupPopup.alpha);

        // Nothing answers the purchase, so after 60 frames the failure result shows. The popup
        // stays active until the result is tapped, after which the button is usable again.
        popup.OnTapPurchaseOk();
        EngineHost.Frames(60);
        Assert.Equal("購入できませんでした", popup.m_textResult.text);
        Assert.Equal(1f, popup.m_groupResult.alpha);
        Assert.True(popup.gameObject.activeSelf);
        popup.OnTapResult();
        EngineHost.Frames(20);
        Assert.False(popup.gameObject.activeSelf);
        Assert.True(button.m_button.interactable);

        // On the cancel path the popup closes without showing a result.
        button.OnTapPurchase();
        EngineHost.Frames(20);
        popup.OnTapPurchaseCancel();
        EngineHost.Frames(20);
        Assert.False(popup.gameObject.activeSelf);
    }

    //! テストだけが購入を通す: 保存され、ボタンが無効になり、成功を見せる
    [Fact]
    public void ProcessPurchaseSavesTheReceiptAndDisablesTheButton()
    {
        StoreManager store = BuildStore(true);
        StorePurchaseButton button = store.m_listStorePurchaseButton[0];
        button.OnTapPurchase();
        EngineHost.Frames(20);
        BaseSingleton<StorePurchasePopupCanvas>.Instance.OnTapPurchaseOk();
        // One frame after OK the request is pending. The receipt is then set and ProcessPurchase
        // is called directly, as if the store had answered.
        EngineHost.Frame();
        Product product = store.m_storeProcess.m_controller.products.WithID("com.example.unlock1");
        product.receipt = "test-receipt-1";
        store.m_storeProcess.ProcessPurchase(new PurchaseEventArgs(product));
        EngineHost.Frames(40);

        Assert.Equal("購入が完了しました", BaseSingleton<StorePurchasePopupCanvas>.Instance.m_textResult.text);
        Assert.False(button.m_button.interactable);
        Assert.True(LocalSaveData.IsProductPurchase(LocalSaveData.ProductNo.Product1));
        // The receipt is kept in IAPSaveData.json under persistentDataPath.
        Assert.Contains("test-receipt-1", File.ReadAllText(Application.persistentDataPath + "/IAPSaveData.json"));
    }

    //! 復元: ローディングの後、結果のポップアップ。OKで復元を終える
    [Fact]
    public void RestoreShowsLoadingThenTheResultPopup()
    {
        StoreManager store = BuildStore(true);
        StoreRestoreButton restore = StoreRestoreButton.Create(GameObject.Find("Canvas").transform);
        Assert.Equal("購入の復元", restore.m_textTitle.text);
        // The loading canvas appears as soon as restore is tapped. It is gone after 20 frames,
        // when the result popup shows.
        restore.OnTapRestore();
        Assert.NotNull(BaseSingleton<LoadingCanvas>.Instance);
        EngineHost.Frames(20);

        Assert.True(BaseSingleton<LoadingCanvas>.Instance == null);
        PopupCanvas popup = BaseSingleton<PopupCanvas>.Instance;
        Assert.Equal("復元が完了しました", popup.m_text.text);
        // OK on the result popup returns the process to Standby and destroys the popup.
        popup.OnTapOk();
        Assert.Equal(StoreProcess.ProcessState.Standby, store.m_storeProcess.m_state);
        Assert.True(popup == null);
    }

    //! 接続前の購入・復元、知らない商品の購入は通らない。購入は答えが来るまで購入中
    [Fact]
    public void NothingIsBoughtOrRestoredBeforeInitializeOrForAnUnknownProduct()
    {
        StoreManager store = BuildStore(false);
        // Before Initialize, a purchase leaves the state at Standby, so no request starts, and a
        // restore reports failure.
        store.m_storeProcess.Purchase("com.example.unlock2");
        Assert.Equal(StoreProcess.ProcessState.Standby, store.m_storeProcess.m_state);
        StoreRestoreButton.Create(GameObject.Find("Canvas").transform).OnTapRestore();
        EngineHost.Frames(20);
        Assert.Equal("復元できませんでした", BaseSingleton<PopupCanvas>.Instance.m_text.text);

        store.Initialize();
        // An unknown id fails at once. A known id stays in PurchaseProgress until the next frame;
        // with no answer it then turns to PurchaseFailed.
        store.m_storeProcess.Purchase("com.example.unknown");
        Assert.Equal(StoreProcess.ProcessState.PurchaseFailed, store.m_storeProcess.m_state);
        store.m_storeProcess.Purchase("com.example.unlock2");
        Assert.Equal(StoreProcess.ProcessState.PurchaseProgress, store.m_storeProcess.m_state);
        EngineHost.Frame();
        Assert.Equal(StoreProcess.ProcessState.PurchaseFailed, store.m_storeProcess.m_state);
    }
}
