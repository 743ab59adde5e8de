/*
 * Returns Screen's pixel width and height as floats.
 */
using UnityEngine;

//! 画面サイズ
public static class UtilityScreenSize
{
    //! 幅
    public static float GetWidth()
    {
        return Screen.width;
    }

    //! 高さ
    public static float GetHeight()
    {
        return Screen.height;
    }
}
