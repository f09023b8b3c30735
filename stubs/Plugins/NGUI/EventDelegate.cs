// Replacement for the NGUI plug-in: EventDelegate, the callback lists of buttons, toggles, sliders and
// popup lists. An entry holds a callback added from code, or, as a view serializes it, a target
// behaviour and the name of a method without parameters to call on it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One callback of an NGUI event list.
/// </summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// The behaviour to call when there is no callback. A view names its object; the method is
    /// looked up on that behaviour, then on the other behaviours of its object.
    /// </summary>
    public MonoBehaviour target;
    public string methodName;

    private Callback _callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    /// <summary>
    /// Adds the callback unless the list already holds it.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del._callback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i]._callback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs every entry in order; entries that a callback removes are skipped.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].Execute();
            }
        }
    }

    public bool Execute()
    {
        if (_callback == null && target != null && !string.IsNullOrEmpty(methodName))
        {
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = FindMethod(mb.GetType(), methodName);
                if (method != null && (_callback == null || mb == target))
                {
                    _callback = (Callback)Delegate.CreateDelegate(typeof(Callback), mb, method);
                }
            }
        }
        if (_callback == null)
        {
            return false;
        }
        _callback();
        return true;
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo method = t.GetMethod(name, MethodFlags, null, Type.EmptyTypes, null);
            if (method != null && method.ReturnType == typeof(void))
            {
                return method;
            }
        }
        return null;
    }
}
