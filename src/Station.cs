/*
 * Base for stations that house units. A station keeps its own list of assigned units up to Slots.
 * AssignUnit moves a unit here from any previous station, and RemoveUnit releases an idle unit
 * back to unassigned. A station works only while its district is controlled, and clicks either
 * raise Selected or issue a command.
 */
using System.Collections.Generic;
using System;
using SaveGameSystem;
using UnityEngine;

[SaveInstanceFields(Visibilities.All)]
public abstract class Station : Location
{
	public static event Action<Station> Selected;

	const string InactivePostFix = "_inactive";
	const string DisabledPostFix = "_grey";

	protected bool _active;

	List<Unit> _units;

	public string StationInactiveTabSpriteName
	{
		get
		{
			// Example: gen_tab_icon_base becomes gen_tab_icon_base_inactive.
			return StationTabSpriteName + InactivePostFix;
		}
	}

	public abstract string StationTabSpriteName
	{
		get;
	}

	public abstract string StationIconSpriteName
	{
		get;
	}

	public string StationDisabledIconSpriteName
	{
		get
		{
			return StationIconSpriteName + DisabledPostFix;
		}
	}

	public Unit[] Units
	{
		get
		{
			// Returns a copy, so callers can't change the list.
			return _units.ToArray();
		}
	}

	public virtual int Slots
	{
		get 
		{
			// With 0 slots HasSpace is always false, so subclasses must override this to hold any
			// units.
			return 0;
		}
	}

	public virtual int MaxSlots
	{
		get 
		{
			return 0;
		}
	}

	protected float _spawnRadius = 10f;

	protected Station(Vector3 position, District district) : base(district)
	{
		_units = new List<Unit>();
		_position = position;
	}

	protected Station():base()
	{}

	public override bool Enabled
	{
		get
		{
			return Active;
		}
	}

	protected bool Active
	{
		get
		{
			return MyDistrict.Controlled;
		}
	}

	public float SpawnRadius
	{
		get
		{
			return _spawnRadius;
		}
		set
		{
			_spawnRadius = value;
		}
	}

	public bool HasSpace()
	{
		return _units.Count < Slots;
	}

	public bool IsNewStation(Station station)
	{
		// Also true when the given station is null, as it is for an unassigned unit.
		return !(this == station);
	}

	public bool Assign<T>() where T: Unit
	{
		Unit[] unassigned = Unit.GetUnitsInState<T>(Unit.State.Unassigned);

		if (unassigned == null || unassigned.Length == 0)
		{
			return false;
		}

		return AssignUnit(unassigned[0]);
	}

	public bool AssignUnit(Unit unit)
	{
		if (unit == null)
		{
			return false;
		}

		// Resupply happens before the space check, so a unit is resupplied even when the
		// assignment then fails.
		unit.Resupply();

		if (IsNewStation(unit.MyStation))
		{
			if (!HasSpace())
			{
				return false;
			}
		
			if (unit.MyStation != null)
			{
				unit.MyStation.RemoveFromStation(unit);
			}

			AddToStation(unit);
			unit.SetStation(this);
		}

		// Also reached when the unit already belongs here; in that case it is only reset to idle
		// on station.
		unit.SubState = Unit.Sub.None;
		unit.CurrentState = Unit.State.OnStation;

		return true;
	}

	public bool RemoveUnit(Unit unit)
	{
		// Units away from the station, such as on route or on a mission, can't be removed.
		if (unit.CurrentState == Unit.State.OnStation)
		{		
			RemoveFromStation(unit);
			unit.SetStation(null);

			unit.SubState = Unit.Sub.None;
			unit.CurrentState = Unit.State.Unassigned;

			return true;
		}

		return false;
	}

	void RemoveFromStation(Unit unit)
	{		
		// The Contains guards make adding and removing idempotent, and UpdateValue fires only on a
		// real change.
		if (!_units.Contains(unit))
		{
			return;
		}

		_units.Remove(unit);
		UpdateValue(this);
	}

	void AddToStation(Unit unit)
	{
		if (_units.Contains(unit))
		{
			return;
		}

		_units.Add(unit);
		UpdateValue(this);
	}

	protected virtual bool UnitEnd(Unit unit, bool valid)
	{
		unit.EndTarget();

		return valid;
	}

	public override void ObjectClicked(int key)
	{
		if (key == -1)
		{
			Select();
		}
		else if (key == -2)
		{
			Command(this, Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftShift));
		}            
	}

	protected override void Select()
	{
		if (Selected != null)
		{
			Selected(this);
		}
	}
}
