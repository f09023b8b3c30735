/*
 * Menu window shown only when the menu switches to its own state while the game is in the menu
 * state; its button returns the menu to the previous state.
 */
using UnityEngine;

public class EndMenuWindow : MenuWindow 
{
	public UIButton button;
	
	protected override void Awake()
	{
		EventDelegate.Add(button.onClick, OnButtonClick);
		MenuManager.StateChanged += OnStateChanged;
		
		if(GameManager.Instance.GameState != GameManager.State.Menu)
			Hide();
	}
	
	protected override void OnDestroy()
	{
		EventDelegate.Remove(button.onClick, OnButtonClick);
		MenuManager.StateChanged -= OnStateChanged;
	}
	
	private void OnStateChanged(MenuManager.State state)
	{
		if(this.state == state && GameManager.Instance.GameState == GameManager.State.Menu)
			Show();
		else
			Hide ();
	}
	
	private void OnButtonClick()
	{
		MenuManager.MenuState = MenuManager.PreviousState;
	}
}
