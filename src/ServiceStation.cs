/*
 * Refuelling stop. Its act handler resupplies any non-helicopter unit that arrives, but only when
 * the RefuellingDeal upgrade is owned and the district is controlled.
 */
using UnityEngine;
using SaveGameSystem;

public class ServiceStation : Station
{
	public ServiceStation(Vector3 position, District district) : base(position, district)
	{
		_position = position;
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
	}

	ServiceStation()
	{
		_actTargetDelegate = new ActTargetDelegate(OnTarget);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/ServiceStationItem";
		}
	}

	public override string StationTabSpriteName
	{
		get
		{			
			return "gen_tab_icon_gasstation";
		}
	}

	public override string StationIconSpriteName
	{
		get
		{	
			return "gen_icon_gasstation";
		}
	}

	public override bool Enabled
	{
		get
		{
			return Upgrade.GetUpgradeStateEffect(Upgrade.Type.RefuellingDeal) && Active;
		}
	}

	bool OnTarget(Unit unit)
	{
		if (Enabled && !(unit is Helicopter))
		{
			unit.AtStation(this);
			unit.Resupply();
		}

		// In every case the unit is sent back on route, its target is ended, and true is returned.
		unit.CurrentState = Unit.State.OnRoute;		
		unit.EndTarget();

		return true;
	}
}
