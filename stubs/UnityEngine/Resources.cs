// Stand-in for the Unity engine: Resources, prefabs and JsonUtility. Under the output folder's
// Resources/, <path>.json is a prefab ({"name", "components": {"Type": {field: value}}, "children"}) or a
// ScriptableObject's fields, <path>.png a Sprite and <path>.wav an AudioClip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static T Load<T>(string path_) where T : Object
        {
            return (T)Load(path_, typeof(T));
        }

        public static Object Load(string path_)
        {
            return Load(path_, typeof(Object));
        }

        public static Object Load(string path_, Type systemTypeInstance_)
        {
            string key = systemTypeInstance_.Name + ":" + path_;
            if (!s_assets.TryGetValue(key, out Object asset))
            {
                asset = s_assets[key] = LoadFile(GetFilePath(path_), systemTypeInstance_);
            }
            return asset;
        }

        internal static string GetFilePath(string path_)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path_);
        }

        private static Object LoadFile(string file_, Type type_)
        {
            string name = Path.GetFileName(file_);
            if (File.Exists(file_ + ".json"))
            {
                JsonElement json = JsonDocument.Parse(File.ReadAllText(file_ + ".json")).RootElement;
                if (typeof(ScriptableObject).IsAssignableFrom(type_))
                {
                    Object asset = (Object)Serializer.Read(json, type_, null);
                    asset.name = name;
                    return asset;
                }
                GameObject prefab = Prefab.Build(json, true, null);
                return type_ == typeof(GameObject) || type_ == typeof(Object) ? prefab : prefab.GetComponent(type_);
            }
            if (File.Exists(file_ + ".png"))
            {
                return new Sprite { name = name };
            }
            if (File.Exists(file_ + ".wav"))
            {
                return new AudioClip(name, File.ReadAllBytes(file_ + ".wav"));
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json_)
        {
            // A JSON key with no matching field or writable property throws MissingMemberException
            // in Serializer.FindMember, unlike Unity's JsonUtility, which ignores unknown keys.
            // Writable properties are also filled here, which Unity does not do.
            return (T)Serializer.Read(JsonDocument.Parse(json_).RootElement, typeof(T), null);
        }

        public static string ToJson(object obj_)
        {
            // System.Text.Json writes public fields and public properties but not private
            // [SerializeField] fields, unlike Unity's JsonUtility, which writes public and
            // [SerializeField] fields and never properties.
            return JsonSerializer.Serialize(obj_, obj_.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    internal static class Prefab
    {
        private static readonly Type[] s_componentTypes = typeof(Component).Assembly.GetTypes()
            .Concat(Assembly.Load("Assembly-CSharp").GetTypes())
            .Where(type => typeof(Component).IsAssignableFrom(type)).ToArray();

        //! 根を無効にして組み上げ、値を入れてから有効にする(値が入ってからAwake)
        internal static GameObject Build(JsonElement json_, bool isAsset_, Transform parent_)
        {
            List<KeyValuePair<Component, JsonElement>> values = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Create(json_, isAsset_, null, values);
            root.m_prefab = json_;
            root.transform.SetParent(parent_);
            foreach (KeyValuePair<Component, JsonElement> value in values)
            {
                Serializer.Populate(value.Key, value.Value, root.transform);
            }
            root.SetActive(true);
            return root;
        }

        private static GameObject Create(JsonElement json_, bool isAsset_, Transform parent_, List<KeyValuePair<Component, JsonElement>> values_)
        {
            GameObject gameObject = new GameObject(json_.GetProperty("name").GetString(), isAsset_);
            gameObject.m_activeSelf = parent_ != null;
            gameObject.transform.SetParent(parent_);
            if (json_.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonProperty component in components.EnumerateObject())
                {
                    Type type = s_componentTypes.First(componentType => componentType.Name == component.Name);
                    values_.Add(new KeyValuePair<Component, JsonElement>(gameObject.GetComponent(type) ?? gameObject.AddComponent(type), component.Value));
                }
            }
            if (json_.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Create(child, isAsset_, gameObject.transform, values_);
                }
            }
            return gameObject;
        }
    }

    //! 値は項目の型で読む: コンポーネントはプレハブ内の道筋、Shaderは名前、他のアセットはResourcesの道筋
    internal static class Serializer
    {
        internal static void Populate(object target_, JsonElement json_, Transform root_)
        {
            foreach (JsonProperty property in json_.EnumerateObject())
            {
                MemberInfo member = FindMember(target_.GetType(), property.Name);
                if (member is FieldInfo field)
                {
                    field.SetValue(target_, Read(property.Value, field.FieldType, root_));
                }
                else
                {
                    PropertyInfo setter = (PropertyInfo)member;
                    setter.SetValue(target_, Read(property.Value, setter.PropertyType, root_));
                }
            }
        }

        internal static object Read(JsonElement json_, Type type_, Transform root_)
        {
            if (typeof(Object).IsAssignableFrom(type_) && json_.ValueKind == JsonValueKind.String)
            {
                string path = json_.GetString();
                if (type_ == typeof(Shader))
                {
                    return Shader.Find(path);
                }
                if (type_ != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type_))
                {
                    return Resources.Load(path, type_);
                }
                Transform found = path.Length == 0 ? root_ : root_.Find(path);
                return type_ == typeof(GameObject) ? found.gameObject : found.GetComponent(type_);
            }
            if (type_.IsEnum)
            {
                return json_.ValueKind == JsonValueKind.String ? Enum.Parse(type_, json_.GetString()) : Enum.ToObject(type_, json_.GetInt32());
            }
            if (type_ == typeof(string))
            {
                return json_.GetString();
            }
            if (type_ == typeof(bool))
            {
                return json_.GetBoolean();
            }
            if (type_.IsPrimitive)
            {
                return Convert.ChangeType(json_.GetDouble(), type_);
            }
            if (type_.IsArray)
            {
                Array array = Array.CreateInstance(type_.GetElementType(), json_.GetArrayLength());
                int index = 0;
                foreach (JsonElement item in json_.EnumerateArray())
                {
                    array.SetValue(Read(item, type_.GetElementType(), root_), index++);
                }
                return array;
            }
            object value = type_.IsValueType || type_.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type_) : RuntimeHelpers.GetUninitializedObject(type_);
            if (value is IList list)
            {
                foreach (JsonElement item in json_.EnumerateArray())
                {
                    list.Add(Read(item, type_.GetGenericArguments()[0], root_));
                }
            }
            else
            {
                Populate(value, json_, root_);
            }
            return value;
        }

        private static MemberInfo FindMember(Type type_, string name_)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = type_; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name_, flags);
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                {
                    return field;
                }
                PropertyInfo property = type.GetProperty(name_, flags);
                if (property != null && property.CanWrite)
                {
                    return property;
                }
            }
            throw new MissingMemberException(type_.Name, name_);
        }
    }
}
