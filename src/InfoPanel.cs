using UnityEngine;

public class InfoPanel : MonoBehaviour
{
    private UIPanel _panel;

    private void Awake()
    {
        _panel = GetComponent<UIPanel>();
        MenuManager.StateChanged += OnStateChanged;
    }

    private void OnDestroy()
    {
        MenuManager.StateChanged -= OnStateChanged;
    }

    private void OnStateChanged(MenuManager.State next)
    {
        // The panel is hidden, rather than deactivated, when no menu is open.
        _panel.alpha = next == MenuManager.State.None ? 0f : 1f;
    }
}
