using UnityEngine;

public class MenuWindow : GUIWindow
{
	public MenuManager.State state;

	/// <summary>
	/// Starts hidden unless the game is in the menu; it is only shown again once a matching state change
	/// arrives.
	/// </summary>
	protected override void Awake()
	{
		MenuManager.StateChanged += OnStateChanged;
		
		if(GameManager.Instance.GameState != GameManager.State.Menu)
			Hide();
	}
	
	protected override void OnDestroy()
	{
		MenuManager.StateChanged -= OnStateChanged;
	}
	
	/// <summary>
	/// Shown only for its own state and only while no mission or region is running.
	/// </summary>
	void OnStateChanged(MenuManager.State state)
	{
		if(this.state == state && GameManager.Instance.GameState == GameManager.State.Menu)
			Show();
		else
			Hide();
	}
}
