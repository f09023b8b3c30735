// Stand-in for the Unity 4 engine (UnityEngine): Resources.Load from the game's JSON resources
// (src/Resources, copied next to the program): prefabs, data assets and text. Art has no files:
// asked as AudioClip, Texture and the like, a path is a blank placeholder of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by their path under Resources, without extension.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            _cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object cached;
            if (_cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object loaded = LoadUncached(path, systemTypeInstance);
            if (loaded != null)
            {
                _cache[key] = loaded;
            }
            return loaded;
        }

        /// <summary>
        /// The folder the resources were copied to.
        /// </summary>
        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static bool IsArt(Type type)
        {
            return typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type)
                || typeof(Material).IsAssignableFrom(type) || typeof(Mesh).IsAssignableFrom(type);
        }

        private static Object LoadUncached(string path, Type type)
        {
            string file = Path.Combine(Root, path + ".json");
            // Art comes back as a new blank object named after the last path segment even when no
            // file exists at that path, where Unity returns null for a path that holds no asset;
            // Load caches that object like any other.
            if (IsArt(type))
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                return art;
            }
            if (!File.Exists(file))
            {
                return null;
            }
            string text = File.ReadAllText(file);
            // Text assets come only from a .json file at the path here, unlike Unity, which reads
            // them from .txt and its other text extensions.
            if (type == typeof(TextAsset))
            {
                TextAsset asset = new TextAsset();
                asset.name = Path.GetFileName(path);
                asset.text = text;
                return asset;
            }
            Object result;
            using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                JsonElement root = doc.RootElement;
                JsonElement typeName;
                if (root.TryGetProperty("type", out typeName))
                {
                    result = ResourceLoader.LoadScriptableObject(root, Path.GetFileName(path));
                }
                else
                {
                    result = ResourceLoader.LoadPrefab(root);
                }
            }
            // Asked as a component type, a prefab gives the component of its root, as a field that
            // references a prefab does.
            GameObject prefab = result as GameObject;
            if (prefab != null && typeof(Component).IsAssignableFrom(type))
            {
                return prefab.GetComponent(type);
            }
            return type.IsInstanceOfType(result) ? result : null;
        }
    }

    /// <summary>
    /// Builds assets from the resource format: prefabs ({"name", "active", "tag", "layer",
    /// "position", "rotation", "scale", "components", "children"}) and data assets ({"type",
    /// fields}). Field values: numbers, strings, bools, enums by name, vectors, quaternions (Euler
    /// angles) and colours as arrays, arrays and lists, serializable classes as objects, "#Path" an
    /// object of the same prefab, "@Path" a resource.
    /// </summary>
    internal static class ResourceLoader
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Type FindType(string fullName)
        {
            Type type = Type.GetType(fullName);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        internal static Object LoadScriptableObject(JsonElement root, string name)
        {
            Type type = FindType(root.GetProperty("type").GetString());
            if (type == null)
            {
                Debug.LogError("Resource " + name + ": unknown type " + root.GetProperty("type").GetString());
                return null;
            }
            if (!typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // A file that names an art type (a material) stands for that art's placeholder.
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            ScriptableObject so = ScriptableObject.Create(type);
            so.name = name;
            SetFields(so, root, null);
            so.Enable();
            return so;
        }

        internal static GameObject LoadPrefab(JsonElement root)
        {
            bool wasCreating = Player.creatingAssets;
            Player.creatingAssets = true;
            try
            {
                List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
                GameObject go = Build(root, null, pending);
                foreach (KeyValuePair<Component, JsonElement> pair in pending)
                {
                    SetFields(pair.Key, pair.Value, go);
                }
                return go;
            }
            finally
            {
                Player.creatingAssets = wasCreating;
            }
        }

        private static GameObject Build(JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> pending)
        {
            JsonElement value;
            GameObject go = new GameObject(node.GetProperty("name").GetString());
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (node.TryGetProperty("active", out value))
            {
                go.SetActive(value.GetBoolean());
            }
            if (node.TryGetProperty("tag", out value))
            {
                go.tag = value.GetString();
            }
            if (node.TryGetProperty("layer", out value))
            {
                go.layer = value.GetInt32();
            }
            if (node.TryGetProperty("position", out value))
            {
                go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null);
            }
            if (node.TryGetProperty("rotation", out value))
            {
                go.transform.localRotation = (Quaternion)Convert(value, typeof(Quaternion), null);
            }
            if (node.TryGetProperty("scale", out value))
            {
                go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null);
            }
            if (node.TryGetProperty("components", out value))
            {
                List<Component> claimed = new List<Component>();
                foreach (JsonElement entry in value.EnumerateArray())
                {
                    string typeName = entry.GetProperty("type").GetString();
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        Debug.LogError("Prefab " + go.name + ": unknown component type " + typeName);
                        continue;
                    }
                    Component component = null;
                    foreach (Component existing in go.components)
                    {
                        if (existing.GetType() == type && !claimed.Contains(existing))
                        {
                            component = existing;
                            break;
                        }
                    }
                    if (component == null)
                    {
                        component = go.AddComponent(type);
                    }
                    claimed.Add(component);
                    pending.Add(new KeyValuePair<Component, JsonElement>(component, entry));
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    Build(child, go.transform, pending);
                }
            }
            return go;
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, FieldFlags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        private static void SetFields(object target, JsonElement data, GameObject prefab)
        {
            foreach (JsonProperty p in data.EnumerateObject())
            {
                // "type" names the class of a component or data asset; in a nested object it is a field.
                if (p.Name == "type" && target is Object)
                {
                    continue;
                }
                if (p.Name == "enabled" && target is Behaviour)
                {
                    ((Behaviour)target).enabled = p.Value.GetBoolean();
                    continue;
                }
                // A field that is itself named "type" is written "@type", as C# writes such a name.
                string name = p.Name == "@type" ? "type" : p.Name;
                FieldInfo field = FindField(target.GetType(), name);
                if (field == null)
                {
                    Debug.LogError("Resource: " + target.GetType().FullName + " has no field " + name);
                    continue;
                }
                field.SetValue(target, Convert(p.Value, field.FieldType, prefab));
            }
        }

        private static float F(JsonElement array, int index, float fallback)
        {
            return array.GetArrayLength() > index ? array[index].GetSingle() : fallback;
        }

        internal static object Convert(JsonElement v, Type t, GameObject prefab)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            }
            if (t == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (t.IsPrimitive)
            {
                return System.Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector3))
            {
                return new Vector3(F(v, 0, 0.0f), F(v, 1, 0.0f), F(v, 2, 0.0f));
            }
            if (t == typeof(Vector2))
            {
                return new Vector2(F(v, 0, 0.0f), F(v, 1, 0.0f));
            }
            if (t == typeof(Quaternion))
            {
                return Quaternion.Euler(F(v, 0, 0.0f), F(v, 1, 0.0f), F(v, 2, 0.0f));
            }
            if (t == typeof(Color))
            {
                return new Color(F(v, 0, 0.0f), F(v, 1, 0.0f), F(v, 2, 0.0f), F(v, 3, 1.0f));
            }
            if (t == typeof(Rect))
            {
                return new Rect(F(v, 0, 0.0f), F(v, 1, 0.0f), F(v, 2, 0.0f), F(v, 3, 0.0f));
            }
            if (t == typeof(LayerMask))
            {
                LayerMask mask = v.GetInt32();
                return mask;
            }
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                Array array = Array.CreateInstance(element, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                {
                    array.SetValue(Convert(item, element, prefab), i++);
                }
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = t.GetGenericArguments()[0];
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(Convert(item, element, prefab));
                }
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Reference(v.GetString(), t, prefab);
            }
            // Like Unity, a serialized class without a parameterless constructor is made without one.
            object instance = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            SetFields(instance, v, prefab);
            return instance;
        }

        /// <summary>
        /// "#Path/To/Child" ("#" the root) in the prefab, as a game object or the field's component
        /// type found there; "@Res/Path" a resource of the field's type.
        /// </summary>
        private static Object Reference(string text, Type t, GameObject prefab)
        {
            if (text.StartsWith("@"))
            {
                return Resources.Load(text.Substring(1), t);
            }
            if (text.StartsWith("#") && prefab != null)
            {
                string path = text.Substring(1);
                Transform found = path.Length == 0 ? prefab.transform : prefab.transform.Find(path);
                if (found == null)
                {
                    Debug.LogError("Prefab " + prefab.name + ": no child " + path);
                    return null;
                }
                if (t == typeof(GameObject) || t == typeof(Object))
                {
                    return found.gameObject;
                }
                return found.gameObject.GetComponent(t);
            }
            Debug.LogError("Resource: cannot read reference " + text);
            return null;
        }
    }
}
