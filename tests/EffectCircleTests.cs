/*
 * Drives the effect circle manager frame by frame. The first test checks that the manager ends up
 * under the object named Canvas and that each circle type gets its own scale. It also checks that
 * each circle writes its size into its own material, that playing circles restart, and that Select
 * circles alternate orientation. Stop destroys only the Select circles and deactivates the rest.
 * The second test checks that a result circle runs once, deactivates, and is reused by the next
 * Play.
 */
using UnityEngine;
using Xunit;

public class EffectCircleTests : SceneTest
{
    //! 円を鳴らし、再生中は再開(Selectは縦横交互)、停止後はSelectだけ消える
    [Fact]
    public void CirclesRestartWhilePlayingAndStopRemovesOnlyTheSelectOnes()
    {
        // The Canvas object must exist before Create, since the manager is expected to attach
        // itself under it.
        new GameObject("Canvas");
        EffectCircleManager manager = EffectCircleManager.Create();
        Assert.Equal("Canvas", manager.transform.parent.gameObject.name);
        manager.Play(EffectCircle.Type.Normal);
        manager.Play(EffectCircle.Type.Select);
        // m_listEffect keeps Play order, so index 0 is the Normal circle and index 1 the Select
        // one.
        EffectCircle normal = manager.m_listEffect[0];
        EffectCircle select = manager.m_listEffect[1];
        Assert.Equal(Vector3.one, normal.transform.localScale);
        Assert.Equal(new Vector3(0.8f, 1.8f, 1f), select.transform.localScale);

        select.m_size = 0.7f;
        EngineHost.Frame();
        Assert.Equal(0.7f, select.m_image.material.GetFloat("_RadiusSizeOuter"));
        // Each circle has its own material instance, so one circle's radius setting can't show up
        // on another.
        Assert.NotSame(normal.m_image.material, select.m_image.material);

        // After 46 frames in all, the Select circle has turned Landscape and its scale has changed
        // from 0.8 by 1.8 to 1.3 by 0.3.
        EngineHost.Frames(45);
        Assert.Equal(EffectCircle.Direction.Landscape, select.m_direction);
        Assert.Equal(new Vector3(1.3f, 0.3f, 1f), select.transform.localScale);
        EngineHost.Frames(20);
        Assert.True(normal.IsAnimationPlaying);
        // A normalized time below 0.2 after 66 frames shows that the Normal animation restarted
        // rather than running on.
        Assert.True(normal.GetComponent<Animation>()["AnimationEffectCircle"].normalizedTime < 0.2f);
        Assert.Equal(EffectCircle.Direction.Normal, normal.m_direction);

        manager.Stop();
        // Stop removes nothing at once. After 70 frames the Select circle is destroyed, while the
        // Normal one stays in the list, inactive, ready for reuse.
        EngineHost.Frames(70);
        Assert.True(select == null);
        Assert.Same(normal, Assert.Single(manager.m_listEffect));
        Assert.False(normal.gameObject.activeSelf);
    }

    //! 結果の円は一度だけ鳴って休み、次のPlayで使い回される
    [Fact]
    public void ResultCirclePlaysOnceThenIsReusedByTheNextPlay()
    {
        new GameObject("Canvas");
        EffectCircleManager manager = EffectCircleManager.Create();
        manager.Play(EffectCircle.Type.ResultNo);
        EffectCircle result = manager.m_listEffect[0];
        Assert.Equal(new Vector3(2.2f, 1.2f, 1f), result.transform.localScale);

        // Ninety frames let the single run of the result circle finish and deactivate it.
        EngineHost.Frames(90);
        Assert.False(result.IsAnimationPlaying);
        Assert.False(result.gameObject.activeSelf);

        manager.Play(EffectCircle.Type.ResultYes);
        // The next Play reuses the inactive instance instead of adding one, and gives it the scale
        // for the new type.
        Assert.Same(result, Assert.Single(manager.m_listEffect));
        Assert.True(result.gameObject.activeSelf);
        Assert.Equal(new Vector3(1.5f, 2.5f, 1f), result.transform.localScale);
    }
}
