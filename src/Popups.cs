/*
 * Shows one building popup per holder. CreatePopup broadcasts a building, and every Popups
 * instance replaces its current popup with a fresh prefab instance set up for that building.
 */
using UnityEngine;
using System;

public class Popups : MonoBehaviour
{
	public static event Action<Building> PopupCreated;

	public GameObject popupPrefab;
	
	GameObject _popupGo;
	
	void Awake()
	{
		PopupCreated += OnPopupCreated;
	}
	
	void OnDestroy()
	{
		PopupCreated -= OnPopupCreated;
	}
	
	void OnPopupCreated(Building building)
	{
		if(popupPrefab == null)
			return;
		
		// The previous popup is destroyed first, so at most one of them stays under this holder.
		if(_popupGo != null)
			Destroy(_popupGo);
		
		_popupGo = Instantiate(popupPrefab) as GameObject;
		
		_popupGo.transform.parent = transform;
		
		_popupGo.transform.localPosition = Vector3.zero;
		_popupGo.transform.localScale = Vector3.one;
		
		BuildingPopup popup = _popupGo.GetComponent<BuildingPopup>();
		popup.SetPopup(building);
	}
	
	public static void CreatePopup(Building building)
	{
		if(PopupCreated != null)
			PopupCreated(building);
	}
}
