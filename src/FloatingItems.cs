/*
 * Keeps the UI widgets for world objects and for the selected unit's right-click orders, all
 * parented under this object. Static events drive it. AObject.Created spawns a FloatingItem from
 * the object's prefab path and records it in a map keyed by the object, and AObject.Removed
 * destroys and unmaps it. RegionController.WorldClick either orders a move at once or opens the
 * patrol/move menu. Only the newest menu is tracked in _menu, and the next world click destroys
 * it. When a month ends, the whole object is deactivated.
 */
using UnityEngine;

public class FloatingItems : MonoBehaviour {
	private const string MenuPrefabPath = "Prefabs/FloatingMenu";
	private const string UnitIndicatorPrefabPath = "Prefabs/UnitIndicator";
	private FloatingMenu _menu;
	/// <summary>
	/// Maps each world object to its widget so that Removed can find the widget to destroy;
	/// Dictionary.Add throws if the same object is created again while it is still mapped.
	/// </summary>
	private System.Collections.Generic.Dictionary<AObject, FloatingItem> _items = new System.Collections.Generic.Dictionary<AObject, FloatingItem>();

	private void Awake() {
		RegisterEventHandlers();
		RegionController.MonthEnded += RegionController_MonthEnded;
		CreateUnitIndicator();
	}

	private void OnDestroy() {
		UnregisterEventHandlers();
		RegionController.MonthEnded -= RegionController_MonthEnded;
	}

	private void RegisterEventHandlers() {
		RegionController.WorldClick += CreateFloatingMenu;
		AObject.Created += CreateFloatingItem;
		AObject.Removed += RemoveFloatingItem;
	}

	private void UnregisterEventHandlers() {
		RegionController.WorldClick -= CreateFloatingMenu;
		AObject.Created -= CreateFloatingItem;
		AObject.Removed -= RemoveFloatingItem;
	}

	private void RegionController_MonthEnded(RegionController.MonthEndInfo info) {
		gameObject.SetActive(false);
	}

	public void CreateFloatingMenu(Vector3 position) {
		// The tracked menu is cleared first, even when no unit is selected and the method returns
		// early.
		DestroyFloatingMenu();

		var unit = RegionController.Instance.SelectedUnit;
		if (unit == null) {
			return;
		}

		// Orders are given only on the frame the right mouse button is released. With the
		// VehiclePatrol upgrade effect on, the player picks patrol or move from a menu; otherwise
		// a move is ordered at once, and holding Shift or Ctrl sets the second Command argument.
		if (Input.GetKeyUp(KeyCode.Mouse1)) {
			if (Upgrade.GetUpgradeStateEffect(Upgrade.Type.VehiclePatrol)) {
				CreateMenu(unit, position);
			}
			else {
				var command = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.LeftControl);
				unit.Command(new WayPoint(position, unit.MyDistrict), command);
			}
		}
	}

	private void CreateUnitIndicator() {
		var go = Instantiate(Resources.Load(UnitIndicatorPrefabPath)) as GameObject;
		if (go == null) {
			return;
		}

		// The widget is parented to this object with its local scale and position reset, so it
		// starts at this container's origin.
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
	}

	private void CreateMenu(Unit unit, Vector3 position) {
		var go = Instantiate(Resources.Load(MenuPrefabPath)) as GameObject;
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;

		// The menu prefab must carry a FloatingMenu; SetMenu hands it the unit and world point it
		// will act on.
		_menu = go.GetComponent<FloatingMenu>();
		_menu.SetMenu(unit, position);
	}

	private void CreateFloatingItem(AObject aObject) {
		var prefab = Resources.Load(aObject.ItemPrefabPath);
		// Objects whose prefab path loads nothing get no widget and are never added to the map.
		if (prefab == null) {
			return;
		}
		var go = Instantiate(prefab) as GameObject;
		if (go == null) {
			return;
		}

		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;

		var item = go.GetComponent<FloatingItem>();
		item.SetItem(aObject);

		_items.Add(aObject, item);
	}

	private void DestroyFloatingMenu() {
		if (_menu != null) {
			Destroy(_menu.gameObject);
		}
	}

	private void RemoveFloatingItem(AObject aObject) {
		// Removals for objects that never got a widget are ignored.
		if (!_items.ContainsKey(aObject)) {
			return;
		}
		
		Destroy(_items[aObject].gameObject);
		_items.Remove(aObject);
	}
}
