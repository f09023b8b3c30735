/*
 * Breakdown job for repair trucks. While unattended, RemainingTicks falls by one each tick. A
 * truck with parts on site switches the state to Increase, and CompletedTicks then grows until it
 * reaches MaxTicks. The end handler uses one part and scores the mission.
 */
using UnityEngine;
using SaveGameSystem;

public class TruckMission : Mission, IContainable
{
	public TruckMission(Vector3 position, District district) : base(position, district)
	{
		DescriptionKey = LocalizationTools.GetRandomMissionKey(Region.MissionType.Truck);
		// Starts at MaxTicks, the same 30 plus the upgrade increment.
		_remainingTicks = 30 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedCustomerRelations);

		_actTargetDelegate = new ActTargetDelegate(Resolve);
		_endTargetDelegate = new EndTargetDelegate(EndMission);
		_stopTargetDelegate = new StopTargetDelegate(InterruptMission);
	}

	protected TruckMission()
	{
		_actTargetDelegate = new ActTargetDelegate(Resolve);
		_endTargetDelegate = new EndTargetDelegate(EndMission);
		_stopTargetDelegate = new StopTargetDelegate(InterruptMission);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/TruckMissionItem";
		}
	}

	public override MusicManager.Sound CreatedSound
	{
		get
		{
			return MusicManager.Sound.NewTruckMission;
		}
	}

	public override int MaxTicks
	{
		get
		{
			return 30 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedCustomerRelations);
		}
	}

	public override void OnTick()
	{
		Elapse();
		UpdateValue(this);
	}

	void Elapse()
	{
		if (_state == State.Decrease)
		{
			// The value is clamped at 0, and this method does not end the mission there.
			RemainingTicks--;
		}
		else
		{
			// Example: from 0 with MaxTicks 30, fifteen worked ticks alone reach 30; Resolve's
			// ResolveRate additions get there sooner.
			CompletedTicks += 2;
		}
	}

	bool Resolve(Unit unit)
	{
		if (unit is Truck && unit.HasParts)
		{
			if (unit.CurrentState != Unit.State.OnMission)
			{
				string logText = Language.Get("LOG_EVENT_UNIT_ONSITE", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
				EventLog.CreateEvent(string.Format(logText, unit.Name), Color.green, 5f);
			}

			unit.CurrentState = Unit.State.OnMission;
			CompletedTicks += unit.ResolveRate;

			_state = State.Increase;
		}

		// The rating later uses RemainingTicks, which stops falling once the truck switches the
		// state to Increase.
		return CompletedTicks < MaxTicks;
	}
		
	void InterruptMission(Unit unit)
	{
		unit.CurrentState = Unit.State.OnRoute;
		_state = State.Decrease;
	}

	void EndMission(Unit unit)
	{
		if (!UnitEnd(unit) || _completed)
		{
			return;
		}

		// Uses one of the truck's parts; see Truck.HasParts.
		unit.PartsAmount++;
		_completed = true;

		Remove(this);

		FloatingFeedback.ShowFeedback(_position, GetLocalizedRating(GetRating()), Color.green);
		EventLog.CreateEvent(Language.Get("LOG_EVENT_TRUCK_MISSION_RESOLVED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map)), Color.green, 5f);

		Complete();
	}

	bool UnitEnd(Unit unit)
	{
		return UnitEnd(unit, unit is Truck);
	}

	void IContainable.Complete()
	{
		Complete();
	}
}
