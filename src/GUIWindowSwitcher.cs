/*
 * Tab controller that pairs each button with the window at the same index. Clicking a button shows
 * its window, hides the previous one and disables the active tab's button. The two arrays must be
 * the same length; a mismatch is only logged.
 */
using System;
using UnityEngine;

public class GUIWindowSwitcher : MonoBehaviour {
    public event Action<GUIWindow> WindowChanged;

    private int _currentWindowNumber;

    public int initialWindow;
    public GameObject[] buttonObjects;
    public GUIWindow[] windowObjects;
    
	private void Awake () {
        if (buttonObjects.Length != windowObjects.Length) {
            Debug.LogError("Mismatch between number of windows and number of buttons in " + gameObject.name);
        }

        foreach (var window in windowObjects) {
            window.Hide();
        }
        // Awake hides every window and then shows the initial one, so the switch in Start begins
        // from a known state.
        windowObjects[initialWindow].Show();
	}


    private void Start () {
        RegisterEventHandlers();

        // Setting -1 makes the first switch always run, and SwitchToWindow then treats window 0 as
        // current; with initialWindow 2 it hides window 0 and shows window 2, and with 0 it hides
        // and then reshows window 0.
        _currentWindowNumber = -1;
        SwitchToWindow(initialWindow);
	}

    private void RegisterEventHandlers () {
        foreach (var button in buttonObjects) {
            UIEventListener.Get(button).onClick += ButtonClicked;
        }
    }

    private void UnregisterEventHandlers () { //not used for anything yet.
        foreach (var button in buttonObjects) {
            UIEventListener.Get(button).onClick -= ButtonClicked;
        }
    }

    public void SwitchToWindow (int windowNumber) {
        if (windowNumber == _currentWindowNumber)
            return;
            
        if (_currentWindowNumber < 0)
            _currentWindowNumber = 0;

        windowObjects[_currentWindowNumber].Hide();
        UIImageButton button = buttonObjects[_currentWindowNumber].GetComponent<UIImageButton>();
        if (button != null)
            button.isEnabled = true;
        
        
        windowObjects[windowNumber].Show();
        button = buttonObjects[windowNumber].GetComponent<UIImageButton>();
        if (button != null)
            button.isEnabled = false;
        
        _currentWindowNumber = windowNumber;

        if (WindowChanged != null)
            WindowChanged(windowObjects[windowNumber]);
    }

    public int FindTabForButton (GameObject button) {
        for (int i = 0; i < buttonObjects.Length; ++i) {
            if (buttonObjects[i] == button) {
                return i;
            }
        }
        Debug.LogError("No window found for button " + button.name);
        // A button that is not found falls back to tab 0.
        return 0;
    }

    private void ButtonClicked (GameObject go) {
        SwitchToWindow(FindTabForButton(go));
    }
    
}
