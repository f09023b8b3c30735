using UnityEngine;

/// <summary>
/// The colour of highlighted objects.
/// </summary>
public static class HighlightSettings
{
    private static Color _highlightColor = new Color(1f, 0.8f, 0.2f, 1f);

    public static Color HighlightColor
    {
        get { return _highlightColor; }
    }
}
