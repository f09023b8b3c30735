/*
 * Per-tick decisions for one unit. Act first runs patrol logic for cars, then sends disabled units
 * home. It also counts down idle ticks for units with no target and no sub-state, and sends them
 * home when the count runs out. A patrol shows a range indicator and chases breakdown missions
 * inside it or wanders within it.
 */
using System.Linq;
using UnityEngine;

public class UnitAI
{
    private const string IndicatorPrefabPath = "Prefabs/Indicator";

    private readonly Unit _unit;
    private readonly UnitBehaviour _behaviour;

    private GameObject _patrolGo;

    public UnitAI(Unit unit, UnitBehaviour unitBehaviour)
    {
        _unit = unit;
        _behaviour = unitBehaviour;
    }

    public void Act()
    {
        Patrol();

        // Retargets the station on every tick while disabled, which also resets the idle counter.
        if (_unit.SubState == Unit.Sub.Disabled)
        {
            _unit.SetTarget(_unit.MyStation);
            if (_patrolGo != null)
            {
                Object.Destroy(_patrolGo);
            }
        }

        if (_unit.SubState == Unit.Sub.None && _unit.ActiveTarget == null)
        {
            // SetTarget leaves IdleTicks at 3, so idle ticks give 2, 1 and 0, and the third sends
            // the unit to its station.
            _unit.IdleTicks--;
            if (_unit.IdleTicks <= 0)
            {
                _unit.SetTarget(_unit.MyStation);
            }

            if (_patrolGo != null)
            {
                Object.Destroy(_patrolGo);
            }
        }
    }

    private void Patrol()
    {
        // Only cars in the Patrol sub-state patrol.
        if (!(_unit is Car) || _unit.SubState != Unit.Sub.Patrol)
        {
            return;
        }

        Car unit = _unit as Car;
        if (_patrolGo == null)
        {
            // The indicator is made once per patrol, and the begin event is posted with it.
            _patrolGo = Object.Instantiate(Resources.Load(IndicatorPrefabPath)) as GameObject;
            _patrolGo.transform.localScale = Vector3.one * unit.PatrolRange;
            _patrolGo.transform.position = unit.PatrolPosition;

            string eventLog = Language.Get("LOG_EVENT_UNIT_PATROL_BEGIN", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
            EventLog.CreateEvent(string.Format(eventLog, _unit.Name), Color.cyan, 5f);
        }

        Mission mission = GetMissionInRange(unit.PatrolPosition, unit.PatrolRange, Region.Current.Missions.ToArray());
        if (mission == null)
        {
            // With no breakdown in range, the car wanders to a random point in the circle. A
            // random factor between 0.05 and 0.95 is passed to the helper.
            Vector3 randomPosition = Toolkit.GetRandomPositionInCircle(unit.PatrolPosition, unit.PatrolRange, Random.Range(0.05f, 0.95f));
            _behaviour.SetDestination(randomPosition);
        }
        else
        {
            _unit.SetTarget(mission);
        }

        // The patrol ends when its tick budget is used up, which also removes the indicator.
        unit.PatrolTicks--;
        if (unit.PatrolTicks <= 0)
        {
            _unit.SubState = Unit.Sub.None;

            string eventLog = Language.Get("LOG_EVENT_UNIT_PATROL_END", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
            EventLog.CreateEvent(string.Format(eventLog, _unit.Name), Color.cyan, 5f);

            if (_patrolGo != null)
            {
                Object.Destroy(_patrolGo);
            }
        }
    }

    private Mission GetMissionInRange(Vector3 position, float range, Mission[] missions)
    {
        // First breakdown mission strictly closer than range in list order, or null.
        return missions.FirstOrDefault(mission => mission is BreakdownMission && Vector3.Distance(mission.Position, position) < range);
    }
}
