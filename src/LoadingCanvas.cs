/*
 * Open makes the group fully opaque. CloseUpdate, run as a coroutine, fades from that alpha over
 * FADE_TIME seconds and then destroys the object.
 */
using System.Collections;
using UnityEngine;

//! ローディングキャンバス
public class LoadingCanvas : BaseSingleton<LoadingCanvas>
{
    //! フェード時間
    private const float FADE_TIME = 0.1f;

    //! キャンバス
    public CanvasGroup m_group;

    //! 透明度
    private float m_alpha;

    //! 表示
    public void Open()
    {
        m_group.alpha = m_alpha = 1.0f;
    }

    //! フェードアウトして破棄
    public IEnumerator CloseUpdate()
    {
        while (!UtilityFade.UpdateAlpha(UtilityFade.FadeType.FADE_OUT, FADE_TIME, ref m_alpha))
        {
            m_group.alpha = m_alpha;
            yield return 0;
        }
        Destroy(gameObject);
    }
}
