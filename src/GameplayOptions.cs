/*
 * Options panel that binds two sliders to GameplaySettingManager and rescales the UI root when the
 * UI scale setting changes. The sliders are reloaded from the manager on each enable, and
 * SaveSettings writes them back and persists them.
 */
using UnityEngine;

public class GameplayOptions : MonoBehaviour {

    public UISlider scrollSlider;
    public UISlider uiScaleSlider;

    public UILabel scrollSpeedValue;
    public UILabel uiScaleValue;

    private UIRoot _uiRoot;

    private void Awake () {
        LoadSettings();

        

        GameplaySettingManager.UIScaleChanged += OnUIScaleChanged;
        EventDelegate.Add(scrollSlider.onChange, OnScrollChange);
        EventDelegate.Add(uiScaleSlider.onChange, OnUIScaleChange);
    }

    private void OnDestroy () {
        // Unsubscribing from the static event stops the manager from calling into a destroyed
        // component.
        GameplaySettingManager.UIScaleChanged -= OnUIScaleChanged;
        EventDelegate.Remove(scrollSlider.onChange, OnScrollChange);
        EventDelegate.Remove(uiScaleSlider.onChange, OnUIScaleChange);
    }

    private void Start () {
        // Until this runs, _uiRoot is null and ScaleUI does nothing.
        _uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        ScaleUI(GameplaySettingManager.GetUIScale());
    }

    private void OnEnable () {
        SetWidgets();
    }

    private void SetWidgets () {
        scrollSlider.value = GameplaySettingManager.GetScrollSpeed();
        uiScaleSlider.value = GameplaySettingManager.GetUIScale();
    }

    private void OnUIScaleChanged (float value) {
        ScaleUI(value);
    }

    private void ScaleUI (float value) {
        if (_uiRoot != null) {
            // Maps a scale of 0 to 1 onto a height of 1000 to 850: 0 gives 1000, 0.5 gives 925 and
            // 1 gives 850.
            _uiRoot.manualHeight = (int) Mathf.Lerp(1000f, 850f, value);
        }
    }

    public void SaveSettings () {
        GameplaySettingManager.SetScrollSpeed(scrollSlider.value);
        GameplaySettingManager.SetUIScale(uiScaleSlider.value);
        GameplaySettingManager.SaveSettings();
    }

    public void LoadSettings () {
        SetWidgets();
    }

    private void OnScrollChange () {
        // The "F" format prints the value with the culture's default fixed-point decimals, e.g.
        // 0.5 as 0.50.
        scrollSpeedValue.text = scrollSlider.value.ToString("F");
    }
    private void OnUIScaleChange () {
        uiScaleValue.text = uiScaleSlider.value.ToString("F");
    }
}
