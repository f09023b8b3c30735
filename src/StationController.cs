/*
 * Singleton that, at scene start, restores each district of the current region and places its
 * stations as world objects.
 */
using UnityEngine;

public class StationController : MonoSingleton<StationController>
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
		CreateStations();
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

	private void CreateStations()
	{
		if (Region.Current == null) return;

		foreach (var district in Region.Current.Districts)
		{
			district.Restore();

			foreach (var station in district.Stations)
				CreateStation(station);
		}
	}

    public void CreateStation(Station station)
    {
        NavMeshHit hit;
        // Snaps the station onto the NavMesh within 5 units, across all areas; if no point is
        // found, the stored position is kept.
        if (NavMesh.SamplePosition(station.Position, out hit, 5f, -1))
            station.Position = hit.position;

        AObject.Create(station);
    }
}
