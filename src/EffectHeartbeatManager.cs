/*
 * Draws a heartbeat line that sweeps across the screen, with two trail renderers taking turns, and
 * fires a sound, a vibration and a tap-effect circle on each beat. Update moves m_frame from 0 to
 * MAX_FRAME per sweep at a rate set by SetPlaySpeed. It samples the height curve over each half of
 * the sweep and moves the active trail to that point. PlayStart starts sweeping, and PlayStop lets
 * the current sweep finish. Dead flattens the line and silences the beats while the line keeps
 * moving. SetPlaySpeed must be called before playing, because each frame step divides by m_time.
 */
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class EffectHeartbeatManager : BaseSingleton<EffectHeartbeatManager>
{
    /// <summary>
    /// One sweep spans two curve periods, so m_frame runs from 0 to 2.
    /// </summary>
    private const float MAX_FRAME = 2f;
    public float m_frame { get; private set; }
    [SerializeField]
    private AnimationCurve m_curve;

    /// <summary>
    /// Candidate clips per level; PlaySe picks a higher level for a smaller m_time.
    /// </summary>
    public List<DefineSeName.SeID> m_listClipLv1 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv2 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv3 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv4 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv5 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv6 = new List<DefineSeName.SeID>();
    public List<DefineSeName.SeID> m_listClipLv7 = new List<DefineSeName.SeID>();
    /// <summary>
    /// The last clip played; PlaySe leaves it out so the same clip is not played twice in a row.
    /// </summary>
    private DefineSeName.SeID m_beforeSeID = DefineSeName.SeID.HeartbeatLv1A;

    private List<TrailRenderer> m_listTrailRenderer = new List<TrailRenderer>();
    private float m_trailTime;
    private int m_nowPlayingIndex = 0;

    private float m_moveWidth;
    private bool m_isPlaying;
    public Vector3 m_effectPosition { get; private set; }
    public bool m_isDead { get; private set; }
    private bool m_isStop;
    private bool m_isSeAndVibrationPlay;

    /// <summary>
    /// Beat phase. A beat fires when it reaches 1; it then resets to 0, and each sweep starts it at
    /// 0.5. With a 2-period sweep, beats come at m_frame 0.5 and 1.5.
    /// </summary>
    private float m_actionFrame;

    private Vector3 m_firstPosition;
    public float m_heightPower = 30f;

    private float m_time;

    private class SEInfo
    {
        public int m_id;
        public float m_start;
        public float m_end;

        public SEInfo(int id_, float start_, float end_)
        {
            m_id = id_;
            m_start = start_;
            m_end = end_;
        }
    }

    /// <summary>
    /// Maps m_time ranges [start, end) to ids. For example, m_time 0.7 matches id 2, which picks
    /// m_listClipLv6; m_time 2.1 or more matches none and falls back to level 1.
    /// </summary>
    private List<SEInfo> m_listPlayInfo = new List<SEInfo>
    {
        new SEInfo(1, 0f, 0.6f),
        new SEInfo(2, 0.6f, 0.9f),
        new SEInfo(3, 0.9f,1.2f),
        new SEInfo(4, 1.2f,1.4f),
        new SEInfo(5, 1.4f,1.8f),
        new SEInfo(6, 1.8f,2.1f),
    };

    private void Awake()
    {
        m_isPlaying = false;
        m_isStop = false;
        m_frame = 0f;
        m_actionFrame = 0.5f;
        m_isDead = false;

        // Starts 10 pixels left of the screen and ends 10 pixels right of it, so the line enters
        // and leaves off-screen.
        m_firstPosition = new Vector2(-10, UtilityScreenSize.GetHeight() / 4 - 50);

        m_firstPosition = UtilityConvertPosition.GetScreenToWorldPosition(m_firstPosition);

        Vector2 lastPostision = new Vector2(UtilityScreenSize.GetWidth() + 10, UtilityScreenSize.GetHeight() / 4);

        lastPostision = UtilityConvertPosition.GetScreenToWorldPosition(lastPostision);
        m_moveWidth = lastPostision.x - m_firstPosition.x;

        m_effectPosition = m_firstPosition;

        m_nowPlayingIndex = 0;

        for (var i = 0; i < 2; i++)
        {
            GameObject effect = Instantiate( (GameObject)Resources.Load(DefinePrefabPath.GetPath( DefinePrefabPath.PrefabID.EffectHeartbeat)), transform );

            var line = effect.GetComponent<TrailRenderer>();

            line.gameObject.transform.position = m_firstPosition;
            line.gameObject.SetActive( true );
            m_listTrailRenderer.Add( line );
        }
    }

    private void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }

        // For example, m_frame 1.0 with MAX_FRAME 2 puts the point halfway across.
        float move = m_moveWidth * ( m_frame / MAX_FRAME );
        // Samples the curve over 0 to 1 twice per sweep, so m_frame 1.3 samples 0.3.
        float height = m_curve.Evaluate( m_frame > 1f ? m_frame - 1f : m_frame ) * m_heightPower;
        if (m_isDead)
        {
            height = 0f;
        }

        m_effectPosition = new Vector3(m_firstPosition.x + move, m_firstPosition.y + height, 0f);

        m_listTrailRenderer[m_nowPlayingIndex].gameObject.transform.position = m_effectPosition;

        // The trail length follows the speed: half of m_time, as set by SetPlaySpeed.
        m_listTrailRenderer[m_nowPlayingIndex].time = m_trailTime;

        if (!m_isDead && m_actionFrame >= 1f)
        {
            BaseSingleton<TapEffectManager>.Instance.SetCircleView();
        }

        if (m_isSeAndVibrationPlay && m_actionFrame >= 1f)
        {
            PlaySe();
            if ( LocalSaveData.m_data.m_isVibrationEnable )
            {
                UtilityVibrate.Vibrate(HapticTypes.LightImpact);
            }
            m_actionFrame = 0f;
        }

        // m_time is seconds per curve period. With m_time 0.5 and 1/60 s frames, each step adds
        // about 0.033, so one sweep takes about 1 second.
        var delta_time = Time.deltaTime * ( 1f / m_time );
        m_frame += delta_time;
        m_actionFrame += delta_time;

        if ( m_frame >= MAX_FRAME )
        {
            // Switches to the other trail and zeroes its time so its old trail clears, while the
            // previous trail stays at the right edge.
            m_nowPlayingIndex = m_nowPlayingIndex == 0 ? 1 : 0;
            m_listTrailRenderer[m_nowPlayingIndex].time = 0;
            m_frame = 0f;
            m_actionFrame = 0.5f;
            // PlayStop takes effect only here, at the end of a full sweep.
            if ( m_isStop )
            {
                m_isPlaying = false;
            }
        }
    }

    private void PlaySe()
    {
        // Falls back to level 1 when m_time fits no range.
        var playID = 7;
        foreach ( var info in m_listPlayInfo )
        {
            if ( info.m_start <= m_time && m_time < info.m_end )
            {
                playID = info.m_id;
                break;
            }
        }
        
        List<DefineSeName.SeID> listClip;

        switch (playID)
        {
            case 1: listClip = new List<DefineSeName.SeID>(m_listClipLv7); break;
            case 2: listClip = new List<DefineSeName.SeID>(m_listClipLv6); break;
            case 3: listClip = new List<DefineSeName.SeID>(m_listClipLv5); break;
            case 4: listClip = new List<DefineSeName.SeID>(m_listClipLv4); break;
            case 5: listClip = new List<DefineSeName.SeID>(m_listClipLv3); break;
            case 6: listClip = new List<DefineSeName.SeID>(m_listClipLv2); break;
            default : listClip = new List<DefineSeName.SeID>(m_listClipLv1); break;
        }

        // Drops the previous clip from the candidates.
        List<DefineSeName.SeID> listPlayClip = new List<DefineSeName.SeID>();

        foreach (DefineSeName.SeID clip in listClip )
        {
            if (clip == m_beforeSeID)
            {
                continue;
            }
            else
            {
                listPlayClip.Add(clip);
            }
        }
        
        // Random.Range with int bounds excludes the maximum, so any index in the list can be
        // chosen.
        var playSeClip = listPlayClip[Random.Range(0, listPlayClip.Count)];
        BaseSingleton<SoundManager>.Instance.PlaySe( playSeClip, true );
        m_beforeSeID = playSeClip;
    }

    public void PlayStart()
    {
        m_isPlaying = true;
        m_isStop = false;
        m_isSeAndVibrationPlay = true;
        m_isDead = false;
        BaseSingleton<ScenarioActionManager>.Instance.m_scenarioHeartView.HeartViewFadeStart(UtilityFade.FadeType.FADE_IN);
    }

    public void PlayStop()
    {
        m_isStop = true;
        BaseSingleton<ScenarioActionManager>.Instance.m_scenarioHeartView.HeartViewFadeStart(UtilityFade.FadeType.FADE_OUT);
    }

    public void Dead()
    {
        // Stays at zero until code sets m_heightPower again; PlayStart leaves it unchanged.
        m_heightPower = 0f;
        m_isSeAndVibrationPlay = false;
        m_isDead = true;

        // Fades the heart view out only while it is visible.
        if (BaseSingleton<ScenarioActionManager>.Instance.m_scenarioHeartView.GetAlpha > 0f)
        {
            BaseSingleton<ScenarioActionManager>.Instance.m_scenarioHeartView.HeartViewFadeStart(UtilityFade.FadeType.FADE_OUT);
        }
    }

    public void SetSeAndVibration( bool isState_ )
    {
        m_isSeAndVibrationPlay = isState_;
    }

    /// <summary>
    /// time_ is seconds per curve period, and the trail lasts half of it; for example, 0.8 gives a
    /// 0.4 s trail.
    /// </summary>
    public void SetPlaySpeed(float time_)
    {
        m_time = time_;
        m_trailTime = time_ / 2f;
    }
}
