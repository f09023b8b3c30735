using UnityEngine;

/// <summary>
/// Viewport camera makes it possible to display an NGUI element from within the 3D world on top of it.
/// For example, world labels are drawn this way. Simply parent an NGUI widget to this camera to have it
/// be drawn over top of its 3D world space position.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so br.y is the lower edge. Example: on a 1000x500 screen, tl
            // (100,400) and br (300,100) give rect (0.1, 0.2, 0.2, 0.6).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // The orthographic size follows the viewport's height fraction: fullSize 1 and height
            // 0.6 give 0.6.
            float size = fullSize * rect.height;

            // Assigned only on change, so unchanged frames write nothing.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
