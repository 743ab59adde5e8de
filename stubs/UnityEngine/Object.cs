// Stand-in for the Unity engine: UnityEngine.Object and the attributes the scripts use. Only what the
// game's scripts call; a destroyed object equals null, as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_isDestroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object x_, Object y_)
        {
            bool isNullX = (object)x_ == null || x_.m_isDestroyed;
            bool isNullY = (object)y_ == null || y_.m_isDestroyed;
            return isNullX || isNullY ? isNullX == isNullY : ReferenceEquals(x_, y_);
        }

        public static bool operator !=(Object x_, Object y_)
        {
            return !(x_ == y_);
        }

        public static implicit operator bool(Object obj_)
        {
            return obj_ != null;
        }

        public override bool Equals(object other_)
        {
            return other_ is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        //! プレハブから生きた複製を作る(プレハブのJSONから組み直す)
        public static T Instantiate<T>(T original_, Transform parent_) where T : Object
        {
            GameObject prefab = original_ as GameObject ?? (original_ as Component).gameObject;
            GameObject clone = Prefab.Build(prefab.m_prefab, false, parent_);
            return original_ is GameObject ? clone as T : clone.GetComponent(original_.GetType()) as T;
        }

        /// <summary>
        /// Destruction happens at once in this stub, unlike Unity, which defers it until after the
        /// current Update loop, so in Unity the object stays usable for the rest of the frame.
        /// </summary>
        public static void Destroy(Object obj_)
        {
            if (obj_ is GameObject gameObject)
            {
                gameObject.DestroyTree();
            }
            else if (obj_ != null)
            {
                obj_.m_isDestroyed = true;
            }
        }

        //! シーンは一つだけなので何もしない
        public static void DontDestroyOnLoad(Object target_)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in GameObject.s_scene)
            {
                T component = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public enum HideFlags
    {
        DontSave = 52,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
