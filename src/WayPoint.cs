/*
 * Plain route point. Arriving changes nothing, an interrupt puts the unit back on route, and
 * leaving sets the unit to idle for 3 ticks before its target ends.
 */
using UnityEngine;
using SaveGameSystem;

public class WayPoint : Location
{
	public WayPoint(Vector3 position, District district) : base(district)
	{
		_position = position;
		_actTargetDelegate = new ActTargetDelegate(Arrive);
		_stopTargetDelegate = new StopTargetDelegate(Interrupt);
		_endTargetDelegate = new EndTargetDelegate(Leave);
	}

	protected WayPoint()
	{
		_actTargetDelegate = new ActTargetDelegate(Arrive);
		_stopTargetDelegate = new StopTargetDelegate(Interrupt);
		_endTargetDelegate = new EndTargetDelegate(Leave);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Always false, leaving the unit's state unchanged.
	/// </summary>
	bool Arrive(Unit unit)
	{
		return false;
	}

	void Interrupt(Unit unit)
	{
		unit.CurrentState = Unit.State.OnRoute;
		unit.EndTarget();
	}

	void Leave(Unit unit)
	{
		unit.IdleTicks = 3;		
		unit.EndTarget();
	}
}
