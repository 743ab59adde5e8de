/*
 * Maps a screen point to world space through Camera.main. Its z is the distance from that camera.
 */
using UnityEngine;

//! 座標変換
public static class UtilityConvertPosition
{
    //! スクリーン座標からワールド座標へ
    public static Vector3 GetScreenToWorldPosition(Vector3 position_)
    {
        return Camera.main.ScreenToWorldPoint(position_);
    }
}
