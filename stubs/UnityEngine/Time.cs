// Stand-in for the Unity 4 engine (UnityEngine): game time. Every frame lasts a fixed 1/30 s times
// the time scale; the real time since start advances 1/30 s a frame whatever the scale.
namespace UnityEngine
{
    /// <summary>
    /// Frame time, scaled and unscaled.
    /// </summary>
    public static class Time
    {
        internal const float FrameLength = 1.0f / 30.0f;

        private static float _time;
        private static float _realtime;
        private static float _timeScale = 1.0f;
        private static int _frameCount = -1;

        internal static void Reset()
        {
            _time = 0.0f;
            _realtime = 0.0f;
            _timeScale = 1.0f;
            _frameCount = -1;
        }

        internal static void BeginFrame()
        {
            if (_frameCount >= 0)
            {
                _time += deltaTime;
                _realtime += FrameLength;
            }
            _frameCount++;
        }

        public static float deltaTime
        {
            get { return FrameLength * _timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return FrameLength; }
        }

        public static float time
        {
            get { return _time; }
        }

        public static float realtimeSinceStartup
        {
            get { return _realtime; }
        }

        public static int frameCount
        {
            get { return _frameCount; }
        }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }
    }
}
