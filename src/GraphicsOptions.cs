/*
 * Binds the graphics menu widgets to the static GraphicsSettingsManager and to the post-process
 * components found in the scene. Awake caches those components, gives them their stored on/off
 * states, fills the widgets and subscribes to the manager's effect event. SaveSettings applies the
 * chosen resolution first, then pushes quality, VSync and every effect toggle into the manager,
 * whose event switches the matching component on or off, and persists the result. A fullscreen
 * change opens a timed confirmation dialogue, and refusing it restores the screen state captured
 * in SetResolution.
 */
using UnityEngine;

/// <summary>
/// This class handles the graphics menu.
/// </summary>
public class GraphicsOptions : MonoBehaviour
{
    /// <summary>
    /// Only the dropdown and fullscreen checkbox are checked in Awake; the remaining widgets are
    /// used without a check.
    /// </summary>
    public ResolutionDropdown resolutionDropdown;
    public UIToggle fullscreenCheckbox;
    public UISlider quality;
    public UILabel qualityLabel;
    public UIToggle vSync;
    public UIToggle antiAliasing;
    public UIToggle bloom;
    public UIToggle color;
    public UIToggle tiltShiftHdr;
    public UIToggle globalFog;
    public UIToggle blur;
    public UIToggle ssao;
    public UIToggle sunShafts;
    public UIToggle vignetting;

    // Post process effects
    private AntialiasingAsPostEffect _antialiasing;
    private BloomAndLensFlares _bloom;
    private Color3Grading _colorGrading;
    private GlobalFog _globalFog;
    private TiltShiftHdr _tiltShiftHdr;
    private CameraMotionBlur _motionBlur;
    private SSAOEffect _ssao;
    private SunShafts _sunShafts;
    private Vignetting _vignetting;

    /// <summary>
    /// Snapshot of the screen taken just before a new resolution is applied; ResolutionConfirmed
    /// restores it when the change is refused.
    /// </summary>
    private Resolution _lastResolution;
    private bool _lastFullscreen;

    // The amount of steps the quality slider has
    private int _qualitySettingsSteps = 4;

    /// <summary>
    /// Passed as the countdown to the resolution confirmation dialogue.
    /// </summary>
    public int resolutionConfirmCountdown = 10;

    private void Awake()
    {
        // Only logs the problem; Awake carries on with the rest of its setup.
        if (!Toolkit.AreAllAttributesNotNull(resolutionDropdown, fullscreenCheckbox))
        {
            Debug.LogError("Required fields not set for GameObject " + gameObject.name);
        }

        // Replaces the initial value with the number of Quality values (four: Fast to High), which
        // sets the slider's step count and the 0..1 to quality-index mapping.
        _qualitySettingsSteps = GraphicsSettingsManager.NumberOfQualities;

        _lastResolution = Screen.currentResolution;

        // FindObjectOfType yields one matching component or null; effects not present in the scene
        // stay null and are skipped wherever they are used.
        _antialiasing = FindObjectOfType<AntialiasingAsPostEffect>();
        _bloom = FindObjectOfType<BloomAndLensFlares>();
        _colorGrading = FindObjectOfType<Color3Grading>();
        _tiltShiftHdr = FindObjectOfType<TiltShiftHdr>();
        _globalFog = FindObjectOfType<GlobalFog>();
        _motionBlur = FindObjectOfType<CameraMotionBlur>();
        _ssao = FindObjectOfType<SSAOEffect>();
        _sunShafts = FindObjectOfType<SunShafts>();
        _vignetting = FindObjectOfType<Vignetting>();

        // Must follow the lookups above so the found components receive their stored on/off
        // states.
        LoadSettings();
        EventDelegate.Add(quality.onChange, OnQualityChange);
        // Static event: every SetPostProcessEffect call, including those in SaveSettings, reaches
        // OnPostProcessEffectChanged while this object lives.
        GraphicsSettingsManager.PostProcessEffectsChanged += OnPostProcessEffectChanged;
    }

