using UnityEngine;

/// <summary>
/// Ends the game, keeping the settings first.
/// </summary>
public static class ApplicationManager
{
    public static void Quit()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }
}
