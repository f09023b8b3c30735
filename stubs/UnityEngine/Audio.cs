// Stand-in for the Unity 4 engine (UnityEngine): audio clip, source, listener and settings. State only; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>A sound asset; only its name is kept and its length is always 0.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Plays an AudioClip; here it only records its settings and playing flag.</summary>
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private bool m_Loop;
        private bool m_Mute;
        private int m_Priority = 128;
        private bool m_IsPlaying;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public int priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        // One-shots leave no state behind.
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    /// <summary>The scene's ears; holds the global volume and pause flag.</summary>
    public class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = value; }
        }
    }

    /// <summary>Global audio output settings.</summary>
    public static class AudioSettings
    {
        private static AudioSpeakerMode s_SpeakerMode = AudioSpeakerMode.Stereo;
        private static AudioSpeakerMode s_DriverCaps = AudioSpeakerMode.Mode7point1;

        public static AudioSpeakerMode speakerMode
        {
            get { return s_SpeakerMode; }
            set { s_SpeakerMode = value; }
        }

        // Read-only in Unity; settable here so a host can pretend another driver.
        public static AudioSpeakerMode driverCaps
        {
            get { return s_DriverCaps; }
            set { s_DriverCaps = value; }
        }
    }
}
