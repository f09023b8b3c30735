using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// S3 and the framework rules the scenes rest on.
    /// </summary>
    public class FrameworkTests
    {
        [Fact]
        public void S3_SerialLanguageButtons_SwitchLanguageAndReloadTheScene()
        {
            GameRun.Start(null);
            GameRun.Do("frames 2");
            GameObject before = Player.FindPath("Serial");

            string screen = GameRun.Do("click Serial/UI/Languages/FR", "frames 2", "show");
            Assert.Contains("Veuillez saisir votre numéro de série", screen);
            Assert.Equal(LanguageCode.FR, Language.CurrentLanguage());
            Assert.True(before == null, "the scene was reloaded");

            screen = GameRun.Do("click Serial/UI/Languages/EN", "frames 2", "show");
            Assert.Contains("Please enter your serial number", screen);
        }

        [Fact]
        public void MonoSingleton_IsKeptAcrossALoadUnlessTurnedOffBeforeStart()
        {
            GameRun.Start("Intro");
            Ticker ticker = Ticker.Instance;
            MissionController missions = MissionController.Instance;
            GameRun.Do("frames 1", "key Escape");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
            Assert.True(ticker != null);
            Assert.Same(ticker, Ticker.Instance);
            Assert.True(missions == null);
        }

        [Fact]
        public void FindComponent_FindsADeepChildUnlessNotRecursive()
        {
            GameRun.Start("Intro");
            GameObject root = new GameObject("Root");
            GameObject middle = new GameObject("Middle");
            GameObject deep = new GameObject("Deep");
            middle.transform.parent = root.transform;
            deep.transform.parent = middle.transform;
            UILabel label = deep.AddComponent<UILabel>();

            Assert.Same(label, root.transform.FindComponent<UILabel>("Deep"));
            Assert.Null(root.transform.FindComponent<UILabel>("Deep", false));
            Assert.Same(label, middle.transform.FindComponent<UILabel>("Deep", false));
        }
    }
}
