/*
 * Positions and converts coordinates in a GUI space whose origin is the screen centre, scaled by
 * NGUI's pixel size adjustment. ClampWidgetToScreen treats the widget as centred on the target
 * point and shifts that point just enough to keep the widget's rectangle on screen.
 */
using UnityEngine;
public static class GUIHelper
{
    public static Vector3 ClampWidgetToScreen(UIWidget widget, Vector2 targetPosition)
    {
        // Takes the adjustment from the UIRoot that governs the widget.
        var pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(widget.gameObject);

        return ClampWidgetToScreen(widget, targetPosition, pixelSizeAdjustment);
    }

    public static Vector3 ClampWidgetToScreen(UIWidget widget, Vector2 targetPosition, float pixelSizeAdjustment)
    {
        // Half the screen in GUI units: a screen 1000 pixels wide with adjustment 1 puts the right
        // edge at 500 and the left edge at -500.
        var screenRight = Screen.width * 0.5f * pixelSizeAdjustment;
        var screenTop = Screen.height * 0.5f * pixelSizeAdjustment;

        Vector2 offset = Vector2.zero;
        var halfWidth = widget.width * 0.5f;
        var halfHeight = widget.height * 0.5f;
        if (targetPosition.x + halfWidth > screenRight)
        {
            // Width 200 at x 450 reaches 550, so the offset is -50 + 0.5 = -49.5. Mathf.Round
            // picks the even -50, and the widget ends at x 400 with its edge on 500. The left
            // branch mirrors this with -0.5.
            offset.x = (screenRight - (halfWidth + targetPosition.x)) + 0.5f;
        }
        else if (targetPosition.x - halfWidth < -screenRight)
        {
            offset.x = (-screenRight + (halfWidth - targetPosition.x)) - 0.5f;
        }

        if (halfHeight + targetPosition.y > screenTop)
        {
            offset.y = (screenTop - (halfHeight + targetPosition.y));
        }
        else if (screenTop + targetPosition.y < halfHeight)
        {
            // Bottom overflow: with top 300, half height 50 and y -280, the gap of 20 is below 50,
            // so y moves up by 30 to -250.
            offset.y = -1.0f * ((screenTop + targetPosition.y) - halfHeight);
        }

        targetPosition.x += Mathf.Round(offset.x);
        targetPosition.y += Mathf.Round(offset.y);

        // Returned through implicit conversion from Vector2, so z is 0.
        return targetPosition;
    }

    /// <summary>
    /// Converts screen coordinates to GUI coordinates (center of the screen is 0,0) applies pixel size adjustment to result if given.
    /// </summary>
    /// <param name="position"></param>
    /// <param name="pixelSizeAdjustment">If not given applies none.</param>
    /// <returns></returns>
    public static Vector3 ConvertScreenCoordinateToGUICoordinate(Vector3 position, float pixelSizeAdjustment = 1f)
    {
        var halfWidth = Screen.width / 2f;
        var halfHeight = Screen.height / 2f;

        // A 1920 by 1080 screen maps (960, 540) to (0, 0); z is scaled along with x and y.
        return new Vector3(position.x - halfWidth, position.y - halfHeight, position.z) * pixelSizeAdjustment;
    }    
}
