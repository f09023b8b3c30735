// Stand-in for the Unity 4 engine (UnityEngine): player preferences, kept in one JSON file under
// Application.persistentDataPath and written on Save and when the player ends.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keyed ints, floats and strings that outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, object> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        /// <summary>
        /// Reads the file again (the player does so when it starts). The file holds three objects,
        /// "int", "float" and "string", each mapping keys to values.
        /// </summary>
        internal static void Reload()
        {
            _values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty kind in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonProperty p in kind.Value.EnumerateObject())
                    {
                        if (kind.Name == "int")
                        {
                            _values[p.Name] = p.Value.GetInt32();
                        }
                        else if (kind.Name == "float")
                        {
                            _values[p.Name] = p.Value.GetSingle();
                        }
                        else
                        {
                            _values[p.Name] = p.Value.GetString();
                        }
                    }
                }
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    Reload();
                }
                return _values;
            }
        }

        /// <summary>
        /// Writes every key into one indented JSON file under Application.persistentDataPath,
        /// grouped by type into "int", "float" and "string", which Reload reads back. Unity instead
        /// keeps prefs in a store that depends on the platform, such as the registry on Windows.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, Dictionary<string, object>> file = new Dictionary<string, Dictionary<string, object>>();
            file["int"] = new Dictionary<string, object>();
            file["float"] = new Dictionary<string, object>();
            file["string"] = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                file[kind][pair.Key] = pair.Value;
            }
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0.0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            if (Values.TryGetValue(key, out value))
            {
                if (value is float)
                {
                    return (float)value;
                }
                if (value is int)
                {
                    return (int)value;
                }
            }
            return defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }
    }
}
