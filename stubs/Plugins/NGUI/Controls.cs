// Replacement for the NGUI plug-in: the controls (UIButton, UIImageButton, UIToggle, UIProgressBar,
// UISlider, UIPopupList, UIInput) and UIEventListener. They react to the OnClick, OnHover and
// OnPress messages that UICamera sends and run their EventDelegate lists; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the controls that hold widgets.
/// </summary>
public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>
/// Base of buttons (NGUI tints the button's widget on hover and press; nothing is drawn here).
/// </summary>
public class UIButtonColor : UIWidgetContainer
{
}

/// <summary>
/// A button: runs onClick when clicked while enabled.
/// </summary>
public class UIButton : UIButtonColor
{
    /// <summary>
    /// The button whose onClick is running.
    /// </summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// Enabled, and its collider (if it has one) enabled; setting it switches the collider, or
    /// the button itself when it has none.
    /// </summary>
    public bool isEnabled
    {
        get { return enabled && (collider == null || collider.enabled); }
        set
        {
            if (collider != null)
            {
                collider.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    protected virtual void OnClick()
    {
        if (isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}

/// <summary>
/// NGUI 2's sprite-swapping button; only its enabled state is used, kept as UIButton keeps it.
/// </summary>
public class UIImageButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { return enabled && (collider == null || collider.enabled); }
        set
        {
            if (collider != null)
            {
                collider.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }
}

/// <summary>
/// A check box: a click flips its value; onChange runs when the value changes. The view sets the
/// start value in startsActive.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    /// <summary>
    /// The toggle whose onChange is running.
    /// </summary>
    public static UIToggle current;

    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return startsActive; }
        set
        {
            if (startsActive != value)
            {
                startsActive = value;
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    /// <summary>
    /// Right clicks (touch -2) do not toggle.
    /// </summary>
    private void OnClick()
    {
        if (enabled && UICamera.currentTouchID != -2)
        {
            value = !value;
        }
    }
}

/// <summary>
/// A bar with a value from 0 to 1, snapped to numberOfSteps steps when there are more than one;
/// onChange runs when the value changes while the bar is active.
/// </summary>
public class UIProgressBar : UIWidgetContainer
{
    /// <summary>
    /// The bar whose onChange is running.
    /// </summary>
    public static UIProgressBar current;

    [SerializeField] protected float mValue = 1.0f;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before != this.value && enabled && gameObject.activeInHierarchy)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}

/// <summary>
/// A slider: a progress bar the player drags.
/// </summary>
public class UISlider : UIProgressBar
{
}

/// <summary>
/// A drop-down list of items; onChange runs when the selected item changes.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
    /// <summary>
    /// The list whose onChange is running.
    /// </summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    [SerializeField] protected string mSelectedItem;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}

/// <summary>
/// A text field: its value, at most characterLimit characters (0: no limit), shown in its label.
/// </summary>
public class UIInput : MonoBehaviour
{
    private static UIInput _selection;

    public UILabel label;
    public int characterLimit;
    [SerializeField] protected string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value == null ? string.Empty : value;
            if (characterLimit > 0 && mValue.Length > characterLimit)
            {
                mValue = mValue.Substring(0, characterLimit);
            }
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }

    /// <summary>
    /// Whether this field has the keyboard; one field at a time.
    /// </summary>
    public bool isSelected
    {
        get { return _selection == this; }
        set
        {
            if (value)
            {
                _selection = this;
            }
            else if (_selection == this)
            {
                _selection = null;
            }
        }
    }
}

/// <summary>
/// Turns the messages UICamera sends to an object into delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// The object's listener, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
