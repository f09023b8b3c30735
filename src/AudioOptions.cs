/*
 * Options panel that mirrors AudioSettingsManager in three volume and mute widgets and a
 * speaker-mode dropdown. Awake builds the mode-to-label table, fills the dropdown with the modes
 * the driver reports, and loads the widgets. OnEnable reloads the widgets from the manager each
 * time the panel is activated, so unsaved edits are dropped. SaveSettings works the other way: it
 * pushes widget values into the manager and writes them to PlayerPrefs. The dropdown holds label
 * strings, so the table is used in both directions: mode to label when loading and label back to
 * mode when saving.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioOptions : MonoBehaviour {
    public UIAudioVolumeInput masterVolumeInput;
    public UIAudioVolumeInput musicVolumeInput;
    public UIAudioVolumeInput sfxVolumeInput;
    public UIPopupList speakerSetupDropdown;

    private Dictionary<AudioSpeakerMode, string> _speakerModeStrings;

    private void Awake () {
        // A failed check only logs, and Awake carries on using the widgets below.
        if (!Toolkit.AreAllAttributesNotNull(masterVolumeInput, musicVolumeInput, sfxVolumeInput, speakerSetupDropdown)) {
            Debug.LogError("Some required fields are null for GameObject " + gameObject.name);
        }

        InitializeSpeakerConfigDictionary();
        InitializeSpeakerConfigSelector();

        LoadSettings();
    }

    private void OnEnable () {
        SetWidgets();
    }

    /// <summary>
    /// These labels are both shown in the dropdown and compared on save, so each must be distinct
    /// for GetSelectedSpeakerMode to map back to a single mode.
    /// </summary>
    private void InitializeSpeakerConfigDictionary () {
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
            // Compares underlying enum values, so every mode numbered at or below driverCaps is
            // listed; with driverCaps at Stereo (2), the list is Raw, Mono, Stereo.
            if (speakerMode <= AudioSettings.driverCaps) {
                speakerSetupDropdown.items.Add(_speakerModeStrings[speakerMode]);
            }
        }
    }

    public  void SaveSettings () {
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.Master, masterVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.Master, masterVolumeInput.IsMuted);
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.Music, musicVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.Music, musicVolumeInput.IsMuted);
        AudioSettingsManager.SetAudioLevel(AudioSettingsManager.AudioChannel.SFX, sfxVolumeInput.Level);
        AudioSettingsManager.SetChannelMuted(AudioSettingsManager.AudioChannel.SFX, sfxVolumeInput.IsMuted);

        // Reverse-maps the chosen label; the manager's SaveSettings then writes levels, mute flags
        // and this mode to PlayerPrefs.
        AudioSettingsManager.SpeakerMode = GetSelectedSpeakerMode();
        AudioSettingsManager.SaveSettings();
    }

    public void LoadSettings () {
        if (_speakerModeStrings == null)
            InitializeSpeakerConfigDictionary();

        SetWidgets();
    }

    private void SetWidgets () {
        masterVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Master);
        masterVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);

        musicVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music);
        musicVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music);

        sfxVolumeInput.Level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.SFX);
        sfxVolumeInput.IsMuted = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.SFX);

        // Selects the label of the mode AudioSettings is currently using, not a value read from
        // this panel.
        speakerSetupDropdown.value = _speakerModeStrings[AudioSettings.speakerMode];
    }

    private AudioSpeakerMode GetSelectedSpeakerMode () {
        string selectedString = speakerSetupDropdown.value;
        foreach (var kvp in _speakerModeStrings) {
            if (kvp.Value == selectedString)
                return kvp.Key;
        }
        // Reached only when the dropdown value matches no label; Stereo is returned as the
        // fallback after logging.
        Debug.LogError("No AudioSpeakerMode value found for string " + selectedString);
        return AudioSpeakerMode.Stereo;
    }

}
