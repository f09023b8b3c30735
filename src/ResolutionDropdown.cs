using UnityEngine;
using System.Linq;

/// <summary>
/// Dropdown of screen resolutions filtered by minimum size, allowed aspect ratios and an optional
/// whitelist.
/// </summary>
public class ResolutionDropdown : MonoBehaviour 
{
	public UIPopupList popupList;
	
	public Resolution Selected { get; private set; }
	public bool limitByAspectRatio;
	public Vector2[] allowedAspectRatios;
	public bool limitToList;
	public string[] allowedResolutionList;
	public int minWidth = 640;
	public int minHeight = 480;
	
	void Awake()
	{
		FindComponents();
		InitializeList();
		RegisterEventHandlers();
	}
	
	void OnDestroy()
	{
		UnregisterEventHandlers();
	}
	
	void RegisterEventHandlers()
	{
		EventDelegate.Add(popupList.onChange, SelectionChanged);
	}
	
	void UnregisterEventHandlers()
	{
		EventDelegate.Remove(popupList.onChange, SelectionChanged);
	}
	
	void OnEnable()
	{
		// Uses the window size rather than the monitor's, so windowed mode shows its own size.
		SelectCurrentResolution();
		popupList.value = MakeResolutionString(Selected);
	}
	
	void FindComponents()
	{
		if(popupList == null)
		{
			popupList = GetComponentInChildren<UIPopupList>();
		}
	}
	
	/// Initialize the list of resolutions based on the users available resolutions
	void InitializeList()
	{
		popupList.items.Clear();
		
		foreach(var r in Screen.resolutions)
		{
			if(IsResolutionAllowed(r))
			{
				popupList.items.Add(MakeResolutionString(r));
			}
		}
	}
	
	public void SelectCurrentResolution()
	{
		Resolution res = Screen.currentResolution;
		res.width = Screen.width;
		res.height = Screen.height;
		
		Selected = res;
	}
	
	/// Called when the user selects a new resolution
	void SelectionChanged()
	{
		Selected = ParseResolutionFromString(popupList.value);
	}
	
	static string MakeResolutionString(Resolution r)
	{
		return r.width + "x" + r.height;
	}
	
	static Resolution ParseResolutionFromString(string resolutionString)
	{
		int width = 0;
		int height = 0;
		
		// Expects "WIDTHxHEIGHT", the format MakeResolutionString writes; on a parse failure the
		// error is logged and 0 is kept for the bad part.
		string[] sizes = resolutionString.Split('x');
		
		if(!int.TryParse(sizes[0], out width) || !int.TryParse(sizes[1], out height))
		{
			Debug.LogError("Unable to parse resolution string: " + resolutionString);
		}
		
		return new Resolution { width = width, height = height };
	}
	
	/// Checks if the given resolution's aspect ratio exists in the list of "allowedAspectRatios"
	/// @param res Resolution to check
	/// @return false If none of the aspect ratios match with this resolution, or if "limitByAspectRatio" is false
	bool IsAspectRatioAllowed(Resolution res)
	{
		if(!limitByAspectRatio)
		{
			return true;
		}
		
		//If this resolution is not divisible by any allowed ratio, deny it
		foreach(var ar in allowedAspectRatios)
		{
			// Width and height must both be multiples of the ratio terms and match the ratio, e.g.
			// 1920x1080 with 16:9 gives 1920 % 16 = 0, 1080 % 9 = 0 and 16 / 9 * 1080 = 1920.
			if (res.width % ar.x == 0 && res.height % ar.y == 0 && //Aspect ratio numbers can be divided and result in 0
				res.width == ar.x / ar.y * res.height) //ratios are correct (number and letter)
			{
				return true;
			}
		}
		
		//If we reach here, no ratios matched
		return false;
	}
	
	bool IsResolutionAllowed(Resolution res)
	{
		// Size and aspect checks run before the whitelist, so a listed resolution still has to
		// pass them.
		if(res.width < minWidth || res.height < minHeight || !IsAspectRatioAllowed(res))
		{
			return false;
		}
		
		if(!limitToList)
		{
			return true;
		}
		
		// Whitelist entries must use the exact "WIDTHxHEIGHT" form to match.
		return allowedResolutionList.Contains(MakeResolutionString(res));
	}
}
