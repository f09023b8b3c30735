/*
 * Finds the child label named Value in Awake and logs an error if it is missing. Every frame it
 * writes the total reputation into that label.
 */
using UnityEngine;

public class ReputationDisplay : MonoBehaviour {
    private UILabel _value;

    private void Awake() {
        FindComponents();
        CheckComponents();
    }

    private void Update() {
        SetReputationText();
    }

    private void FindComponents() {
        _value = transform.FindComponent<UILabel>("Value");
    }

    private void CheckComponents() {
        if (!Toolkit.AreAllAttributesNotNull(_value)) {
            Debug.LogError(GetType().Name + " is missing components, check object");
        }
    }

    private void SetReputationText() {
        // F0 rounds to no decimals, so 12.6 shows as 13.
        _value.text = Reputation.GetTotalReputation().ToString("F0");
    }
}
