using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene authoring data of one district, on the game object of a region graph vertex beside the
/// district's Polygon. RegionGraph builds the District from it.
/// </summary>
public class EditorDistrict : MonoBehaviour
{
	/// <summary>
	/// Region reputation needed before the district can be captured.
	/// </summary>
	public int requiredReputation;

	/// <summary>
	/// How often each call-out type appears here, indexed by Region.MissionType.
	/// </summary>
	public int[] weights = { 1, 1, 1, 1 };

	public List<EditorStation> stations = new List<EditorStation>();
}
