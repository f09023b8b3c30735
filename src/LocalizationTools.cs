/*
 * Builds localized text by drawing random keys that share a prefix from a Language sheet. Full
 * names come from a random first name plus a random surname, and district names come from a format
 * string.
 */
using System.Linq;
using Random = UnityEngine.Random;
using DalneRia;

public static class LocalizationTools
{
   public enum NameType
   {
      First,
      Surname
   }
   
   public const string FirstNameKey   = "NAME_";
   public const string SurnameKey     = "SURNAME_";
   public const LocalizationSheets.Sheet MissionDescriptionsSheet = LocalizationSheets.Sheet.BreakdownDescriptions;
   public const LocalizationSheets.Sheet DistrictSheet = LocalizationSheets.Sheet.PopUpTexts;
   
   private const string DistrictKey = "DISTRICT_NAME";
   
   /// <summary>
   /// Indexed by Customer.Gender cast to int: 0 picks FemaleNames and 1 picks MaleNames.
   /// </summary>
   private static readonly LocalizationSheets.Sheet[] NameSheets = 
      { LocalizationSheets.Sheet.FemaleNames, LocalizationSheets.Sheet.MaleNames };
   /// <summary>
   /// Indexed by Region.MissionType cast to int, so this array's order must follow that enum's
   /// order.
   /// </summary>
   private static readonly string[] MissionDescriptionKeys = 
      { "BREAKDOWN_MISSION_", "TOW_MISSION", "HELICOPTER_MISSION_", "TRUCK_MISSION_" };

   private static string GetFirstName(Customer.Gender gender)
   {
      return GetRandomContent(FirstNameKey, NameSheets[(int) gender]);
   }
   
   private static string GetSurname()
   {
      return GetRandomContent(SurnameKey, LocalizationSheets.Sheet.Surnames);
   }
   
   public static string GetRandomFullName(Customer.Gender gender)
   {
      string firstName = GetFirstName(gender);
      string surname = GetSurname();

      return firstName + " " + surname;
   }

   public static string GetRandomMissionKey(Region.MissionType type)
   {
      return GetRandomKey(MissionDescriptionKeys[(int) type], MissionDescriptionsSheet);
   }

   public static string GetDistrictName(string regionKey, int id)
   {
      if (regionKey == null)
         return string.Empty;

      string regionTexts = LocalizationSheets.Get(DistrictSheet);
      string districtText = Language.Get(DistrictKey, regionTexts);
      string name = Language.Get(regionKey, regionTexts);

      // The district text serves as the format string, with the region name as {0} and the id as
      // {1}.
      return string.Format(districtText, name, id);
   }

   public static string GetRandomContent(string startsWith, LocalizationSheets.Sheet sheet)
   {
      return Language.Get(GetRandomKey(startsWith, sheet), LocalizationSheets.Get(sheet));
   }

   public static string GetRandomKey(string startsWith, LocalizationSheets.Sheet sheet)
   {
      string[] keys = Language.GetKeysBeginningWith(startsWith, LocalizationSheets.Get(sheet)).ToArray();

      // Random.Range with integer bounds excludes the upper bound, so every key from 0 to Length -
      // 1 can be picked. If no key matches the prefix, an empty string is returned.
      return keys.Length > 0 ? keys[Random.Range(0, keys.Length)] : string.Empty;
   }
}
