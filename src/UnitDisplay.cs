/*
 * Each frame shows unassigned units over total units; for example, "3/8" means three of eight
 * units are in the Unassigned state.
 */
using UnityEngine;

public class UnitDisplay : MonoBehaviour {
	private UILabel _value;

	private void Awake() {
		_value = transform.FindComponent<UILabel>("Value");
	}

	private void Update() {
		SetTextByState();
	}

	private void SetTextByState() {
		var unassigned = Unit.GetUnitsInState<Unit>(Unit.State.Unassigned).Length;
		var total = Unit.GetUnits<Unit>().Length;
		_value.text = unassigned + "/" + total;
	}
}
