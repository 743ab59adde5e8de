/*
 * Button that restores earlier purchases. Create instantiates the prefab under a parent with a
 * localized title. A tap calls StoreProcess.RestorePurchases, shows a loading canvas while the
 * state is RstoreProgress, closes it, and then opens a popup with a done or error message. Closing
 * that popup resets the process to Standby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

//! ストア復元ボタン
public class StoreRestoreButton : MonoBehaviour
{
    //! テキストタイトル
    public Text m_textTitle;
    //! マスターデータ
    public MasterDataLocalizeText m_masterData;

    //! 生成
    public static StoreRestoreButton Create(Transform parent_)
    {
        GameObject obj = Instantiate((GameObject)Resources.Load(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.StoreRestoreButton)), parent_);
        StoreRestoreButton component = obj.GetComponent<StoreRestoreButton>();
        component.m_textTitle.text = component.m_masterData.GetLungaugeText("UNLOCK_RESOTRE", LocalSaveData.GetNowLanguage());
        return component;
    }

    //! タップ(復元)
    public void OnTapRestore()
    {
        BaseSingleton<StoreManager>.Instance.m_storeProcess.RestorePurchases();
        StartCoroutine(UpdateRestore());
    }

    //! 復元中
    private IEnumerator UpdateRestore()
    {
        //ローディング画面
        BaseSingleton<LoadingCanvas>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.LoadingCanvas), false, null);
        BaseSingleton<LoadingCanvas>.Instance.Open();
        // If the store is not initialized, RestorePurchases returns without setting
        // RstoreProgress, so this loop ends at once and the popup below shows the error text.
        while (BaseSingleton<StoreManager>.Instance.m_storeProcess.m_state == StoreProcess.ProcessState.RstoreProgress)
        {
            yield return null;
        }
        yield return StartCoroutine(BaseSingleton<LoadingCanvas>.Instance.CloseUpdate());
        BaseSingleton<PopupCanvas>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.PopupCanvas), false, null);
        string popupText = string.Empty;

        // Any state other than RstoreSuccess, including RstoreFailed and Standby, falls to the
        // error message.
        switch (BaseSingleton<StoreManager>.Instance.m_storeProcess.m_state)
        {
            case StoreProcess.ProcessState.RstoreSuccess:
                popupText = m_masterData.GetLungaugeText("UNLOCK_RESOTRE_DNE", LocalSaveData.GetNowLanguage());
                // 復元購入成功
                break;
            default:
                popupText = m_masterData.GetLungaugeText("UNLOCK_RESOTRE_ERROR", LocalSaveData.GetNowLanguage());
                // 復元購入失敗
                break;
        }
        //ポップアッブ
        BaseSingleton<PopupCanvas>.Instance.Open(popupText, () =>
        {
            // State returns to Standby only when the popup's callback runs.
            BaseSingleton<StoreManager>.Instance.m_storeProcess.RestoreEnd();
        });
    }
}
