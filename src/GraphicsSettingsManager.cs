using System;

using UnityEngine;

/// <summary>
/// This is a helper class for accessing graphics and post processing settings.
/// </summary>
public static class GraphicsSettingsManager
{
    /// <summary>
    /// The numeric values are used as Unity quality level indices and as indexes into
    /// QualityStringKeys.
    /// </summary>
    public enum Quality
    {
        Fast = 0,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// The order must match ProcessNames, because save and load index both by the same position.
    /// </summary>
    public enum PostEffect
    {
        SSAO = 0,
        AntiAliasing,
        MotionBlur,
        Bloom,
        VignettingEffect,
        ColorGrading,
        TiltShift,
        GlobalFog,
        SunShafts
    }

    public static event Action<Quality> QualityChanged;
    public static event Action<bool> VSyncChanged;
    public static event Action<PostEffect, bool> PostProcessEffectsChanged;

    private const string QualitySettingKey = "QualitySetting";
    private const string VSyncKey = "VSync";
    private const Quality DefaultQualityState = Quality.High;
    private const bool DefaultVSyncState = true;
    private const bool DefaultEffectState = true;

    /// <summary>
    /// Strings that contain a unique identifier for the quality
    /// </summary>
    public static readonly string[] QualityStringKeys = new[]
    {
        "QUALITY_LEVEL_FAST", 
        "QUALITY_LEVEL_LOW", 
        "QUALITY_LEVEL_MEDIUM", 
        "QUALITY_LEVEL_HIGH"
    };

    /// <summary>
    /// A struct array, so writes go through _effects[index] directly rather than through a copy.
    /// </summary>
    private struct PostEffectSettings
    {
        public bool IsOn;
    }

    private static PostEffectSettings[] _effects;

    private static bool _initialized = false;

    /// <summary>
    /// These names are the PlayerPrefs keys for each effect. Renaming one makes the stored value
    /// for that effect fall back to the default.
    /// </summary>
    private static readonly string[] ProcessNames = 
    {
        "SSAO", 
        "Anti Aliasing", 
        "Motion Blur",
        "Bloom",
        "Vignetting",
        "Color Correction",
        "Depth of Field",
        "Global Fog",
        "Sun Shafts"
    };

    public static string GetLocalizedQualityString(Quality quality)
    {
        // Any level outside 0..3 throws IndexOutOfRange here.
        return Language.Get(QualityStringKeys[(int)quality]);
    }

    /// <summary>
    /// The array is allocated before Initialize, because LoadSettings writes into it.
    /// </summary>
    static GraphicsSettingsManager()
    {
        _effects = new PostEffectSettings[NumberOfEffects];
        Initialize();
    }

    /// <summary>
    /// Number of effects in the PostEffect enum
    /// </summary>
    public static int NumberOfEffects
    {
        get { return Enum.GetValues(typeof(PostEffect)).Length; }
    }

    /// <summary>
    /// Number of settings available as quality in Unity
    /// </summary>
    public static int NumberOfQualities
    {
        get { return Enum.GetValues(typeof(Quality)).Length; }
    }

    public static Quality QualityState
    {
        get { return (Quality)QualitySettings.GetQualityLevel(); }
        set { QualitySettings.SetQualityLevel((int)value); }
    }

    public static bool VSyncOn
    {
        get { return QualitySettings.vSyncCount != 0; }
        set { QualitySettings.vSyncCount = value ? 1 : 0; }
    }

    /// <summary>
    /// Initialize the settings manager
    /// </summary>
    public static void Initialize()
    {
        // Guards against loading twice when Initialize is called explicitly after the static
        // constructor has already run.
        if (!_initialized)
        {
            _initialized = true;
            LoadSettings();
        }
    }

    /// <summary>
    /// Check if a post process effect is turned on
    /// </summary>
    /// <param name="effect"></param>
    /// <returns></returns>
    public static bool GetPostProcessEffect(PostEffect effect)
    {
        // Reflects the last set or loaded state, not whether a component is actually enabled.
        return _effects[(int)effect].IsOn;
    }

    public static Quality GetQualityLevel()
    {
        return QualityState;
    }

    public static bool GetVSyncState()
    {
        return VSyncOn;
    }

    /// <summary>
    /// Turn on/off a post process effect
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="isOn"></param>
    public static void SetPostProcessEffect(PostEffect effect, bool isOn = true)
    {
        _effects[(int)effect].IsOn = isOn;
        // Raised even when the value is unchanged.
        OnPostProcessEffectChanged(effect, isOn);
    }

    /// <summary>
    /// Set overall quality state
    /// </summary>
    /// <param name="level"></param>
    public static void SetQualityLevel(Quality level)
    {
        QualityState = level;
        OnQualityLevelChanged(level);
    }

    /// <summary>
    /// Set VSync state
    /// </summary>
    /// <param name="state"></param>
    public static void SetVSyncState(bool state)
    {
        VSyncOn = state;
        OnVSyncChanged(state);
    }

    /// <summary>
    /// Update PlayerPrefs with the current settings
    /// </summary>
    public static void SaveSettings()
    {
        for (int i = 0; i < ProcessNames.Length; i++)
        {
            int effectState = _effects[i].IsOn ? 1 : 0;
            PlayerPrefs.SetInt(ProcessNames[i], effectState);
        }

        PlayerPrefs.SetInt(QualitySettingKey, (int)QualityState);
        int vSyncState = VSyncOn ? 1 : 0;
        PlayerPrefs.SetInt(VSyncKey, vSyncState);
        // Flushes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Load setting values from PlayerPrefs
    /// </summary>
    private static void LoadSettings()
    {
        for (int i = 0; i < ProcessNames.Length; i++)
        {
            // A missing key defaults to on.
            _effects[i].IsOn = PlayerPrefsHelper.GetBoolOrDefault(ProcessNames[i], DefaultEffectState);
        }

        VSyncOn = PlayerPrefsHelper.GetBoolOrDefault(VSyncKey, DefaultVSyncState);
        // The stored quality level could be higher than the defined ones.
        int qualityState = PlayerPrefsHelper.GetIntOrDefault(QualitySettingKey, (int)QualityState);

        // Stored values that are not a Quality member fall back to High.
        if (!Enum.IsDefined(typeof(Quality), qualityState))
        {
            QualityState = Quality.High;
        }
        else if (qualityState < QualitySettings.names.Length)
        {
            QualityState = (Quality)qualityState;
        }
        else
        {
            QualityState = Quality.High;
        }
    }

    /// <summary>
    /// The null check is needed because raising an event with no subscribers would throw.
    /// </summary>
    private static void OnPostProcessEffectChanged(PostEffect effect, bool state)
    {
        if (PostProcessEffectsChanged != null)
        {
            PostProcessEffectsChanged(effect, state);
        }
    }

    private static void OnQualityLevelChanged(Quality level)
    {
        if (QualityChanged != null)
        {
            QualityChanged(level);
        }
    }

    private static void OnVSyncChanged(bool state)
    {
        if (VSyncChanged != null)
        {
            VSyncChanged(state);
        }
    }
}
