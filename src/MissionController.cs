using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings the region's call-outs: while the month allows new ones, one appears every few ticks,
/// of a type drawn by the region's mission weights, in a controlled district drawn by the
/// districts' weights for that type. Every open call-out is ticked here.
/// </summary>
public class MissionController : MonoSingleton<MissionController>
{
	/// <summary>
	/// Ticks between two call-outs, drawn from this range (both ends included).
	/// </summary>
	public int minSpawnTicks = 5;
	public int maxSpawnTicks = 15;

	/// <summary>
	/// Starts at 0, so the first call-out comes with the first tick of the month.
	/// </summary>
	private int _ticksToNextMission;

	protected override void Awake()
	{
		base.Awake();
		Ticker.OnTick += HandleTick;
	}

	protected override void Start()
	{
		DontDestroy = false;
		base.Start();
	}

	protected override void OnDestroy()
	{
		Ticker.OnTick -= HandleTick;
		base.OnDestroy();
	}

	private void HandleTick()
	{
		if (Timer.Paused) return;

		// A copy, because a call-out that fails on its tick leaves the list.
		foreach (Mission mission in Region.Current.Missions.ToArray())
		{
			mission.OnTick();
		}

		if (!MonoSingleton<RegionController>.Instance.MissionsAllowed) return;

		_ticksToNextMission--;
		if (_ticksToNextMission > 0) return;

		_ticksToNextMission = UnityEngine.Random.Range(minSpawnTicks, maxSpawnTicks + 1);
		SpawnMission();
	}

	private void SpawnMission()
	{
		int type = PickWeighted(Region.Current.MissionWeights);
		if (type < 0) return;

		List<District> districts = new List<District>();
		List<int> weights = new List<int>();
		foreach (District district in Region.Current.Districts)
		{
			if (district.Controlled)
			{
				districts.Add(district);
				weights.Add(district.Weights[type]);
			}
		}

		int index = PickWeighted(weights.ToArray());
		if (index < 0) return;

		CreateMission(GetMissionPosition(districts[index]), districts[index], (Region.MissionType)type);
	}

	/// <summary>
	/// An index drawn with a chance in proportion to its weight; -1 when every weight is 0.
	/// </summary>
	private static int PickWeighted(int[] weights)
	{
		int total = 0;
		foreach (int weight in weights)
		{
			total += weight;
		}

		int roll = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < weights.Length; i++)
		{
			roll -= weights[i];
			if (roll < 0) return i;
		}
		return -1;
	}

	/// <summary>
	/// A point in the district, on the road network when one is near.
	/// </summary>
	private static Vector3 GetMissionPosition(District district)
	{
		Vector3 position = district.GetRandomPosition();

		NavMeshHit hit;
		if (NavMesh.SamplePosition(position, out hit, 10f, -1))
			position = hit.position;

		return position;
	}

	/// <summary>
	/// Puts a call-out of the type on the map: listed with its district and region, given a marker,
	/// announced by its sound and a toast of its description.
	/// </summary>
	public void CreateMission(Vector3 position, District district, Region.MissionType type)
	{
		Mission mission = null;
		switch (type)
		{
			case Region.MissionType.Breakdown:
				mission = new BreakdownMission(position, district);
				break;
			case Region.MissionType.Tow:
				mission = new TowMission(position, district);
				break;
			case Region.MissionType.Medical:
				mission = new MedicalMission(position, district);
				break;
			case Region.MissionType.Truck:
				mission = new TruckMission(position, district);
				break;
		}

		district.Missions.Add(mission);
		district.MyRegion.Missions.Add(mission);
		AObject.Create(mission);
		MonoSingleton<MusicManager>.Instance.PlayUISound(mission.CreatedSound);
		ToastDisplay.CreateToast(Language.Get(mission.DescriptionKey, LocalizationSheets.Get(LocalizationTools.MissionDescriptionsSheet)), 3f, Toast.ToastType.Mission);
	}

	/// <summary>
	/// A call-out of the type in a random controlled district, whatever the month and the weights.
	/// </summary>
	public void CreateDebugMission(Region.MissionType type)
	{
		District[] districts = Array.FindAll(Region.Current.Districts, district => district.Controlled);
		District chosen = districts[UnityEngine.Random.Range(0, districts.Length)];
		CreateMission(GetMissionPosition(chosen), chosen, type);
	}
}
