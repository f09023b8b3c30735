/*
 * Fills a UIList on the same object with one "WIDTHxHEIGHT" entry for each entry in
 * Screen.resolutions, highlights the current window size, and parses the chosen entry back into a
 * Resolution. Awake builds the list through HighlightCurrentResolution.
 */
using UnityEngine;

public class ResolutionPicker : MonoBehaviour 
{
	UIList _resolutionStringList;
	
	public Resolution SelectedResolution
	{
		get
		{
			// Until the list has been found, this returns the current window size with the refresh
			// rate of Screen.currentResolution.
			if(_resolutionStringList == null)
			{
				Resolution r = Screen.currentResolution;
				r.width = Screen.width;
				r.height = Screen.height;
				
				return r;
			}
			
			return ParseResolutionFromString(_resolutionStringList.SelectedName);
		}
	}
	
	void Awake()
	{
		HighlightCurrentResolution();
	}
	
	void InitializeList()
	{
		_resolutionStringList = transform.GetComponent<UIList>();
		
		if(_resolutionStringList == null)
		{
			Debug.LogError("No UIList component found for " + gameObject.name);
			return;
		}
		
		_resolutionStringList.ClearList();
		
		//Initialize the list of resolutions based on the users available resolutions
		foreach(var r in Screen.resolutions)
		{
			_resolutionStringList.AddItem(MakeResolutionString(r));
		}
	}
	
	public void HighlightCurrentResolution()
	{
		if(_resolutionStringList == null)
		{
			InitializeList();
		}
		
		Resolution r = Screen.currentResolution;
		r.width = Screen.width;
		r.height = Screen.height;
		string resStr = MakeResolutionString(r);
		
		if(_resolutionStringList.Contains(resStr))
		{
			_resolutionStringList.SelectedName = resStr;
		}
		else
		{
			// If the window size is not among the listed entries, the first entry is selected
			// instead.
			_resolutionStringList.Selected = _resolutionStringList.GetItemAt(0);
		}
	}

	static string MakeResolutionString(Resolution r)
	{
		return r.width + "x" + r.height;
	}
	
	static Resolution ParseResolutionFromString(string resolutionString)
	{
		int width = 0;
		int height = 0;
		int refreshRate = 0;
		
		char[] separators = new char[]{'x', '@'};
		// Splitting on 'x' and '@' lets "1920x1080@60" parse too; only width and height are read,
		// so refreshRate stays 0.
		string[] sizes = resolutionString.Split(separators);
		
		if(!int.TryParse(sizes[0], out width) || !int.TryParse(sizes[1], out height))
		{
			Debug.LogError("Unable to parse resolution string: " + resolutionString);
		}
		
		return new Resolution { width = width, height = height, refreshRate = refreshRate };
	}
}
