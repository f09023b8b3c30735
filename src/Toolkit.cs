using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public static class Toolkit
{
    /// <summary>
    /// True when none of the references is null (a destroyed engine object counts as null).
    /// </summary>
    public static bool AreAllAttributesNotNull(params object[] attributes)
    {
        foreach (object attribute in attributes)
        {
            Object unityObject = attribute as Object;
            if (attribute == null || (!ReferenceEquals(unityObject, null) && unityObject == null))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A point on the ground plane around the centre, at the given fraction of the radius, in a
    /// random direction.
    /// </summary>
    public static Vector3 GetRandomPositionInCircle(Vector3 center, float radius, float fraction)
    {
        float angle = Random.Range(0f, 2f * Mathf.PI);
        return center + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius * fraction;
    }

    public static void DestroyChildren(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
