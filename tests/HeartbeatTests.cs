/*
 * Builds a small game scene with a camera, a canvas, a heart view, and the sound, tap effect and
 * heartbeat managers. It then steps frames and records which sound effects start on each frame.
 * The checks cover one effect, one vibration and a tap circle per beat, and that stopping lets the
 * sweep finish before everything freezes. They also check that death flattens the line and stays
 * silent, and that the play speed picks the sound prefix.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeartbeatTests : SceneTest
{
    //! ゲームシーンのオブジェクト(カメラ、キャンバス、心音ビュー、サウンド、タップエフェクト)と心音ライン
    private static EffectHeartbeatManager BuildGameScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Canvas");
        GameObject action = new GameObject("ScenarioActionManager");
        ScenarioHeartView heartView = action.AddComponent<ScenarioHeartView>();
        heartView.m_group = action.AddComponent<CanvasGroup>();
        // The test later reaches the heart view through the ScenarioActionManager singleton, so it
        // is assigned here as well as given its CanvasGroup.
        action.AddComponent<ScenarioActionManager>().m_scenarioHeartView = heartView;
        BaseSingleton<SoundManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.SoundManager), true, null);
        BaseSingleton<TapEffectManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.TapEffectManager), false, null);
        return BaseSingleton<EffectHeartbeatManager>.CreatePrefabInstance(DefinePrefabPath.GetPath(DefinePrefabPath.PrefabID.EffectHeartbeatManager), false, null);
    }

    //! フレームを進め、鳴り始めたSEを集める
    private static List<string> RunFrames(int count_)
    {
        List<string> played = new List<string>();
        for (int i = 0; i < count_; i++)
        {
            EngineHost.Frame();
            // A source counts as new only while it is playing at time 0. A clip is therefore
            // recorded on the frame it starts and not again while it continues, and several
            // sources that start on the same frame are all recorded.
            played.AddRange(BaseSingleton<SoundManager>.Instance.gameObject.GetComponents<AudioSource>().Where(audio => audio.isPlaying && audio.time == 0f).Select(audio => audio.clip.name));
        }
        return played;
    }

    //! 鼓動ごとにSE・振動・タップ円、停止はスイープの後、死亡で平らになり鳴らない
    [Fact]
    public void BeatsSoundVibrateUntilStoppedOrDead()
    {
        EffectHeartbeatManager heartbeat = BuildGameScene();
        ScenarioHeartView heartView = BaseSingleton<ScenarioActionManager>.Instance.m_scenarioHeartView;
        heartbeat.SetPlaySpeed(1.0f);
        heartbeat.PlayStart();
        // At speed 1.0, 240 frames give four beats. Each pair of neighbouring clip names must
        // differ, so successive beats switch between clip variants.
        List<string> played = RunFrames(240);

        Assert.Equal(4, played.Count);
        Assert.All(played, name => Assert.StartsWith("SE_029_", name));
        Assert.All(played.Zip(played.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.Equal(4, m_listLog.Count(log => log == "Haptic: LightImpact"));
        Assert.Equal(1f, heartView.m_group.alpha);
        Assert.NotNull(GameObject.Find("EffectCircle"));

        // With vibration off, 120 frames still give two beats, but the haptic count must stay at
        // four.
        LocalSaveData.m_data.m_isVibrationEnable = false;
        Assert.Equal(2, RunFrames(120).Count);
        LocalSaveData.m_data.m_isVibrationEnable = true;
        Assert.Equal(4, m_listLog.Count(log => log == "Haptic: LightImpact"));

        heartbeat.PlayStop();
        // After PlayStop, 125 frames let the line finish. After that no sound plays, m_frame no
        // longer moves, and the heart view's alpha is 0.
        RunFrames(125);
        float frame = heartbeat.m_frame;
        Assert.Empty(RunFrames(60));
        Assert.Equal(frame, heartbeat.m_frame);
        Assert.Equal(0f, heartView.m_group.alpha);

        heartbeat.PlayStart();
        // Dead right after PlayStart: the line height read here must not change over 150 frames,
        // and no sound may start.
        heartbeat.Dead();
        float height = heartbeat.m_effectPosition.y;
        Assert.Empty(RunFrames(150));
        Assert.Equal(height, heartbeat.m_effectPosition.y);
    }

    //! 速さでSEのレベルが決まり、範囲外はレベル1
    [Fact]
    public void SpeedSelectsTheLevelAndFallsBackToLevelOne()
    {
        EffectHeartbeatManager heartbeat = BuildGameScene();
        // Speed 0.5 gives SE_031_ clips. The test name treats 2.5 as outside every range, so
        // SE_025_ is the level one fallback.
        heartbeat.SetPlaySpeed(0.5f);
        heartbeat.PlayStart();
        List<string> played = RunFrames(120);
        Assert.NotEmpty(played);
        Assert.All(played, name => Assert.StartsWith("SE_031_", name));

        heartbeat.SetPlaySpeed(2.5f);
        played = RunFrames(300);
        Assert.NotEmpty(played);
        Assert.All(played, name => Assert.StartsWith("SE_025_", name));
    }
}
