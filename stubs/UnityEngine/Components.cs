// Stand-in for the Unity engine: Animation, AnimationCurve, audio and the rigid body. The host advances
// their time each frame; there is no sound and no collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1f;
        public float time;
        internal bool m_isPlaying;

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }
    }

    //! クリップは値を動かさず、長さと速さの分だけ再生中になる
    public sealed class Animation : Behaviour
    {
        [SerializeField]
        private List<AnimationState> m_states = new List<AnimationState>();

        public AnimationState this[string name_]
        {
            get { return m_states.Find(state => state.name == name_); }
        }

        public bool isPlaying
        {
            get { return m_states.Exists(state => state.m_isPlaying); }
        }

        public bool Play(string animation_)
        {
            foreach (AnimationState state in m_states)
            {
                state.m_isPlaying = state.name == animation_;
            }
            return isPlaying;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_states)
            {
                state.m_isPlaying = false;
            }
        }

        internal override void Step(float deltaTime_)
        {
            foreach (AnimationState state in m_states)
            {
                if (state.m_isPlaying)
                {
                    state.time += deltaTime_ * state.speed;
                    // There is no wrap mode: a state stops once its time reaches its length and
                    // never loops, as a looping clip would in Unity.
                    state.m_isPlaying = state.time < state.length;
                }
            }
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
    }

    //! キーの間は直線でつなぐ(接線は持たない)
    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }

        public float Evaluate(float time_)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                if (time_ < keys[i].time)
                {
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time_ - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class AudioClip : Object
    {
        //! 長さはWAVのヘッダから: データの大きさ÷毎秒のバイト数
        internal AudioClip(string name_, byte[] wav_)
        {
            name = name_;
            length = BitConverter.ToInt32(wav_, 40) / (float)BitConverter.ToInt32(wav_, 28);
        }

        public float length { get; private set; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal override void Step(float deltaTime_)
        {
            if (isPlaying)
            {
                time += deltaTime_;
                isPlaying = time < clip.length;
            }
        }
    }

    public enum ForceMode
    {
        Acceleration = 5,
    }

    public sealed class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;
        private Vector3 m_torque;

        public void AddRelativeTorque(Vector3 torque_, ForceMode mode_)
        {
            // The mode is ignored and every torque acts as an acceleration, which matches Unity
            // only for ForceMode.Acceleration.
            m_torque += torque_;
        }

        //! 1フレーム1回の物理: 加速度×時間だけ回転が変わり、上限で止まる(物体は向きを変えないので相対はそのまま)
        internal override void Step(float deltaTime_)
        {
            // No angular drag is applied, so spin never slows by itself, unlike Unity's default
            // drag of 0.05.
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + m_torque * deltaTime_, maxAngularVelocity);
            m_torque = Vector3.zero;
        }
    }
}
