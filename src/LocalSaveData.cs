/*
 * Holds the player's playlists, vibration flag and language in memory, and keeps in-app purchase
 * receipts in a JSON file under Application.persistentDataPath. The receipt list is read from that
 * file the first time a purchase method touches it and is added to in memory. It is written back
 * only by IAPSave. A purchase is recognised by the digit that ends its stored product ID, and the
 * language is kept as an enum name that is parsed again on each read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//! ローカルセーブデータ
public static class LocalSaveData
{
    //! 購入ファイル名
    private const string IAP_FILENAME = "IAPSaveData.json";

    //! 商品番号(商品IDの末尾が1・2)
    public enum ProductNo
    {
        Product1,
        Product2,
    }

    //! セーブデータ
    [System.Serializable]
    public class SaveData
    {
        //! プレイリスト
        public List<SaveDataPlaylist> m_listPlaylist = new List<SaveDataPlaylist>();
        //! 振動するか
        public bool m_isVibrationEnable = true;
        //! 言語(LanguageTypeの名前)
        public string m_langauge = ScenarioManager.LanguageType.Japanese.ToString();
    }

    //! プレイリスト
    [System.Serializable]
    public class SaveDataPlaylist
    {
        //! 登録セリフ
        public List<SaveDataPlaylistEntryInfo> m_listPlaylistEntryInfo = new List<SaveDataPlaylistEntryInfo>();
    }

    //! プレイリスト登録セリフ
    [System.Serializable]
    public class SaveDataPlaylistEntryInfo
    {
        //! セリフ番号
        public int m_index;
        //! 再生順
        public int m_playNo;
    }

    //! 購入情報
    [System.Serializable]
    public class SaveDataIAP
    {
        //! 購入レシート
        public List<SaveDataIAPReceiptInfo> m_listReceiptInfo = new List<SaveDataIAPReceiptInfo>();
    }

    //! 購入レシート
    [System.Serializable]
    public class SaveDataIAPReceiptInfo
    {
        //! 商品ID
        public string m_productId;
        //! レシート
        public string m_receipt;

        public SaveDataIAPReceiptInfo(string productId_, string receipt_)
        {
            m_productId = productId_;
            m_receipt = receipt_;
        }
    }

    //! セーブデータ
    public static SaveData m_data = new SaveData();

    //! 購入情報(初めて使うときにファイルから読む)
    private static SaveDataIAP m_dataIAP;

    //! 購入情報取得
    private static SaveDataIAP DataIAP
    {
        get
        {
            if (m_dataIAP == null)
            {
                // This runs once. A missing file starts an empty list, and later changes stay in
                // memory until IAPSave.
                m_dataIAP = File.Exists(GetIAPFilePath()) ? JsonUtility.FromJson<SaveDataIAP>(File.ReadAllText(GetIAPFilePath())) : new SaveDataIAP();
            }
            return m_dataIAP;
        }
    }

    //! 現在の言語
    public static ScenarioManager.LanguageType GetNowLanguage()
    {
        // Enum.Parse throws ArgumentException when the stored name matches no LanguageType member.
        // A new SaveData holds Japanese.
        return (ScenarioManager.LanguageType)System.Enum.Parse(typeof(ScenarioManager.LanguageType), m_data.m_langauge);
    }

    //! 購入済みか
    public static bool IsProductPurchase(ProductNo productNo_)
    {
        // ProductNo counts from zero, while the product IDs end in 1 or 2. For example, Product2
        // (value 1) becomes "2", so any receipt whose ID ends with "2" counts.
        string number = ((int)productNo_ + 1).ToString();
        return DataIAP.m_listReceiptInfo.Exists(info => info.m_productId.EndsWith(number));
    }

    //! 購入追加
    public static void AddPurchaseProduct(SaveDataIAPReceiptInfo info_)
    {
        // Duplicates are not checked.
        DataIAP.m_listReceiptInfo.Add(info_);
    }

    //! 購入情報保存
    public static void IAPSave()
    {
        // Writes the whole receipt list over the file. Going through DataIAP loads any receipts
        // already in the file first, so they are kept.
        File.WriteAllText(GetIAPFilePath(), JsonUtility.ToJson(DataIAP));
    }

    //! 購入ファイルパス
    private static string GetIAPFilePath()
    {
        return Application.persistentDataPath + "/" + IAP_FILENAME;
    }
}
