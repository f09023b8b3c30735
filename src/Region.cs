using System;
using System.Collections.Generic;
using UnityEngine;
using SaveGameSystem;

/// <summary>
/// A region of the map campaign, played a month at a time in its own scene. It opens after a number
/// of completed repair missions, holds its districts and open call-outs, and earns reputation
/// (members) from each month's rating up to its maximum.
/// </summary>
[SaveStaticFields(Visibilities.None)]
[SaveInstanceFields(Visibilities.All)]
public class Region
{
	/// <summary>
	/// The order indexes MissionWeights, the constructor's weights and the call-out descriptions.
	/// </summary>
	public enum MissionType
	{
		Breakdown,
		Tow,
		Medical,
		Truck
	}

	const LocalizationSheets.Sheet TextSheet = LocalizationSheets.Sheet.PopUpTexts;
	const float DefaultMaximumReputation = 1000f;

	/// <summary>
	/// Points of monthly rating (a month rates at most 2.5) that take a region from no reputation
	/// to its maximum.
	/// </summary>
	const float RatingToMaximum = 20f;

	[IncludeInSave]
	private static Region[] _regions;

	[IncludeInSave]
	private static Region _current;

	private static bool _showInfo;

	public static event Action<bool> InfoStateChanged;

	private string _sceneName;
	private int _requiredMissions;
	private float _maximumReputation;
	private float _currentReputation;
	private int[] _missionWeights;
	private District[] _districts;
	private List<Mission> _missions = new List<Mission>();

	static Region()
	{
		SaveSystem.RegisterStaticsForSaving(typeof(Region));
	}

	public Region(string sceneName, int regularWeight, int towWeight, int medicalWeight, int truckWeight)
		: this(sceneName, 0, DefaultMaximumReputation, regularWeight, towWeight, medicalWeight, truckWeight)
	{
	}

	private Region(string sceneName, int requiredMissions, float maximumReputation, int regularWeight, int towWeight, int medicalWeight, int truckWeight)
	{
		_sceneName = sceneName;
		_requiredMissions = requiredMissions;
		_maximumReputation = maximumReputation;
		_missionWeights = new int[] { regularWeight, towWeight, medicalWeight, truckWeight };
	}

	/// <summary>
	/// Used when restoring from a save.
	/// </summary>
	private Region()
	{
	}

	public static Region Current
	{
		get
		{
			return _current;
		}
		set
		{
			_current = value;
		}
	}

	public static Region[] Regions
	{
		get
		{
			return _regions;
		}
	}

	/// <summary>
	/// Whether the map markers show their info texts.
	/// </summary>
	public static bool ShowInfo
	{
		get
		{
			return _showInfo;
		}
		set
		{
			_showInfo = value;
			if (InfoStateChanged != null)
			{
				InfoStateChanged(value);
			}
		}
	}

	/// <summary>
	/// The campaign's regions for a new game. Each one opens with the completed repair missions that
	/// also unlock the vehicle its new call-out type needs.
	/// </summary>
	public static void Init()
	{
		_regions = new Region[]
		{
			new Region("Region1", 1, 500f, 1, 0, 0, 0),
			new Region("Region2", 4, 750f, 3, 1, 0, 0),
			new Region("Region3", 6, 1000f, 3, 1, 1, 0),
			new Region("Region4", 9, 1250f, 3, 1, 1, 1)
		};
		_current = null;
	}

	public string SceneName
	{
		get
		{
			return _sceneName;
		}
	}

	/// <summary>
	/// Key of the region's name in the PopUpTexts sheet; district names are built from it.
	/// </summary>
	public string NameKey
	{
		get
		{
			return _sceneName.ToUpper() + "_NAME";
		}
	}

	public string ThumbSpriteName
	{
		get
		{
			return "map_" + _sceneName.ToLower();
		}
	}

	/// <summary>
	/// Null until the region scene has built them from its graph.
	/// </summary>
	public District[] Districts
	{
		get
		{
			return _districts;
		}
	}

	public List<Mission> Missions
	{
		get
		{
			return _missions;
		}
	}

	/// <summary>
	/// Call-out weights indexed by MissionType.
	/// </summary>
	public int[] MissionWeights
	{
		get
		{
			return _missionWeights;
		}
	}

	public bool HasBreakdownMissions
	{
		get
		{
			return _missionWeights[(int)MissionType.Breakdown] > 0;
		}
	}

	public bool HasTowMissions
	{
		get
		{
			return _missionWeights[(int)MissionType.Tow] > 0;
		}
	}

	public bool HasMedicalMissions
	{
		get
		{
			return _missionWeights[(int)MissionType.Medical] > 0;
		}
	}

	public bool HasTruckMissions
	{
		get
		{
			return _missionWeights[(int)MissionType.Truck] > 0;
		}
	}

	/// <summary>
	/// Kept within 0 and MaximumReputation.
	/// </summary>
	public float CurrentReputation
	{
		get
		{
			return _currentReputation;
		}
		set
		{
			_currentReputation = Mathf.Clamp(value, 0f, _maximumReputation);
		}
	}

	public float MaximumReputation
	{
		get
		{
			return _maximumReputation;
		}
	}

	public float ReputationPerRating
	{
		get
		{
			return _maximumReputation / RatingToMaximum;
		}
	}

	public float RelativeReputation
	{
		get
		{
			return _currentReputation / _maximumReputation;
		}
	}

	public bool ReputationMaxed
	{
		get
		{
			return _currentReputation >= _maximumReputation;
		}
	}

	public int RequiredMissions
	{
		get
		{
			return _requiredMissions;
		}
	}

	public bool Available
	{
		get
		{
			return DalneRia.Mission.CompletedMissions() >= _requiredMissions;
		}
	}

	public void SetDistricts(District[] districts)
	{
		_districts = districts;
	}

	/// <summary>
	/// A month needs at least one unit to send out.
	/// </summary>
	public bool CanStartMonth()
	{
		return Unit.Units.Count > 0;
	}

	public int GetControlledDistrictAmount()
	{
		if (_districts == null)
		{
			return 0;
		}

		int amount = 0;
		foreach (District district in _districts)
		{
			if (district.Controlled)
			{
				amount++;
			}
		}
		return amount;
	}

	/// <summary>
	/// Captures the district if it is not controlled yet, borders a controlled one and the region's
	/// reputation has reached its requirement. One call captures at most this one district, so the
	/// month end, which stops at the first success, opens at most one a month.
	/// </summary>
	public bool CaptureDistrict(District district)
	{
		if (district.Controlled || _currentReputation < district.RequiredReputation)
		{
			return false;
		}

		foreach (District neighbour in district.Neighbours)
		{
			if (neighbour.Controlled)
			{
				district.Capture();
				return true;
			}
		}
		return false;
	}

	public string GetLocalizedName()
	{
		return Language.Get(NameKey, LocalizationSheets.Get(TextSheet));
	}

	public string GetLocalizedDescription()
	{
		return Language.Get(_sceneName.ToUpper() + "_INFO", LocalizationSheets.Get(TextSheet));
	}
}
