/*
 * Interpolates from the pose at the time of the call to the given pose. Update advances progress
 * until it reaches 1, and Apply writes the smoothed pose on every step.
 */
using UnityEngine;

/// <summary>
/// Moves its camera to a viewpoint, at once or gliding there over moveTime seconds.
/// </summary>
public class MultiPointCamera : MonoBehaviour
{
    public float moveTime = 1f;

    private Vector3 _fromPosition;
    private Quaternion _fromRotation;
    private Vector3 _toPosition;
    private Quaternion _toRotation;
    private float _progress = 1f;

    public void MoveToPoint(Vector3 position, Quaternion rotation, bool smooth)
    {
        _fromPosition = transform.position;
        _fromRotation = transform.rotation;
        _toPosition = position;
        _toRotation = rotation;
        // An instant move (smooth false, or moveTime 0 or less) sets progress to 1. Apply then
        // snaps straight to the target, and Update never reaches its step, which divides by
        // moveTime.
        _progress = smooth && moveTime > 0f ? 0f : 1f;
        Apply();
    }

    private void Update()
    {
        if (_progress >= 1f)
        {
            return;
        }
        _progress = Mathf.Min(1f, _progress + Time.deltaTime / moveTime);
        Apply();
    }

    private void Apply()
    {
        float t = Mathf.SmoothStep(0f, 1f, _progress);
        transform.position = Vector3.Lerp(_fromPosition, _toPosition, t);
        transform.rotation = Quaternion.Slerp(_fromRotation, _toRotation, t);
    }
}
