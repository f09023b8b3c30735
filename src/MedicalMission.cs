/*
 * Medical case that only helicopters can serve. Its timer counts down each tick and the mission
 * fails at 0, while a helicopter on site raises the timer by its ResolveRate. The end handler
 * loads the case into the helicopter and scores it.
 */
using UnityEngine;
using SaveGameSystem;

public class MedicalMission : Mission, IContainable
{
	public MedicalMission(Vector3 position, District district) : base(position, district)
	{
		DescriptionKey = LocalizationTools.GetRandomMissionKey(Region.MissionType.Medical);

		// The timer starts full, at the same 20 as MaxTicks.
		_remainingTicks = 20;
		_actTargetDelegate = new ActTargetDelegate(Resolve);
		_endTargetDelegate = new EndTargetDelegate(EndMission);
		_stopTargetDelegate = new StopTargetDelegate(Interrupt);
	}

	protected MedicalMission()
	{
		_actTargetDelegate = new ActTargetDelegate(Resolve);
		_endTargetDelegate = new EndTargetDelegate(EndMission);
		_stopTargetDelegate = new StopTargetDelegate(Interrupt);
	}

	public override string ItemPrefabPath
	{
		get
		{
			return @"Prefabs/MedicalMissionItem";
		}
	}

	public override MusicManager.Sound CreatedSound
	{
		get
		{
			return MusicManager.Sound.NewHelicopterMission;
		}
	}

	public override int MaxTicks
	{
		get
		{
			return 20;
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
			RemainingTicks--;

            // RemainingTicks is clamped at 0, so the countdown stops there and the mission fails.
            if (RemainingTicks == 0)
			{
				FailMission();
			}		
		}
	}

	bool Resolve(Unit unit)
	{
		if (unit is IContainerUnit<MedicalMission> && (unit as IContainerUnit<MedicalMission>).CanContain)
		{
			if (unit.CurrentState != Unit.State.OnMission)
			{
				string l = Language.Get("LOG_EVENT_UNIT_ONSITE", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
				EventLog.CreateEvent(string.Format(l, unit.Name), Color.green, 5f);
			}

			unit.CurrentState = Unit.State.OnMission;
			// Example: at 10 with ResolveRate 2 this gives 12, and true is returned; once the
			// value reaches 20 the clamp holds it and false is returned.
			RemainingTicks += unit.ResolveRate;

			_state = State.Increase;
		}

		return RemainingTicks < MaxTicks;
	}

	void Interrupt(Unit unit)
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
		
		// Set before Complete so that GetRating scores the result as Bad, Ok or Good rather than
		// Fail.
		_completed = true;

		unit.AtMission(this);

		Remove(this);

		FloatingFeedback.ShowFeedback(_position, GetLocalizedRating(GetRating()), Color.green);
		EventLog.CreateEvent(Language.Get("LOG_EVENT_MEDICAL_MISSION_RESOLVED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map)), Color.green, 5f);

		Complete();
	}

	void FailMission()
	{
		FloatingFeedback.ShowFeedback(_position, GetLocalizedRating(Rating.Bad), Color.red);

		Remove(this);

		// Complete runs while _completed is still false, the state is Decrease and 0 ticks remain,
		// so the rating recorded is Fail.
		Complete();

		_completed = true;
	}

	bool UnitEnd(Unit unit)
	{
		return UnitEnd(unit, unit is Helicopter);
	}

	void IContainable.Complete()
	{
		Complete();
	}
}
