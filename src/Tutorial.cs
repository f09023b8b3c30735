/// <summary>
/// Shows tutorial pop-ups, skipping any that the current player's data marks as shown. ShowTutorial
/// checks the current PlayerData, marks the tutorial as shown, then builds a prompt whose title and
/// body come from the PopUpTexts localisation sheet. The key for each Type is taken from
/// TutorialKeys by enum value and suffixed with _TITLE or _INFO.
/// </summary>
public class Tutorial
{
    public enum Type
    {
        NewGame1,       // 0
        NewGame2,       // 1
        Manage,         // 2
        Map,            // 3
        Mission,        // 4
        NewDistrict,    // 5
        LoseDistrict,   // 6
        NewRegion,      // 7
        LoseRegion,     // 8
        EndGame,        // 9
        LoseGame1,      // 10
        LoseGame2,      // 11
        MapMission,     // 12
    }

    private const string TitleSuffix = "_TITLE";
    private const string InfoSuffix = "_INFO";
    private const LocalizationSheets.Sheet Sheet = LocalizationSheets.Sheet.PopUpTexts;

    /// <summary>
    /// Ordered to match Type, so Mission (4) yields MISSION_TEXTBOX_TITLE and MISSION_TEXTBOX_INFO.
    /// </summary>
    private static readonly string[] TutorialKeys =
    {
        "OPENING_TEXTBOX",      // 0 
        "SECOND_TEXTBOX",       // 1
        "MANAGE_TEXTBOX",       // 2
        "CONTROL_TEXTBOX",      // 3
        "MISSION_TEXTBOX",      // 4
        "OPEN_DISTRICT",        // 5
        "LOSE_DISTRICT",        // 6
        "OPEN_REGION",          // 7
        "LOSE_REGION",          // 8
        "END_TEXTBOX",          // 9
        "LOSE_TEXTBOX_1",       // 10
        "LOSE_TEXTBOX_2",       // 11
        "FIRST_MISSION_TEXTBOX" // 12
    };
    
    private static string GetTutorialTitleKey(Type tutorial)
    {
        return TutorialKeys[(int) tutorial] + TitleSuffix;
    }
    private static string GetTutorialInfoKey(Type tutorial)
    {
        return TutorialKeys[(int)tutorial] + InfoSuffix;
    }

    public static void ShowTutorial(Type type, bool condition = true)
    {        
        if (PlayerData.Current == null)
            return;

        // condition lets callers gate the call inline; when it is false the method returns without
        // marking, so the tutorial can still appear later.
        if (!condition || PlayerData.Current.IsTutorialShown(type))
            return;

        // The tutorial is marked before the prompt is built, so a second call made in the meantime
        // is skipped.
        PlayerData.Current.SetTutorial(type, true);
        CreateTutorialPrompt(type);        
    }

    /// <summary>
    /// Skips the shown check and does not mark the tutorial, so calling it directly can repeat a
    /// pop-up.
    /// </summary>
    public static void CreateTutorialPrompt(Type type)
    {
        var titleKey = GetTutorialTitleKey(type);
        var infoKey = GetTutorialInfoKey(type);
        var titleText = Language.Get(titleKey, LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts));
        var infoText = Language.Get(infoKey, LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts));
        PromptHolder.CreatePrompt(titleText, infoText);
    }
}
