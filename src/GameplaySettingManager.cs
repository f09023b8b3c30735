/*
 * Static holder for scroll speed and UI scale. The values are loaded from PlayerPrefs once, when
 * the type is first used. They change through setters that raise ScrollSpeedChanged or
 * UIScaleChanged, and only SaveSettings writes them back.
 */
using UnityEngine;
using System;

public static class GameplaySettingManager {
    private const string ScrollSpeedKey = "ScrollSpeed";
    private const string UIScaleKey = "UIScale";

    private const float DefaultScrollSpeed = 0.5f;
    private const float DefaultUIScale = 0.5f;

    #region Event definitions

    public static event Action<float> ScrollSpeedChanged;
    public static event Action<float> UIScaleChanged;

    #endregion Event definitions

    static GameplaySettingManager () {
        Initialize();
    }

    public static void Initialize () {
        // The static constructor already calls this, so later calls return at once.
        if (_initialized)
            return;

        _initialized = true;

        LoadSettings();
    }

    /// <summary>
    /// Static field initializers run before the static constructor body, so this is false when
    /// Initialize first checks it.
    /// </summary>
    private static bool _initialized = false;
    private static float _scrollSpeed;
    private static float _uiScale;

    #region Methods

    public static float GetScrollSpeed () {
        return _scrollSpeed;
    }

    public static float GetUIScale () {
        return _uiScale;
    }

    public static void SetScrollSpeed (float value) {
        _scrollSpeed = value;
        OnScrollSpeedChanged(value);
    }

    public static void SetUIScale (float value) {
        _uiScale = value;
        OnUIScaleChanged(value);
    }

    public static void SaveSettings () {
        PlayerPrefs.SetFloat(ScrollSpeedKey, _scrollSpeed);
        PlayerPrefs.SetFloat(UIScaleKey, _uiScale);

        PlayerPrefs.Save();
    }

    private static void LoadSettings () {
        _scrollSpeed = PlayerPrefsHelper.GetFloatOrDefault(ScrollSpeedKey, DefaultScrollSpeed);
        _uiScale = PlayerPrefsHelper.GetFloatOrDefault(UIScaleKey, DefaultUIScale);

        // Routes the loaded values through the setters so the change events fire; during the
        // static constructor no handler can be subscribed yet, because subscribing itself triggers
        // type initialization.
        SetScrollSpeed(_scrollSpeed);
        SetUIScale(_uiScale);
    }

    private static void OnScrollSpeedChanged (float value) {
        if (ScrollSpeedChanged != null)
            ScrollSpeedChanged(value);
    }

    private static void OnUIScaleChanged (float value) {
        if (UIScaleChanged != null)
            UIScaleChanged(value);
    }

    #endregion Methods
}
