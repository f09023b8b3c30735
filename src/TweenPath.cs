/*
 * Base type for paths that map a parameter t to a Vector3.
 */
using UnityEngine;

public abstract class TweenPath
{
    public abstract Vector3 ValueAt(float t);
}
