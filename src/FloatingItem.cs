/*
 * Keeps a clickable UI button over an AObject and forwards its clicks to that object. Awake finds
 * the UIButton, logs an error if it is absent, and then subscribes ObjectClicked to its onClick;
 * OnDestroy removes that subscription. SetItem sets the object to follow. LateUpdate then moves
 * the button each frame to the screen spot of the object's Position, and skips this while no
 * object is set.
 */
using UnityEngine;

public class FloatingItem : MonoBehaviour
{
    #region Variables

    protected AObject _aObject;

    // Components
    protected UIButton _button;

    #endregion

    #region Properties

    public AObject MyObject
    {
        get { return _aObject; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The order matters: the check and the registration both use _button, which FindComponents
    /// sets first.
    /// </summary>
    protected virtual void Awake()
    {
        FindComponents();
        CheckComponents();
        RegisterEventHandlers();
    }

    protected virtual void OnDestroy()
    {
        UnregisterEventHandlers();
    }

    private void FindComponents()
    {
        _button = GetComponent<UIButton>();
    }

    private void CheckComponents()
    {
        // Check object components are valid
        if (!Toolkit.AreAllAttributesNotNull(_button))
            Debug.LogError(GetType().Name + " is missing components, check prefab");
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(_button.onClick, ObjectClicked);
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(_button.onClick, ObjectClicked);
    }

    protected virtual void ObjectClicked()
    {
        // Passes on the id of the touch or mouse button that triggered the click.
        _aObject.ObjectClicked(UICamera.currentTouchID);
    }

    public virtual void SetItem(AObject aObject)
    {
        _aObject = aObject;
    }

    protected virtual void Enable(bool enable)
    {
        gameObject.SetActive(enable);
    }

    public virtual void UnsetItem()
    {
    }

    #region Billboard Events

    private void LateUpdate()
    {
        // If we don't have an object quit
        if (_aObject == null)
            return;
        // The world position goes through the main camera into viewport space, where (0.5, 0.5) is
        // screen centre. The UI camera then turns that point back into its own world space, and z
        // is zeroed so the button lies on the UI plane.
        Vector3 pos = Camera.main.WorldToViewportPoint(_aObject.Position);
        pos = UICamera.mainCamera.ViewportToWorldPoint(pos);
        pos.z = 0;
        transform.position = pos;

        pos = transform.localPosition;
        transform.localPosition = pos;
    }

    #endregion

    #endregion
}
