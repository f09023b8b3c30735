// Replacement for the NGUI plug-in: UICamera, the event system. Once a frame (in the Update of the
// enabled UICamera whose camera has the greatest depth) it finds the object under the pointer and
// sends NGUI's messages (OnHover, OnPress, OnClick, OnDoubleClick) to it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a camera whose colliders receive NGUI's messages (the interface camera, and the world
/// camera when 3D objects take clicks).
/// </summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    private const float DoubleClickTime = 0.25f;

    private static readonly List<UICamera> _list = new List<UICamera>();
    private static readonly GameObject[] _pressed = new GameObject[3];
    private static readonly GameObject[] _clicked = new GameObject[3];
    private static readonly float[] _clickTime = new float[3];

    /// <summary>
    /// The camera sending the current message.
    /// </summary>
    public static UICamera current;

    /// <summary>
    /// The mouse button of the current message: -1 left, -2 right, -3 middle.
    /// </summary>
    public static int currentTouchID = -1;

    /// <summary>
    /// The object under the pointer, or null.
    /// </summary>
    public static GameObject hoveredObject;

    /// <summary>
    /// The layers whose colliders this camera's rays hit, within its culling mask.
    /// </summary>
    public LayerMask eventReceiverMask = -1;

    /// <summary>
    /// The camera of the enabled UICamera with the greatest depth (the interface camera).
    /// </summary>
    public static Camera mainCamera
    {
        get { return _list.Count > 0 ? _list[0].camera : null; }
    }

    private void OnEnable()
    {
        _list.Add(this);
        _list.Sort(CompareByDepth);
    }

    private void OnDisable()
    {
        _list.Remove(this);
    }

    private static int CompareByDepth(UICamera a, UICamera b)
    {
        return b.camera.depth.CompareTo(a.camera.depth);
    }

    private void Update()
    {
        if (_list[0] != this)
        {
            return;
        }
        current = this;
        GameObject hovered = FindHovered();
        if (hovered != hoveredObject)
        {
            GameObject previous = hoveredObject;
            hoveredObject = hovered;
            currentTouchID = -1;
            Notify(previous, "OnHover", false);
            Notify(hovered, "OnHover", true);
        }
        for (int i = 0; i < 3; i++)
        {
            if (Input.GetMouseButtonDown(i))
            {
                currentTouchID = -1 - i;
                _pressed[i] = hoveredObject;
                Notify(_pressed[i], "OnPress", true);
            }
            if (Input.GetMouseButtonUp(i))
            {
                currentTouchID = -1 - i;
                GameObject pressed = _pressed[i];
                _pressed[i] = null;
                Notify(pressed, "OnPress", false);
                if (pressed != null && pressed == hoveredObject)
                {
                    Notify(pressed, "OnClick", null);
                    if (_clicked[i] == pressed && RealTime.time - _clickTime[i] < DoubleClickTime)
                    {
                        Notify(pressed, "OnDoubleClick", null);
                    }
                    _clicked[i] = pressed;
                    _clickTime[i] = RealTime.time;
                }
            }
        }
        current = null;
    }

    /// <summary>
    /// The object the host put under the pointer (none when it is inactive or its collider is
    /// disabled, as a ray would miss it), else the first collider hit by a ray from the pointer
    /// through the UICameras, the greatest camera depth first.
    /// </summary>
    private static GameObject FindHovered()
    {
        GameObject pointed = Input.pointerObject;
        if ((object)pointed != null)
        {
            if (pointed == null || !pointed.activeInHierarchy)
            {
                return null;
            }
            Collider col = pointed.GetComponent<Collider>();
            return col == null || col.enabled ? pointed : null;
        }
        foreach (UICamera uiCamera in _list)
        {
            Camera cam = uiCamera.camera;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane, cam.cullingMask & uiCamera.eventReceiverMask))
            {
                return hit.collider.gameObject;
            }
        }
        return null;
    }

    private static void Notify(GameObject go, string message, object argument)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
