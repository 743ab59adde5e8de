/*
 * Builds the title scene and steps frames until the launch logo deactivates, tracking the highest
 * alpha seen. It checks that the logo became nearly opaque, ended nearly transparent and took 3.4
 * to 3.7 seconds of game time, and that the voice clip played is one of the launch voices in
 * master data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : SceneTest
{
    //! ロゴがフェードイン、ランチボイス、表示時間、フェードアウトして隠れる
    [Fact]
    public void LaunchLogoFadesInPlaysAVoiceFadesOutAndHides()
    {
        TitleScene.Build();
        Image logo = GameObject.Find("Logo125").GetComponent<Image>();
        float startTime = Time.time;
        float maxAlpha = 0f;
        // The 600-frame cap ends the loop even if the logo never hides, and the assertions then
        // fail.
        for (int frame = 0; frame < 600 && logo.gameObject.activeSelf; frame++)
        {
            EngineHost.Frame();
            maxAlpha = System.Math.Max(maxAlpha, logo.color.a);
        }

        Assert.False(logo.gameObject.activeSelf);
        Assert.True(maxAlpha > 0.95f);
        Assert.True(logo.color.a < 0.05f);
        Assert.InRange(Time.time - startTime, 3.4f, 3.7f);
        List<string> voices = Resources.Load<MasterDataLaunchVoice>("MasterData/MasterDataLaunchVoice").m_listLaunchVoice;
        Assert.Contains(BaseSingleton<SoundManager>.Instance.m_audioVoice.clip.name, voices);
    }
}
