/*
 * Station that accepts only helicopters; an arriving unit enters at once when the station is
 * enabled and otherwise keeps waiting on route.
 */
using UnityEngine;

public class HelicopterStation : Station
{
	public HelicopterStation(Vector3 position, District district) : base(position, district)
	{
		_position = position;
		_actTargetDelegate = OnTarget;
		_endTargetDelegate = Enter;
	}

	private HelicopterStation()
	{
		_actTargetDelegate = OnTarget;
		_endTargetDelegate = Enter;
	}

	public override string ItemPrefabPath { get { return "Prefabs/HelicopterStationItem"; } }
	public override string StationTabSpriteName { get { return "gen_tab_icon_helicopterstation"; } }
	public override string StationIconSpriteName { get { return "gen_icon_helicopterstation"; } }
	/// <summary>
	/// One slot plus the HelicopterSlots upgrade increment.
	/// </summary>
	public override int Slots { get { return 1 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.HelicopterSlots); } }
    public override int MaxSlots { get { return 3; } }

	private bool OnTarget(Unit unit)
	{
		// An enabled station lets the unit enter right away
		if(Enabled)
		{
			return false;
		}
		// Returning true keeps the act delegate running each tick, so a disabled station holds the
		// unit until it is enabled.
		unit.CurrentState = Unit.State.OnRoute;
		return true;
	}

	private void Enter(Unit unit)
	{
		// Determine if we reached destination
		if (!UnitEnd(unit)) return;
		unit.Enter(this);
	}

	private bool UnitEnd(Unit unit)
	{
		return UnitEnd(unit, unit is Helicopter);
	}
}
