/*
 * Hides this object when RegionController reports the month has ended; the subscription lasts from
 * Awake to OnDestroy.
 */
using UnityEngine;

public class InfoControl : MonoBehaviour {
	private void Awake() {
		RegionController.MonthEnded += RegionController_MonthEnded;
	}

	private void OnDestroy() {
		RegionController.MonthEnded -= RegionController_MonthEnded;
	}

	private void RegionController_MonthEnded(RegionController.MonthEndInfo info) {
		gameObject.SetActive(false);
	}
}
