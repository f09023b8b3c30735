using UnityEngine;

/// <summary>
/// An interface button that floats over a 3D object: each frame it is placed where the object
/// shows on screen.
/// </summary>
public class FloatingButton : MonoBehaviour
{
    /// <summary>
    /// The object followed.
    /// </summary>
    protected Transform _transform;

    protected virtual void Awake()
    {
    }

    private void LateUpdate()
    {
        if (_transform == null || Camera.main == null || UICamera.mainCamera == null)
        {
            return;
        }
        Vector3 pos = Camera.main.WorldToViewportPoint(_transform.position);
        pos = UICamera.mainCamera.ViewportToWorldPoint(pos);
        pos.z = 0;
        transform.position = pos;
    }
}
