// Stand-in for the Unity 4 engine (UnityEngine): cameras with real projection math (perspective and
// orthographic) between world, viewport and screen points; it renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A camera looking along its transform's forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        private float _fieldOfView = 60.0f;
        private bool _orthographic;
        private float _orthographicSize = 5.0f;
        private float _nearClipPlane = 0.3f;
        private float _farClipPlane = 1000.0f;
        private Rect _rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        private int _cullingMask = -1;
        private float _depth;

        /// <summary>
        /// The first enabled camera of an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera cam in allCameras)
                {
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in Player.AllSceneObjects())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy)
                    {
                        list.Add(cam);
                    }
                }
                return list.ToArray();
            }
        }

        public bool isOrthoGraphic
        {
            get { return _orthographic; }
            set { _orthographic = value; }
        }

        public float orthographicSize
        {
            get { return _orthographicSize; }
            set { _orthographicSize = value; }
        }

        public float nearClipPlane
        {
            get { return _nearClipPlane; }
            set { _nearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return _farClipPlane; }
            set { _farClipPlane = value; }
        }

        public Rect rect
        {
            get { return _rect; }
            set { _rect = value; }
        }

        public int cullingMask
        {
            get { return _cullingMask; }
            set { _cullingMask = value; }
        }

        public float depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public float pixelWidth
        {
            get { return _rect.width * Screen.width; }
        }

        public float pixelHeight
        {
            get { return _rect.height * Screen.height; }
        }

        public float aspect
        {
            get { return pixelHeight == 0.0f ? 1.0f : pixelWidth / pixelHeight; }
        }

        /// <summary>
        /// Half the view's height at the given distance in front of the camera.
        /// </summary>
        private float HalfHeight(float distance)
        {
            if (_orthographic)
            {
                return _orthographicSize;
            }
            return distance * Mathf.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            if (halfHeight == 0.0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            float halfWidth = halfHeight * aspect;
            return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
        }

        /// <summary>
        /// The world point at the viewport point, position.z units in front of the camera.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2.0f * halfWidth, (position.y - 0.5f) * 2.0f * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(_rect.x * Screen.width + position.x * pixelWidth, _rect.y * Screen.height + position.y * pixelHeight, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - _rect.x * Screen.width) / pixelWidth, (position.y - _rect.y * Screen.height) / pixelHeight, position.z);
        }

        /// <summary>
        /// The ray from the camera through the viewport point (from the near plane when
        /// orthographic).
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, _nearClipPlane));
            if (_orthographic)
            {
                return new Ray(near, transform.forward);
            }
            return new Ray(transform.position, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        /// <summary>
        /// Renders nothing; reports success.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap)
        {
            // Unity renders the scene into the cubemap's six faces and returns false when that
            // fails. This stub draws nothing and always returns true.
            return true;
        }
    }

    /// <summary>
    /// A collider: for rays, the box of its transform (position, lossy scale).
    /// </summary>
    public class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Bounds bounds
        {
            // Unity gives the world-space box of the collider's actual shape. This stub always
            // uses a unit box at the transform's position, scaled by the absolute lossy scale, and
            // ignores rotation, so a MeshCollider gets the same box.
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    /// <summary>
    /// A mesh collider: the same box as any collider here.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    /// <summary>
    /// What a ray hit.
    /// </summary>
    public struct RaycastHit
    {
        private Vector3 _point;
        private float _distance;
        private Collider _collider;

        internal RaycastHit(Vector3 point, float distance, Collider collider)
        {
            _point = point;
            _distance = distance;
            _collider = collider;
        }

        public Vector3 point
        {
            get { return _point; }
        }

        public Collider collider
        {
            get { return _collider; }
        }
    }

    /// <summary>
    /// Rays against the boxes of the enabled colliders of active objects.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            // Unity's overload without a mask uses the default raycast layers, which leave out the
            // Ignore Raycast layer. This stub passes -1 and tests every layer.
            return Raycast(ray, out hitInfo, distance, -1);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = distance;
            foreach (GameObject go in Player.AllSceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    float d;
                    // Unity does not detect a collider whose volume contains the ray's origin.
                    // Here such a box hits at distance 0 and becomes the nearest hit.
                    if (c.enabled && c.bounds.IntersectRay(ray, out d) && d <= best)
                    {
                        best = d;
                        hitInfo = new RaycastHit(ray.GetPoint(d), d, c);
                        found = true;
                    }
                }
            }
            return found;
        }
    }
}
