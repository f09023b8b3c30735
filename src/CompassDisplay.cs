/*
 * Turns a compass widget to follow the main camera's rotation. It either rotates the pointer
 * sprite or counter-rotates the background, and a child button switches between the two modes.
 * Awake finds the button and both sprites, caches their transforms and the camera's, then hooks
 * the click handler and the static month-end event, which hides the compass.
 */
using UnityEngine;

public class CompassDisplay : MonoBehaviour
{
    Transform _cameraTransform;
    UIButton _button;
    UISprite _background;
    UISprite _pointer;
    Transform _bTransform;
    Transform _pTransform;
    bool _rotatePointer = true;

    private void Awake()
    {
        // SetTransforms reads the sprites found here, so this order must stay; the check only
        // logs, and set-up continues regardless.
        FindComponents();
        CheckComponents();
        SetTransforms();
        RegisterEventHandlers();
        // Only OnDestroy removes this static subscription, so it stays attached while the object
        // is inactive.
        RegionController.MonthEnded += RegionController_MonthEnded;
    }

    private void OnDestroy()
    {
        UnregisterEventHandlers();
        RegionController.MonthEnded -= RegionController_MonthEnded;
    }

    private void RegionController_MonthEnded(RegionController.MonthEndInfo info)
    {
        gameObject.SetActive(false);
    }

    private void RegisterEventHandlers()
    {
        EventDelegate.Add(_button.onClick, ToggleCompass);
    }

    private void UnregisterEventHandlers()
    {
        EventDelegate.Remove(_button.onClick, ToggleCompass);
    }

    private void SetTransforms()
    {
        // Camera.main is read once here, so a camera swapped in later is not followed.
        _cameraTransform = Camera.main.transform;
        _bTransform = _background.transform;
        _pTransform = _pointer.transform;
    }

    private void FindComponents()
    {
        _button = GetComponentInChildren<UIButton>();
        _background = transform.FindComponent<UISprite>("Background", false);
        _pointer = transform.FindComponent<UISprite>("Pointer", false);
    }

    private void CheckComponents()
    {
        if (!Toolkit.AreAllAttributesNotNull(_button, _background, _pointer))
            Debug.LogError("Missing components! Check prefab!");
    }

    private void Update()
    {
        RotateCompass();
    }

    private void ToggleCompass()
    {
        ResetCompass();
        // Both sprites return to identity before the switch, so the rotation left by the old mode
        // does not carry over into the new one.
        _rotatePointer = !_rotatePointer;
    }

    private void RotateCompass()
    {
        // Pointer mode copies the camera's rotation; background mode applies its inverse, so the
        // dial turns the opposite way.
        if (_rotatePointer)
            _pTransform.localRotation = _cameraTransform.localRotation;
        else
            _bTransform.localRotation = Quaternion.Inverse(_cameraTransform.localRotation);
    }

    private void ResetCompass()
    {
        _bTransform.localRotation = Quaternion.identity;
        _pTransform.localRotation = Quaternion.identity;
    }
}