    private void OnEnable()
    {
        // Reloads the widgets from current settings each time the menu is enabled, so unsaved
        // toggles from a previous visit are discarded.
        SetWidgets();
    }

    private void OnDestroy()
    {
        // The static event would otherwise keep a reference to this destroyed component and keep
        // calling it.
        GraphicsSettingsManager.PostProcessEffectsChanged -= OnPostProcessEffectChanged;
        EventDelegate.Remove(quality.onChange, OnQualityChange);
    }

    /// <summary>
    /// Handle the effects being turned on/off
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="state"></param>
    private void OnPostProcessEffectChanged(GraphicsSettingsManager.PostEffect effect, bool state)
    {
        // The Unity null checks in each case also treat destroyed components as absent, so they
        // are left alone.
        switch (effect)
        {
            case GraphicsSettingsManager.PostEffect.AntiAliasing:
                if (_antialiasing)
                {
                    _antialiasing.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.Bloom:
                if (_bloom)
                {
                    _bloom.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.ColorGrading:
                if (_colorGrading)
                {
                    _colorGrading.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.TiltShift:
                if (_tiltShiftHdr)
                {
                    _tiltShiftHdr.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.GlobalFog:
                if (_globalFog)
                {
                    _globalFog.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.MotionBlur:
                if (_motionBlur)
                {
                    _motionBlur.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.SSAO:
                if (_ssao)
                {
                    _ssao.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.SunShafts:
                if (_sunShafts)
                {
                    _sunShafts.enabled = state;
                }
                break;
            case GraphicsSettingsManager.PostEffect.VignettingEffect:
                if (_vignetting)
                {
                    _vignetting.enabled = state;
                }
                break;
        }
    }

    /// <summary>
    /// This saves the selected options to the PlayerPrefs
    /// </summary>
    public void SaveSettings()
    {
        // Apply the selected resolution
        SetResolution();

        // Maps the slider's 0..1 value back to a Quality index; with four steps, 0.6667 * 3 = 2.0
        // rounds to 2 (Medium), and rounding snaps any in-between value to the nearest step.
        var qualityState = (GraphicsSettingsManager.Quality)Mathf.RoundToInt(quality.value * (_qualitySettingsSteps - 1));
        GraphicsSettingsManager.SetQualityLevel(qualityState);
        GraphicsSettingsManager.SetVSyncState(vSync.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.AntiAliasing, antiAliasing.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.Bloom, bloom.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.ColorGrading, color.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.TiltShift, tiltShiftHdr.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.GlobalFog, globalFog.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.MotionBlur, blur.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.SSAO, ssao.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.SunShafts, sunShafts.value);
        GraphicsSettingsManager.SetPostProcessEffect(GraphicsSettingsManager.PostEffect.VignettingEffect, vignetting.value);
        // Runs after all setters because the manager writes its current in-memory state to
        // PlayerPrefs.
        GraphicsSettingsManager.SaveSettings();
    }

    /// <summary>
    /// This will set the new resolution if it changed
    /// </summary>
    private void SetResolution()
    {
        Resolution res = resolutionDropdown.Selected;
        // The display's current mode supplies the refresh rate; width and height are then replaced
        // by the actual window size so the comparison below uses what is on screen.
        _lastResolution = Screen.currentResolution;
        _lastFullscreen = Screen.fullScreen;

        _lastResolution.width = Screen.width;
        _lastResolution.height = Screen.height;        

        // Returns early only when width, height and fullscreen all match, so a change to any one
        // of them applies the new mode.
        if (res.width == _lastResolution.width
            && res.height == _lastResolution.height
            && _lastFullscreen == fullscreenCheckbox.value)
        {
            // Resolution did not change so early out
            return;
        }

        // A size-only change is applied without confirmation; the dialogue is shown only when the
        // fullscreen flag differs.
        Screen.SetResolution(res.width, res.height, fullscreenCheckbox.value, res.refreshRate);

        if (_lastFullscreen != fullscreenCheckbox.value)
        {
            ShowConfirmDialog();
        }
    }

    /// <summary>
    /// Load settings from PlayerPrefs
    /// </summary>
    private void LoadSettings()
    {
        // Fills the widgets from the manager, then enables or disables each effect component that
        // was found according to its stored state.
        SetWidgets();

        // Set effects
        if (_antialiasing)
        {
            _antialiasing.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.AntiAliasing);
        }

        if (_bloom)
        {
            _bloom.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.Bloom);
        }

        if (_colorGrading)
        {
            _colorGrading.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.ColorGrading);
        }

        if (_tiltShiftHdr)
        {
            _tiltShiftHdr.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.TiltShift);
        }

        if (_globalFog)
        {
            _globalFog.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.GlobalFog);
        }

        if (_motionBlur)
        {
            _motionBlur.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.MotionBlur);
        }

        if (_ssao)
        {
            _ssao.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.SSAO);
        }

        if (_sunShafts)
        {
            _sunShafts.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.SunShafts);
        }

