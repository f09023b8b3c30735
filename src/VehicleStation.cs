/*
 * Base for ground vehicles. An arriving unit is resupplied while the station is enabled, and when
 * its target ends any Vehicle, tow trucks included, is let in.
 */
using UnityEngine;
using SaveGameSystem;

public class VehicleStation : Station
{
	public VehicleStation(Vector3 position, District district) : base(position, district)
	{
		_position = position;
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
		_endTargetDelegate = new EndTargetDelegate(Enter);
	}

	VehicleStation()
	{
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
		_endTargetDelegate = new EndTargetDelegate(Enter);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/VehicleStationItem";
		}
	}

	public override string StationTabSpriteName
	{
		get
		{
			return "gen_tab_icon_base";
		}
	}

	public override string StationIconSpriteName
	{
		get
		{
			return "gen_icon_station";
		}
	}

	public override int Slots
	{
		get 
		{
			return 1 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.VehicleSlots);
		}
	}

	public override int MaxSlots
	{
		get 
		{
			return 5;
		}
	}

	bool OnTarget(Unit unit)
	{
		if (Enabled)
		{
			unit.Resupply();

			return false;
		}

		// A disabled station turns the unit back on route without resupplying it and returns true.
		unit.CurrentState = Unit.State.OnRoute;
		unit.EndTarget();

		return true;
	}

	void Enter(Unit unit)
	{
		if (!UnitEnd(unit))
		{
			return;
		}

		unit.Enter(this);
	}

	bool UnitEnd(Unit unit)
	{
		// Helicopters are Aircraft rather than Vehicle, so they fail this check and are not let
		// in.
		return UnitEnd(unit, unit is TowTruck || unit is Vehicle);
	}
}
