/*
 * Base for map units. It keeps a static registry of all units, a state and sub-state with change
 * notification, fuel, parts and a queue of target locations that its UnitBehaviour drives toward.
 * Command and SetTarget replace or extend the queue and point the behaviour at its head, and
 * EndTarget pops the head and moves on. UseFuel drains fuel only while the unit is on route and
 * disables it once empty; Return and Enter refill it. Fields marked IncludeInSave, plus the
 * statics registered in the static constructor, are persisted by the save system.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SaveGameSystem;

[SaveInstanceFields(Visibilities.Public | Visibilities.Protected)]
[SaveStaticFields(Visibilities.All)]
public abstract class Unit : AObject
{
    protected const string CarPrefabPath = "Prefabs/Map/Car";
    protected const string TowTruckPrefabPath = "Prefabs/Map/TowTruck";
    protected const string HelicopterPrefabPath = "Prefabs/Map/Helicopter";
    protected const string TruckPrefabPath = "Prefabs/Map/Truck";

    protected const string CarCardSpriteName = "gen_game_unit_yellowangel";
    protected const string TowTruckCardSpriteName = "gen_game_unit_towtruck";
    protected const string TruckCardSpriteName = "gen_game_unit_truckservice";
    protected const string HelicopterCardSpriteName = "gen_game_unit_helicopter";

    /// <summary>
    /// Filled by the named constructor and emptied by Init. GetUnits and GetUnitsInState filter it
    /// by runtime type.
    /// </summary>
    [IncludeInSave]
    public static List<Unit> Units = new List<Unit>();

    [IncludeInSave]
    protected Sub _subState;

    [IncludeInSave]
    protected State _currentState;

    [IncludeInSave]
    protected State _previousState;

    [IncludeInSave]
    protected Station _station;

    /// <summary>
    /// Targets in visiting order. AddTarget refuses duplicates, and the head is the ActiveTarget
    /// the behaviour moves to.
    /// </summary>
    [IncludeInSave]
    private Queue<Location> _targets = new Queue<Location>();

    [IncludeInSave]
    private int _idleTicks;

    [IncludeInSave]
    protected float _fuel;

    [IncludeInSave]
    protected float _speed;

    [IncludeInSave]
    protected int _partsAmount;

    /// <summary>
    /// Runtime link to the scene behaviour, left out of saves. When it is null, SetTarget asks the
    /// UnitController to create the unit, and AtTarget reports false.
    /// </summary>
    [ExcludeFromSave]
    private UnitBehaviour _behaviour;

    [IncludeInSave]
    private FollowerPath _path;	
	
	protected Unit(string name) : base(name)
	{
		// Only this constructor registers the unit; the parameterless one leaves Units untouched.
		Units.Add(this);
	}

	protected Unit()
	{
	}

    static Unit()
    {
        // Runs once before the type is first used, so the static Units list is known to the save
        // system.
        SaveSystem.RegisterStaticsForSaving(typeof(Unit));
    }

    public static event System.Action<Unit> Selected;

    public static Unit[] GetUnitsInState<T>(State state) where T : Unit
    {
        // Subclasses match too, since the test uses 'is'. A new array is returned on each call.
        return Units.FindAll(unit => unit is T && unit.CurrentState == state).ToArray();
    }

    public static Unit[] GetUnits<T>() where T : Unit
    {
        return Units.FindAll(unit => unit is T).ToArray();
    }

    public static void Init()
    {
        Units.Clear();
    }

    public static string GetStateKey(State state)
    {
        // States outside the four listed map to UNIT_STATE_NONE.
        switch (state)
        {
            case State.Unassigned:
                return "UNIT_STATE_UNASSIGNED";
            case State.OnRoute:
                return "UNIT_STATE_ON_ROUTE";
            case State.OnStation:
                return "UNIT_STATE_ON_STATION";
            case State.OnMission:
                return "UNIT_STATE_ON_MISSION";
            default:
                return "UNIT_STATE_NONE";
        }
    }

    public enum State
    {
        Unassigned,
        OnStation,
        OnRoute,
        OnMission
    }

    public enum Sub
    {
        None,
        Patrol,
        Disabled
    }

    public abstract float Speed { get; }

    public abstract float MaxFuel { get; }

    public abstract int ResolveRate { get; }

    public string PrefabPath { get; protected set; }

    public string CardSpriteName { get; protected set; }

    public virtual MusicManager.Sound SelectSound { get { return MusicManager.Sound.ButtonClick1; } }

    public virtual MusicManager.Sound DispatchSound { get { return MusicManager.Sound.CarDispatch; } }

    public Sub SubState
    {
        get { return _subState; }
        set
        {
            // UpdateValue is called only on a real change, so setting the same value is silent.
            if (_subState != value)
            {
                _subState = value;
                UpdateValue(this);
            }
        }
    }

    public State CurrentState
    {
        get { return _currentState; }
        set
        {
            if (_currentState != value)
            {
                // PreviousState therefore holds the last different state. For example, OnStation,
                // then OnRoute, then OnRoute again leaves PreviousState at OnStation.
                _previousState = _currentState;
                _currentState = value;
                UpdateValue(this);
            }
        }
    }

    public State PreviousState
    {
        get { return _previousState; }
    }

    public FollowerPath MyPath
    {
        get { return _path; }
        set { _path = value; }
    }

    public bool AtTarget
    {
        get
        {
            return _behaviour != null && _behaviour.IsAtTarget();
        }
    }

    public Station MyStation
    {
        get
        {
            // Reading the station also copies its district into _district when both exist, so this
            // getter has a side effect.
            if (_station != null && _station.MyDistrict != null)
            {
                _district = _station.MyDistrict;
            }
            return _station;
        }
    }

    public virtual bool CanPatrol
    {
        get { return false; }
    }

    public virtual bool HasParts
    {
        get { return true; }
    }

    public virtual int MaxParts
    {
        get { return 0; }
    }

    public virtual int PartsAmount
    {
        get { return _partsAmount; }
        set { _partsAmount = value; }
    }

    public virtual float FuelConsumption { get { return 2.5f; } }

    public virtual float Fuel
    {
        get { return _fuel; }
        // Clamped to the range 0 to MaxFuel. With MaxFuel 100, setting 130 stores 100 and setting
        // -5 stores 0.
        set { _fuel = Mathf.Clamp(value, 0, MaxFuel); }
    }

    /// <summary>
    /// Fraction of the tank, e.g. 25 of 100 gives 0.25.
    /// </summary>
    public float RelativeFuel { get { return Fuel / MaxFuel; } }

    public UnitBehaviour MyBehaviour
    {
        get { return _behaviour; }
        set { _behaviour = value; }
    }

    public Queue<Location> Targets
    {
        get { return _targets; }
    }

    public Location ActiveTarget
    {
        get { return _targets.Count > 0 ? _targets.Peek() : null; }
    }

    public int IdleTicks
    {
        get
        {
            return _idleTicks;
        }

        set
        {
            // Never negative, so the AI's countdown stops at 0.
            _idleTicks = Mathf.Max(value, 0);
        }
    }

    public virtual int ContainerCapacity { get { return 0; } }

    public virtual int Contained { get; protected set; }

    private void LoseTarget()
    {
        // Does nothing with an empty queue; otherwise the head target is told to stop acting on
        // this unit.
        if (ActiveTarget == null)
        {
            return;
        }

		ActiveTarget.StopTargetDelegateAction(this);
    }

    private void AddTarget(Location location)
    {
        if (_targets.Contains(location))
        {
            return;
        }

        _targets.Enqueue(location);
    }

    private void ResetTargets()
    {
        _targets.Clear();
    }

    public void SetStation(Station station)
    {
        _station = station;
        // A null station puts the unit at the origin.
        _position = station == null ? Vector3.zero : station.Position;
    }

    public virtual void Resupply()
    {
        // Writes the field straight to MaxFuel, skipping the Fuel setter's clamp, and then
        // notifies.
        _fuel = MaxFuel;

        UpdateValue(this);
    }

    public void UseFuel()
    {
        if (_fuel > 0)
        {
            // Only units on route burn fuel. For example, 5 fuel at 2.5 per call reaches 0 after
            // two calls, and the third call disables the unit.
            float wastedFuel = CurrentState == State.OnRoute ? FuelConsumption : 0;
            _fuel -= wastedFuel;
            _fuel = Mathf.Max(_fuel, 0);
        }
        else
        {
            // The depletion event is posted only on the change into Disabled, not on each later
            // call.
            if (SubState != Sub.Disabled)
            {
                string eventLog = Language.Get("LOG_EVENT_UNIT_FUEL_DEPLETED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
                EventLog.CreateEvent(string.Format(eventLog, Name), Color.red, 5f);
            }
            // With the queue cleared and the sub-state Disabled, UnitAI sends the unit back to its
            // station.
            ResetTargets();
            SubState = Sub.Disabled;
        }
        UpdateValue(this);
    }

    public void EndTarget()
    {
        if (ActiveTarget == null)
        {
            return;
        }

        // Drops the reached target and sends the behaviour to the next one if any. An empty queue
        // leaves the behaviour as it is.
        _targets.Dequeue();

        if (ActiveTarget != null)
        {
            _behaviour.SetDestination(ActiveTarget);
        }
    }

    public void SetTarget(Location location)
    {
        if (location == null)
        {
            return;
        }

        // _behaviour must be non-null by the time SetDestination runs below.
        if (_behaviour == null)
        {
            MonoSingleton<UnitController>.Instance.CreateUnit(this);
        }

        // Gives the unit three idle AI ticks after its queue empties before it heads home.
        _idleTicks = 3;
        // LoseTarget has to run before ResetTargets, because it needs the old head still in the
        // queue.
        LoseTarget();
        ResetTargets();
        AddTarget(location);
        _behaviour.SetDestination(ActiveTarget);
    }

    protected override void Select()
    {
        if (Selected != null)
        {
            Selected(this);
        }
    }

    public void Command(Location location, bool chainCommand)
    {
        // Cannot command unassigned unit
        if (CurrentState == State.Unassigned)
        {
            return;
        }

        CurrentState = State.OnRoute;
        // Chaining appends only when a route already exists. Otherwise SetTarget replaces the
        // queue and starts the behaviour moving.
        if (chainCommand && _targets.Count > 0)
        {
            AddTarget(location);
        }
        else
        {
            SetTarget(location);
        }
    }

    public void Deploy()
    {
        CurrentState = State.OnRoute;
    }

    public virtual void Return()
    {
        // Teleports the unit to its station with full fuel and no targets. It reads
        // MyStation.Position, so a station must be assigned.
        Resupply();

        ResetTargets();
        Position = MyStation.Position;
        CurrentState = State.OnStation;
        SubState = Sub.None;
    }

    public virtual void Enter(Station station)
    {
        Resupply();

        // The AtStation hook runs before the assignment. ReturnUnit is called only if the station
        // accepts the unit.
        AtStation(station);
        if (station.AssignUnit(this))
        {
            MonoSingleton<UnitController>.Instance.ReturnUnit(this);
        }
    }

    public virtual void Interrupt(Mission mission)
    {
        CurrentState = State.OnRoute;
        // Puts the unit back on route and switches the mission to its Decrease state.
        mission.MyState = Mission.State.Decrease;
    }

    /// <summary>
    /// Empty hook for subclasses to react on arrival.
    /// </summary>
    public virtual void AtMission(Mission mission)
    {

    }

    public virtual void AtStation(Station station)
    {

    }
}
