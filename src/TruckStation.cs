/*
 * Depot for repair trucks. An arriving unit passes through while the station is enabled, and when
 * its target ends only a Truck is let in through Enter.
 */
using UnityEngine;
using SaveGameSystem;

public class TruckStation : Station
{
	public TruckStation(Vector3 position, District district) : base(position, district)
	{
		_position = position;
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
		_endTargetDelegate = new EndTargetDelegate(Enter);
	}

	TruckStation()
	{
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
		_endTargetDelegate = new EndTargetDelegate(Enter);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/TruckStationItem";
		}
	}

	public override string StationTabSpriteName
	{
		get
		{
			return "gen_tab_icon_truckstation";
		}
	}

	public override string StationIconSpriteName
	{
		get
		{			
			return "gen_icon_truckservicestation";
		}
	}

	public override int Slots
	{
		get 
		{
			return 1 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.TruckSlots);
		}
	}

	public override int MaxSlots
	{
		get 
		{
			return 3;
		}
	}

	bool OnTarget(Unit unit)
	{
		if (Enabled)
		{
			// While enabled, false is returned and the unit's state is left alone.
			return false;
		}

		// When disabled, for example in an uncontrolled district, the unit is sent back on route
		// and its target is ended.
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
		return UnitEnd(unit, unit is Truck);
	}
}
