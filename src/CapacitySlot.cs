/*
 * Finds the child sprite named Value, logging an error when it is absent, and shows or hides it by
 * setting its alpha to 1 or 0.
 */
using UnityEngine;

public class CapacitySlot : MonoBehaviour
{
    UISprite _value;

    private void Awake()
    {
        _value = transform.FindComponent<UISprite>("Value", false);

        if (!Toolkit.AreAllAttributesNotNull(_value))
            Debug.LogError("Unable to find a component");            
    }

    public void Toggle(bool state)
    {
        _value.alpha = state ? 1f : 0f;
    }
}
