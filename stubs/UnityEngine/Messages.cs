// Stand-in for the Unity 4 engine (UnityEngine): calls script methods by name (Awake, Update,
// SendMessage ...) through reflection, public or not, with an optional argument.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>
        /// The most derived method of that name taking no argument or one that fits the value.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, object value)
        {
            Dictionary<string, MethodInfo> methods;
            if (!_cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                _cache[type] = methods;
            }
            string key = value == null ? name : name + ":" + value.GetType().FullName;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo noArgument = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value))
                    {
                        found = m;
                        break;
                    }
                    if (ps.Length == 1 && value == null && !ps[0].ParameterType.IsValueType)
                    {
                        noArgument = noArgument == null ? m : noArgument;
                    }
                    if (ps.Length == 0)
                    {
                        noArgument = m;
                    }
                }
                if (found == null)
                {
                    found = noArgument;
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls the method on the behaviour if it has one; returns what it returned.
        /// </summary>
        internal static object Call(MonoBehaviour target, string name)
        {
            return Call(target, name, null);
        }

        internal static object Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name, value);
            if (method == null)
            {
                return null;
            }
            return Invoke(target, method, value);
        }

        internal static object Invoke(object target, MethodInfo method, object value)
        {
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// SendMessage: the method on every MonoBehaviour of the object; true if one had it.
        /// </summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo method = Find(mb.GetType(), name, value);
                if (method != null)
                {
                    received = true;
                    Invoke(mb, method, value);
                }
            }
            return received;
        }
    }
}