        if (_vignetting)
        {
            _vignetting.enabled = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.VignettingEffect);
        }
    }

    /// <summary>
    /// Sets widgets from the current settings
    /// </summary>
    private void SetWidgets()
    {
        fullscreenCheckbox.value = Screen.fullScreen;

        var qualityState = GraphicsSettingsManager.GetQualityLevel();

        quality.numberOfSteps = _qualitySettingsSteps;
        // Inverse of the mapping in SaveSettings: Medium (2) / (4 - 1) gives 0.667, which matches
        // the slider's third step.
        quality.value = (int)qualityState / (float)(_qualitySettingsSteps - 1);
        qualityLabel.text = GraphicsSettingsManager.GetLocalizedQualityString(qualityState);
        vSync.value = GraphicsSettingsManager.GetVSyncState();
        antiAliasing.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.AntiAliasing);
        bloom.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.Bloom);
        color.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.ColorGrading);
        tiltShiftHdr.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.TiltShift);
        globalFog.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.GlobalFog);
        blur.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.MotionBlur);
        ssao.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.SSAO);
        sunShafts.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.SunShafts);
        vignetting.value = GraphicsSettingsManager.GetPostProcessEffect(GraphicsSettingsManager.PostEffect.VignettingEffect);
    }

    private void ResolutionConfirmed(bool state)
    {
        // A refusal reverts to the snapshot from SetResolution and resets the checkbox so the
        // widget matches the restored screen.
        if (!state)
        {
            Screen.SetResolution(_lastResolution.width, _lastResolution.height, _lastFullscreen, _lastResolution.refreshRate);
            fullscreenCheckbox.value = _lastFullscreen;
        }
    }

    private void ShowConfirmDialog()
    {
        string sheet = LocalizationSheets.Get(LocalizationSheets.Sheet.PopUpTexts);
        string title = Language.Get("NEW_RESOLUTION_TITLE", sheet);
        string msg = Language.Get("NEW_RESOLUTION_INFO", sheet);
        // ResolutionConfirmed is handed to the dialogue as its callback, so the revert happens
        // only through that callback.
        PromptHolder.CreateDialogue(title, msg, ResolutionConfirmed, resolutionConfirmCountdown);
    }

    /// <summary>
    /// Invoked when the quality changes 
    /// </summary>
    private void OnQualityChange()
    {
        // Same rounding as SaveSettings; only the label is updated here, and the quality level
        // itself changes when SaveSettings runs.
        var qualityState = (GraphicsSettingsManager.Quality)Mathf.RoundToInt(quality.value * (_qualitySettingsSteps - 1));
        qualityLabel.text = GraphicsSettingsManager.GetLocalizedQualityString(qualityState);
    }
}
