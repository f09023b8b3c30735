/*
 * Menu-state button whose click always switches the menu to Overview; it adds and removes its
 * click handler alongside the base class's setup and teardown.
 */
using UnityEngine;

public class HQButton : MenuStateButton 
{
	private UIButton _button;
	
	protected override void Awake()
	{
		base.Awake();
		
		_button = GetComponent<UIButton>();
		EventDelegate.Add(_button.onClick, OnButtonClick);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		EventDelegate.Remove(_button.onClick, OnButtonClick);
	}
	
	private void OnButtonClick()
	{
		MenuManager.MenuState = MenuManager.State.Overview;
	}
}
