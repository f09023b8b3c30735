/*
 * Turns button clicks and the Q/E keys into static ZoomPressed and RotatePressed events that carry
 * a MapCamera direction, and mirrors the Info toggle into Region.ShowInfo. A press fires only if
 * something has subscribed to the matching event; otherwise it is dropped. The panel deactivates
 * itself outside the Region game state and when a month ends.
 */
using UnityEngine;

public class MapControls : MonoBehaviour {
	/// <summary>
	/// These events are static, so a listener gets presses from whichever MapControls instance
	/// raises them.
	/// </summary>
	public static event System.Action<MapCamera.Direction> ZoomPressed;
	public static event System.Action<MapCamera.Direction> RotatePressed;

	private UIButton _plus;
	private UIButton _minus;
	private UIButton _left;
	private UIButton _right;
	private UIToggle _info;

	private void Awake() {
		_plus = transform.FindComponent<UIButton>("Plus");
		_minus = transform.FindComponent<UIButton>("Minus");
		_left = transform.FindComponent<UIButton>("Left");
		_right = transform.FindComponent<UIButton>("Right");
		_info = transform.FindComponent<UIToggle>("Info");
		RegisterEventHandlers();
		RegionController.MonthEnded += RegionController_MonthEnded;
	}

	private void OnDestroy() {
		UnregisterEventHandlers();
		RegionController.MonthEnded -= RegionController_MonthEnded;
	}

	private void Start() {
		// Outside the Region state the controls are hidden right away, but the toggle below is
		// still seeded.
		if (GameManager.Instance.GameState != GameManager.State.Region) {
			gameObject.SetActive(false);
		}
		// The toggle is seeded from the stored Region.ShowInfo only when a region is loaded.
		if (Region.Current != null) {
			_info.value = Region.ShowInfo;
		}
	}

	private void RegionController_MonthEnded(RegionController.MonthEndInfo info) {
		gameObject.SetActive(false);
	}

	private void Update() {
		// E rotates right and Q rotates left, once per key press, just as the on-screen arrows do.
		if (Input.GetKeyDown(KeyCode.E)) {
			RotateRight();
		}
		if (Input.GetKeyDown(KeyCode.Q)) {
			RotateLeft();
		}
	}

	private void RegisterEventHandlers() {
		EventDelegate.Add(_plus.onClick, ZoomIn);
		EventDelegate.Add(_minus.onClick, ZoomOut);
		EventDelegate.Add(_left.onClick, RotateLeft);
		EventDelegate.Add(_right.onClick, RotateRight);
		EventDelegate.Add(_info.onChange, ToggleInfo);
	}

	private void UnregisterEventHandlers() {
		EventDelegate.Remove(_plus.onClick, ZoomIn);
		EventDelegate.Remove(_minus.onClick, ZoomOut);
		EventDelegate.Remove(_left.onClick, RotateLeft);
		EventDelegate.Remove(_right.onClick, RotateRight);
		EventDelegate.Remove(_info.onChange, ToggleInfo);
	}

	private void ZoomIn() {
		// The null check skips raising the event when nothing is subscribed, since invoking a null
		// delegate throws.
		if (ZoomPressed != null) {
			ZoomPressed(MapCamera.Direction.In);
		}
	}

	private void ZoomOut() {
		if (ZoomPressed != null) {
			ZoomPressed(MapCamera.Direction.Out);
		}
	}

	private void RotateLeft() {
		if (RotatePressed != null) {
			RotatePressed(MapCamera.Direction.Left);
		}
	}

	private void RotateRight() {
		if (RotatePressed != null) {
			RotatePressed(MapCamera.Direction.Right);
		}
	}

	private void ToggleInfo() {
		// The Info toggle is written straight into the static Region setting on every change.
		Region.ShowInfo = _info.value;
	}
}
