// The engine host's part: the scene table (scene name -> the root views under src/Resources that
// make it, the serial scene first; "View>Root/Child" puts a view under an object of one listed
// before it), then the player runs the typed commands.
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
    public static readonly List<KeyValuePair<string, string[]>> Scenes = new List<KeyValuePair<string, string[]>>
    {
        new KeyValuePair<string, string[]>("Serial", new string[] { "Scenes/Serial" }),
        new KeyValuePair<string, string[]>("Intro", new string[] { "Scenes/Intro" }),
        new KeyValuePair<string, string[]>("HQ_Menu", new string[] { "Prefabs/Managers/GameManager", "Prefabs/Managers/MusicManager", "Scenes/HQ_Menu", "Prefabs/GUI/PromptHolder", "Prefabs/GUI/OptionsMenu>HQ_Menu/UI", "Prefabs/GUI/HelpScreen", "Prefabs/GUI/DebugActions" }),
        new KeyValuePair<string, string[]>("Mission_Countryside", new string[] { "Scenes/Mission", "Scenes/Mission_Countryside", "Prefabs/GUI/PromptHolder" }),
        new KeyValuePair<string, string[]>("Mission_City", new string[] { "Scenes/Mission", "Scenes/Mission_City", "Prefabs/GUI/PromptHolder" }),
        // The help screen resumes the clock as it starts closed: listed first, it starts before
        // the region pauses the month's start.
        new KeyValuePair<string, string[]>("Region1", new string[] { "Prefabs/GUI/HelpScreen", "Scenes/Region", "Scenes/Region1", "Prefabs/GUI/StationPanel", "Prefabs/GUI/PromptHolder", "Prefabs/GUI/OptionsMenu>Region/UI", "Prefabs/GUI/TooltipManager", "Prefabs/GUI/DebugActions" }),
        new KeyValuePair<string, string[]>("Region2", new string[] { "Prefabs/GUI/HelpScreen", "Scenes/Region", "Scenes/Region2", "Prefabs/GUI/StationPanel", "Prefabs/GUI/PromptHolder", "Prefabs/GUI/OptionsMenu>Region/UI", "Prefabs/GUI/TooltipManager", "Prefabs/GUI/DebugActions" }),
        new KeyValuePair<string, string[]>("Region3", new string[] { "Prefabs/GUI/HelpScreen", "Scenes/Region", "Scenes/Region3", "Prefabs/GUI/StationPanel", "Prefabs/GUI/PromptHolder", "Prefabs/GUI/OptionsMenu>Region/UI", "Prefabs/GUI/TooltipManager", "Prefabs/GUI/DebugActions" }),
        new KeyValuePair<string, string[]>("Region4", new string[] { "Prefabs/GUI/HelpScreen", "Scenes/Region", "Scenes/Region4", "Prefabs/GUI/StationPanel", "Prefabs/GUI/PromptHolder", "Prefabs/GUI/OptionsMenu>Region/UI", "Prefabs/GUI/TooltipManager", "Prefabs/GUI/DebugActions" }),
        new KeyValuePair<string, string[]>("BreakdownGeneratorTester", new string[] { "Scenes/BreakdownGeneratorTester" }),
    };
}

public static class Program
{
    public static int Main(string[] args)
    {
        return Player.Run(args, SceneTable.Scenes);
    }
}
