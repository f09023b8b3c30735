/*
 * Shows a help overlay that pauses the Timer while it is open. It subscribes to
 * HelpButton.ButtonPressed in Awake and deactivates itself in Start, so that subscription, kept
 * until OnDestroy, is what reopens it.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour
{
    public static bool IsOpen = false;
    public UIButton closeButton;

    private void Awake()
    {
        HelpButton.ButtonPressed += HelpButton_ButtonPressed;
        EventDelegate.Add(closeButton.onClick, OnCloseButtonClicked);
    }

    private void OnDestroy()
    {
        HelpButton.ButtonPressed -= HelpButton_ButtonPressed;
        EventDelegate.Remove(closeButton.onClick, OnCloseButtonClicked);
    }

    private void Start()
    {
        Close();
    }

    private void Update()
    {
        // Update runs only while the object is active, so Escape closes the screen only when it is
        // open.
        if (Input.GetKeyDown(KeyCode.Escape))
            Close();
    }

    private void HelpButton_ButtonPressed()
    {
        Open();
    }

    private void OnCloseButtonClicked()
    {
        Close();
    }

    private void Open()
    {
        IsOpen = true;
        gameObject.SetActive(IsOpen);
        Timer.Pause();
    }

    private void Close()
    {
        IsOpen = false;
        gameObject.SetActive(false);
        // Every close resumes the Timer, including the close in Start.
        Timer.Resume();
    }
}
