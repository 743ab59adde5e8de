/*
 * An asset of voice keys. The play list it returns is that same list object, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

//! マスターデータ(ランチボイス)
public class MasterDataLaunchVoice : ScriptableObject
{
    //! ボイスキー
    public List<string> m_listLaunchVoice;

    //! 再生するボイスのリスト
    public List<string> GetNowPlayLaunchVoiceList()
    {
        return m_listLaunchVoice;
    }
}
