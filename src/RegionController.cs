/*
 * Runs a region scene as a singleton. At start it scales mission weights for the weather, restores
 * districts and starts the ticker paused, then counts month ticks and closes the month when they
 * run out. Closing the month recalls units, ends open missions, turns the tallied ratings into a
 * Rating that feeds reputation, opens a capturable district and reports through MonthEnded. Each
 * frame it reads keyboard and mouse input to change the selection, raises click and selection
 * events, and draws a route to a hovered location.
 */
using System;
using System.Linq;
using UnityEngine;

public class RegionController : MonoSingleton<RegionController> 
{
	/// <summary>
	/// Count of rated missions per Mission.Rating value; Init creates the four slots and AddRating
	/// fills them.
	/// </summary>
	private int[] _ratingAmounts;
	private Station _selectedStation;
	private Unit _selectedUnit;

    public float Rating { get; private set; }

    public static event Action<MonthEndInfo> MonthEnded;
    public static event Action<Station> StationSelected;
    public static event Action<Unit> UnitSelected;
    public static event Action<GameObject> ScreenClick;
    public static event Action<Vector3> WorldClick;

	protected override void Awake()
	{
		base.Awake();
		RegisterEventHandlers();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		UnregisterEventHandlers();
	}

	protected override void Start()
	{
		DontDestroy = false;
		base.Start();

        // EndMonth undoes these boosts before the weather is re-rolled, so both steps see the same
        // condition.
        if (Weather.CurrentWeather == Weather.Condition.Foggy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Medical] *= 4;
        }
        if (Weather.CurrentWeather == Weather.Condition.Rainy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Tow] *= 4;
        }
        if (Weather.CurrentWeather == Weather.Condition.Cloudy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Truck] *= 4;
        }

		Init();
	}

	#region Properties

	/// <summary>
	/// True while more than 10 ticks of the month remain. With 100 total, 89 elapsed leaves 11 and
	/// allows missions; 90 elapsed does not.
	/// </summary>
	public bool MissionsAllowed { get { return Timer.MonthTicksTotal - Timer.MonthTicksElapsed > 10; } }

	public Station SelectedStation
	{
		get
		{
			return _selectedStation;
		}

		set
		{
			// Reassigning the same station neither raises StationSelected nor resets the unit.
			if (value == _selectedStation) return;

			_selectedStation = value;

		    var handler = StationSelected;
		    if (handler != null) handler(value);

			// Selecting a station also selects its first unit, or null if it has none. Clearing
			// the station leaves SelectedUnit as it was, which is why ClearSelection sets both.
			if (_selectedStation != null)
			{
				_selectedStation.MyDistrict.SelectedStation = value;
				SelectedUnit = (_selectedStation.Units.Length > 0) ? _selectedStation.Units[0] : null;
			}
		}
	}

	public Unit SelectedUnit
	{
		get
		{
			return _selectedUnit;
		}

		set
		{
			if (value == _selectedUnit) return;

			_selectedUnit = value;

		    var handler = UnitSelected;
		    if (handler != null) handler(value);
		}
	} 

	#endregion

	#region EventHandlers

	private void RegisterEventHandlers()
	{
		Unit.Selected			+= OnUnitSelected;
		Location.Commanded		+= OnLocationCommanded;
		Station.Selected		+= OnStationSelected;
		Ticker.OnTick			+= HandleTick;
	}

	private void UnregisterEventHandlers()
	{
		Unit.Selected -= OnUnitSelected;	
		Location.Commanded -= OnLocationCommanded;
		Station.Selected -= OnStationSelected;	
		Ticker.OnTick -= HandleTick;
	}

	#endregion

	#region Unity Events

	private void Update()
	{
		MouseUp();
		NumberKeyPress();
		FunctionKeyPress();
		Escape();
		Tab();
		UpdateRoute(SelectedUnit);
	}

	#endregion

	#region Inputs

	private void Escape()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			ClearSelection();		
	}

	private void Tab()
	{
		if (Input.GetKeyDown(KeyCode.Tab))
			SelectNextUnit();
	}

	private void NumberKeyPress()
	{
		// Keys 1 to 5 map to index 0 to 4. With left Shift held they pick a station in the
		// selected station's district; otherwise they pick a unit slot of the selected station.
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			if (Input.GetKey(KeyCode.LeftShift))
				SelectStationOnDistrict(0);
			else
				SelectUnitOnSlot(0);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			if (Input.GetKey(KeyCode.LeftShift))
				SelectStationOnDistrict(1);
			else
				SelectUnitOnSlot(1);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			if (Input.GetKey(KeyCode.LeftShift))
				SelectStationOnDistrict(2);
			else
				SelectUnitOnSlot(2);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			if (Input.GetKey(KeyCode.LeftShift))
				SelectStationOnDistrict(3);
			else
				SelectUnitOnSlot(3);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha5))
		{
			if (Input.GetKey(KeyCode.LeftShift))
				SelectStationOnDistrict(4);
			else
				SelectUnitOnSlot(4);
		}
	}

	private void FunctionKeyPress()
	{
		// F1 to F8 select districts 0 to 7 of the region.
		if (Input.GetKeyDown(KeyCode.F1))
			SelectDistrictOnRegion(0);
		else if (Input.GetKeyDown(KeyCode.F2))
			SelectDistrictOnRegion(1);
		else if (Input.GetKeyDown(KeyCode.F3))
			SelectDistrictOnRegion(2);
		else if (Input.GetKeyDown(KeyCode.F4))
			SelectDistrictOnRegion(3);
		else if (Input.GetKeyDown(KeyCode.F5))
			SelectDistrictOnRegion(4);
		else if (Input.GetKeyDown(KeyCode.F6))
			SelectDistrictOnRegion(5);
		else if (Input.GetKeyDown(KeyCode.F7))
			SelectDistrictOnRegion(6);
		else if (Input.GetKeyDown(KeyCode.F8))
			SelectDistrictOnRegion(7);
	}

	#endregion

	#region Selection

	private void OnLocationCommanded(Location location, bool chain)
	{
		if (SelectedUnit == null) return;
		SelectedUnit.Command(location, chain);
	}

	private void OnUnitSelected(Unit unit)
	{
		SelectedUnit = unit;
	}

	private void OnStationSelected(Station station)
	{
		SelectedStation = station;
	} 

	#endregion

	private void Init()
	{
		// Setup
        foreach (var district in Region.Current.Districts)
        {
            district.Restore();
            AObject.Create(district);
        }

		// The ticker starts but the timer is paused, so HandleTick counts nothing until the timer
		// is resumed.
		Ticker.Begin();
		Timer.Pause();

		_ratingAmounts = new int[4];
		Rating = 0f;
	}

	private void HandleTick()
	{
		// Month ticks advance only while unpaused; EndMonth resets the count to zero at its end.
		if (Timer.Paused) return;
		Timer.MonthTicksElapsed++;

		if (Timer.MonthTicksElapsed >= Timer.MonthTicksTotal)
			EndMonth(false);
	}

	public void AddRating(Mission.Rating rating)
	{
		// The cast indexes _ratingAmounts directly, so the rating's value must fall within its
		// four slots.
		_ratingAmounts[(int)rating]++;
	}

    public void EndMonth(bool endedPrematurely)
	{
		// Units and missions are closed before the budget and reputation snapshots, so effects of
		// those two steps stay out of the month report.
		ReturnUnits();
		EndMissions();

		var budgetBefore = Budget.Available;
		var reputationBefore = Reputation.GetTotalReputation();

		// Score is calculated by the value of all the completed missions; complete, fail, none completed.
		float ratingSum = CalculateRatingSum();
		int total = CalculateTotalSum();

		if (!endedPrematurely) 
		{
			// With no rated missions the previous month's Rating is kept. Otherwise it is the
			// weighted average clamped to [-0.5, 2.5]; for example 1 Fail and 3 Ok give (-2
			// + 6) / 4 = 1.0.
			if (total != 0)
				Rating = Mathf.Clamp(ratingSum / total, -0.5f, 2.5f);
		} 
		else 
		{
			// A premature end scores the month at 0, so the rating adds no reputation below.
			Rating = 0f;
		}

		if(Upgrade.GetUpgradeStateEffect(Upgrade.Type.BannerCampaign))
		{
			Reputation.AddReputation(50f);
		}

		float bonus = 1f;
		if(Upgrade.GetUpgradeStateEffect(Upgrade.Type.AirAmbulanceService))
			bonus = 1.2f;

		// For example, ReputationPerRating 100, Rating 1.0 and the 1.2 bonus add 120; a negative
		// Rating lowers reputation.
		Region.Current.CurrentReputation += (Region.Current.ReputationPerRating * Rating) * bonus;

		// Both report values are changes since the snapshots, truncated to int.
		int budget = (int) (Budget.Available - budgetBefore);
		int members = (int) (Reputation.GetTotalReputation() - reputationBefore);
		var opened = OpenDistrict();

		Ticker.Stop();

	    var handler = MonthEnded;
		if (handler != null)
	        handler(new MonthEndInfo()
	        {
	            members = members,
	            budget = budget,
	            unlocks = DalneRia.Mission.HasNewMissions(),
	            opened = opened
	        });

		if (Weather.CurrentWeather == Weather.Condition.Foggy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Medical] /= 4;
        }
        if (Weather.CurrentWeather == Weather.Condition.Rainy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Tow] /= 4;
        }
        if (Weather.CurrentWeather == Weather.Condition.Cloudy)
        {
            Region.Current.MissionWeights[(int)Region.MissionType.Truck] /= 4;
        }

		Timer.SetNextMonth();
		// Weather changes only after more than one completed mission, and only after the weights
		// were restored above.
		if(DalneRia.Mission.CompletedMissions() > 1)
			Weather.RandomizeWeather();

		Timer.MonthTicksElapsed = 0;
	}

	/// <summary>
	/// Only units with a UnitBehaviour are recalled. Each one's GameObject is destroyed and its
	/// object removed, as in UnitController.ReturnUnit but without a log entry.
	/// </summary>
	private void ReturnUnits()
	{
		// Reset all units
		foreach (var district in Region.Current.Districts)
			foreach (var station in district.Stations)
				foreach (var unit in station.Units)
					if (unit.MyBehaviour != null)
					{
						unit.Return();
						Destroy(unit.MyBehaviour.gameObject);
						AObject.Remove(unit);
					}
	}

	private void EndMissions()
	{
		foreach (var district in Region.Current.Districts)
		{
			// Walking from the last index keeps the loop valid if Complete removes the mission
			// from district.Missions.
			for (int i = district.Missions.Count - 1; i >= 0; i--)
			{
				AObject.Remove(district.Missions[i]);
				district.Missions[i].Complete();
			}
		}
	}

	private District OpenDistrict()
	{
		// FirstOrDefault stops at the first district whose capture succeeds, so at most one opens
		// per month; null means none did.
		return Region.Current.Districts.FirstOrDefault(district => district.MyRegion.CaptureDistrict(district));
	}

    #region Rating Methods

	private int CalculateTotalSum()
	{
		return _ratingAmounts[(int)Mission.Rating.Fail] +
			   _ratingAmounts[(int)Mission.Rating.Bad] +
			   _ratingAmounts[(int)Mission.Rating.Ok] +
			   _ratingAmounts[(int)Mission.Rating.Good];
	}

	private int CalculateRatingSum()
	{
		// Weights are Fail -2, Bad 1, Ok 2, Good 3, so a late mission still scores above a failed
		// one.
		return _ratingAmounts[(int)Mission.Rating.Fail] * -2 +
			   _ratingAmounts[(int)Mission.Rating.Bad] * 1 +
			   _ratingAmounts[(int)Mission.Rating.Ok] * 2 +
			   _ratingAmounts[(int)Mission.Rating.Good] * 3;
	}

    public int GetRatingAmount(Mission.Rating rating)
    {
        return _ratingAmounts[(int)rating];
    }

    #endregion

	#region Select Methods

	private void ClearSelection()
	{
		SelectedStation = null;
		SelectedUnit = null;
	}

	private void SelectNextUnit()
	{
		// Cycles within the selected station only when the selected unit belongs to it; with three
		// units, the last one wraps back to index 0.
		if (SelectedUnit != null && SelectedStation == SelectedUnit.MyStation)
		{
			int i = -1;
			for(int b = 0; b < SelectedUnit.MyStation.Units.Length; b++)
			{
				if (SelectedUnit.MyStation.Units[b] == SelectedUnit)
				{
					i = b;
					break;
				}
			}

			if (i >= 0 && i <= SelectedUnit.MyStation.Units.Length - 1)
			{
				if (i >= SelectedUnit.MyStation.Units.Length - 1)
					i = 0;
				else
					i++;
			}

			SelectedUnit = SelectedUnit.MyStation.Units[i];
		}
		else if (SelectedStation != null && SelectedStation.Units.Length > 0 && SelectedStation.Units[0] != null)
		{
			SelectedUnit = SelectedStation.Units[0];
		}
	}

	private void SelectUnitOnSlot(int index)
	{
		if(SelectedStation == null) return;
		if(index >= SelectedStation.Units.Length) return;

		SelectedUnit = SelectedStation.Units[index];
	}

	private void SelectStationOnDistrict(int index)
	{
		if(SelectedStation == null) return;
		// Indexes the selected station's own district; without a selected station nothing happens.
		if(index >= SelectedStation.MyDistrict.Stations.Count) return;

		SelectedStation = SelectedStation.MyDistrict.Stations[index];
	}

	private void SelectDistrictOnRegion(int index)
	{
		if(index >= Region.Current.Districts.Length) return;
		// Uncontrolled districts cannot be selected. Selecting one picks its first station and,
		// through the setter, that station's first unit.
		if(!Region.Current.Districts[index].Controlled) return;

		var district = Region.Current.Districts[index];
		SelectedStation = district.Stations[0];
	}

	#endregion

	#region Raycasting

	private void MouseUp()
	{
		// Ensure main camera is set
		if (!Camera.main) return;

		// Register click anywhere
		if (!Input.GetKeyUp(KeyCode.Mouse0) && !Input.GetKeyUp(KeyCode.Mouse1))
			return;

	    // ScreenClick fires on every mouse release with the hovered UI object or null, before the
	    // UI check below.
	    var handler = ScreenClick;
        if (handler != null)
            handler(UICamera.hoveredObject);

		// Prevent world click from triggering behind UI
		if (UICamera.hoveredObject != null)
			return;

		// The UI camera turns the mouse position into a viewport point, and the main camera casts
		// the ray from it.
		var ray = Camera.main.ViewportPointToRay(UICamera.mainCamera.ScreenToViewportPoint(Input.mousePosition));
        RaycastHit hit;

        // WorldClick receives the nearest hit point at any distance.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity) && WorldClick != null)
            WorldClick(hit.point);
    }
 
	#endregion

	#region LineRenderer
	private LineRenderer line;
	private Vector3[] points;
	private AObject hoverLocation;
	
	private void InitLine()
	{
		if (line != null) return;

        var go = new GameObject("Route");
	    line = go.AddComponent<LineRenderer>();
        line.material = Resources.Load("LineRoute") as Material;
        line.SetColors(Color.green, Color.red);
        line.SetWidth(1, 1);
	}

	private void UpdateRoute(Unit unit)
	{
		// Unassigned units, which cannot be sent, draw no route, and the line keeps its last state.
		if (unit == null || unit.CurrentState == Unit.State.Unassigned) return;

		// Checks if Unit is hovering over a location
		if (UICamera.hoveredObject != null)
		{
			var floatingItem = UICamera.hoveredObject.GetComponent<FloatingItem>();
			if (floatingItem != null)
			{
				// Keeps the Location under the cursor; any other hovered object, or none, clears
				// it.
				if (floatingItem.MyObject is Location && hoverLocation != floatingItem.MyObject)
				{
					hoverLocation = floatingItem.MyObject;
				}
				else if (!(floatingItem.MyObject is Location))
				{
					hoverLocation = null;
				}
			}
			else
			{
				hoverLocation = null;
			}
		}
		else
		{
			hoverLocation = null;
		}

		DrawRoute(unit, hoverLocation);
	}

	private void DrawRoute(Unit unit, AObject hover)
	{
		InitLine();
		// Helicopters get a straight path and other units a computed path. With no hover there are
		// no points, so the line is hidden.
		points = (hover == null) ? null : (unit is Helicopter) ? Follower.GetStraightPath(unit.Position, hover.Position) : Follower.CalculatePath(unit.Position, hover.Position, -1);
		line.enabled = (points != null);
		SetLinePositions(unit, points);
	}

	private void SetLinePositions(Unit unit, Vector3[] points)
	{
		if (points == null || unit == null) return;

		// Vertex 0 is the unit itself and the path points follow, hence one more vertex than
		// points.
		line.SetVertexCount(points.Length + 1);
		line.SetPosition(0, unit.Position);
		for (int i = 0; i < points.Length; i++)
			line.SetPosition(i + 1, points[i]);
	}
	#endregion

    /// <summary>
    /// Month results sent with MonthEnded: members and budget are deltas over EndMonth, and opened
    /// is the captured district or null.
    /// </summary>
    public struct MonthEndInfo 
    {
        public int members;
        public int budget;
        public bool unlocks;
        public District opened;
    }
}
