/*
 * Singleton that spawns and recalls unit GameObjects. At scene start it respawns units that were
 * away from their station. CreateUnit deploys a unit near its station with a log entry and
 * dispatch sound, and ReturnUnit recalls a unit and destroys its object.
 */
using UnityEngine;

public class UnitController : MonoSingleton<UnitController>
{
	protected override void Awake()
	{
		base.Awake();
		RegisterEventHandlers();
	}

	protected override void Start()
	{
		DontDestroy = false;
		base.Start();
		CreateObjects();
	}

	protected override void OnDestroy()
	{
		UnregisterEventHandlers();
		base.OnDestroy();
	}

	private void RegisterEventHandlers()
	{
	}

	private void UnregisterEventHandlers()
	{
	}

	private void CreateObjects()
	{
		if (Region.Current == null) return;

		foreach (var district in Region.Current.Districts)
		{
			foreach (var station in district.Stations)
			{
				foreach (var unit in station.Units)
				{
					if(unit.CurrentState != Unit.State.OnStation)
						CreateUnit(unit, unit.Position);
				}
			}
		}
	}
	
	public void CreateUnit(Unit unit)
	{
        var parentPosition = unit.MyStation.Position;
        // Picks a random point near the station and snaps it to the NavMesh within 10 units; if
        // that fails, the unit starts at the station position itself.
        var randomCirclePos = Toolkit.GetRandomPositionInCircle(parentPosition, 5, 1);

        NavMeshHit hit;
        if (NavMesh.SamplePosition(randomCirclePos, out hit, 10, -1))
            parentPosition = hit.position;

	    string logText = Language.Get("LOG_EVENT_UNIT_DEPLOYED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
	    EventLog.CreateEvent(string.Format(logText, unit.Name), Color.green, 5f);
		MonoSingleton<MusicManager>.Instance.PlayUISound(unit.DispatchSound);
        CreateUnit(unit, parentPosition);
	}

	public void CreateUnit(Unit unit, Vector3 position)
	{
		unit.Deploy();

		var obj = Instantiate(Resources.Load(unit.PrefabPath)) as GameObject;
		var behaviour = obj.GetComponent<UnitBehaviour>();
		if (behaviour == null)
			behaviour = obj.AddComponent<UnitBehaviour>();
		behaviour.FollowerSpeed = unit.Speed;

		obj.transform.parent = transform;
		// Positions are local to this controller's transform, since the object is parented to it
		// first.
		obj.transform.localPosition = position;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		// Setup MyUnit object
		behaviour.MyUnit = unit;
		// The two-way link lets RegionController and ReturnUnit reach the behaviour's GameObject
		// through the unit when destroying it.
		unit.MyBehaviour = behaviour;

		AObject.Create(unit);
	}

	public void ReturnUnit(Unit unit)
	{
	    string returnedUnitText = Language.Get("LOG_EVENT_UNIT_RETURNED", LocalizationSheets.Get(LocalizationSheets.Sheet.Map));
	    EventLog.CreateEvent(string.Format(returnedUnitText, unit.Name), Color.green, 5f);
		unit.Return();
		Destroy(unit.MyBehaviour.gameObject);
		AObject.Remove(unit);
	}
}
