/*
 * Plays game audio on three child AudioSources, one each for music, ambient and UI, created in
 * Init. Clips and per-clip volume modifiers come from SoundContainer. Each source's volume is the
 * settings level times volumeAdjustment times its clip's modifier, and it is muted when its
 * channel or master is muted. Update moves volumeAdjustment toward a target set by SetFadeTo, and
 * pause events fade it to half. Settings changes are reapplied through the registered handlers,
 * and ambient follows the Music level and mute setting.
 */
using UnityEngine;

namespace CALRILIO {

public class MusicManager : MonoSingleton<MusicManager> {

    public enum Channel { Music, Ambient, UI }

    public enum Sound {
        MapMusic,
        MissionMusic,
        AmbientCountryside,
        AmbientFreeway,
        AmbientUrban,
        AmbientMenu,
        AmbientRainIndoors,
        AmbientRainOutdoors,
        AmbientWind,
        Motor,
        Starter,
        StarterStall1,
        StarterStall2,
        TurnSignal,
        TurnSignalOn,
        TurnSignalOff,
        JackInsert,
        JackRemove,
        WheelReplace,
        WheelRemove,
        WheelRemoveNut,
        DoorOpen,
        DoorClose,
        HoodOpen,
        HoodClose,
        WindWhoosh,
        ButtonClick1,
        ButtonClick2,
        OpenPanel,
        ClosePanel,
        CarDispatch,
        TowTruckDispatch,
        HelicopterDispatch,
        NewDistrict,
        OpenDistrict,
        NewBreakdownMission,
        NewTruckMission,
        NewHelicopterMission,
        RotateMap,
        Buy,
        Sell,
        Error,
        MissionWoosh,
        Star1,
        Star2,
        Star3,
        NewMonth,
        Prompt,
        AmbientFireworks,
        NewMissionSound1,
        NewMissionSound2,
        Planted
    }

    /// <summary>
    /// Children of this object, so they share its lifetime and position.
    /// </summary>
    private AudioSource _musicSource;
    private AudioSource _ambientSource;
    private AudioSource _uiSource;

    /// <summary>
    /// Modifier of the clip each source last played, kept so that fades and settings changes can
    /// reapply it.
    /// </summary>
    private float _musicClipVolume = 1;
    private float _ambientClipVolume = 1;
    private float _uiClipVolume = 1;
    /// <summary>
    /// Seconds left in the current fade; zero means no fade is running.
    /// </summary>
    private float fadeLeft = 0;

    /// <summary>
    /// Fade multiplier applied on top of the settings volume; it moves toward targetVolume at
    /// fadeRate per second.
    /// </summary>
    private float volumeAdjustment = 1;
    private float targetVolume = 1;
    private float fadeRate = 1;

    protected override void Awake() {
        base.Awake();
        Init();
        RegisterEventHandlers();
    }

    protected override void OnDestroy() {
        Instance.StopAmbient();
        base.OnDestroy();
        UnregisterEventHandlers();
    }

    private void RegisterEventHandlers() {
        AudioSettingsManager.VolumeChanged += VolumeChanged;
        AudioSettingsManager.MuteToggled += MuteToggled;
        Timer.TimePaused += TimePaused;
    }

    private void UnregisterEventHandlers() {
        AudioSettingsManager.VolumeChanged -= VolumeChanged;
        AudioSettingsManager.MuteToggled -= MuteToggled;
        Timer.TimePaused -= TimePaused;
    }

    private void Init() {

        _uiSource = CreateSourceHolder("UISource");
        _musicSource = CreateSourceHolder("MusicSource");
        _ambientSource = CreateSourceHolder("AmbientSource ");

        // Priority 0 is Unity's most important level, so these sources are the last to be culled
        // when voices run short.
        _uiSource.priority = 0;
        _uiSource.loop = false;

        _musicSource.priority = 0;
        _musicSource.loop = true;

        _ambientSource.priority = 0;
        _ambientSource.loop = true;
    }

    private AudioSource CreateSourceHolder(string name) {
        GameObject sourceHolder = new GameObject(name);
        sourceHolder.transform.parent = transform;
        sourceHolder.transform.localPosition = Vector3.zero;
        sourceHolder.transform.localScale = Vector3.one;
        return sourceHolder.AddComponent<AudioSource>();
    }

    private void Update() {
        Fade();
    }

    /// <summary>
    /// General entry point taking any channel and an explicit loop flag. Unlike PlayMusic, it
    /// restarts even when the same clip is already playing.
    /// </summary>
    public void Play(Channel channel, Sound sound, bool loop = false) {

        AudioClip clip = SoundContainer.Instance.GetClip(sound);
        float volumeModifier = SoundContainer.Instance.GetVolume(sound);

        // The stored modifier is left alone for a missing clip, so the clip already on the channel
        // keeps its volume.
        if (clip == null) {
            return;
        }

        AudioSource source = GetChannelSource(channel);
        // Fade and VolumeChanged recompute the channel with this clip's modifier.
        if (channel == Channel.Music) {
            _musicClipVolume = volumeModifier;
        } else if (channel == Channel.Ambient) {
            _ambientClipVolume = volumeModifier;
        } else {
            _uiClipVolume = volumeModifier;
        }
        source.loop = loop;
        source.clip = clip;
        source.volume = GetChannelVolume(channel) * volumeModifier;
        source.mute = GetChannelState(channel);
        source.Play();
    }

