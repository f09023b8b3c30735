// Stand-in for the Unity 4 engine (UnityEngine): Instantiate. It copies the game object tree with
// the serialized fields (public or [SerializeField]) of every component, remapping references that
// point inside the copied tree, then brings the copy to life (Awake, OnEnable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject go = component != null ? component.gameObject : original as GameObject;
            if (go == null)
            {
                Dictionary<Object, Object> none = new Dictionary<Object, Object>();
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, none, IsEngineType(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(go, map);
            clone.name = go.name + "(Clone)";
            MakeSceneRoot(clone);
            Player.Activate(new GameObject[] { clone });
            return component != null ? map[component] : clone;
        }

        /// <summary>
        /// A copy of the prefab as a root of the scene, not yet alive (the caller activates it).
        /// </summary>
        internal static GameObject CloneIntoScene(GameObject prefab, string name)
        {
            GameObject clone = CloneTree(prefab, new Dictionary<Object, Object>());
            clone.name = name;
            MakeSceneRoot(clone);
            return clone;
        }

        private static void MakeSceneRoot(GameObject clone)
        {
            Player.MarkInScene(clone);
            Player.AddRoot(clone);
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasCreating = Player.creatingAssets;
            Player.creatingAssets = true;
            try
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                GameObject clone = CloneNode(source, null, map, pairs);
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyFields(pair.Key, pair.Value, map, IsEngineType(pair.Key));
                }
                return clone;
            }
            finally
            {
                Player.creatingAssets = wasCreating;
            }
        }

        private static GameObject CloneNode(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = new GameObject(source.name);
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            clone.SetActive(source.activeSelf);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                clone.components.Add(copy);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    CloneNode(child.gameObject, clone.transform, map, pairs);
                }
            }
            return clone;
        }

        /// <summary>
        /// The engine's own classes copy all their state; scripts their serialized fields.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, bool engineType)
        {
            for (Type t = source.GetType(); t != null && !IsBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (engineType || IsSerialized(f))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        private static bool IsEngineType(object obj)
        {
            return obj.GetType().Assembly == typeof(Object).Assembly;
        }

        private static bool IsBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
            {
                return false;
            }
            if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0)
            {
                return false;
            }
            return IsSerializable(f.FieldType);
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            // This check and the List<> check below let through an array or list whose elements
            // are themselves arrays or lists, so this stub copies such fields. Unity does not
            // serialize these nested collections, so in Unity the clone keeps whatever value the
            // field was constructed with.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            }
            return !t.IsAbstract && !t.IsInterface && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null value stays null here, for any field. In Unity, a serialized field that holds
            // a serializable class, an array or a list and is null in the original comes out in
            // the clone as a new, empty value.
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj != null || value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string))
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            if (!IsSerializable(t))
            {
                return value;
            }
            object instance = t.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, instance, map, false);
            return instance;
        }
    }
}
