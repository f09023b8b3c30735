using UnityEngine;

/// <summary>
/// Loads the game's scenes by name. The flag asks for the loading screen; the scenes load at the
/// end of the frame either way.
/// </summary>
public static class LoadingController
{
    public enum Scene
    {
        Menu
    }

    private static readonly string[] SceneNames = new string[] { "HQ_Menu" };

    public static void LoadScene(Scene scene, bool showLoadingScreen)
    {
        LoadScene(SceneNames[(int)scene], showLoadingScreen);
    }

    public static void LoadScene(string sceneName, bool showLoadingScreen)
    {
        Application.LoadLevel(sceneName);
    }

    public static void LoadMissionScene(DalneRia.Mission.Scenery scenery, bool showLoadingScreen)
    {
        LoadScene("Mission_" + scenery, showLoadingScreen);
    }
}
