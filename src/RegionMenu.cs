/*
 * The region selection screen rebuilds its grid of RegionGridItem tiles and the month label on
 * each enable and destroys the tiles on disable. Clicking a tile stores its region as the
 * selection. The info panel is then filled with its description, current weather, unassigned
 * vehicle count, districts, reputation and mission types. The selection persists across enables.
 * Enter starts the month in the selected region, or shows a prompt if the region's start
 * conditions are not met.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegionMenu : MonoBehaviour
{
	public GameObject regionGridItemPrefab;
	
	public GameObject infoGo;
	public UILabel month;
	public UILabel regionInfo;
	public UILabel weatherLabel;
	public UILabel availableVehiclesLabel;
	public UILabel openDistrictsLabel;
	public UILabel reputationLabel;
	
	public UIButton enter;
	public UILabel unavailable;
	
	public UISprite breakdownMissionsSprite;
	public UISprite towMissionsSprite;
	public UISprite medicalMissionsSprite;
	public UISprite truckMissionsSprite;
	
	UIGrid _grid;
	
	Region _selected;

	void Awake()
	{
		_grid = transform.FindComponent<UIGrid>("RegionGrid");

		EventDelegate.Add(enter.onClick, OnEnterButtonClicked);
		
		RegionGridItem.RegionGridItemClicked += RegionGridItem_RegionGridItemClicked;
	}
	
	void OnDestroy()
	{
		EventDelegate.Remove(enter.onClick, OnEnterButtonClicked);
		
		RegionGridItem.RegionGridItemClicked -= RegionGridItem_RegionGridItemClicked;
	}
	
	void OnEnable()
	{
		// Without a region table nothing is built and the month label keeps its old text.
		if(Region.Regions == null)
			return;
		
		month.text = Timer.GetLocalizedMonth(LocalizationSheets.Sheet.General);
		
		SetRegionDetails();
		for(int i = 0; i < Region.Regions.Length; i++)
		{
			GameObject go = Instantiate(regionGridItemPrefab) as GameObject;
			
			go.transform.parent = _grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			RegionGridItem item = go.GetComponent<RegionGridItem>();
			
			item.SetItem(Region.Regions[i]);
		}
		
		_grid.Reposition();
	}
	
	void OnDisable()
	{
		_grid.transform.DestroyChildren();
	}
	
	void RegionGridItem_RegionGridItemClicked(Region region)
	{
		_selected = region;
		SetRegionDetails();
	}
	
	void OnRegionButtonClicked(Region region)
	{
		_selected = region;
		SetRegionDetails();
	}
	
	void SetRegionDetails()
	{
		infoGo.SetActive(!(_selected == null));
		if(_selected == null)
			return;
		
		string popUpTexts = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
		
		regionInfo.text = _selected.GetLocalizedDescription();
		
		weatherLabel.text = Language.Get ("MAP_ENTRY_WEATHER", popUpTexts) + " " + Language.Get(Weather.GetWeatherNameKey(Weather.CurrentWeather), popUpTexts);
		// The vehicle count is every unit of type Unit currently in the Unassigned state.
		availableVehiclesLabel.text = Language.Get ("MAP_ENTRY_AVAILABLE_VEHICLES", popUpTexts) + " " +  Unit.GetUnitsInState<Unit>(Unit.State.Unassigned).Length;
		
		// An available region shows at least one district, e.g. a count of 0 displays as 1, while
		// an unavailable region shows 0.
		int controlledDistricts = 0;
		if(_selected.Available)
			controlledDistricts = Mathf.Max(1, _selected.GetControlledDistrictAmount());	
		
		openDistrictsLabel.text = string.Format (Language.Get ("MAP_ENTRY_DISTRICTS_OPEN", popUpTexts), controlledDistricts);

		unavailable.text =  string.Format (Language.Get ("MAP_UNLOCKED_CONDITION", popUpTexts), _selected.RequiredMissions);
		
		string separator = ": ";
		// For a reputation of 0.125, French gets the localized members text plus " : 12.5%", and
		// other languages get ": 12.5%".
		if(Language.CurrentLanguage() == LanguageCode.FR)
			separator = " : ";
		reputationLabel.text = Language.Get("MEMBERS", LocalizationSheets.Get(LocalizationSheets.Sheet.Tutorials)) + separator + (_selected.RelativeReputation * 100).ToString("F1") + "%";
		
		// mission availability
		breakdownMissionsSprite.enabled = _selected.HasBreakdownMissions;
		towMissionsSprite.enabled = _selected.HasTowMissions;
		medicalMissionsSprite.enabled = _selected.HasMedicalMissions;
		truckMissionsSprite.enabled = _selected.HasTruckMissions;

		enter.gameObject.SetActive(_selected.Available);
		unavailable.gameObject.SetActive(!_selected.Available);
	}
	
	void OnEnterButtonClicked()
	{
		if(_selected == null)
			return;
		
		StartNextMonth();
	}
	
	void StartNextMonth()
	{
		// If the region cannot start, a prompt explains the conditions and neither Region.Current
		// nor the game state changes.
		if(!_selected.CanStartMonth())
		{
			string popUpTexts = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
			
			string prompt = Language.Get("MONTH_START_CONDITIONS_TITLE", popUpTexts);
			string description = Language.Get("MONTH_START_CONDITIONS_INFO", popUpTexts);
			
			PromptHolder.CreatePrompt(prompt, description);
			return;
		}
			
		// The current region is assigned before the game state switches to Region.
		Region.Current = _selected;
		GameManager.Instance.GameState = GameManager.State.Region;
	}
}
