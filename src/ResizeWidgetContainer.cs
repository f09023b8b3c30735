/*
 * Sizes this object's UIWidget to the local-space bounding box of every child widget, plus offset.
 * It also runs in the editor, so ticking resizeNow in the inspector triggers one resize on the
 * next Update and clears the flag again.
 */
using UnityEngine;

[ExecuteInEditMode]

public class ResizeWidgetContainer : MonoBehaviour
{
    public Vector2 offset;
    public bool resizeNow;

    UIWidget Widget
    {
        // GetComponent is called on every access; nothing is cached.
        get { return GetComponent<UIWidget>(); }
    }

    UIGrid Grid
    {
        get { return GetComponent<UIGrid>(); }
    }
    
    void Update()
    {
        if (resizeNow)
        {
            resizeNow = false;
            Resize();
        }
    }

    public void Resize()
    {
        var bounds = CalculateBounds();

        // The int cast truncates, so a bounds height of 120.7 with an offset of 10 gives 130.
        Widget.height = (int)(bounds.size.y + offset.y);
        Widget.width = (int)(bounds.size.x + offset.x);
    }
    
    Bounds CalculateBounds()
    {
        var childWidgets = transform.GetComponentsInChildren<UIWidget>();

        Bounds result = new Bounds();
        bool empty = true;
        
        if (childWidgets.Length > 0)
        {
            Matrix4x4 localMat = transform.worldToLocalMatrix;

            for (int index = 0; index < childWidgets.Length; ++index)
            {
                // GetComponentsInChildren includes this object's own widget, which is skipped so
                // the container's current size does not feed into its new size.
                if (childWidgets[index].transform == transform)
                    continue;

                var corners = childWidgets[index].worldCorners;

                for (int corner = 0; corner < 4; ++corner)
                {
                    // Corners are moved into this transform's local space, so the bounds are
                    // measured in the same space as the widget's width and height.
                    corners[corner] = localMat.MultiplyPoint3x4(corners[corner]);

                    // The first corner seeds a zero-size box. Encapsulating into the default
                    // Bounds would always include the origin.
                    if (empty)
                        result = new Bounds(corners[corner], Vector3.zero);
                    else
                        result.Encapsulate(corners[corner]);
                    empty = false;
                }
            }
        }

        // With no child widgets the bounds stay zero-sized, so the widget is sized to offset
        // alone.
        return result;
    }    
}
