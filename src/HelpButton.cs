/*
 * Raises the static ButtonPressed event when the UIButton on the same object is clicked, so
 * listeners such as HelpScreen react without holding a reference to the button.
 */
using UnityEngine;
using System;

public class HelpButton : MonoBehaviour
{
    public static event Action ButtonPressed;

    private UIButton _button;

    private void Awake()
    {
        _button = GetComponent<UIButton>();
        EventDelegate.Add(_button.onClick, OnButtonClick);
    }

    private void OnDestroy()
    {
        EventDelegate.Remove(_button.onClick, OnButtonClick);
    }

    private void OnButtonClick()
    {
        if (ButtonPressed != null)
            ButtonPressed();
    }
}
