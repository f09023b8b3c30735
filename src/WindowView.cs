/*
 * Closes a window when its child button named CloseButton is clicked. The button is found in
 * Awake, and if it is missing only a log message is written. The click handler is added through
 * UIEventListener and removed on destroy. It deactivates this window's game object rather than
 * destroying it, so the window can be activated again.
 */
using UnityEngine;

public class WindowView : MonoBehaviour {
    private UIButton _close;

    private void Awake() {        
        FindComponents();
        CheckComponents();
        RegisterEventHandlers();
    }

    private void OnDestroy() {
        UnregisterEventHandlers();
    }

    private void FindComponents() {
        _close = transform.FindComponent<UIButton>("CloseButton");
    }
    private void CheckComponents() {
       if (!Toolkit.AreAllAttributesNotNull(_close)) {
            Debug.Log(GetType().Name + " is missing components, check object. ");
        }
    }
    
    private void RegisterEventHandlers() {
        UIEventListener.Get(_close.gameObject).onClick += ClosePressed;
    }
    
    private void UnregisterEventHandlers() {
        UIEventListener.Get(_close.gameObject).onClick -= ClosePressed;
    }

    private void ClosePressed(GameObject go) {        
        gameObject.SetActive(false);
    }
}
