/*
 * Singleton that owns one StoreProcess and the list of purchase buttons. Awake creates the process
 * once, and Initialize starts the store connection only when some network is reachable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing.Extension;

//! ストアマネージャー
public class StoreManager : BaseSingleton<StoreManager>
{
    //! ストアボタン
    public List<StorePurchaseButton> m_listStorePurchaseButton = new List<StorePurchaseButton>();

    //! ストア購入プロセス
    public StoreProcess m_storeProcess { get; private set; }

    //! 初期化
    private void Awake()
    {
        if (m_storeProcess == null)
        {
            m_storeProcess = new StoreProcess();
        }
    }

    //! ストア接続
    public void Initialize()
    {
        //ネットワーク確認
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            //ネットワーク状態関わらずストアボはオフ状態なので
            //ネットワークだけチェック
            return;
        }
        // StoreProcess.Initialize returns at once if the store is already initialized.
        m_storeProcess.Initialize();
    }
}
