/*
 * Window form of the audio options, built on GUIWindow so a switcher can show and hide it. Awake
 * builds the mode-to-label table and fills the dropdown with the modes the driver reports. Start
 * copies the manager's current levels, mute flags and active speaker mode into the widgets.
 * SaveSettings pushes widget values back into AudioSettingsManager and sets the speaker mode, but
 * it does not call AudioSettingsManager.SaveSettings, so nothing reaches PlayerPrefs from this
 * class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioSettingsWindow : GUIWindow {
    public UIAudioVolumeInput masterVolumeInput;
    public UIAudioVolumeInput musicVolumeInput;
    public UIAudioVolumeInput sfxVolumeInput;
    public UIPopupList speakerSetupDropdown;

    private Dictionary<AudioSpeakerMode, string> _speakerModeStrings;

    protected override void Awake () {
        base.Awake();

        // A failed check only logs, and setup continues.
        if (!Toolkit.AreAllAttributesNotNull(masterVolumeInput, musicVolumeInput, sfxVolumeInput, speakerSetupDropdown)) {
            Debug.LogError("Some required fields are null for GameObject " + gameObject.name);
        }

        InitializeSpeakerConfigDictionary();
        InitializeSpeakerConfigSelector();
    }

    protected override void Start () {
        // Runs once, after Awake, so the dropdown items exist before a value is selected; later
        // Show calls do not refresh the widgets.
        LoadSettings();
    }

    private void InitializeSpeakerConfigDictionary () {
        // These labels double as dropdown values and are compared on save, so each must be unique.
        _speakerModeStrings = new Dictionary<AudioSpeakerMode, string>();
        _speakerModeStrings.Add(AudioSpeakerMode.Raw,       "Raw");       // 0
        _speakerModeStrings.Add(AudioSpeakerMode.Mono,      "Mono");      // 1
        _speakerModeStrings.Add(AudioSpeakerMode.Stereo,    "Stereo");    // 2
        _speakerModeStrings.Add(AudioSpeakerMode.Quad,      "4 speakers");// 3
        _speakerModeStrings.Add(AudioSpeakerMode.Surround,  "5 speakers");// 4
        _speakerModeStrings.Add(AudioSpeakerMode.Mode5point1,"5.1");      // 5
        _speakerModeStrings.Add(AudioSpeakerMode.Mode7point1,"7.1");      // 6
        _speakerModeStrings.Add(AudioSpeakerMode.Prologic,  "Prologic ");   // 7
    }

    private void InitializeSpeakerConfigSelector () {
        speakerSetupDropdown.items.Clear();

        if (_speakerModeStrings == null)
            InitializeSpeakerConfigDictionary();

        foreach (var o in Enum.GetValues(typeof(AudioSpeakerMode))) {
            var speakerMode = (AudioSpeakerMode) o;
            // Enum values are compared numerically; with driverCaps at Quad (3), Raw through Quad
            // are offered.
            if (speakerMode <= AudioSettings.driverCaps) {
                speakerSetupDropdown.items.Add(_speakerModeStrings[speakerMode]);
            }
        }
    }

    public void SaveSettings () {
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.Master, masterVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.Master, masterVolumeInput.IsMuted);
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.Music, musicVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.Music, musicVolumeInput.IsMuted);
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.SFX, sfxVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.SFX, sfxVolumeInput.IsMuted);

        // Looks up the mode from its label; the new mode goes straight into AudioSettings through
        // the manager's property.
        AudioSettingsManager.SpeakerMode = GetSelectedSpeakerMode();
    }

    public void LoadSettings () {
        if (_speakerModeStrings == null)
            InitializeSpeakerConfigDictionary();

        masterVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Master);
        masterVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);

        musicVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music);
        musicVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music);

        sfxVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.SFX);
        sfxVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.SFX);

        // Selects the label of the mode AudioSettings is currently using.
        speakerSetupDropdown.value = _speakerModeStrings[AudioSettings.speakerMode];
    }
    public override void Show () {
        base.Show();
    }

    private AudioSpeakerMode GetSelectedSpeakerMode () {
        string selectedString = speakerSetupDropdown.value;
        foreach (var kvp in _speakerModeStrings) {
            if (kvp.Value == selectedString)
                return kvp.Key;
        }
        Debug.LogError("No AudioSpeakerMode value found for string " + selectedString);
        // Fallback when no label matches, returned after the error is logged.
        return AudioSpeakerMode.Stereo;
    }
    
}
