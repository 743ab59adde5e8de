using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//! タイトルランチボイス
public class TitleLaunchVoice : MonoBehaviour
{
    //! マスターデータ
    public MasterDataLaunchVoice m_masterData;

    //! ボイスランダム再生
    public void RandamPlayVoice()
    {
        //リスト取得
        List<string> list = m_masterData.GetNowPlayLaunchVoiceList();
        //ランダム
        string key = list[Random.Range(0, list.Count)];
        //再生
        BaseSingleton<SoundManager>.Instance.PlayVoice(key);
    }
}
