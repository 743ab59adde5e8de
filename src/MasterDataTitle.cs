using UnityEngine;

//! マスターデータ(タイトル)
public class MasterDataTitle : ScriptableObject
{
    //! ランチロゴのフェード時間
    public float LAUNCH_LOGO_FADE_TIME;
    //! ランチロゴの表示時間
    public float LAUNCH_LOGO_VIEW_TIME;
}
