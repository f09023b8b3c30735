/*
 * Window for one building type, shown when that type becomes selected during the menu game state
 * and hidden otherwise.
 */
using UnityEngine;

public class BuildingMenu : GUIWindow 
{
	public Building.Type type;
		
	protected override void Awake()
	{
		MenuManager.SelectedBuildingChanged += OnSelectedBuildingChanged;
		
		// Starts hidden unless this type is already selected in the Upgrade menu state.
		if(type != MenuManager.SelectedType || MenuManager.MenuState != MenuManager.State.Upgrade)
			Hide();
	}
	
	protected override void OnDestroy()
	{
		MenuManager.SelectedBuildingChanged -= OnSelectedBuildingChanged;
	}
	
	private void OnSelectedBuildingChanged(Building.Type type)
	{
		if(this.type == type && GameManager.Instance.GameState == GameManager.State.Menu)
			Show();
		else
			Hide();
	}
}
