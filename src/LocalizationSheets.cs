/// <summary>
/// Maps each Sheet value to the sheet name used in Language lookups. Get indexes SheetNames by the
/// enum's integer value, so the array order must follow the enum order exactly. A value outside the
/// enum's range throws IndexOutOfRangeException.
/// </summary>
public static class LocalizationSheets
{
   public enum Sheet
   {
      General,
      Parts,
      Dialogue,
      SecondaryDialogue,
      RandomDialogue,
      BreakdownDescriptions,
      Tooltips,
      Buildings,
      Map,
      Tutorials,
      FemaleNames,
      MaleNames,
      Surnames,
      BreakdownObjectives,
      PopUpTexts,
      Achievement,
      Credits,
      CopyProtection
   }
   private static readonly string[] SheetNames = new string[] {
      "General",
      "Parts",
      "Dialogue",
      "SecondaryDialogue",
      "RandomDialogue",
      "BreakdownDescriptions",
      "Tooltips",
      "Buildings",
      "Map",
      "Tutorials",
      "FemaleNames",
      "MaleNames",
      "Surnames",
      "BreakdownObjectives",
      "PopUpTexts",
      "Achievements",
      "Credits",
      "CopyProtection"
   };

   public static string Get(Sheet sheet)
   {
      return SheetNames[(int) sheet];
   }
}
