/*
 * Moves an alpha one frame toward 1 or 0, clamped, so that a full fade takes time_ seconds. At 60
 * fps with time_ 0.5, each call moves it about 0.033.
 */
using UnityEngine;

//! フェード
public static class UtilityFade
{
    //! フェード種類
    public enum FadeType
    {
        FADE_IN,
        FADE_OUT,
    }

    //! 透明度更新(指定時間で0から1、1から0へ)。終わったらtrue
    public static bool UpdateAlpha(FadeType type_, float time_, ref float alpha_)
    {
        float step = Time.deltaTime / time_;
        alpha_ = Mathf.Clamp01(type_ == FadeType.FADE_IN ? alpha_ + step : alpha_ - step);
        return type_ == FadeType.FADE_IN ? alpha_ >= 1.0f : alpha_ <= 0.0f;
    }
}
