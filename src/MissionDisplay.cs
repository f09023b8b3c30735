/*
 * Each frame writes the number of missions returned by Mission.GetMissions into the Value label,
 * or 0 when that call returns null.
 */
using UnityEngine;

public class MissionDisplay : MonoBehaviour {
	private UILabel _value;

	private void Awake() {
		_value = transform.FindComponent<UILabel>("Value");
	}

	private void Update() {
		SetTextByState();
	}

	private void SetTextByState() {
		var missions = Mission.GetMissions();
		var amount = (missions == null) ? "0" : missions.Length.ToString();
		_value.text = amount;
	}
}
