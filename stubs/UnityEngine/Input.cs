// Stand-in for the Unity 4 engine (UnityEngine): input answers what the host typed: keys and mouse
// buttons down this frame, held or released, the mouse position and the object under the pointer.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keyboard and mouse, as the host's commands set them.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _pressNext = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _releaseNext = new HashSet<KeyCode>();
        private static Vector3 _mousePosition;
        private static Vector3 _lastMousePosition;
        private static GameObject _pointerObject;

        internal static void Reset()
        {
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _pressNext.Clear();
            _releaseNext.Clear();
            _mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
            _lastMousePosition = _mousePosition;
            _pointerObject = null;
        }

        internal static void PressKey(KeyCode key)
        {
            _pressNext.Add(key);
        }

        internal static void ReleaseKey(KeyCode key)
        {
            _releaseNext.Add(key);
        }

        /// <summary>
        /// The host put the pointer on a scene object (interface or 3D).
        /// </summary>
        internal static void PointAt(GameObject go)
        {
            _pointerObject = go;
            Camera cam = Camera.main;
            if (cam != null && go.GetComponent<Collider>() != null)
            {
                Vector3 screen = cam.WorldToScreenPoint(go.transform.position);
                _mousePosition = new Vector3(screen.x, screen.y, 0.0f);
            }
        }

        /// <summary>
        /// The host put the pointer on a screen point over nothing of the interface.
        /// </summary>
        internal static void PointAt(Vector3 screenPoint)
        {
            _pointerObject = null;
            _mousePosition = screenPoint;
        }

        internal static void BeginFrame()
        {
            foreach (KeyCode key in _pressNext)
            {
                if (_held.Add(key))
                {
                    _down.Add(key);
                }
            }
            foreach (KeyCode key in _releaseNext)
            {
                if (_held.Remove(key))
                {
                    _up.Add(key);
                }
            }
            _pressNext.Clear();
            _releaseNext.Clear();
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
            _lastMousePosition = _mousePosition;
        }

        /// <summary>
        /// Stand-in addition, read by the interface plug-in's camera: the scene object the host put
        /// under the pointer, or null when the pointer is over no object of the interface.
        /// </summary>
        public static GameObject pointerObject
        {
            get { return _pointerObject; }
        }

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>
        /// The axes src names: Horizontal (A/D, arrows), Vertical (W/S, arrows), Mouse X and Mouse
        /// Y (the pointer's move since the last frame, at Unity's default sensitivity of 0.1). The
        /// host has no wheel: Mouse ScrollWheel stays 0.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
                case "Vertical":
                    return Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
                case "Mouse X":
                    return (_mousePosition.x - _lastMousePosition.x) * 0.1f;
                case "Mouse Y":
                    return (_mousePosition.y - _lastMousePosition.y) * 0.1f;
                default:
                    return 0.0f;
            }
        }

        private static float Axis(KeyCode plus, KeyCode plusAlt, KeyCode minus, KeyCode minusAlt)
        {
            float value = 0.0f;
            if (GetKey(plus) || GetKey(plusAlt))
            {
                value += 1.0f;
            }
            if (GetKey(minus) || GetKey(minusAlt))
            {
                value -= 1.0f;
            }
            return value;
        }

        /// <summary>
        /// The game's own virtual buttons (the camera's) have no key in the stand-in: false.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return false;
        }
    }
}
