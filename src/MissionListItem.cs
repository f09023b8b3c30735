/*
 * One row in the mission list shows the mission's number, localized name, availability colour and
 * star rating, and it reports clicks through a static event. Every row also listens to that same
 * event, so a click on one row recolours all rows. Only the row holding the clicked mission is
 * highlighted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionListItem : MonoBehaviour
{
	public static event Action<DalneRia.Mission> MissionListItemClicked;
	
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	
	public Color availableColor;
	public Color unavailableColor;
	public Color normalColor;
	public Color selectedColor;
	
	DalneRia.Mission _mission; 
	UISprite _background;
	UIButton _button;
	UILabel _label;
	
	void Awake()
	{
		_background = GetComponent<UISprite>();
		_button = GetComponent<UIButton>();
		_label = GetComponentInChildren<UILabel>();
		
		MissionListItemClicked += MissionListItem_MissionListItemClicked;
		EventDelegate.Add(_button.onClick, OnButtonClick);
	}
	
	void OnDestroy()
	{
		MissionListItemClicked -= MissionListItem_MissionListItemClicked;
		EventDelegate.Remove(_button.onClick, OnButtonClick);
	}
	
	void MissionListItem_MissionListItemClicked(DalneRia.Mission mission)
	{
		// A row with no mission set never takes the selected colour, even when a null mission is
		// broadcast.
		_background.color = (_mission != null && _mission == mission) ? selectedColor : normalColor;
	}
	
	public void SetItem(DalneRia.Mission mission, int order, bool isSelected)
	{
		_mission = mission;

		_background.color = (isSelected) ? selectedColor : normalColor;
		// The order value comes first, e.g. order 3 gives a label starting with "3. " followed by
		// the localized name.
		_label.text = order + ". " + Language.Get(_mission.NameKey, LocalizationSheets.Get(LocalizationSheets.Sheet.BreakdownDescriptions));
		
		_label.color = (mission.Available) ? availableColor : unavailableColor;
		
		// Stars fill cumulatively by rating: a rating above TwoStar lights all three, above Fail only
		// the first.
		star1.enabled = mission.MissionRating > DalneRia.Mission.Rating.Fail;
		star2.enabled = mission.MissionRating > DalneRia.Mission.Rating.OneStar;
		star3.enabled = mission.MissionRating > DalneRia.Mission.Rating.TwoStar;
	}
	
	void OnButtonClick()
	{
		if(MissionListItemClicked != null)
			MissionListItemClicked(_mission);
	}
}
