/*
 * Relays clicks on the attached UIButton as the static ButtonPressed event, which carries no data
 * about which button fired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OptionsButton : MonoBehaviour
{
	public static event Action ButtonPressed;
	
	UIButton _button;
	
	void Awake()
	{
		_button = GetComponent<UIButton>();
		
		EventDelegate.Add(_button.onClick, OnButtonClick);
	}
	
	void OnDestroy()
	{
		EventDelegate.Remove(_button.onClick, OnButtonClick);
	}
	
	void OnButtonClick()
	{
		if(ButtonPressed != null)
			ButtonPressed();
	}
}
