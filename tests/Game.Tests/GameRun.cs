using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the player on the host's scene table with an empty data folder and runs host
    /// commands; what they print (and what the game printed) is returned.
    /// </summary>
    internal static class GameRun
    {
        private static StringWriter _out = new StringWriter();

        public static void Start(string scene)
        {
            string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            _out = new StringWriter();
            Player.Out = _out;
            Language.SwitchLanguage(LanguageCode.EN);
            Player.Init(SceneTable.Scenes);
            Player.StartScene(scene);
        }

        public static string Do(params string[] commands)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string command in commands)
            {
                sb.Append(Player.Execute(command));
            }
            sb.Append(_out.ToString());
            _out.GetStringBuilder().Clear();
            return sb.ToString();
        }

        public static string Show(string path)
        {
            return Do("show " + path);
        }
    }
}
