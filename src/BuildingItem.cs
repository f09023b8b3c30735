/*
 * Floating menu button for one building that shows the building's localized name and a status
 * icon, and is active only while the menu is in the Overview state. SetButton must run after
 * Awake, because it writes to the label found there. It also subscribes to the building's state
 * events, which OnDestroy removes again.
 */
using UnityEngine;

public class BuildingItem : FloatingButton
{
	private const string LockedIconSpriteName    = "icon_locked";
	private const string AvailableIconSpriteName = "available_icon";
	
	private Building _building;
	
	private UISprite _sprite;
	private UILabel  _label;
	
    protected override void Awake()
    {
        base.Awake();
		
		_label  = GetComponentInChildren<UILabel>();
		_sprite = GetComponentInChildren<UISprite>();

        MenuManager.StateChanged += MenuManager_StateChanged;
	}

    private void MenuManager_StateChanged(MenuManager.State state)
    {
        gameObject.SetActive(state == MenuManager.State.Overview);
    }
	
	private void OnDestroy()
	{
        MenuManager.StateChanged -= MenuManager_StateChanged;
		
		if(_building != null)
			_building.StateChanged -= OnStateChanged;
	}
	
	private void OnStateChanged(Building.State state)
	{
		// Owned buildings show no icon; Available ones get the available sprite, and any other
		// state gets the locked one.
		_sprite.enabled = state != Building.State.Owned;
		
		_sprite.spriteName = state == Building.State.Available ? AvailableIconSpriteName : LockedIconSpriteName;
        _sprite.MakePixelPerfect();
	}
	
	public void SetButton(Building building, Transform bTransform)
	{		
		_building = building;
		_transform = bTransform;
		
		_label.text = Building.GetLocalizedName(building.BuildingType);
		
		_building.StateChanged += OnStateChanged;
		
		OnStateChanged(building.BuildingState);
	}
}
