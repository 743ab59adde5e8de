/*
 * An asset mapping each key to texts ordered by LanguageType, so the enum's numeric value indexes
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;

//! マスターデータ(ローカライズ)
public class MasterDataLocalizeText : ScriptableObject
{
    //! 一つのキーの文章
    [System.Serializable]
    public class LocalizeText
    {
        //! キー
        public string m_key;
        //! 言語(LanguageType)順の文章
        public List<string> m_listText;
    }

    //! 文章
    public List<LocalizeText> m_listLocalizeText;

    //! 言語の文章取得
    public string GetLungaugeText(string key_, ScenarioManager.LanguageType languageType_)
    {
        // For an unknown key, Find gives null and this line throws. A list shorter than the
        // language index throws too.
        return m_listLocalizeText.Find(item => item.m_key == key_).m_listText[(int)languageType_];
    }
}
