// Replacement for the NGUI plug-in: the layout containers (UIGrid, UITable) and the helpers
// NGUITools, NGUIMath and RealTime.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in cells of cellWidth x cellHeight, in rows (Horizontal) or columns
/// (Vertical) of maxPerLine (0: one line), in child order or by name when sorted.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200.0f;
    public float cellHeight = 200.0f;
    public bool sorted;
    public bool hideInactive = true;

    /// <summary>
    /// Set to lay the children out on the grid's next Update.
    /// </summary>
    public bool repositionNow;

    private bool _started;

    private void Start()
    {
        _started = true;
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Lays the children out now; before the grid's Start, on its first Update instead.
    /// </summary>
    public void Reposition()
    {
        if (!_started)
        {
            repositionNow = true;
            return;
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in NGUITools.LaidOutChildren(transform, sorted, hideInactive))
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

/// <summary>
/// Places its children by the bounds of their widgets, top-left first, in rows of columns
/// children (0: one row), each column as wide and each row as high as its largest child, with
/// padding around each child; in child order or by name when sorted.
/// </summary>
public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;

    public void Reposition()
    {
        List<Transform> children = NGUITools.LaidOutChildren(transform, sorted, hideInactive);
        int cols = columns > 0 ? columns : Mathf.Max(1, children.Count);
        Bounds[] bounds = new Bounds[children.Count];
        float[] widths = new float[cols];
        float[] heights = new float[(children.Count + cols - 1) / cols];
        for (int i = 0; i < children.Count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
            widths[i % cols] = Mathf.Max(widths[i % cols], bounds[i].size.x);
            heights[i / cols] = Mathf.Max(heights[i / cols], bounds[i].size.y);
        }
        float left = 0.0f;
        float top = 0.0f;
        for (int i = 0; i < children.Count; i++)
        {
            Vector3 pos = children[i].localPosition;
            pos.x = left + padding.x - bounds[i].min.x;
            pos.y = -(top + padding.y) - bounds[i].max.y;
            children[i].localPosition = pos;
            left += widths[i % cols] + padding.x * 2.0f;
            if ((i + 1) % cols == 0)
            {
                left = 0.0f;
                top += heights[i / cols] + padding.y * 2.0f;
            }
        }
    }
}

/// <summary>
/// NGUI's general helpers.
/// </summary>
public static class NGUITools
{
    /// <summary>
    /// Gives the object a collider for NGUI's clicks, unless it has one.
    /// </summary>
    public static Collider AddWidgetCollider(GameObject go)
    {
        Collider col = go.GetComponent<Collider>();
        if (col == null)
        {
            col = go.AddComponent<Collider>();
        }
        return col;
    }

    /// <summary>
    /// The component on the object or the nearest of its parents.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    /// <summary>
    /// The children a grid or table places: the active ones (all when hideInactive is off), in
    /// order or by name.
    /// </summary>
    internal static List<Transform> LaidOutChildren(Transform parent, bool sorted, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort(CompareByName);
        }
        return list;
    }

    private static int CompareByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name);
    }
}

/// <summary>
/// NGUI's geometry helpers.
/// </summary>
public static class NGUIMath
{
    /// <summary>
    /// The bounds of the enabled widgets of the active objects under (and on) the transform, in the
    /// transform's local space; empty at the origin when there are none.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        Matrix4x4 toLocal = trans.worldToLocalMatrix;
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
        bool found = false;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
            {
                continue;
            }
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = toLocal.MultiplyPoint3x4(corner);
                if (found)
                {
                    bounds.Encapsulate(p);
                }
                else
                {
                    bounds = new Bounds(p, Vector3.zero);
                    found = true;
                }
            }
        }
        return bounds;
    }
}

/// <summary>
/// Time that does not stop when the game is paused (Time.timeScale 0).
/// </summary>
public class RealTime : MonoBehaviour
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
