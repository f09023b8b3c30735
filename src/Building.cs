using System;
using System.Collections.Generic;
using SaveGameSystem;

/// <summary>
/// A building of the headquarters. It is locked until total reputation reaches its requirement,
/// then available, and owned once the player takes it over for its cost. The list is built for a
/// new game from the BuildingContainer asset.
/// </summary>
[SaveStaticFields(Visibilities.Private)]
[SaveInstanceFields(Visibilities.Private)]
public class Building
{
	public enum Type
	{
		TransportationCentre,
		TrainingCentre,
		CommunicationCentre,
		HelicopterHangar,
		Airstrip,
		TruckService
	}

	public enum State
	{
		Locked,
		Available,
		Owned
	}

	const LocalizationSheets.Sheet Sheet = LocalizationSheets.Sheet.Buildings;
	const string KeyPrefix = "BUILDING_";
	const string RequirementsKey = "BUILDING_REQUIREMENTS";

	[IncludeInSave]
	private static List<Building> _buildings;

	private Type _type;
	private State _state;
	private int _cost;
	private int _requirements;

	[field: ExcludeFromSave]
	public event Action<State> StateChanged;

	static Building()
	{
		SaveSystem.RegisterStaticsForSaving(typeof(Building));
	}

	public Building(BuildingContainer.BuildingEntry entry)
	{
		_type = entry.type;
		_cost = entry.cost;
		_requirements = entry.requirements;
		_state = State.Locked;
	}

	/// <summary>
	/// Used when restoring from a save.
	/// </summary>
	private Building()
	{
	}

	public static List<Building> Buildings
	{
		get { return _buildings; }
		set { _buildings = value; }
	}

	public Type BuildingType
	{
		get { return _type; }
	}

	/// <summary>
	/// Total reputation the building needs to become available.
	/// </summary>
	public int Requirements
	{
		get { return _requirements; }
	}

	/// <summary>
	/// Becoming owned spends the building's cost; when the budget cannot pay it the state stays as
	/// it was.
	/// </summary>
	public State BuildingState
	{
		get { return _state; }
		set
		{
			if (value == State.Owned && _state != State.Owned && !Budget.ReserveBudget(_cost))
				return;
			_state = value;
			if (StateChanged != null)
				StateChanged(value);
		}
	}

	/// <summary>
	/// Returns null when no building has the type.
	/// </summary>
	public static Building GetBuildingOfType(Type type)
	{
		return _buildings.Find(building => building.BuildingType == type);
	}

	/// <summary>
	/// Makes every locked building whose requirement is met available. Does nothing before a game
	/// exists.
	/// </summary>
	public static void CheckAvailableBuildings()
	{
		if (_buildings == null)
			return;

		float reputation = Reputation.GetTotalReputation();
		foreach (Building building in _buildings)
		{
			if (building.BuildingState == State.Locked && reputation >= building.Requirements)
				building.BuildingState = State.Available;
		}
	}

	public static string GetLocalizedName(Type type)
	{
		return Language.Get(GetKey(type) + "_NAME", LocalizationSheets.Get(Sheet));
	}

	public static string GetLocalizedInfo(Type type)
	{
		return Language.Get(GetKey(type) + "_INFO", LocalizationSheets.Get(Sheet));
	}

	/// <summary>
	/// The requirement text of every building takes the required reputation as {0}.
	/// </summary>
	public static string GetLocalizedRequirements(Type type, int requirements)
	{
		return string.Format(Language.Get(RequirementsKey, LocalizationSheets.Get(Sheet)), requirements);
	}

	public static string GetThumbnailSpriteName(Type type)
	{
		return "thumb_" + GetKey(type).ToLower();
	}

	/// <summary>
	/// BUILDING_ and the type in capitals, e.g. BUILDING_TRUCKSERVICE.
	/// </summary>
	private static string GetKey(Type type)
	{
		return KeyPrefix + type.ToString().ToUpper();
	}
}
