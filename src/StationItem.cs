/*
 * The station widget shows the station's unit count over its slot count in a Status label. The
 * label is refreshed on SetItem and whenever the station's value changes. Enable swaps the icon
 * between the station's normal and disabled sprites and shows or hides every child.
 */
using UnityEngine;

public class StationItem : ObjectItem {
	private Station _station;

	protected UISprite _icon;
	protected UILabel _status;

	protected override void Awake() {
		base.Awake();
		FindComponents();
		CheckComponents();
	}

	private void FindComponents() {
		_icon = transform.GetComponent<UISprite>();
		_status = transform.FindComponent<UILabel>("Status");
	}

	private void CheckComponents() {
		if (!Toolkit.AreAllAttributesNotNull(_icon)) {
			Debug.LogError(GetType().Name + " is missing components, check prefab");
		}
	}

	public override void SetItem(AObject aObject) {
		// _station must be set before base.SetItem runs, because that call reaches Enable, which
		// reads _station.
		_station = aObject as Station;
		UpdateStatus();
		base.SetItem(aObject, aObject.MyDistrict);
	}

	protected override void OnValueChanged() {
		UpdateStatus();
	}

	private void UpdateStatus() {
		if (_status != null) {
			// Example: 2 units in a station with 4 slots shows "2/4".
			var used = _station.Units.Length;
			var total = _station.Slots;
			_status.text = used + "/" + total;
		}
	}

	protected override void Enable(bool state) {
		_icon.spriteName = state ? _station.StationIconSpriteName : _station.StationDisabledIconSpriteName;

		// Hiding the children leaves only the icon sprite on this object visible while the station
		// is disabled.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(state);
		}
	}
}
