/*
 * Resamples a texture in place to a new size with bilinear filtering. The corner pixels of the
 * result land exactly on the source corners.
 */
using UnityEngine;

//! テクスチャ拡縮
public static class UtilityTextureScale
{
    //! バイリニアで指定サイズにする(テクスチャそのものを変える)
    public static void Bilinear(Texture2D texture_, int width_, int height_)
    {
        Color[] source = texture_.GetPixels();
        int sourceWidth = texture_.width;
        int sourceHeight = texture_.height;
        Color[] pixels = new Color[width_ * height_];
        for (int y = 0; y < height_; y++)
        {
            // Spreads the new rows over source rows 0 to sourceHeight-1, and Max stops a division
            // by zero when the new height is 1. For example, from 4 rows to 7, y 3 gives v 1.5,
            // which blends rows 1 and 2 equally.
            float v = y * (sourceHeight - 1.0f) / Mathf.Max(height_ - 1, 1);
            int y0 = (int)v;
            int y1 = Mathf.Min(y0 + 1, sourceHeight - 1);
            for (int x = 0; x < width_; x++)
            {
                float u = x * (sourceWidth - 1.0f) / Mathf.Max(width_ - 1, 1);
                int x0 = (int)u;
                int x1 = Mathf.Min(x0 + 1, sourceWidth - 1);
                Color bottom = Color.Lerp(source[y0 * sourceWidth + x0], source[y0 * sourceWidth + x1], u - x0);
                Color top = Color.Lerp(source[y1 * sourceWidth + x0], source[y1 * sourceWidth + x1], u - x0);
                pixels[y * width_ + x] = Color.Lerp(bottom, top, v - y0);
            }
        }
        // Resize discards the old pixels, which is why they were read into source first.
        texture_.Resize(width_, height_);
        texture_.SetPixels(pixels);
    }
}
