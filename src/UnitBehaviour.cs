/*
 * Drives one deployed unit in the world. A Follower moves it along a path every frame and writes
 * the position back to the Unit, while each unpaused tick runs the AI and checks arrival. At the
 * target it calls the target's act delegate, then the end delegate when that returns false.
 */
using UnityEngine;

public class UnitBehaviour : MonoBehaviour
{
	#region Private Vars

	private UnitAI _ai;
	private Follower _follower;
	private Unit _unit;
	private Location _destination;

	#endregion

	#region Public Vars

	public Unit MyUnit { get { return _unit; } set { _unit = value; } }
	public Location Destination { get { return _destination; } set { _destination = value; } }
	public Vector3 Position { get { return _unit.Position; } }
	public Vector3 NextPosition { get { return (_follower == null || _follower.MyPath == null) ? Position : _follower.MyPath.NextPoint(); } }
    public FollowerPath.FollowerNode[] Nodes { get { return _follower.MyPath.Nodes; } }
    public float FollowerSpeed { set { _follower.speed = value; } }
	/// <summary>
	/// Degrees from atan2 of the offset to the next point; a next point straight along +z gives
	/// atan2(0, -1) = 180.
	/// </summary>
	public float MoveAngle { get { return CalculateXZAngle(Position, NextPosition); } }
	public int FollowerMask { get { return _follower.Mask; } set { _follower.Mask = value; } }

    private float CalculateXZAngle(Vector3 from, Vector3 to)
	{
        return Mathf.Atan2(from.x - to.x, from.z - to.z) * 180 / Mathf.PI;
    }
	#endregion

	#region Unity Methods

	private void Awake()
	{
		// Created in Awake so that FollowerSpeed, set by UnitController right after Instantiate,
		// finds the follower.
		_follower = new Follower(transform, -1);
	}

	private void Start()
	{
		SetupDriverAI();
		RegisterEventHandlers();

		// Start relies on MyUnit already being set; a unit with no target heads back to its
		// station.
		if (_unit.ActiveTarget == null)
			_unit.SetTarget(_unit.MyStation);

		SetDestination(_unit.ActiveTarget);
	}

	private void OnDestroy()
	{
		UnregisterEventHandlers();
	}
	#endregion

	#region EventHandlers
	private void RegisterEventHandlers()
	{
		Ticker.OnTick			+= HandleOnTick;
	}

	private void UnregisterEventHandlers()
	{
		Ticker.OnTick			-= HandleOnTick;
	}
	#endregion

	#region General Methods

	private void SetupDriverAI()
	{
		_ai = new UnitAI(_unit, this);
	}

	private void HandleOnTick()
	{
		if (Timer.Paused) return;

		_ai.Act();
		// Fuel is used only on ticks when the unit is not at its target.
		if (IsAtTarget())
		{
			if (!_unit.ActiveTarget.ActTargetDelegateAction(_unit))
				_unit.ActiveTarget.EndTargetDelegateAction(_unit);
		}
		else
			_unit.UseFuel();
	}

	public void SetDestination(Location destination)
	{
		if (destination == _destination || destination == null) return;

		_destination = destination;
		SetDestination(destination.Position);
	}

	public void SetDestination(Vector3 position)
	{
		if (_unit is Helicopter)
			_follower.SetStraightDestination (position);
		else
			_follower.SetDestination(position);

		_unit.MyPath = _follower.MyPath;
	}

	public bool IsAtTarget()
	{
		// Arrival needs the destination to match the active target as well as a completed path.
		bool state = (_destination != null && _unit.ActiveTarget != null && _unit.ActiveTarget == _destination);
		bool path = _follower.MyPath != null && _follower.MyPath.Completed;
		return state && path;
	}

	private void Update()
	{
		transform.localRotation = Quaternion.Euler(0f, MoveAngle, 0f);
		if (Timer.Paused) return;
        _follower.Move();
        _unit.Position = transform.position;
	}
	#endregion
}
