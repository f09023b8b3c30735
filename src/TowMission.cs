/*
 * Tow job served by tow trucks. Its timer never counts down, so a truck that arrives with free
 * capacity and ends its target completes the job. Completion loads the tow into the truck and
 * scores it.
 */
using UnityEngine;
using SaveGameSystem;

public class TowMission : Mission, IContainable
{
	public TowMission(Vector3 position, District district) : base(position, district)
	{
		// With the default MaxTicks of 30 and no OnTick override, the 1 remaining tick never
		// changes, so a completed tow always rates Ok.
		_remainingTicks = 1;
		DescriptionKey = LocalizationTools.GetRandomMissionKey(Region.MissionType.Tow);

		_actTargetDelegate = new ActTargetDelegate(CheckCapacity);
		_endTargetDelegate = new EndTargetDelegate(StartTow);

		_stopTargetDelegate = new StopTargetDelegate(InterruptTow);
	}

	protected TowMission()
	{
		_actTargetDelegate = new ActTargetDelegate(CheckCapacity);
		_endTargetDelegate = new EndTargetDelegate(StartTow);

		_stopTargetDelegate = new StopTargetDelegate(InterruptTow);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/TowMissionItem";
		}
	}

	public override MusicManager.Sound CreatedSound
	{
		get
		{
			return base.CreatedSound;
		}
	}

	bool CheckCapacity(Unit unit)
	{
		if (unit is IContainerUnit<TowMission> && (unit as IContainerUnit<TowMission>).CanContain)
		{
			// A unit with room gets false; any other unit is stopped through the stop handler and
			// true is returned.
			return false;
		}

		_stopTargetDelegate(unit);

		return true;
	}

	void InterruptTow(Unit unit)
	{
		unit.CurrentState = Unit.State.OnRoute;
	}

	void StartTow(Unit unit)
	{
		if (!UnitEnd(unit) || _completed)
		{
			return;
		}
		
		_completed = true;

		// For a TowTruck this raises its Contained count.
		unit.AtMission(this);

		Remove(this);

		FloatingFeedback.ShowFeedback(_position, Language.Get("MISSION_TOW_STARTED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map)), Color.green);
		EventLog.CreateEvent(Language.Get("LOG_EVENT_TOW_MISSION_RESOLVED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map)), Color.green, 5f);

		Complete();
	}

	bool UnitEnd(Unit unit)
	{
		return UnitEnd(unit, unit is TowTruck);
	}

	void IContainable.Complete()
	{
		Complete();
	}
}
