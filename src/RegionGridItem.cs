/*
 * One tile in the region grid shows a region's name, thumbnail, lock icon and reputation
 * percentage. When clicked, it broadcasts its region through a static event. Child widgets are
 * found by the names Locked, Name and Value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RegionGridItem : MonoBehaviour
{
	public static event Action<Region> RegionGridItemClicked;
	
	public Color normalColor = Color.white;
	public Color maxedColor = Color.green;
	
	Region _region;
	
	UILabel _name;
	UISprite _thumbSprite;
	UISprite _lockSprite;
	UILabel _memberLabel;
	UIButton _button;
	
	void Awake()
	{
		_button = GetComponent<UIButton>();
		_thumbSprite = GetComponent<UISprite>();
		
		_lockSprite = transform.FindComponent<UISprite>("Locked");
		_name = transform.FindComponent<UILabel>("Name");
		_memberLabel = transform.FindComponent<UILabel>("Value");
		
		EventDelegate.Add(_button.onClick, OnButtonClick);
	}
	
	void OnDestroy()
	{
		EventDelegate.Remove(_button.onClick, OnButtonClick);
	}
	
	void OnButtonClick()
	{
		if(RegionGridItemClicked != null)
			RegionGridItemClicked(_region);
	}
	

	public void SetItem(Region region)
	{
		string normalTexture = region.ThumbSpriteName;
		// A locked region uses the thumbnail name with "_grey" appended and hides its reputation
		// label.
		string greyTexture = region.ThumbSpriteName + "_grey";
		
		_region = region;
		_name.text = _region.GetLocalizedName();
		
		_thumbSprite.spriteName = _region.Available == false ? greyTexture : normalTexture;
		
		_lockSprite.enabled = !_region.Available;
		
		_memberLabel.color = (_region.ReputationMaxed)? maxedColor : normalColor;
		_memberLabel.enabled = _region.Available;
		// RelativeReputation is shown as a whole percent, e.g. 0.456 becomes "46%".
		_memberLabel.text = (_region.RelativeReputation * 100).ToString("F0") + "%";
	}
}
