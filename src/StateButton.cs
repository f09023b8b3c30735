/*
 * Sets GameManager's game state to the state chosen in the inspector when the button on this
 * object is clicked, and removes the handler on destroy.
 */
using UnityEngine;

public class StateButton : MonoBehaviour {
    public GameManager.State state;

    private UIButton _button;

    private void Awake() {
        _button = GetComponent<UIButton>();
        EventDelegate.Add(_button.onClick, OnButtonClick);
    }

    private void OnDestroy() {
        EventDelegate.Remove(_button.onClick, OnButtonClick);
    }

    private void OnButtonClick() {
        GameManager.Instance.GameState = state;
    }
}
