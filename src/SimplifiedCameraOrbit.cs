/*
 * While the left button is held, turns mouse movement into yaw and clamped pitch. It then places
 * the camera on a sphere around the target at its current distance, facing the target.
 */
using UnityEngine;

/// <summary>
/// Orbits the camera around a target while the left mouse button is held, keeping its distance.
/// </summary>
public class SimplifiedCameraOrbit : MonoBehaviour
{
    public Transform target;
    public float xSpeed = 120f;
    public float ySpeed = 120f;
    public float yMinLimit = 5f;
    public float yMaxLimit = 80f;

    private void LateUpdate()
    {
        if (target == null || !Input.GetMouseButton(0))
        {
            return;
        }
        Vector3 angles = transform.eulerAngles;
        // eulerAngles runs from 0 to 360, so 350 becomes -10 and clamps to yMinLimit 5. Without
        // this step it would clamp to yMaxLimit 80.
        float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
        pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * ySpeed * 0.02f, yMinLimit, yMaxLimit);
        float yaw = angles.y + Input.GetAxis("Mouse X") * xSpeed * 0.02f;
        float distance = Vector3.Distance(transform.position, target.position);
        Quaternion rotation = Quaternion.Euler(pitch, yaw, 0f);
        transform.rotation = rotation;
        transform.position = target.position - rotation * Vector3.forward * distance;
    }
}
