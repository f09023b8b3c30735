/*
 * Turns NGUI's OnPress, OnClick, OnDoubleClick and OnHover messages into C# events, for mouse
 * buttons only. Enabled switches the collider that NGUI hits. Hover events are replayed when
 * Enabled changes, so listeners stay in step with what they can receive.
 */
using System;
using UnityEngine;

public class MouseEventSource : MonoBehaviour
{
    /// <summary>
    /// These values equal NGUI's touch IDs for the mouse buttons. Other IDs, such as real touches,
    /// fail Enum.IsDefined and are dropped.
    /// </summary>
    public enum MouseButton
    {
        Left = -1,
        Right = -2,
        Middle = -3
    }

    public event Action<MouseButton> MouseDown;
    public event Action<MouseButton> MouseUp;
    public event Action<MouseButton> Clicked;
    public event Action<MouseButton> DoubleClicked;
    public event Action HoverStarted;
    public event Action HoverEnded;

    /// <summary>
    /// Needs a collider on this object. Disabling while hovered sends HoverEnded, and re-enabling
    /// while still hovered sends HoverStarted, so highlights follow the switch.
    /// </summary>
    public virtual bool Enabled
    {
        get
        {
            return collider.enabled;
        }

        set
        {
            collider.enabled = value;

            if (IsHovered && !value)
            {
                this.OnHoverEnded();
            }

            if (IsHovered && value)
            {
                this.OnHoverStarted();
            }
        }
    }

    public bool IsHovered { get; private set; }

    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Ends the hover when the component is disabled, so listeners are not left highlighted.
    /// IsHovered itself keeps its value.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (IsHovered)
        {
            OnHoverEnded();
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!Enabled)
        {
            return;
        }

        var button = UICamera.currentTouchID;

        if (!Enum.IsDefined(typeof (MouseButton), button))
        {
            return;
        }

        if (isPressed)
        {
            OnMouseDown((MouseButton)button);
        }

        else
        {
            OnMouseUp((MouseButton)button);
        }
    }

    protected virtual void OnClick()
    {
        if (!Enabled)
        {
            return;
        }

        var button = UICamera.currentTouchID;

        if (Enum.IsDefined(typeof(MouseButton), button))
        {
            OnClicked((MouseButton)button);
        }
    }

    protected virtual void OnDoubleClick()
    {
        if (!Enabled)
        {
            return;
        }

        var button = UICamera.currentTouchID;

        if (Enum.IsDefined(typeof(MouseButton), button))
        {
            OnDoubleClicked((MouseButton) button);
        }
    }

    /// <summary>
    /// IsHovered is recorded even while the source is disabled, which lets the Enabled setter start
    /// the hover later.
    /// </summary>
    protected virtual void OnHover(bool isHovered)
    {
        IsHovered = isHovered;

        if (!Enabled)
        {
            return;
        }

        if (isHovered)
        {
            OnHoverStarted();
        }

        else
        {
            OnHoverEnded();
        }
    }

    protected virtual void OnMouseDown(MouseButton button)
    {
        if (MouseDown != null)
        {
            MouseDown(button);
        }
    }

    protected virtual void OnMouseUp(MouseButton button)
    {
        if (MouseUp != null)
        {
            MouseUp(button);
        }
    }

    protected virtual void OnClicked(MouseButton button)
    {
        if (Clicked != null)
        {
            Clicked(button);
        }
    }

    protected virtual void OnDoubleClicked(MouseButton button)
    {
        if (DoubleClicked != null)
        {
            DoubleClicked(button);
        }
    }

    protected virtual void OnHoverStarted()
    {
        if (HoverStarted != null)
        {
            HoverStarted();
        }
    }

    protected virtual void OnHoverEnded()
    {
        if (HoverEnded != null)
        {
            HoverEnded();
        }
    }
}
