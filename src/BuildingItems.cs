using System;
using UnityEngine;

/// <summary>
/// Hub that spawns a BuildingItem under this container whenever a building registers itself.
/// </summary>
public class BuildingItems : MonoBehaviour
{
	public GameObject buildingItemPrefab;
	
	public static event Action<Building, Transform> BuildingItemCreated;
	
	private void Awake()
	{
		BuildingItemCreated += OnBuildingItemCreated;
	}
	
	private void OnDestroy()
	{
		BuildingItemCreated -= OnBuildingItemCreated;
	}
	
	private void OnBuildingItemCreated(Building building, Transform bTransform)
	{
        GameObject prefab = Instantiate(Resources.Load("Prefabs/GUI/Menu/BuildingItem")) as GameObject;
		
		prefab.transform.parent        = transform;
		prefab.transform.localPosition = Vector3.zero;
		prefab.transform.localScale    = Vector3.one;
		
		BuildingItem item = prefab.GetComponent<BuildingItem>();
		
		item.SetButton(building, bTransform);
	}
	
	/// <summary>
	/// Throws if no BuildingItems instance is subscribed, since the event is raised without a null
	/// check.
	/// </summary>
	public static void CreateBuildingItem(Building building, Transform bTransform)
	{
		BuildingItemCreated(building, bTransform);
	}
}
