// Stand-in for the Unity 4 engine (UnityEngine): the application: level loading through the host's
// scene table, quit, URLs (printed, nothing opens), the data path and the network state.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        private static string _loadedLevelName = string.Empty;

        internal static void Reset()
        {
            _loadedLevelName = string.Empty;
        }

        internal static void SetLoadedLevel(string name)
        {
            _loadedLevelName = name;
        }

        public static string loadedLevelName
        {
            get { return _loadedLevelName; }
        }

        /// <summary>
        /// Loads the level at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Player.RequestLevel(name);
        }

        public static void Quit()
        {
            Player.Out.WriteLine("[Application.Quit]");
            Player.RequestQuit();
        }

        public static void OpenURL(string url)
        {
            Player.Out.WriteLine("[Application.OpenURL] " + url);
        }

        /// <summary>
        /// The folder named by GAME_DATA_DIR, else one under the user's home.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Game");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// From this machine's network interfaces: reachable when one that is not loopback is up.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        return NetworkReachability.ReachableViaLocalAreaNetwork;
                    }
                }
                return NetworkReachability.NotReachable;
            }
        }
    }
}
