/*
 * Static store for per-channel volume and mute state plus the speaker mode, backed by PlayerPrefs.
 * The static constructor sizes the channel array from the AudioChannel enum and loads saved values
 * once. Setters update the array and raise VolumeChanged or MuteToggled for listeners. The Master
 * level also drives AudioListener.volume, and the speaker mode is held in AudioSettings rather
 * than in this class.
 */
using UnityEngine;
using System;

public static class AudioSettingsManager {
    private const string AudioLevelSuffix = "AudioLevel";
    private const string AudioMuteSuffix = "ChannelMuted";
    private const string SpeakerModePrefKey = "SpeakerMode";

    private const float DefaultVolume = 1.0f;
    private const bool DefaultMuteStatus = false;
    /// <summary>
    /// Read once at type initialization; it is the fallback speaker mode when a saved value is
    /// unknown or exceeds the driver's capability.
    /// </summary>
    private static readonly AudioSpeakerMode DefaultSpeakerMode = AudioSettings.driverCaps;

    public enum AudioChannel {
        Master,
        Music,
        SFX
    };

    #region Event definitions

    public delegate void VolumeChangedEventHandler (AudioChannel channel, float newLevel);

    public static event VolumeChangedEventHandler VolumeChanged;

    public delegate void MuteToggledEventHandler (AudioChannel channel, bool isMuted);

    public static event MuteToggledEventHandler MuteToggled;

    #endregion Event definitions

    public static AudioSpeakerMode SpeakerMode {
        get { return AudioSettings.speakerMode; }
        set { AudioSettings.speakerMode = value; }
    }

    static AudioSettingsManager () {
        // The array must exist before Initialize runs, because LoadSettings writes into it by
        // index.
        _channels = new ChannelSettings[NumberOfChannels];
        Initialize();
    }

    private static int NumberOfChannels {
        get { return Enum.GetValues(typeof(AudioChannel)).Length; }
    }


    private struct ChannelSettings {
        public float Level;
        public bool IsMuted;
    }
    private static ChannelSettings[] _channels;

    private static bool _initialized = false;

    /// <summary>
    /// Order must match AudioChannel, since save and load use the array index as the channel index;
    /// the names also form the PlayerPrefs keys, e.g. "Music" gives "MusicAudioLevel" and
    /// "MusicChannelMuted".
    /// </summary>
    private static readonly string[] ChannelNames = { "Master", "Music", "SFX" };

    #region Methods

    public static void Initialize () {
        // The static constructor already calls this, so explicit calls return immediately and
        // LoadSettings runs once.
        if (_initialized)
            return;

        _initialized = true;

        LoadSettings();
    }

    public static float GetAudioLevel (AudioChannel channel = AudioChannel.Master) {
        // Master reads the live AudioListener.volume, so it reflects changes made to the listener
        // directly; the other channels return their stored level.
        return channel == AudioChannel.Master ? AudioListener.volume : _channels[(int) channel].Level;
    }

    public static bool IsChannelMuted (AudioChannel channel = AudioChannel.Master) {
        return _channels[(int) channel].IsMuted;
    }

    public static float GetEffectiveAudioLevel (AudioChannel channel = AudioChannel.Master) {
        // A muted channel reports 0 whatever its stored level; for example, Music at 0.8 while
        // muted gives 0f.
        return IsChannelMuted(channel) ? 0f : GetAudioLevel(channel);
    }

    public static void SetChannelMuted (AudioChannel channel = AudioChannel.Master, bool muteState = true) {
        // Only the flag is stored and the event raised; AudioListener.volume is left unchanged,
        // even for Master.
        _channels[(int) channel].IsMuted = muteState;
        OnMuteToggled(channel, muteState);
    }

    public static void SetAudioLevel (float level) {
        SetAudioLevel(AudioChannel.Master, level);
    }
    
    public static void SetAudioLevel (AudioChannel channel, float level) {
        // Master is applied to the listener immediately and also stored, so SaveSettings can
        // persist it.
        if (channel == AudioChannel.Master) {
            AudioListener.volume = level;
            _channels[(int) channel].Level = level;
        } else
            _channels[(int) channel].Level = level;

        OnVolumeChanged(channel, level);
    }

    public static void SaveSettings () {
        for (int i = 0; i < ChannelNames.Length; i++) {
            // Mute is stored as an int: 1 for muted and 0 otherwise.
            int isMute = _channels[i].IsMuted ? 1 : 0;
            PlayerPrefs.SetFloat(MakeAudioLevelPrefKey(ChannelNames[i]), _channels[i].Level);
            PlayerPrefs.SetInt(MakeMutePrefKey(ChannelNames[i]), isMute);
        }
        PlayerPrefs.SetInt(SpeakerModePrefKey, (int) SpeakerMode);
        PlayerPrefs.Save();
    }

    public static void LoadSettings () {
        for (int i = 0; i < ChannelNames.Length; i++) {
            string muteKey = MakeMutePrefKey(ChannelNames[i]);
            string volumeKey = MakeAudioLevelPrefKey(ChannelNames[i]);

            _channels[i].Level = PlayerPrefsHelper.GetFloatOrDefault(volumeKey, DefaultVolume);
            _channels[i].IsMuted = PlayerPrefsHelper.GetBoolOrDefault(muteKey, DefaultMuteStatus);
        }
        // Applies the loaded Master level to the listener, as SetAudioLevel does for Master.
        AudioListener.volume = _channels[(int) AudioChannel.Master].Level;
        // The currently active speaker mode is passed as the fallback value for this key.
        int speakerMode = PlayerPrefsHelper.GetIntOrDefault(SpeakerModePrefKey, (int) AudioSettings.speakerMode);
        if (!Enum.IsDefined(typeof(AudioSpeakerMode), speakerMode)) {
            // Fall back to the detected speaker configuration 
            // if an invalid value was loaded from the PlayerPrefs.
            AudioSettings.speakerMode = DefaultSpeakerMode;
        } else if (speakerMode <= (int) AudioSettings.driverCaps) {
            // Reached only for a defined value at or below driverCaps; a saved 6 with driverCaps
            // at Stereo (2) takes the else branch and gets DefaultSpeakerMode.
            AudioSettings.speakerMode = (AudioSpeakerMode) speakerMode;
        } else {
            AudioSettings.speakerMode = DefaultSpeakerMode;
        }
    }

    private static void OnVolumeChanged (AudioChannel channel, float newVolume) {
        if (VolumeChanged != null)
            VolumeChanged(channel, newVolume);
    }

    private static void OnMuteToggled (AudioChannel channel, bool isMuted) {
        if (MuteToggled != null)
            MuteToggled(channel, isMuted);
    }

    #endregion Methods

    private static string MakeAudioLevelPrefKey (string channelName) {
        return channelName + AudioLevelSuffix;
    }
    private static string MakeMutePrefKey (string channelName) {
        return channelName + AudioMuteSuffix;
    }

}
