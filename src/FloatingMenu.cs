/*
 * A two-button popup for a selected unit. SetMenu stores the unit and the world point. Patrol
 * issues a Patrol order, Move issues a waypoint with Shift/Ctrl as the command flag, and either
 * click destroys the menu. A screen click on any other object also destroys it, and each
 * LateUpdate keeps it on screen over the stored point.
 */
using UnityEngine;

public class FloatingMenu : MonoBehaviour {
	private UIButton _patrol;
	private UIButton _move;

	private Unit _unit;
	private Vector3 _position;

	private void Awake() {
		_patrol = transform.FindComponent<UIButton>("PatrolButton");
		_move = transform.FindComponent<UIButton>("MoveButton");
		RegisterEventHandlers();
	}

	private void OnDestroy() {
		UnregisterEventHandlers();
	}

	private void RegisterEventHandlers() {
		RegionController.ScreenClick += OnScreenClick;
		EventDelegate.Add(_patrol.onClick, OnPatrolClick);
		EventDelegate.Add(_move.onClick, OnMoveClick);
	}

	private void UnregisterEventHandlers() {
		RegionController.ScreenClick -= OnScreenClick;
		EventDelegate.Remove(_patrol.onClick, OnPatrolClick);
		EventDelegate.Remove(_move.onClick, OnMoveClick);
	}

	public void SetMenu(Unit unit, Vector3 position) {
		_unit = unit;
		_position = position;
	}

	private void OnPatrolClick() {
		_unit.Command(new Patrol(_position, _unit.MyDistrict), false);
		Destroy(gameObject);
	}

	private void OnMoveClick() {
		var command = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.LeftControl);
		_unit.Command(new WayPoint(_position, _unit.MyDistrict), command);
		Destroy(gameObject);
	}

	private void OnScreenClick(GameObject go) {
		// A click on the menu's own root object leaves it open; a click on anything else closes
		// it.
		if (gameObject != go) {
			Destroy(gameObject);
		}
	}

	private void LateUpdate() {
		// The world point is projected through the main camera into viewport space, then back out
		// through the UI camera, with z flattened to 0 so the menu lies on the UI plane.
		var pos = Camera.main.WorldToViewportPoint(_position);
		pos = UICamera.mainCamera.ViewportToWorldPoint(pos);
		pos.z = 0;
		transform.position = pos;
		pos = transform.localPosition;
		transform.localPosition = pos;
	}
}
