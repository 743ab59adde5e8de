// Stand-in for the Unity engine: GameObject, its components and the transform tree. Awake runs when an
// object is first active in the scene; deactivating or destroying an object stops its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal JsonElement m_prefab;
        private readonly bool m_isAsset;

        public Transform transform { get; private set; }

        public GameObject(string name_) : this(name_, false)
        {
        }

        //! アセット(ロードしたプレハブ)はシーンに置かれず、起きない
        internal GameObject(string name_, bool isAsset_)
        {
            name = name_;
            m_isAsset = isAsset_;
            AddComponent<Transform>();
            if (!isAsset_)
            {
                s_scene.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !m_isAsset && !m_isDestroyed && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is sent here, and coroutines stop on deactivation; Unity also sends OnEnable
        /// and OnDisable when an object's activity changes.
        /// </summary>
        public void SetActive(bool value_)
        {
            if (m_activeSelf == value_)
            {
                return;
            }
            m_activeSelf = value_;
            if (value_)
            {
                Wake();
            }
            else
            {
                StopCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType_)
        {
            Component component = (Component)Activator.CreateInstance(componentType_);
            component.gameObject = this;
            // RectTransform takes the place of the Transform (only while the object is being built)
            if (component is Transform newTransform)
            {
                newTransform.SetParent(transform?.parent);
                transform?.SetParent(null);
                m_components.Remove(transform);
                transform = newTransform;
            }
            m_components.Add(component);
            if (component is MonoBehaviour)
            {
                Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type_)
        {
            return m_components.Find(component => type_.IsInstanceOfType(component) && !component.m_isDestroyed);
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name_)
        {
            // Only exact object names match here, while Unity's GameObject.Find also accepts a '/'
            // path through the hierarchy.
            return s_scene.Find(gameObject => gameObject.name == name_ && gameObject.activeInHierarchy);
        }

        internal void Wake()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_isAwake && activeInHierarchy)
                {
                    behaviour.m_isAwake = true;
                    behaviour.CallMessage("Awake");
                }
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Wake();
                }
            }
        }

        private void StopCoroutines()
        {
            foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>())
            {
                EngineHost.StopCoroutines(behaviour);
            }
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.StopCoroutines();
            }
        }

        internal void DestroyTree()
        {
            StopCoroutines();
            foreach (Transform child in transform.m_children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component component in m_components)
            {
                if (component is MonoBehaviour behaviour && behaviour.m_isAwake)
                {
                    behaviour.CallMessage("OnDestroy");
                }
                component.m_isDestroyed = true;
            }
            m_isDestroyed = true;
            transform.SetParent(null);
            s_scene.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type_)
        {
            return gameObject.GetComponent(type_);
        }

        //! ホストが毎フレーム進める(物理・アニメーション・音)
        internal virtual void Step(float deltaTime_)
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_isAwake;
        internal bool m_isStarted;

        public Coroutine StartCoroutine(IEnumerator routine_)
        {
            return EngineHost.StartCoroutine(this, routine_);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }

        //! Awake・Start・Update・OnDestroyを呼ぶ
        internal void CallMessage(string methodName_)
        {
            MethodInfo method = GetType().GetMethod(methodName_, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                ((Action)method.CreateDelegate(typeof(Action), this))();
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();

        /// <summary>
        /// A plain field that children do not follow: moving a parent leaves its children's
        /// positions unchanged, unlike Unity, where position is a world position derived from the
        /// parent chain.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public void SetParent(Transform parent_)
        {
            parent?.m_children.Remove(this);
            parent = parent_;
            parent_?.m_children.Add(this);
        }

        //! "A/B"の道筋で子孫を探す
        public Transform Find(string path_)
        {
            Transform found = this;
            foreach (string name in path_.Split('/'))
            {
                found = found?.m_children.Find(child => child.gameObject.name == name);
            }
            return found;
        }

        /// <summary>
        /// relativeTo_ is ignored and the angles are just added to eulerAngles, unlike Unity, which
        /// rotates around local or world axes.
        /// </summary>
        public void Rotate(Vector3 eulers_, Space relativeTo_)
        {
            eulerAngles += eulers_;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum Space
    {
        World,
        Self,
    }
}
