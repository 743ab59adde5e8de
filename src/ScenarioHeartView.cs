/*
 * Fades a heart canvas group in or out over half a second, starting from whatever alpha it
 * currently has.
 */
using System.Collections;
using UnityEngine;

//! 心音ビュー
public class ScenarioHeartView : MonoBehaviour
{
    //! フェード時間
    private const float FADE_TIME = 0.5f;

    //! キャンバス
    public CanvasGroup m_group;

    //! 透明度
    private float m_alpha;

    //! 透明度取得
    public float GetAlpha
    {
        get { return m_alpha; }
    }

    //! フェード開始(途中のフェードはやめる)
    public void HeartViewFadeStart(UtilityFade.FadeType type_)
    {
        StopAllCoroutines();
        StartCoroutine(FadeUpdate(type_));
    }

    //! フェード更新
    private IEnumerator FadeUpdate(UtilityFade.FadeType type_)
    {
        while (!UtilityFade.UpdateAlpha(type_, FADE_TIME, ref m_alpha))
        {
            m_group.alpha = m_alpha;
            yield return 0;
        }
        // The loop exits before writing the final clamped 0 or 1, so that value is applied here.
        m_group.alpha = m_alpha;
    }
}
