/*
 * Spawns a BuildingItem button under this object whenever CreateBuildingItem is called. The static
 * event reaches each live instance, which loads the prefab from Resources, resets its local
 * position and scale, and hands it the building and its world transform.
 */
using System;
using UnityEngine;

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
        GameObject go = Instantiate(Resources.Load("Prefabs/GUI/Menu/BuildingItem")) as GameObject;
		
		go.transform.parent        = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale    = Vector3.one;
		
		BuildingItem item = go.GetComponent<BuildingItem>();
		
		item.SetButton(building, bTransform);
	}
	
	public static void CreateBuildingItem(Building building, Transform bTransform)
	{
		// Needs at least one subscribed BuildingItems instance when called; each subscriber
		// creates its own item.
		BuildingItemCreated(building, bTransform);
	}
}
