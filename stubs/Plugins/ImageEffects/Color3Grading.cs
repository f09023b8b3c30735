// Plain stand-in for the Color3Grading colour-grading camera effect: it only draws, so it keeps the
// blend amount that the region timer tweens (a field, found by name by the tween replacement).
using UnityEngine;

public class Color3Grading : MonoBehaviour
{
    /// <summary>
    /// How much of the grading is blended over the image, 0 to 1.
    /// </summary>
    public float BlendAmount;
}
