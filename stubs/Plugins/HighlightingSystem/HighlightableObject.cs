// Plain stand-in for the Highlighting System plug-in's HighlightableObject: it only draws an outline,
// so it keeps whether the constant highlight is on and its colour.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public bool constantlyOn;
    public Color constantColor;

    public void ConstantOn(Color color)
    {
        constantlyOn = true;
        constantColor = color;
    }

    public void ConstantOff()
    {
        constantlyOn = false;
    }
}
