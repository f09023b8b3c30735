/*
 * Ground unit that can patrol: Patrol stores a target position and a tick budget, then switches
 * the unit into its patrol sub-state. The patrol fields are marked IncludeInSave. Speed and patrol
 * length both scale with upgrades.
 */
using UnityEngine;
using SaveGameSystem;

public class Car : Vehicle
{
	[IncludeInSave]
	Vector3 _patrolPosition;

	[IncludeInSave]
	int _patrolTicks;

	[IncludeInSave]
	float _patrolRange = 50;

	/// <summary>
	/// Unity's integer Random.Range excludes the maximum, so names run from A300 to A699.
	/// </summary>
	public Car() : base("A" + Random.Range(300, 700))
	{
		PrefabPath = CarPrefabPath;
		CardSpriteName = CarCardSpriteName;
	}  

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/VehicleUnitItem";
		}
	}

	public override float Speed
	{
		get
		{
			return 10f * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.VehicleSpeed) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.DrivingCourse) * Upgrade.GetUpgradeMultiplyEffect(Upgrade.Type.AdvancedLocalKnowledge);
		}
	}

	public override bool CanPatrol
	{
		get
		{
			return Upgrade.GetUpgradeStateEffect(Upgrade.Type.VehiclePatrol);
		}
	}

	public int MaxPatrolTicks
	{
		get
		{
			return 30 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.PatrolTime);
		}
	}

	public override MusicManager.Sound DispatchSound
	{
		get
		{
			return base.DispatchSound;
		}
	}

	public Vector3 PatrolPosition
	{
		get
		{
			return _patrolPosition;
		}
		set
		{
			_patrolPosition = value;
		}
	}

	public float PatrolRange
	{
		get
		{
			return _patrolRange;
		}
	}

	public int PatrolTicks
	{
		get
		{
			return _patrolTicks;
		}

		set
		{
			// Negative values are stored as 0, so counting down never goes below zero.
			_patrolTicks = Mathf.Max(value, 0);
		}
	}

	public void Patrol(Vector3 position)
	{
		// Without the VehiclePatrol upgrade the call does nothing, leaving ticks, position and
		// sub-state unchanged.
		if (!CanPatrol)
		{
			return;
		}

		_patrolTicks = MaxPatrolTicks;
		_patrolPosition = position;
		_subState = Sub.Patrol;
	}
}
