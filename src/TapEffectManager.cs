/*
 * Creates the circle effect manager on first use and plays one normal circle, but only when no
 * circle animation is playing.
 */
using UnityEngine;

//! タップエフェクトマネージャー
public class TapEffectManager : BaseSingleton<TapEffectManager>
{
    //! 円エフェクト
    private EffectCircleManager m_effectCircleManager;

    //! タップ円を一度表示(表示中なら何もしない)
    public void SetCircleView()
    {
        if (m_effectCircleManager == null)
        {
            m_effectCircleManager = EffectCircleManager.Create();
        }
        if (m_effectCircleManager.m_listEffect.Exists(effect => effect.IsAnimationPlaying))
        {
            return;
        }
        m_effectCircleManager.Play(EffectCircle.Type.Normal);
        m_effectCircleManager.Stop();
    }
}