    private AudioSource GetChannelSource(Channel channel) {
        switch (channel) {
            case Channel.Music:
                return _musicSource;
            case Channel.Ambient:
                return _ambientSource;
            default:
                return _uiSource;
        }
    }

    private float GetChannelVolume(Channel channel) {
        switch (channel) {
            case Channel.Music:
                return AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment;
            case Channel.Ambient:
                return AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment;
            default:
                return AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.SFX) * volumeAdjustment;
        }
    }

    private bool GetChannelState(Channel channel) {
        switch (channel) {
            case Channel.Music:
                return AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                        AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
            case Channel.Ambient:
                return AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                        AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
            default:
                return AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.SFX) ||
                        AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        }
    }


    public void PlayMusic(Sound sound) {

        AudioClip clip = SoundContainer.Instance.GetClip(sound);
        _musicClipVolume = SoundContainer.Instance.GetVolume(sound);

        // A request for the clip already playing is ignored, so callers can repeat it without
        // restarting the track. The modifier above is stored even when this returns early.
        if (clip == null || (clip == _musicSource.clip && _musicSource.isPlaying)) {
            return;
        }

        _musicSource.clip = clip;
        _musicSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _musicClipVolume;
        _musicSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                            AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        _musicSource.Play();
    }

    public void PlayAmbient(Sound sound) {

        AudioClip clip = SoundContainer.Instance.GetClip(sound);
        _ambientClipVolume = SoundContainer.Instance.GetVolume(sound);

        if (clip == null || (clip == _ambientSource.clip && _ambientSource.isPlaying)) {
            return;
        }

        _ambientSource.clip = clip;
        _ambientSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _ambientClipVolume;
        _ambientSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                              AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        _ambientSource.Play();
    }
    
    public void PlayUISound(Sound sound) {

        AudioClip clip = SoundContainer.Instance.GetClip(sound);
        _uiClipVolume = SoundContainer.Instance.GetVolume(sound);

        if (clip == null) {
            return;
        }

        _uiSource.clip = clip;
        _uiSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.SFX) * volumeAdjustment * _uiClipVolume;
        _uiSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.SFX) ||
                              AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        // PlayOneShot layers the clip over any UI sound still playing instead of cutting it off.
        _uiSource.PlayOneShot(clip);
    }

    public void StopMusic() {
        _musicSource.Stop();
    }

    public void StopAmbient() {
        _ambientSource.Stop();
    }

    public bool IsMusicPlaying() {
        return _musicSource.isPlaying;
    }

    public bool IsAmbientPlaying() {
        return _ambientSource.isPlaying;
    }

    public void SetFadeTo(float volume, float seconds) {

        // A zero duration applies at once. Only music and ambient volumes are refreshed here; UI
        // picks up the new multiplier on its next play or settings change.
        if (seconds == 0f) {
            volumeAdjustment = volume;
            targetVolume = volume;
            fadeLeft = 0f;
            _musicSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _musicClipVolume;
            _ambientSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _ambientClipVolume;
            return;
        }

        targetVolume = volume;
        fadeLeft = seconds;
        // Change per second; for example, going from 1 to 0.5 over 0.3 s gives about -1.67 per
        // second.
        fadeRate = (targetVolume - volumeAdjustment) / seconds;
    }

    private void Fade() {

        // The exact comparison holds after a fade ends, because the last step assigns targetVolume
        // itself.
        if (targetVolume == volumeAdjustment || fadeLeft <= 0) {
            fadeLeft = 0f;
            return;
        }

        fadeLeft -= RealTime.deltaTime;

        // The final step snaps to the target instead of adding a partial step, so leftover frame
        // time cannot overshoot.
        if (fadeLeft <= 0) {
            volumeAdjustment = targetVolume;
        } else {
            volumeAdjustment += fadeRate * RealTime.deltaTime;
        }

        // Only music and ambient follow a fade; the UI volume is recomputed only in VolumeChanged
        // and when a UI sound plays.
        _musicSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _musicClipVolume;
        _ambientSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _ambientClipVolume;
    }

    /// <summary>
    /// The channel and value passed in are ignored; all three volumes are rebuilt from the current
    /// settings.
    /// </summary>
    private void VolumeChanged(AudioSettingsManager.AudioChannel channel, float newVolume) {
        _musicSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _musicClipVolume;
        _ambientSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music) * volumeAdjustment * _ambientClipVolume;
        _uiSource.volume = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.SFX) * volumeAdjustment * _uiClipVolume;
    }

    /// <summary>
    /// Likewise ignores its arguments and rebuilds mute for all three sources.
    /// </summary>
    private void MuteToggled(AudioSettingsManager.AudioChannel channel, bool isMuted) {
        _musicSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                           AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        _ambientSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Music) ||
                              AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
        _uiSource.mute = AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.SFX) ||
                         AudioSettingsManager.IsChannelMuted(AudioSettingsManager.AudioChannel.Master);
    }

    private void TimePaused(bool isPaused) {
        // Pausing dips music and ambient to half over 0.3 s; unpausing brings them back to full.
        float volume = isPaused ? 0.5f : 1f;
        SetFadeTo(volume, 0.3f);
    }
}
}
