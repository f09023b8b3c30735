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
        // The panel is hidden, rather than deactivated, in the main menu, before any game.
        _panel.alpha = next == MenuManager.State.Main ? 0f : 1f;
    }
}
