/*
 * Looks up a line in the current save-data language, using its number as the text key, and loads
 * the asset on every call.
 */
using UnityEngine;

//! しおりのセリフ読み込み
public static class MenuBookmarkTextLoad
{
    //! セリフのマスターデータ(キーはセリフ番号)
    private const string MASTER_DATA_PATH = "MasterData/MasterDataBookmarkText";

    //! セリフ取得(現在の言語)
    public static string GetText(int index_)
    {
        return Resources.Load<MasterDataLocalizeText>(MASTER_DATA_PATH).GetLungaugeText(index_.ToString(), LocalSaveData.GetNowLanguage());
    }
}
