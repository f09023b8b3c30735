/*
 * Quits the application when the UIButton on the same object is clicked; the handler is added in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;

public class ExitApplicationButton : MonoBehaviour
{
    UIButton _exitButton;

    private void Awake()
    {
        _exitButton = GetComponent<UIButton>();
        EventDelegate.Add(_exitButton.onClick, OnExitButtonClick);
    }

    private void OnDestroy()
    {
        EventDelegate.Remove(_exitButton.onClick, OnExitButtonClick);
    }

    private void OnExitButtonClick()
    {
        Application.Quit();
    }
}
