/*
 * Patrol point. When a unit's target ends here, a Car begins patrolling this position, and an
 * interrupted unit goes back on route.
 */
using UnityEngine;
using SaveGameSystem;

public class Patrol : Location
{
	
	public Patrol(Vector3 position, District district) : base(district)
	{	
	    _position = position;    		
		// The act handler stays the base one, which returns false.
		_stopTargetDelegate = new StopTargetDelegate(InterruptPatrol);
		_endTargetDelegate = new EndTargetDelegate(StartPatrol);
	}

	protected Patrol()
	{
		_stopTargetDelegate = new StopTargetDelegate(InterruptPatrol);
		_endTargetDelegate = new EndTargetDelegate(StartPatrol);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/PatrolItem";
		}
	}

	bool ReachPatrol(Unit unit)
	{
		return false;
	}

	void InterruptPatrol(Unit unit)
	{
		unit.CurrentState = Unit.State.OnRoute;
		unit.EndTarget();
	}

	void StartPatrol(Unit unit)
	{
		// Units that are not cars just have their target ended, without patrolling.
		if (unit is Car)
		{
			(unit as Car).Patrol(_position);
		}

		unit.EndTarget();
	}
}
