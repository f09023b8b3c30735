/*
 * Builds the mission list each time the menu is enabled, destroys it on disable and shows the
 * selected mission's details beside it. The selection comes from MissionListItem clicks or from
 * the random button. That button builds a new mission on a random scenery and is shown only once
 * completed missions reach the mission amount. The selection survives disabling, so its row is
 * highlighted again on the next enable. Enter hands the selection to the game by setting the
 * current mission, weather and time of day, then switching the game state to Mission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionMenu : MonoBehaviour
{
	public GameObject missionListItemPrefab;
	
	public GameObject info;
	public UILabel title;
	public UILabel description;
	
	public UISprite scenerySprite;
	public UILabel sceneryName;
	
	public UISprite customerSprite;
	public UISprite vehicleSprite;
	
	public UILabel time;
	public UILabel weather;
	
	public UILabel reward;
	
	public UIButton randomButton;
	public UILabel randomUnavailableLabel;
	
	public UIButton enter;
	public UILabel unavailable;
	
	UIGrid _grid;
	DalneRia.Mission _selected;
	
	void Awake()
	{
		_grid = GetComponentInChildren<UIGrid>();
		
		EventDelegate.Add(enter.onClick, OnEnterButtonClicked);
		EventDelegate.Add(randomButton.onClick, OnRandomButtonClicked);
		
		MissionListItem.MissionListItemClicked += MissionListItem_MissionListItemClicked;
	}
	
	void OnDestroy()
	{
		EventDelegate.Remove(enter.onClick, OnEnterButtonClicked);
		EventDelegate.Remove(randomButton.onClick, OnRandomButtonClicked);
		
		MissionListItem.MissionListItemClicked -= MissionListItem_MissionListItemClicked;
	}
	
	void OnEnable()
	{
		// check if all normal missions are done
		bool allMissionsDone = DalneRia.Mission.CompletedMissions() >= DalneRia.Mission.MissionAmount();
		// Exactly one of the unavailable label and the random button is active at a time.
		randomUnavailableLabel.gameObject.SetActive(!allMissionsDone);
		randomButton.gameObject.SetActive(allMissionsDone);
				
		// With no mission table the list stays empty and the details are not refreshed, but the
		// random-mission controls have already been set.
		if(DalneRia.Mission.Missions == null)
			return;
		
		SetMissionDetails();
		for(int i = 0; i < DalneRia.Mission.Missions.Length; i++)
		{
			// Each row is parented under the grid with zero offset and unit scale, and Reposition
			// lays the rows out after the loop.
			GameObject go = Instantiate(missionListItemPrefab) as GameObject;
			
			go.transform.parent = _grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			MissionListItem item = go.GetComponent<MissionListItem>();
			bool isSelected = _selected != null && _selected == DalneRia.Mission.Missions[i];
			
			item.SetItem(DalneRia.Mission.Missions[i], i + 1, isSelected);
		}
		
		_grid.Reposition();
	}
	
	void OnDisable()
	{
		_grid.transform.DestroyChildren();
	}
	
	void OnRandomButtonClicked()
	{
		DalneRia.Mission.Scenery scenery = GetRandomScenery();
		// The random mission is not in Missions, so it has no row, and the rows keep whatever
		// highlight they had.
		_selected = new DalneRia.Mission(scenery);
			
		SetMissionDetails();
	}
	
	DalneRia.Mission.Scenery GetRandomScenery()
	{
		// Picks uniformly among all declared scenery values; the integer Random.Range excludes its
		// upper bound, so indices 0 to Length-1 are reachable.
		DalneRia.Mission.Scenery[] values = Enum.GetValues(typeof(DalneRia.Mission.Scenery)) as DalneRia.Mission.Scenery[];
		if(values == null)
			return DalneRia.Mission.Scenery.Countryside;
		
		return values[UnityEngine.Random.Range(0, values.Length)];
	}
	
	void MissionListItem_MissionListItemClicked(DalneRia.Mission mission)
	{
		_selected = mission;
		SetMissionDetails();
	}
	
	void SetMissionDetails()
	{
		// With nothing selected the info panel is hidden and no field is touched.
		info.SetActive(!(_selected == null));
		if(_selected == null)
			return;
		
		string breakdownSheet = LocalizationSheets.Get(LocalizationSheets.Sheet.BreakdownDescriptions);
		string popUpTexts = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
		
		title.text = Language.Get(_selected.NameKey, breakdownSheet);
		description.text = Language.Get(_selected.DescriptionKey, breakdownSheet);
		
		scenerySprite.spriteName = DalneRia.Mission.GetSceneryThumbnail(_selected.MissionScenery);
		sceneryName.text = Language.Get(DalneRia.Mission.GetSceneryNameKey(_selected.MissionScenery), popUpTexts);
		
		customerSprite.spriteName = DalneRia.Mission.GetGenderThumbnail(_selected.Gender);
		vehicleSprite.spriteName = DalneRia.Mission.GetModelThumbnail(_selected.Model);
		
		time.text = Language.Get ("MISSIONS_ENTRY_TIME", popUpTexts) + " " + Language.Get(Timer.GetTimeNameKey(_selected.DayTime), popUpTexts);
		weather.text = Language.Get ("MAP_ENTRY_WEATHER", popUpTexts) + " " + Language.Get(Weather.GetWeatherNameKey(_selected.WeatherCondition), popUpTexts);
		
		// The displayed reward is three times the mission's Reward, e.g. 40 shows as 120.
		reward.text = Language.Get("MISSIONS_ENTRY_REWARD", popUpTexts) + " " + _selected.Reward *3;
		
		// The required member count fills the unlock message's format placeholder.
		unavailable.text = string.Format(Language.Get("MISSION_UNLOCKED_CONDITION", LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts)), _selected.RequiredMembers);
		
		// The enter button and the unavailable notice are exclusive, chosen by the mission's
		// availability.
		enter.gameObject.SetActive(_selected.Available);
		unavailable.gameObject.SetActive(!_selected.Available);
	}
	
	void OnEnterButtonClicked()
	{
		if(_selected == null)
			return;
		
		StartMission();
	}
	
	void StartMission()
	{
		// Mission, weather and time of day are assigned before GameState changes, so they are
		// already in place when the state switches.
		DalneRia.Mission.CurrentMission = _selected;
		
		Weather.CurrentWeather = _selected.WeatherCondition;
		Timer.CurrentState = _selected.DayTime;
		
		GameManager.Instance.GameState = GameManager.State.Mission;
	}
}
