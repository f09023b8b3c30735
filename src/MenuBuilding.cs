/*
 * Building in the menu scene: clicking sets the menu to its configured state, hovering toggles a
 * highlight, and its collider is enabled only while the menu is in Overview.
 */
using UnityEngine;

public class MenuBuilding : MonoBehaviour
{
	private HighlightableObject _highlight;
	
	public MenuManager.State state = MenuManager.State.Upgrade;
	private MenuManager.State _activeState = MenuManager.State.Overview;
	
	protected virtual void Awake()
	{
		if(!collider)
			Debug.LogError("Overview needs a collider! add one!");

        _highlight = GetComponent<HighlightableObject>();
		// A highlight component is added when none is present, so OnHover always has one to use.
		if(_highlight == null)
			_highlight = gameObject.AddComponent<HighlightableObject>();
		
		MenuManager.StateChanged += OnStateChanged;
	}
	
	protected virtual void OnDestroy()
	{
		MenuManager.StateChanged -= OnStateChanged;
	}
	
	protected virtual void OnStateChanged(MenuManager.State state)
	{
		if(collider)
			collider.enabled = state == _activeState;
	}
	
	protected virtual void OnClick()
	{
		MenuManager.MenuState = state;
	}
	
	private void OnHover(bool isHovered)
	{        
	    if (isHovered)
	    {
	        _highlight.ConstantOn(HighlightSettings.HighlightColor);
	    }	    
        else
        {
            _highlight.ConstantOff();
        }
	}
}
