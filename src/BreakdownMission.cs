/*
 * Models a breakdown mission that counts down while it waits for a car and counts progress up once
 * a car works on it. A unit's behaviour calls its target delegates: Resolve runs each tick the
 * unit is at the mission. When Resolve returns false, EndMission finishes the mission and may
 * spawn a tow mission. OnTick drives the countdown whether or not a unit is present.
 */
using System;
using UnityEngine;

public class BreakdownMission : Mission
{
    public BreakdownMission(Vector3 position, District district) : base(position, district)
    {
        DescriptionKey = LocalizationTools.GetRandomMissionKey(Region.MissionType.Breakdown);
        // More days they resolve their missions (eg. +5 rate), the longer they have to respond before failing (eg. +5 ticks).
        _remainingTicks = (30 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.CustomerRelations) + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedCustomerRelations));

        _actTargetDelegate = Resolve;
        _endTargetDelegate = EndMission;
        _stopTargetDelegate = Interrupt;
    }

    /// <summary>
    /// Wires only the delegates; this constructor sets neither the description nor the remaining
    /// ticks.
    /// </summary>
    protected BreakdownMission()
    {
        _actTargetDelegate = Resolve;
        _endTargetDelegate = EndMission;
        _stopTargetDelegate = Interrupt;
    }

    public override string ItemPrefabPath { get { return "Prefabs/BreakdownMissionItem"; } }

	/// <summary>
	/// Recomputed on every read, so upgrades bought after creation raise MaxTicks but not the
	/// countdown fixed in the constructor.
	/// </summary>
	public override int MaxTicks { get { return 30 + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.CustomerRelations) + Upgrade.GetUpgradeIncrementEffect(Upgrade.Type.AdvancedCustomerRelations); } }
	public override MusicManager.Sound CreatedSound { get { return base.CreatedSound; } }

    public override void OnTick()
    {
        Elapse();
        AObject.UpdateValue(this);
    }

    private void Elapse()
    {
        // Once a car arrives, Resolve switches the state to Increase, which stops this countdown.
        if (_state != State.Decrease) return;
        RemainingTicks--;
    }

    private bool Resolve(Unit unit)
    {
        if (unit is Car)
        {
            // Arrival is logged only when the unit is neither already on this mission nor on
            // patrol, so repeated ticks are not announced again.
            if(unit.CurrentState != Unit.State.OnMission && unit.SubState != Unit.Sub.Patrol)
			{
                var s = Language.Get("LOG_EVENT_UNIT_ONSITE", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
                EventLog.CreateEvent(string.Format(s, unit.Name), Color.green, 5f);
			}

            unit.CurrentState = Unit.State.OnMission;

            // Add base weight amount to the mission
            CompletedTicks += unit.ResolveRate;

			_state = State.Increase;
        }

        // Returning false makes the caller invoke EndMission. For example, from 0 with ResolveRate
        // 5 and MaxTicks 30, the sixth call reaches 30 and ends the mission.
        return CompletedTicks < MaxTicks;
    }

    private void Interrupt(Unit unit)
    {
        unit.Interrupt(this);
    }

    private void EndMission(Unit unit)
    {
        if (!UnitEnd(unit)) return;

        // Ensure this mission was not completed before (showing two msgs and future notification issues)
        if (_completed) return;
        _completed = true;

        CreateTowMission();

        AObject.Remove(this);

        FloatingFeedback.ShowFeedback(_position, GetLocalizedRating(GetRating()), Color.green);
        EventLog.CreateEvent(Language.Get("LOG_EVENT_BREAKDOWN_MISSION_RESOLVED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map)), Color.red, 5f);

        // Complete the breakdown and allow for new missions
        Complete();
    }

    private void CreateTowMission()
    {
        // The integer Range excludes 100, so the values 0 to 10 pass the check: 11 chances in 100.
        int randomChance = UnityEngine.Random.Range(0, 100);
        if (randomChance > 10f) return;
        if (Region.Current.HasTowMissions == false) return;

        MonoSingleton<MissionController>.Instance.CreateMission(_position, MyDistrict, Region.MissionType.Tow);
    }

    private bool UnitEnd(Unit unit)
    {
        return UnitEnd(unit, unit is Car);
    }
}
