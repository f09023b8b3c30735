using UnityEngine;

/// <summary>
/// Lookups below and above a transform by name and component.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// The component of the first child with that name, searched through all descendants, or
    /// among the direct children only when recursive is false.
    /// </summary>
    public static T FindComponent<T>(this Transform transform, string name, bool recursive = true) where T : Component
    {
        Transform child = transform.FindByName(name, recursive, true);
        return child == null ? null : child.GetComponent<T>();
    }

    /// <summary>
    /// The first child with that name: a direct child, or any descendant (depth first) when
    /// recursive; inactive children only when includeInactive.
    /// </summary>
    public static Transform FindByName(this Transform transform, string name, bool recursive = false, bool includeInactive = false)
    {
        foreach (Transform child in transform)
        {
            if (!includeInactive && !child.gameObject.activeSelf)
            {
                continue;
            }
            if (child.name == name)
            {
                return child;
            }
            if (recursive)
            {
                Transform found = child.FindByName(name, true, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    public static void DestroyChildren(this Transform transform)
    {
        Toolkit.DestroyChildren(transform);
    }

    /// <summary>
    /// The component on the nearest parent above the transform that has one.
    /// </summary>
    public static T GetComponentInParents<T>(this Transform transform) where T : Component
    {
        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
        {
            T component = parent.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }
}
