/*
 * Wraps PlayerPrefs reads with a fallback for missing keys and stores booleans as the ints 1 and
 * 0.
 */
using UnityEngine;

public static class PlayerPrefsHelper {

    public static float GetFloatOrDefault(string key, float defaultValue = 0f) {

        if (PlayerPrefs.HasKey(key)) {
            return PlayerPrefs.GetFloat(key);
        }

        return defaultValue;
    }

    public static bool GetBoolOrDefault(string key, bool defaultValue = false) {
        if (PlayerPrefs.HasKey(key)) {
            int value = PlayerPrefs.GetInt(key);
            // Any nonzero int reads as true, so stored values such as 2 or -1 also count.
            return !(value == 0);
        }
        // Only the bool getter logs when it falls back to the default.
        Debug.Log(key + " using default");
        return defaultValue;
    }

    public static int GetIntOrDefault(string key, int defaultValue = 0) {
        if (PlayerPrefs.HasKey(key)) {
            return PlayerPrefs.GetInt(key);
        }

        return defaultValue;
    }
    
    public static void StoreBool(string key, bool value) {
        int storedValue = value ? 1 : 0;
        PlayerPrefs.SetInt(key, storedValue);
    }
}
