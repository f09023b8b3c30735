using System;
using System.Collections.Generic;
using UnityEngine;
using SaveGameSystem;

/// <summary>
/// A district of a region map: an outline, its stations and open call-outs. Only a controlled
/// district is enabled; the region captures districts one at a time as its reputation grows.
/// </summary>
[SaveInstanceFields(Visibilities.All)]
public class District : AObject
{
	[field: ExcludeFromSave]
	public event Action Captured;

	private Region _region;
	private int _id;
	private int _requiredReputation;
	private Vector3[] _points;
	private int[] _weights;
	private bool _controlled;
	private List<Station> _stations = new List<Station>();
	private District[] _neighbours;
	private List<Mission> _missions = new List<Mission>();

	[ExcludeFromSave]
	private Station _selectedStation;

	/// <summary>
	/// The outline points are local to the district's transform and kept in world space; the
	/// district sits at their centre. Weights are its call-out weights by Region.MissionType.
	/// </summary>
	public District(Region region, int id, int requiredReputation, int vertexId, Vector3[] points, Transform transform, int[] weights) : base(typeof(District).ToString())
	{
		_region = region;
		_id = id;
		_requiredReputation = requiredReputation;
		_weights = weights;

		_points = new Vector3[points.Length];
		Vector3 centre = Vector3.zero;
		for (int i = 0; i < points.Length; i++)
		{
			_points[i] = transform.TransformPoint(points[i]);
			centre += _points[i];
		}
		_position = centre / points.Length;
	}

	/// <summary>
	/// Used when restoring from a save.
	/// </summary>
	private District()
	{
	}

	public override string Name
	{
		get
		{
			return LocalizationTools.GetDistrictName(_region.NameKey, _id);
		}
	}

	public override string ItemPrefabPath
	{
		get
		{
			return "Prefabs/DistrictItem";
		}
	}

	public override bool Enabled
	{
		get
		{
			return Controlled;
		}
	}

	public bool Controlled
	{
		get
		{
			return _controlled;
		}
	}

	public Region MyRegion
	{
		get
		{
			return _region;
		}
	}

	public int RequiredReputation
	{
		get
		{
			return _requiredReputation;
		}
	}

	public int[] Weights
	{
		get
		{
			return _weights;
		}
	}

	public List<Station> Stations
	{
		get
		{
			return _stations;
		}
		set
		{
			_stations = value;
		}
	}

	public District[] Neighbours
	{
		get
		{
			return _neighbours;
		}
		set
		{
			_neighbours = value;
		}
	}

	public List<Mission> Missions
	{
		get
		{
			return _missions;
		}
	}

	public Station SelectedStation
	{
		get
		{
			return _selectedStation;
		}
		set
		{
			_selectedStation = value;
		}
	}

	public void Capture()
	{
		_controlled = true;

		if (Captured != null)
		{
			Captured();
		}
	}

	/// <summary>
	/// Takes a finished call-out off this district and off its region.
	/// </summary>
	public void RemoveMission(Mission mission)
	{
		_missions.Remove(mission);
		_region.Missions.Remove(mission);
	}

	/// <summary>
	/// Runs at every start of the region scene: stations and call-outs rebuilt from a save have no
	/// district, so they are linked to this one again.
	/// </summary>
	public void Restore()
	{
		foreach (Station station in _stations)
		{
			station.MyDistrict = this;
		}

		foreach (Mission mission in _missions)
		{
			mission.MyDistrict = this;
		}
	}

	/// <summary>
	/// A point inside the outline: on the way from the centre to a random point of a random edge.
	/// </summary>
	public Vector3 GetRandomPosition()
	{
		int edge = UnityEngine.Random.Range(0, _points.Length);
		Vector3 border = Vector3.Lerp(_points[edge], _points[(edge + 1) % _points.Length], UnityEngine.Random.value);
		return Vector3.Lerp(_position, border, UnityEngine.Random.value);
	}
}
