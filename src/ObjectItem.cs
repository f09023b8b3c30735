/*
 * The base widget for world objects. It shows an Info child while Region.ShowInfo is on and
 * enables the item from the object's Enabled flag. SetItem(aObject, district) subscribes to the
 * object's ValueChanged and the district's Captured only when a district is given, while the
 * region's info toggle is always followed. Subclasses override OnValueChanged to redraw, a capture
 * re-applies Enable, and OnDestroy unsubscribes through UnsetItem.
 */
using UnityEngine;

public class ObjectItem : FloatingItem {
	private District _district;

	protected Transform _infoParent;

	protected override void Awake() {
		base.Awake();
		FindComponents();
		CheckComponents();
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		UnsetItem();
	}

	private void FindComponents() {
		_infoParent = transform.FindByName("Info");
	}

	private void CheckComponents() {
		// A prefab without an Info child only logs an error here; ShowInfo will then fail when it
		// touches _infoParent.
		if (!Toolkit.AreAllAttributesNotNull(_infoParent)) {
			Debug.LogError(GetType().Name + " is missing components, check prefab");
		}
	}

	private void RegisterEventHandlers() {
		if (_district != null) {
			_aObject.ValueChanged += OnValueChanged;
			_district.Captured += OnDistrictCaptured;
		}
		Region.InfoStateChanged += OnInfoStateChanged;
	}

	private void UnregisterEventHandlers() {
		if (_district != null) {
			_aObject.ValueChanged -= OnValueChanged;
			_district.Captured -= OnDistrictCaptured;
		}
		Region.InfoStateChanged -= OnInfoStateChanged;
	}

	public virtual void SetItem(AObject aObject, District district) {
		_district = district;
		// Info visibility and the enabled state are applied before subscribing, so the widget is
		// correct before the first event arrives.
		ShowInfo(Region.ShowInfo);
		Enable(aObject.Enabled);
		base.SetItem(aObject);
		RegisterEventHandlers();
	}

	public override void UnsetItem() {
		UnregisterEventHandlers();
	}

	protected void ShowInfo(bool show) {
		_infoParent.gameObject.SetActive(show);
	}

	protected virtual void OnInfoStateChanged(bool state) {
		ShowInfo(state);
	}

	protected virtual void OnValueChanged() {
	}

	protected virtual void OnDistrictCaptured() {
		Enable(_aObject.Enabled);
	}
}
