/*
 * Popup describing one building, with an OK button that buys the building when it is Available.
 * SetPopup fills the thumbnail, texts and requirement label from Building's static localization
 * helpers. The popup destroys itself on OK, or as soon as the menu leaves the Overview state.
 * Buying plays a sound and marks the building Owned. When the Steam interface exists, it also
 * records a stat whose value depends on which of six building types was bought.
 */
using UnityEngine;

public class BuildingPopup: MonoBehaviour
{
	public UISprite thumbSprite;
	
	public UILabel headlineLabel;
	public UILabel descriptionLabel;
	public UILabel requirementsLabel;
	
	public UIButton okButton;
	
	private Building _building;
	
    public Color availableColor = Color.white;
    public Color unavailableColor = Color.white;
	
	private void Awake()
	{
		EventDelegate.Add(okButton.onClick, OnOkButtonClicked);

        MenuManager.StateChanged += MenuManager_StateChanged;
	}
	
	private void OnDestroy()
	{
		EventDelegate.Remove(okButton.onClick, OnOkButtonClicked);

        MenuManager.StateChanged -= MenuManager_StateChanged;
	}

    private void MenuManager_StateChanged(MenuManager.State state)
    {
        if (state != MenuManager.State.Overview)
        {
            Destroy(gameObject);
        }
    }
	
	public void SetPopup(Building building)
	{
		_building = building;
		
		thumbSprite.spriteName = Building.GetThumbnailSpriteName(building.BuildingType);
		
		headlineLabel.text     = Building.GetLocalizedName(building.BuildingType);
		descriptionLabel.text  = Building.GetLocalizedInfo(building.BuildingType);
		requirementsLabel.text = Building.GetLocalizedRequirements(building.BuildingType, building.Requirements);
		
        // Requirements use the unavailable color only while the building is Locked, and are hidden
        // entirely when the count is zero or less.
        requirementsLabel.color = building.BuildingState == Building.State.Locked ? unavailableColor : availableColor;
        requirementsLabel.enabled = building.Requirements > 0;
	}
	
	private void OnOkButtonClicked()
	{
		// Clicking OK on a Locked or already Owned building only closes the popup, with no other
		// change.
		if(_building.BuildingState == Building.State.Available)
		{			
			MusicManager.Instance.PlayUISound(MusicManager.Sound.Planted);
			
			_building.BuildingState = Building.State.Owned;

            // Stats are written only when the Steam interface is present; each branch sets the
            // same stat to a fixed per-type value, for example 3 for the communication centre, and
            // stores it at once.
            if (Steamworks.SteamInterface != null)
            {
                if (_building.BuildingType == Building.Type.TransportationCentre)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 1);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
                else if (_building.BuildingType == Building.Type.TrainingCentre)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 2);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
                else if (_building.BuildingType == Building.Type.CommunicationCentre)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 3);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
                else if (_building.BuildingType == Building.Type.HelicopterHangar)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 4);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
                else if (_building.BuildingType == Building.Type.Airstrip)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 5);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
                else if (_building.BuildingType == Building.Type.TruckService)
                {
                    Steamworks.SteamInterface.Stats.SetStat("ACH_UNLOCKED_BUILDING_AMOUNT", 6);
                    Steamworks.SteamInterface.Stats.StoreStats();
                }
            }
		}
		
		// Runs on every click, whether or not a purchase happened.
		Destroy(gameObject);
	}
}
