/*
 * Confirmation popup for buying one catalog product. Open fills localized labels using the last
 * digit of the product id, activates the object, and fades in the background and then the popup.
 * OK starts StoreProcess.Purchase, shows the spinner while the popup fades out, and polls the
 * process state until it leaves PurchaseProgress. It then shows a success or failure message,
 * disables the matching store button on success, waits for OnTapResult, and fades the result and
 * background out. Cancel fades the popup and then the background out. The three fades share
 * m_alpha, and each sequence runs them one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

//! 購入ポップアップキャンバス
public class StorePurchasePopupCanvas : BaseSingleton<StorePurchasePopupCanvas>
{
    //! フェード時間
    private const float FADE_TIME = 0.1f;
    //! ローディングアイコンのぐるぐる(回軸アイコンではないぐるぐるのことです)速度Speed
    private const float LADING_ICON_CIRCLE_SPEED = 2.0f;

    //! 背景キャンバス
    public CanvasGroup m_groupBG;
    //! ポップアップキャンバス
    public CanvasGroup m_groupPopup;
    //! 結果キャンバス
    public CanvasGroup m_groupResult;

    //! ローディングアイコンイメージ
    public Image m_imageLoadIcon;
    //! 商品名
    public Text m_textProductTtile;
    //! 商品説明
    public Text m_textProductContext;
    //! 購入確認OKボタン
    public Button m_buttonOK;
    //! 購入確認キャンセルボタン
    public Button m_buttonCancel;
    //! 購入確認
    public Text m_textPurchaseConfirmation;
    //! OKボタンテキスト
    public Text m_textSelectOk;
    //! キャンセルボタンテキスト
    public Text m_textSelectCancel;
    //! 結果テキスト
    public Text m_textResult;
    //! 結果OKボタンテキスト
    public Text m_textResultOk;

    //! マスターデータ
    public MasterDataLocalizeText m_masterData;

    //! 透明度
    private float m_alpha;
    //! プロダクトカタログ
    private ProductCatalogItem m_productCatalogItem;
    //! 結果表示中
    private bool m_isResultView;

    //! 初期化
    void Awake()
    {
        // The popup starts transparent and inactive, and Open re-activates it.
        m_groupBG.alpha = m_groupPopup.alpha = m_alpha = 0.0f;
        gameObject.SetActive(false);
    }

    //! アクティブ
    private void Update()
    {
        //ローディングアイコンのくるくる
        m_imageLoadIcon.transform.Rotate(new Vector3(0.0f, 0.0f, -90.0f) * LADING_ICON_CIRCLE_SPEED * Time.deltaTime, Space.Self);
    }

    //! フェードイン開始
    public void Open(ProductCatalogItem productCatalogItem_)
    {
        //プロダクトカタログ設定
        m_productCatalogItem = productCatalogItem_;

        // Ids ending in 1 or 2 pick the story or bookmark text keys; any other digit leaves both
        // keys empty and passes those to the localizer.
        int id = int.Parse(m_productCatalogItem.id.Substring(m_productCatalogItem.id.Length - 1));
        string title = string.Empty;
        string context = string.Empty;
        switch (id)
        {
            case 1:
                title = "UNLOCK_STORY";
                context = "UNLOCK_STORY_TXT";
                break;
            case 2:
                title = "UNLOCK_BOOKMARK";
                context = "UNLOCK_BOOKMARK_TXT";
                break;
        }
        m_textProductTtile.text = "【" + m_masterData.GetLungaugeText(title, LocalSaveData.GetNowLanguage()) + "】";
        m_textProductContext.text = m_masterData.GetLungaugeText(context, LocalSaveData.GetNowLanguage());
        m_textPurchaseConfirmation.text = m_masterData.GetLungaugeText("UNLOCK_PURCHASE", LocalSaveData.GetNowLanguage());
        m_textSelectOk.text = m_masterData.GetLungaugeText("SCENARIO_POPUP_OK2", LocalSaveData.GetNowLanguage());
        m_textSelectCancel.text = m_masterData.GetLungaugeText("BUTTON_BACK", LocalSaveData.GetNowLanguage());
        m_textResultOk.text = m_masterData.GetLungaugeText("SCENARIO_POPUP_OK2", LocalSaveData.GetNowLanguage());

        //透明度リセット
        m_groupBG.alpha = m_groupPopup.alpha = m_alpha = 0.0f;
        //フェード
        gameObject.SetActive(true);
        StartCoroutine(OpenUpdate());
    }

    //! フェードイン更新
    private IEnumerator OpenUpdate()
    {
        yield return StartCoroutine(FadeBGUpdate(UtilityFade.FadeType.FADE_IN));
        // The background finishes fading in before the popup starts.
        yield return StartCoroutine(FadePopupUpdate(UtilityFade.FadeType.FADE_IN));
    }

    //! フェードアウト開始
    public void Close()
    {
        StartCoroutine(CloseUpdate());
    }

    //! フェードアウト待機
    private IEnumerator CloseUpdate()
    {
        yield return StartCoroutine(FadePopupUpdate(UtilityFade.FadeType.FADE_OUT));
        // Closing reverses the order: popup first, then background, then the object is
        // deactivated.
        yield return StartCoroutine(FadeBGUpdate(UtilityFade.FadeType.FADE_OUT));
        gameObject.SetActive(false);
    }

    //! フェード背景更新
    private IEnumerator FadeBGUpdate(UtilityFade.FadeType type_)
    {
        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 0.0f : 1.0f;

        for (; ; )
        {
            if (UtilityFade.UpdateAlpha(type_, FADE_TIME, ref m_alpha))
            {
                break;
            }
            m_groupBG.alpha = m_alpha;
            yield return 0;
        }

        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 1.0f : 0.0f;
        m_groupBG.alpha = m_alpha;
    }

    //! フェードポップアップ更新
    private IEnumerator FadePopupUpdate(UtilityFade.FadeType type_)
    {
        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 0.0f : 1.0f;

        for (; ; )
        {
            if (UtilityFade.UpdateAlpha(type_, FADE_TIME, ref m_alpha))
            {
                break;
            }
            m_groupPopup.alpha = m_alpha;
            yield return 0;
        }

        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 1.0f : 0.0f;
        m_groupPopup.alpha = m_alpha;
    }

    //! 結果ポップアップ更新
    private IEnumerator FadeResultUpdate(UtilityFade.FadeType type_)
    {
        if (type_ == UtilityFade.FadeType.FADE_IN)
        {
            // The result group is activated before it fades in, and deactivated only after it has
            // fully faded out.
            m_groupResult.gameObject.SetActive(true);
        }
        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 0.0f : 1.0f;

        for (; ; )
        {
            if (UtilityFade.UpdateAlpha(type_, FADE_TIME, ref m_alpha))
            {
                break;
            }
            m_groupResult.alpha = m_alpha;
            yield return 0;
        }

        m_alpha = type_ == UtilityFade.FadeType.FADE_IN ? 1.0f : 0.0f;
        m_groupResult.alpha = m_alpha;

        if (type_ == UtilityFade.FadeType.FADE_OUT)
        {
            m_groupResult.gameObject.SetActive(false);
        }
    }

    //! 購入ポップアップ決定
    public void OnTapPurchaseOk()
    {
        // Purchase sets the process state synchronously before this coroutine first checks it.
        BaseSingleton<StoreManager>.Instance.m_storeProcess.Purchase(m_productCatalogItem.id);
        StartCoroutine(PurchaseUpdate());
    }

    //! 購入更新
    private IEnumerator PurchaseUpdate()
    {
        m_imageLoadIcon.gameObject.SetActive(true);
        yield return StartCoroutine(FadePopupUpdate(UtilityFade.FadeType.FADE_OUT));
        // If the product is missing or unavailable, Purchase has already set PurchaseFailed, so
        // this loop ends at once; otherwise it waits for ProcessPurchase or OnPurchaseFailed to
        // change the state.
        while (BaseSingleton<StoreManager>.Instance.m_storeProcess.m_state == StoreProcess.ProcessState.PurchaseProgress)
        {
            yield return 0;
        }

        switch (BaseSingleton<StoreManager>.Instance.m_storeProcess.m_state)
        {
            case StoreProcess.ProcessState.PurchaseSuccess:
                foreach (StorePurchaseButton storePurchaseButton in BaseSingleton<StoreManager>.Instance.m_listStorePurchaseButton)
                {
                    // Only the first button whose product id matches is disabled.
                    if (m_productCatalogItem.id == storePurchaseButton.m_productCatalogItem.id)
                    {
                        storePurchaseButton.m_button.interactable = false;
                        storePurchaseButton.m_textProductName.color = storePurchaseButton.m_button.colors.disabledColor;
                        break;
                    }
                }
                m_textResult.text = m_masterData.GetLungaugeText("UNLOCK_RESULT_OK", LocalSaveData.GetNowLanguage());
                break;
            case StoreProcess.ProcessState.PurchaseFailed:
                m_textResult.text = m_masterData.GetLungaugeText("UNLOCK_RESULT_NG", LocalSaveData.GetNowLanguage());
                break;
            // If the store was not initialized, Purchase leaves the state at Standby, so this
            // branch shows an empty result message.
            default:
                m_textResult.text = string.Empty;
                break;
        }
        m_imageLoadIcon.gameObject.SetActive(false);
        //結果表示、OKまで待つ
        m_isResultView = true;
        // m_isResultView stays true until OnTapResult clears it, which holds the coroutine here.
        yield return StartCoroutine(FadeResultUpdate(UtilityFade.FadeType.FADE_IN));
        while (m_isResultView)
        {
            yield return 0;
        }
        yield return StartCoroutine(FadeResultUpdate(UtilityFade.FadeType.FADE_OUT));
        // The popup group already faded out before the wait, so only the result and background
        // fade here.
        yield return StartCoroutine(FadeBGUpdate(UtilityFade.FadeType.FADE_OUT));

        gameObject.SetActive(false);
    }

    //! 購入ポップアップキャンセル
    public void OnTapPurchaseCancel()
    {
        Close();
    }

    //! ポップアップ結果OK
    public void OnTapResult()
    {
        m_isResultView = false;
    }
}
