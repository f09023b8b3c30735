/*
 * Covers the start of the game: the serial screen, the intro, and the serial screen's language
 * buttons. S1 runs a local SerialServer on a free port and points the game at it through
 * GAME_HOST_MAP. Its finally block stops the server and clears the variable so other tests never
 * see them.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// S1 to S3: the serial check, the intro and the serial screen's language buttons.
    /// </summary>
    public class StartTests
    {
        private static int FreePort()
        {
            // Port 0 makes the OS choose an unused port, which is freed again on Stop so
            // SerialServer can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void S1_SerialCheck_RefusesTypedSerialAndWrongActivationCode()
        {
            int port = FreePort();
            HttpListener server = SerialServer.Start(port);
            // The variable maps the serial host name to this loopback port.
            Environment.SetEnvironmentVariable("GAME_HOST_MAP", "serialsystem.example=127.0.0.1:" + port);
            try
            {
                // Starting with no scene opens the Serial scene first.
                GameRun.Start(null);
                string screen = GameRun.Do("frames 2", "show");
                Assert.Contains("Please enter your serial number", screen);
                Assert.Contains("Button \"Activate\" disabled", screen);

                // Four typed groups, one per field 0 to 3, enable Activate. The serial is still
                // refused, and the game stays in Serial.
                screen = GameRun.Do("guitype 0 abcd", "guitype 1 EFGH", "guitype 2 IJKL", "guitype 3 MNOP", "guiclick Activate", "frames 2", "show");
                Assert.Contains("This serial number is not valid.", screen);
                Assert.Equal("Serial\n", GameRun.Do("scene"));

                // The phone icon switches to the activation code, typed into field 4.
                screen = GameRun.Do("guiclick PhoneIcon", "guitype 4 0123456789", "guiclick Activate", "frames 1", "show");
                Assert.Contains("The activation code does not match.", screen);
                Assert.Equal("Serial\n", GameRun.Do("scene"));
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
            }
        }

        [Fact]
        public void S2_Intro_MovesOnAfterTimeoutOrEscape()
        {
            GameRun.Start("Intro");
            // At 6.5 seconds the intro is still playing, and one more second later the menu is up.
            GameRun.Do("wait 6.5");
            Assert.Equal("Intro\n", GameRun.Do("scene"));
            GameRun.Do("wait 1");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));

            GameRun.Start("Intro");
            GameRun.Do("key Escape");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
        }

        [Fact]
        public void S3_SerialLanguageButtons_SwitchLanguageAndReloadTheScene()
        {
            GameRun.Start(null);
            GameRun.Do("frames 2");
            GameObject before = Player.FindPath("Serial");

            string screen = GameRun.Do("click Serial/UI/Languages/FR", "frames 2", "show");
            Assert.Contains("Veuillez saisir votre numéro de série", screen);
            Assert.Equal(LanguageCode.FR, Language.CurrentLanguage());
            // The old scene object compares equal to null once Unity has destroyed it, which shows
            // the scene was reloaded.
            Assert.True(before == null, "the scene was reloaded");

            screen = GameRun.Do("click Serial/UI/Languages/EN", "frames 2", "show");
            Assert.Contains("Please enter your serial number", screen);
        }
    }
}
