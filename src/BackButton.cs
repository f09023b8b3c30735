/*
 * Hooks the sibling UIButton's click in Awake and switches the menu back to its previous state.
 */
using UnityEngine;

public class BackButton : MonoBehaviour 
{
	private UIButton _button;
	
	private void Awake()
	{
		_button = GetComponent<UIButton>();
		EventDelegate.Add(_button.onClick, OnButtonClick);
	}
	
	private void OnButtonClick()
	{
		MenuManager.MenuState = MenuManager.PreviousState;
	}
}
