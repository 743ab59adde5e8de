/*
 * Store button for one catalog product. Create instantiates the prefab under the given parent,
 * labels it by the last digit of the product id, and greys out its text when it is not
 * interactable. A tap opens the purchase popup singleton for this product, creating the popup
 * first if none exists.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

//! ストア購入ボタン
public class StorePurchaseButton : MonoBehaviour
{
    //! マスターデータ
    public MasterDataLocalizeText m_masterData;
    //! ボタン
    public Button m_button;
    //! 商品名
    public Text m_textProductName;
    
    //! プロダクトカタログ
    [HideInInspector]
    public ProductCatalogItem m_productCatalogItem;

    //! 生成
    public static StorePurchaseButton Create(Transform parent_, ProductCatalogItem productCatalogItem_, bool isInteractable_)
    {
        GameObject obj = Instantiate((GameObject)Resources.Load(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.StorePurchaseButton)), parent_);
        StorePurchaseButton component = obj.GetComponent<StorePurchaseButton>();

        // Only the id's final character is parsed: "…1" gets the story-unlock label and "…2" the
        // bookmark-unlock label, any other digit keeps the prefab text, and a non-digit makes
        // int.Parse throw.
        switch (int.Parse(productCatalogItem_.id.Substring(productCatalogItem_.id.Length - 1)))
        {
            case 1:
                component.m_textProductName.text = component.m_masterData.GetLungaugeText("UNLOCK_STORY", LocalSaveData.GetNowLanguage()) + "\n";
                component.m_textProductName.text += component.m_masterData.GetLungaugeText("UNLOCK_STORY_TXT", LocalSaveData.GetNowLanguage());
                break;
            case 2:
                component.m_textProductName.text = component.m_masterData.GetLungaugeText("UNLOCK_BOOKMARK", LocalSaveData.GetNowLanguage()) + "\n";
                component.m_textProductName.text += component.m_masterData.GetLungaugeText("UNLOCK_BOOKMARK_TXT", LocalSaveData.GetNowLanguage());
                break;
            default:
                break;
        }


        component.m_productCatalogItem = productCatalogItem_;
        component.m_button.interactable = isInteractable_;
        // A disabled button's label takes the button's disabled color to match it.
        if (!isInteractable_)
        {
            component.m_textProductName.color = component.m_button.colors.disabledColor;
        }
        return component;
    }

    //! タップ(購入)
    public void OnTapPurchase()
    {
        // The popup is created lazily, and later taps reuse the same instance.
        if(BaseSingleton<StorePurchasePopupCanvas>.Instance == null)
        {
            BaseSingleton<StorePurchasePopupCanvas>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.StorePurchasePopupCanvas), false, null);
        }
        BaseSingleton<StorePurchasePopupCanvas>.Instance.Open(m_productCatalogItem);
    }
}
