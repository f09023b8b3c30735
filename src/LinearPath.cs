/*
 * Interpolates linearly between two points: t of 0 gives From, 1 gives To, and 0.5 gives the
 * midpoint.
 */
using UnityEngine;

public class LinearPath : TweenPath
{
    public Vector3 From { get; set; }
    public Vector3 To { get; set; }

    public LinearPath(Vector3 start, Vector3 end)
    {
        From = start;
        To = end;
    }

    public override Vector3 ValueAt(float t)
    {
        return (1 - t) * From + t * To;
    }
}
