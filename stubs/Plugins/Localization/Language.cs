// Replacement for the third-party localization package the game uses (Language, LanguageCode): the
// members the game calls, reading the sheets Languages/<CODE>/<Sheet>.json from the resources.
// A language without a file for a sheet uses the English one, and so does a key its sheet lacks; a key
// missing in English too gives the key itself.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The languages the game offers.
/// </summary>
public enum LanguageCode
{
    EN,
    FR,
    IT,
    ES,
    TR,
    RU,
    PL,
    NL
}

/// <summary>
/// Localized texts by key and sheet, in the current language.
/// </summary>
public static class Language
{
    private const string DefaultSheet = "General";
    private static LanguageCode _current = LanguageCode.EN;
    private static readonly Dictionary<string, List<KeyValuePair<string, string>>> _sheets = new Dictionary<string, List<KeyValuePair<string, string>>>();

    public static LanguageCode CurrentLanguage()
    {
        return _current;
    }

    public static void SwitchLanguage(LanguageCode code)
    {
        _current = code;
    }

    public static string Get(string key)
    {
        return Get(key, DefaultSheet);
    }

    public static string Get(string key, string sheet)
    {
        string text = Find(_current, key, sheet);
        if (text == null)
        {
            text = Find(LanguageCode.EN, key, sheet);
        }
        return text == null ? key : text;
    }

    private static string Find(LanguageCode language, string key, string sheet)
    {
        foreach (KeyValuePair<string, string> entry in Sheet(language, sheet))
        {
            if (entry.Key == key)
            {
                return entry.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// The keys of the sheet that start with the prefix, in the sheet's order.
    /// </summary>
    public static List<string> GetKeysBeginningWith(string prefix, string sheet)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, string> entry in Sheet(_current, sheet))
        {
            if (entry.Key.StartsWith(prefix))
            {
                keys.Add(entry.Key);
            }
        }
        return keys;
    }

    private static List<KeyValuePair<string, string>> Sheet(LanguageCode language, string sheet)
    {
        string cacheKey = language + "/" + sheet;
        List<KeyValuePair<string, string>> entries;
        if (_sheets.TryGetValue(cacheKey, out entries))
        {
            return entries;
        }
        entries = new List<KeyValuePair<string, string>>();
        TextAsset asset = Resources.Load<TextAsset>("Languages/" + language + "/" + sheet);
        if (asset == null)
        {
            asset = Resources.Load<TextAsset>("Languages/" + LanguageCode.EN + "/" + sheet);
        }
        if (asset != null)
        {
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    entries.Add(new KeyValuePair<string, string>(p.Name, p.Value.GetString()));
                }
            }
        }
        _sheets[cacheKey] = entries;
        return entries;
    }
}
