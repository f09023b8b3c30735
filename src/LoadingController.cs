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

    /// <summary>
    /// Restores the slot's game and goes to the menu with it; the load menu is closed first, as
    /// the scene change would leave it flagged open.
    /// </summary>
    public static void LoadSave(int slot)
    {
        SaveGameSystem.GUI.LoadMenu.Close();
        SaveGameSystem.SaveSystem.LoadGameFromSlot(slot);
        GameManager.Instance.ForceGameState(GameManager.State.Menu);
        LoadScene(Scene.Menu, true);
    }

    public static void LoadMissionScene(DalneRia.Mission.Scenery scenery, bool showLoadingScreen)
    {
        LoadScene("Mission_" + scenery, showLoadingScreen);
    }
}
