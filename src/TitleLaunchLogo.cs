/*
 * Launch logo sequence run as a coroutine. It fades the logo in over the master data fade time,
 * plays a random launch voice, holds for the master data view time, fades out again, and hides the
 * logo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//! タイトルランチロゴ
public class TitleLaunchLogo : MonoBehaviour
{
    //! 125ロゴ
    [SerializeField]
    private Image m_logo125;

    //! 透明度
    private float m_alpha;

    //! 初期化
    private void Awake()
    {
        //初期化時は透明
        m_logo125.color = new Color(m_logo125.color.r, m_logo125.color.g, m_logo125.color.b, 0.0f);
        // Starts transparent to match the sprite alpha set just above, since the fade-in steps up
        // from this value.
        m_alpha = 0.0f;
    }

    //処理開始
    public IEnumerator ProductionStart()
    {
        m_logo125.gameObject.SetActive(true);
        //タイトル表示まで
        while (!UtilityFade.UpdateAlpha(UtilityFade.FadeType.FADE_IN, BaseSingleton<TitleManager>.Instance.m_masterData.LAUNCH_LOGO_FADE_TIME, ref m_alpha))
        {
            m_logo125.color = new Color(m_logo125.color.r, m_logo125.color.g, m_logo125.color.b, m_alpha);
            yield return 0;
        }
        //ランチボイスを再生
        BaseSingleton<TitleManager>.Instance.m_titleLaunchVoice.RandamPlayVoice();
        //指定時間停止
        yield return new WaitForSeconds(BaseSingleton<TitleManager>.Instance.m_masterData.LAUNCH_LOGO_VIEW_TIME);
        // The fade-out continues from whatever m_alpha the fade-in reached, and the logo is hidden
        // only after it finishes.
        while (!UtilityFade.UpdateAlpha(UtilityFade.FadeType.FADE_OUT, BaseSingleton<TitleManager>.Instance.m_masterData.LAUNCH_LOGO_FADE_TIME, ref m_alpha))
        {
            m_logo125.color = new Color(m_logo125.color.r, m_logo125.color.g, m_logo125.color.b, m_alpha);
            yield return 0;
        }
        m_logo125.gameObject.SetActive(false);
    }
}
