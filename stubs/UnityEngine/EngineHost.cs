// Stand-in for the Unity engine: the player loop, coroutines, time, input, screen and random numbers.
// EngineHost is the stand-in's own class: the host (the example or a test) advances frames through it,
// holds keys and starts a new, empty scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly HashSet<KeyCode> s_heldKeys = new HashSet<KeyCode>();
        private static Action s_nextFrameCalls;

        //! 1フレーム進める: 物理・アニメーション・音、Start、Update、コルーチン、フレーム終わりのコルーチン
        public static void Frame(float deltaTime_ = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime_;
            Time.time += deltaTime_;
            Action calls = s_nextFrameCalls;
            s_nextFrameCalls = null;
            calls?.Invoke();
            GameObject[] objects = GameObject.s_scene.ToArray();
            ForEachActive(objects, component => component.Step(deltaTime_));
            ForEachActive(objects, component =>
            {
                // Only Start and Update are sent. FixedUpdate, LateUpdate and other Unity messages
                // never run.
                if (component is MonoBehaviour behaviour && behaviour.enabled && !behaviour.m_isStarted)
                {
                    behaviour.m_isStarted = true;
                    behaviour.CallMessage("Start");
                }
            });
            ForEachActive(objects, component =>
            {
                if (component is MonoBehaviour behaviour && behaviour.enabled)
                {
                    behaviour.CallMessage("Update");
                }
            });
            ResumeCoroutines(false);
            ResumeCoroutines(true);
        }

        public static void Frames(int count_)
        {
            for (int i = 0; i < count_; i++)
            {
                Frame();
            }
        }

        //! キーを押し続ける・離す
        public static void SetKey(KeyCode key_, bool isHeld_)
        {
            if (isHeld_)
            {
                s_heldKeys.Add(key_);
            }
            else
            {
                s_heldKeys.Remove(key_);
            }
        }

        //! 空のシーンにする(すべてのオブジェクトを破棄)
        public static void NewScene()
        {
            foreach (GameObject gameObject in GameObject.s_scene.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Object.Destroy(gameObject);
                }
            }
            s_coroutines.Clear();
            s_heldKeys.Clear();
            s_nextFrameCalls = null;
        }

        //! 次のフレームの初めに呼ぶ(代役のサービスが後から答える)
        internal static void CallNextFrame(Action action_)
        {
            s_nextFrameCalls += action_;
        }

        internal static bool IsKeyHeld(KeyCode key_)
        {
            return s_heldKeys.Contains(key_);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner_, IEnumerator routine_)
        {
            Coroutine coroutine = new Coroutine(owner_, routine_);
            s_coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner_)
        {
            foreach (Coroutine coroutine in s_coroutines)
            {
                coroutine.m_isStopped |= coroutine.m_owner == owner_;
            }
            s_coroutines.RemoveAll(coroutine => coroutine.m_isStopped);
        }

        private static void ForEachActive(GameObject[] objects_, Action<Component> action_)
        {
            foreach (GameObject gameObject in objects_)
            {
                foreach (Component component in gameObject.m_components.ToArray())
                {
                    if (gameObject.activeInHierarchy && !component.m_isDestroyed)
                    {
                        action_(component);
                    }
                }
            }
        }

        private static void ResumeCoroutines(bool isEndOfFrame_)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine.m_isStopped && !coroutine.m_isDone && coroutine.IsReady(isEndOfFrame_))
                {
                    coroutine.Resume();
                }
            }
            s_coroutines.RemoveAll(coroutine => coroutine.m_isDone || coroutine.m_isStopped);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds_)
        {
            m_seconds = seconds_;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal bool m_isDone;
        internal bool m_isStopped;
        private readonly IEnumerator m_routine;
        private int m_frame;
        private float m_resumeTime;

        internal Coroutine(MonoBehaviour owner_, IEnumerator routine_)
        {
            m_owner = owner_;
            m_routine = routine_;
        }

        internal void Resume()
        {
            m_frame = Time.frameCount;
            m_isDone = !m_routine.MoveNext();
            if (m_routine.Current is WaitForSeconds wait)
            {
                m_resumeTime = Time.time + wait.m_seconds;
            }
        }

        //! null・数値は次のフレーム、WaitForSecondsは時間後、入れ子のコルーチンは終わった後
        internal bool IsReady(bool isEndOfFrame_)
        {
            object current = m_routine.Current;
            if (current is WaitForEndOfFrame)
            {
                return isEndOfFrame_;
            }
            if (isEndOfFrame_ || m_frame == Time.frameCount)
            {
                return false;
            }
            if (current is WaitForSeconds)
            {
                return Time.time >= m_resumeTime;
            }
            // A yielded IEnumerator is not run as a nested coroutine, as Unity would run it. It
            // only waits one frame.
            return !(current is Coroutine inner) || inner.m_isDone;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        UpArrow = 273,
        DownArrow = 274,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key_)
        {
            // Reads only keys held through EngineHost.SetKey, never a real keyboard.
            return EngineHost.IsKeyHeld(key_);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed at 1080 by 1920, where Unity reports the real screen or window size.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static int Range(int minInclusive_, int maxExclusive_)
        {
            return s_random.Next(minInclusive_, maxExclusive_);
        }
    }
}
