/*
 * Drives the menu scene through the host's player and checks what it shows and which state it
 * reaches. Each test calls Start first, which resets the static game data, the prompt flag and the
 * scene table, then loads HQ_Menu. After that, GameRun.Do sends input commands such as key, click,
 * wait and frames, and GameRun.Show returns a text dump of a path's objects. The assertions read
 * that dump and the game's static state. The tests share static state: PlayerData, the scene
 * table, the prompt flag and the current language. That is why Start resets what it can, and why
 * M1 switches the language back to EN before it ends.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CALRILIO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// M1 to M15: the menu scene (HQ_Menu) through the player, as the host builds it.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Path prefix of the menu's UI objects; every click and show path in this class is built
        /// on it.
        /// </summary>
        private const string Menu = "HQ_Menu/UI/";
        /// <summary>
        /// Path prefix of the options panel, which sits under the menu UI.
        /// </summary>
        private const string Options = Menu + "OptionsMenu/";

        /// <summary>
        /// The menu scene with no game, or with a new game whose tutorials are shown already unless
        /// asked for. The mission and region scenes the menu loads are in the table (empty where
        /// their views are not there).
        /// </summary>
        internal static void Start(bool withGame, bool tutorials = false)
        {
            // The menu can load these scenes, so each is given a table entry with no views if the
            // host has none. The Exists check keeps repeated Start calls within one run from
            // adding the same name twice.
            foreach (string name in new string[] { "Mission_Countryside", "Mission_City", "Region1" })
            {
                if (!SceneTable.Scenes.Exists(entry => entry.Key == name))
                {
                    SceneTable.Scenes.Add(new KeyValuePair<string, string[]>(name, new string[0]));
                }
            }
            // Clears the prompt flag so a prompt left open by an earlier test or Start call does
            // not carry into this one.
            Prompt.PromptOpen = false;
            // Sets the private static _data of PlayerData to null by reflection, so there is no
            // current game unless withGame makes one. This depends on the field keeping that exact
            // name.
            typeof(PlayerData).GetField("_data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (withGame)
            {
                PlayerData.CreateNewData();
                // Each tutorial type is marked shown when tutorials is false and not shown when it
                // is true. M12 passes true so that the tutorials queue up.
                foreach (Tutorial.Type type in System.Enum.GetValues(typeof(Tutorial.Type)))
                {
                    PlayerData.Current.SetTutorial(type, !tutorials);
                }
            }
            GameRun.Start("HQ_Menu");
            // Two frames let the loaded scene build its objects before the caller shows or clicks
            // anything.
            GameRun.Do("frames 2");
        }

        /// <summary>
        /// From the game state: the overview, the transportation centre taken over and opened.
        /// </summary>
        private static void OpenTransportationCentre()
        {
            // W goes to the overview. The first click opens the building's popup, OK takes the
            // building over, and the second click opens its upgrade view. Callers run Start(true)
            // first, because the popup needs a game.
            GameRun.Do("key W", "click HQ_Menu/World/Buildings/TransportationCentre", "click " + Menu + "Popups/BuildingPopup(Clone)/OK", "click HQ_Menu/World/Buildings/TransportationCentre");
        }

        private static AudioSource Source(string name)
        {
            // Looks up a child of the music manager by its exact name. Transform.Find returns null
            // for a missing name, and then GetComponent throws.
            return MusicManager.Instance.transform.Find(name).GetComponent<AudioSource>();
        }

        [Fact]
        public void M1_MainMenu_ShowsResumeAndSaveOnlyWithAGameAndSwitchesLanguage()
        {
            // Without a game the main menu is shown at once, with New game but without Resume or
            // Save.
            Start(false);
            string screen = GameRun.Show(Menu + "MainMenu");
            Assert.Contains("Label [UILabel text=\"New game\"]", screen);
            Assert.DoesNotContain("Resume", screen);
            Assert.DoesNotContain("Save", screen);

            // Clicking the FR button makes FR the current language, and the grid's New game label
            // is replaced.
            GameRun.Do("click " + Menu + "MainMenu/Languages/FR", "frames 1");
            Assert.Equal(LanguageCode.FR, Language.CurrentLanguage());
            Assert.Contains("text=\"Nouvelle partie\"", GameRun.Show(Menu + "MainMenu/Grid"));
            // Switches back to EN because the language is shared state, and the later tests look
            // for English labels.
            GameRun.Do("click " + Menu + "MainMenu/Languages/EN", "frames 1");

            // With a game the scene opens in the game state, so the main menu is absent until key
            // S brings it up with Resume and Save.
            Start(true);
            Assert.DoesNotContain("MainMenu", GameRun.Show("HQ_Menu/UI"));
            screen = GameRun.Do("key S", "show " + Menu + "MainMenu/Grid");
            Assert.Contains("Resume", screen);
            Assert.Contains("Save", screen);
        }

        [Fact]
        public void M2_NewGame_AsksFirstWhileAGameRunsThenLoadsTheFirstRepairMission()
        {
            Start(false);
            // Without a game, Start loads the first repair mission's scene directly and creates
            // new player data.
            GameRun.Do("click " + Menu + "MainMenu/Grid/Start", "frames 1");
            Assert.Equal("Mission_Countryside\n", GameRun.Do("scene"));
            PlayerData first = PlayerData.Current;
            Assert.NotNull(first);

            // The reference to the running game is kept so that Assert.Same can prove Cancel keeps
            // it and Assert.NotSame can prove OK replaces it.
            Start(true);
            first = PlayerData.Current;
            // With a game running, Start opens a confirmation dialogue headed New game instead of
            // loading.
            GameRun.Do("key S", "click " + Menu + "MainMenu/Grid/Start", "frames 1");
            Assert.Contains("Headline [UILabel text=\"New game\"]", GameRun.Show("PromptHolder"));
            GameRun.Do("click PromptHolder/Dialogue(Clone)/Cancel", "wait 1");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
            Assert.Same(first, PlayerData.Current);

            // Confirming with OK loads the mission scene and replaces PlayerData.Current with a
            // new object.
            GameRun.Do("click " + Menu + "MainMenu/Grid/Start", "click PromptHolder/Dialogue(Clone)/OK", "frames 1");
            Assert.Equal("Mission_Countryside\n", GameRun.Do("scene"));
            Assert.NotSame(first, PlayerData.Current);
        }

        [Fact]
        public void M3_Navigation_StatesFollowButtonsKeysAndRightMouseAndMoveTheCamera()
        {
            Start(true);
            // The camera's transform is compared for exact equality with the target objects, so
            // each switch is followed by a 1.2 second wait for the camera to arrive.
            Transform camera = Player.FindPath("HQ_Menu/World/Camera").transform;
            Assert.Equal(MenuManager.State.Game, MenuManager.MenuState);
            Assert.Contains("Missions", GameRun.Show("HQ_Menu/UI"));

            GameRun.Do("key W", "wait 1.2");
            Assert.Equal(MenuManager.State.Overview, MenuManager.MenuState);
            Assert.Equal(Player.FindPath("HQ_Menu/World/Targets/Overview").transform.position, camera.position);
            Assert.Contains("Overview", GameRun.Show("HQ_Menu/UI"));

            // A right click anywhere leaves the overview and goes back to the game state.
            GameRun.Do("rclickat 10 10");
            Assert.Equal(MenuManager.State.Game, MenuManager.MenuState);
            // Hovering the workshop keeps its highlight on; clicking it opens the mission state,
            // and the view's Back button returns to the game state.
            GameRun.Do("hover HQ_Menu/World/Workshop");
            Assert.True(Player.FindPath("HQ_Menu/World/Workshop").GetComponent<HighlightableObject>().constantlyOn);
            GameRun.Do("click HQ_Menu/World/Workshop");
            Assert.Equal(MenuManager.State.Mission, MenuManager.MenuState);
            GameRun.Do("click " + Menu + "Mission/Back");
            Assert.Equal(MenuManager.State.Game, MenuManager.MenuState);

            // DownArrow goes to the main state. The bar is absent from the UI dump there, and the
            // info panel's alpha is 0.
            GameRun.Do("key DownArrow", "wait 1.2");
            Assert.Equal(MenuManager.State.Main, MenuManager.MenuState);
            Assert.Equal(Player.FindPath("HQ_Menu/World/Targets/Main").transform.position, camera.position);
            string screen = GameRun.Show("HQ_Menu/UI");
            Assert.Contains("MainMenu", screen);
            Assert.DoesNotContain("Bar", screen);
            Assert.Equal(0f, Player.FindPath("HQ_Menu/UI/Info").GetComponent<UIPanel>().alpha);
        }
    
        [Fact]
        public void M4_Buildings_TakenOverByPopupThenOpenTheirUpgradesAndWalkBetweenOwnedOnes()
        {
            Start(true);
            // The training centre's popup asks for 100 members. A new game has fewer, so OK on
            // that popup leaves the building Unavailable.
            GameRun.Do("key W", "click HQ_Menu/World/Buildings/TrainingCentre");
            Assert.Contains("Requirements [UILabel text=\"Requires 100 members.\"]", GameRun.Show(Menu + "Popups"));
            GameRun.Do("click " + Menu + "Popups/BuildingPopup(Clone)/OK", "click HQ_Menu/World/Buildings/TransportationCentre");
            Assert.Contains("Unavailable", GameRun.Show("HQ_Menu/World/Buildings/TrainingCentre"));
            // The transportation centre has no such requirement: it shows as Available, and OK on
            // its popup makes it Regular.
            Assert.Contains("Available", GameRun.Show("HQ_Menu/World/Buildings/TransportationCentre"));

            GameRun.Do("click " + Menu + "Popups/BuildingPopup(Clone)/OK");
            Assert.Contains("Regular", GameRun.Show("HQ_Menu/World/Buildings/TransportationCentre"));
            // F9 opens a GUI whose buttons the guiclick commands press by their label. Here it
            // adds 1000 members before the menu is closed again.
            GameRun.Do("key F9", "guiclick Add additional members (1000)", "guiclick Close menu", "click HQ_Menu/World/Buildings/TransportationCentre");
            Assert.Equal(MenuManager.State.Upgrade, MenuManager.MenuState);
            Assert.Contains("TransportationCentre", GameRun.Show(Menu + "Upgrade"));

            // The HQ button leaves the upgrade view. With members added, the training centre can
            // now be taken over, and the budget reads 18 afterwards.
            GameRun.Do("click " + Menu + "HQ", "click HQ_Menu/World/Buildings/TrainingCentre", "click " + Menu + "Popups/BuildingPopup(Clone)/OK");
            Assert.Equal(Building.State.Owned, Building.GetBuildingOfType(Building.Type.TrainingCentre).BuildingState);
            Assert.Contains("Value [UILabel text=\"18\"]", GameRun.Show(Menu + "Info/Budget"));
            // A and D walk between the owned buildings. From the training centre, A selects the
            // transportation centre, and D returns to the training centre.
            GameRun.Do("click HQ_Menu/World/Buildings/TrainingCentre", "key A");
            Assert.Equal(Building.Type.TransportationCentre, MenuManager.SelectedType);
            Assert.DoesNotContain("TrainingCentre", GameRun.Show(Menu + "Upgrade"));
            GameRun.Do("key D");
            Assert.Contains("TrainingCentre", GameRun.Show(Menu + "Upgrade"));
        }

        [Fact]
        public void M5_Upgrades_NeedMembersAndSpendTheBudgetOnPurchase()
        {
            Start(true);
            // Path of the vehicle-slot upgrade row, reused for its purchase button, its labels and
            // its bar.
            string slots = Menu + "Upgrade/TransportationCentre/VehicleSlots";
            OpenTransportationCentre();
            Assert.Contains("Unlock [UILabel text=\"Needs 100 members\"]", GameRun.Show(Menu + "Upgrade/TransportationCentre/VehicleFuelConsumption"));
            // Without members the Purchase click changes nothing, so the upgrade stays at level 0.
            GameRun.Do("click " + slots + "/Active/Purchase");
            Assert.Equal(0, Upgrade.GetUpgradeOfType(Upgrade.Type.VehicleSlots).Level);

            // After members are added, the building is closed and reopened so its rows are rebuilt
            // and show Purchase instead of the member requirement.
            GameRun.Do("key F9", "guiclick Add additional members (1000)", "guiclick Close menu", "click " + Menu + "HQ", "click HQ_Menu/World/Buildings/TransportationCentre");
            Assert.Contains("Purchase", GameRun.Show(Menu + "Upgrade/TransportationCentre/VehicleFuelConsumption"));
            GameRun.Do("click " + slots + "/Active/Purchase");
            string screen = GameRun.Show(slots);
            Assert.Contains("Level [UILabel text=\"1\"]", screen);
            // After one purchase the row shows level 1 and a price of 3. The bar's first slot
            // takes the bar's active colour, and the second keeps the inactive colour.
            Assert.Contains("Price [UILabel text=\"3\"]", screen);
            Assert.Equal(1, Upgrade.GetUpgradeOfType(Upgrade.Type.VehicleSlots).Level);
            UpgradeBar bar = Player.FindPath(slots + "/Bar").GetComponent<UpgradeBar>();
            Assert.Equal(bar.activeColor, Player.FindPath(slots + "/Bar/0_UpgradeBarSlot").GetComponent<UISprite>().color);
            Assert.Equal(bar.inactiveColor, Player.FindPath(slots + "/Bar/1_UpgradeBarSlot").GetComponent<UISprite>().color);
            Assert.Contains("Value [UILabel text=\"18\"]", GameRun.Show(Menu + "Info/Budget"));
        }

        [Fact]
        public void M6_Vehicles_UnlockWithCompletedMissionsAreBoughtAndSoldButNotTheLast()
        {
            Start(true);
            string car = Menu + "Upgrade/TransportationCentre/Car";
            OpenTransportationCentre();
            // A new game has no completed repair mission, so the car row shows its unlock
            // condition.
            Assert.Contains("Unlock [UILabel text=\"Opens after 1 completed repair missions\"]", GameRun.Show(car));

            GameRun.Do("key F9", "guiclick Add additional members (1000)", "guiclick Complete all 11 missions.", "guiclick Close menu", "click " + Menu + "HQ", "click HQ_Menu/World/Buildings/TransportationCentre");
            // Two purchases show 2/2 and leave 18 in the budget. One sale shows 1/1 and raises the
            // budget to 19.
            GameRun.Do("click " + car + "/Active/Purchase", "click " + car + "/Active/Purchase");
            Assert.Contains("Amount [UILabel text=\"2/2\"]", GameRun.Show(car));
            Assert.Equal(18, Budget.Available);
            GameRun.Do("click " + car + "/Active/Sell");
            Assert.Contains("Amount [UILabel text=\"1/1\"]", GameRun.Show(car));
            Assert.Equal(19, Budget.Available);
            // Selling the last car is refused with a prompt, and exactly one Car unit remains.
            GameRun.Do("click " + car + "/Active/Sell");
            Assert.Contains("The club needs at least one car", GameRun.Show("PromptHolder"));
            Assert.Single(Unit.GetUnits<Car>());
        }

        [Fact]
        public void M7_Missions_ListedWithTheirLockAndEnteredOrARandomOneOnceTheCampaignIsDone()
        {
            Start(true);
            GameRun.Do("click HQ_Menu/World/Workshop");
            string screen = GameRun.Show(Menu + "Mission");
            Assert.Contains("Label [UILabel text=\"11. A hard knock\"]", screen);
            Assert.Contains("RandomUnavailable [UILabel text=\"Random missions open once every campaign mission is completed.\"]", screen);
            // Random missions are locked until the campaign is done, so the Random path dumps as
            // an empty string.
            Assert.Equal(string.Empty, GameRun.Show(Menu + "Mission/Random"));
            // The [n] suffix picks the n-th clone of the list item by index. Item 2 needs 30
            // members and shows no Enter button, while item 0 can be entered.
            GameRun.Do("click " + Menu + "Mission/Grid/MissionListItem(Clone)[2]");
            screen = GameRun.Show(Menu + "Mission/Info");
            Assert.Contains("Unavailable [UILabel text=\"Needs 30 members\"]", screen);
            Assert.DoesNotContain("Enter", screen);
            GameRun.Do("click " + Menu + "Mission/Grid/MissionListItem(Clone)[0]");
            Assert.Contains("Title [UILabel text=\"Running on empty\"]", GameRun.Show(Menu + "Mission/Info"));
            GameRun.Do("click " + Menu + "Mission/Info/Enter", "frames 1");
            Assert.Equal("Mission_Countryside\n", GameRun.Do("scene"));
            // Entering item 0 makes the first campaign mission the current one.
            Assert.Same(DalneRia.Mission.Missions[0], DalneRia.Mission.CurrentMission);

            Start(true);
            // Once all 11 missions are complete, no star sprite is disabled in the list, and
            // Random gives a mission outside the campaign list. That mission's scene name is built
            // from its scenery, and it loads because Start put such names in the table.
            GameRun.Do("key F9", "guiclick Complete all 11 missions.", "guiclick Close menu", "click HQ_Menu/World/Workshop");
            Assert.DoesNotContain("Star1 [UISprite disabled]", GameRun.Show(Menu + "Mission/Grid"));
            GameRun.Do("click " + Menu + "Mission/Random", "click " + Menu + "Mission/Info/Enter", "frames 1");
            Assert.DoesNotContain(DalneRia.Mission.CurrentMission, DalneRia.Mission.Missions);
            Assert.Equal("Mission_" + DalneRia.Mission.CurrentMission.MissionScenery + "\n", GameRun.Do("scene"));
        }

        [Fact]
        public void M8_Regions_LockedUntilMissionsAreDoneAndStartAMonthOnlyWithAVehicle()
        {
            Start(true);
            string region = Menu + "Region";
            // RegionGridItem(Clone) without an index is the first region, and it is locked behind
            // completed repair missions.
            GameRun.Do("click HQ_Menu/World/Map", "click " + region + "/RegionGrid/RegionGridItem(Clone)");
            Assert.Contains("Unavailable [UILabel text=\"Opens after 1 completed repair missions\"]", GameRun.Show(region + "/Info"));

            GameRun.Do("key F9", "guiclick Complete all 11 missions.", "guiclick Close menu", "click " + region + "/Back", "click HQ_Menu/World/Map", "click " + region + "/Info/Enter");
            // Entering without any vehicle raises a No vehicles prompt and stays in the menu
            // scene.
            Assert.Contains("Headline [UILabel text=\"No vehicles\"]", GameRun.Show("PromptHolder"));
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
            // A car added through the F9 GUI lets the same Enter load Region1 and makes the first
            // region current.
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "key F9", "guiclick + Car", "guiclick Close menu", "click " + region + "/Info/Enter", "frames 1");
            Assert.Equal("Region1\n", GameRun.Do("scene"));
            Assert.Same(Region.Regions[0], Region.Current);
        }

        [Fact]
        public void M9_Options_PauseApplyAndKeepTheSettingsOverARestart()
        {
            Start(true);
            // Opening the options pauses the timer. The 0.6 second waits around opening and
            // closing let the panel finish before its state is read.
            GameRun.Do("click " + Menu + "Bar/Options", "wait 0.6");
            Assert.True(OptionsMenu.OptionsOpen);
            Assert.True(Timer.Paused);
            GameRun.Do("slide " + Options + "Panel/Audio/Master/Level 0.5", "slide " + Options + "Panel/Audio/Music/Level 0.3", "pick " + Options + "Panel/Audio/Speakers Mono",
                "click " + Options + "Panel/Graphics/Bloom", "slide " + Options + "Panel/Graphics/Quality 0.4", "click " + Options + "Panel/Graphics/Fullscreen", "slide " + Options + "Panel/Gameplay/UIScale 1");
            // A quality slider at 0.4 reads Low, and applying it sets quality level 1.
            Assert.Contains("Label [UILabel text=\"Low\"]", GameRun.Show(Options + "Panel/Graphics/Quality"));
            GameRun.Do("click " + Options + "ApplyOptions", "wait 0.6");
            Assert.False(OptionsMenu.OptionsOpen);
            Assert.False(Timer.Paused);
            // After Apply the panel is closed and the timer runs. The music source is at 0.3, the
            // level set for music. The speaker mode is Mono, and a UI scale of 1 gives a manual
            // height of 850.
            Assert.Equal(0.3f, Source("MusicSource").volume, 3);
            Assert.Equal(AudioSpeakerMode.Mono, AudioSettings.speakerMode);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(850, Player.FindPath("HQ_Menu/UI").GetComponent<UIRoot>().manualHeight);
            Assert.Contains("Camera [BloomAndLensFlares disabled]", GameRun.Show("HQ_Menu/World/Camera"));
            // Toggling fullscreen raises a countdown prompt. Without a confirmation, waiting past
            // its 10 seconds switches back to windowed.
            Assert.Contains("returns in 10 seconds", GameRun.Show("PromptHolder"));
            Assert.True(Screen.fullScreen);
            GameRun.Do("wait 11");
            Assert.False(Screen.fullScreen);

            // Cancel drops the unapplied 0.9, so the volume stays 0.3 and reopening shows the
            // slider at 0.3.
            GameRun.Do("key Escape", "wait 0.6", "slide " + Options + "Panel/Audio/Music/Level 0.9", "click " + Options + "CancelOptions", "wait 0.6");
            Assert.False(OptionsMenu.OptionsOpen);
            Assert.Equal(0.3f, Source("MusicSource").volume, 3);
            Assert.Contains("Level [UISlider value=0.3]", GameRun.Do("key Escape", "wait 0.6", "show " + Options + "Panel/Audio/Music"));

            // The restart check runs the host from the test assembly's folder in a new process
            // through dotnet exec. This proves the applied settings survive outside the current
            // run.
            string hostDll = Path.Combine(Path.GetDirectoryName(typeof(SceneTable).Assembly.Location), "host.dll");
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec \"" + hostDll + "\" --scene HQ_Menu");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process restart = Process.Start(info))
            {
                // Commands go in on standard input. Closing it ends the host's input, and the
                // output is read to the end before WaitForExit, so a full output pipe cannot block
                // the child.
                restart.StandardInput.Write("frames 2\nshow HQ_Menu/UI/OptionsMenu/Panel/Audio\nquit\n");
                restart.StandardInput.Close();
                string screen = restart.StandardOutput.ReadToEnd();
                restart.WaitForExit();
                Assert.Contains("Level [UISlider value=0.5]", screen);
                Assert.Contains("Level [UISlider value=0.3]", screen);
                Assert.Contains("Speakers [UIPopupList value=\"Mono\"]", screen);
            }
        }

        [Fact]
        public void M10_Credits_BuiltFromTheCreditsSheetAndScrolled()
        {
            Start(false);
            GameRun.Do("click " + Menu + "MainMenu/Grid/Credits");
            string screen = GameRun.Show(Menu + "Credits");
            // Each credits row is named with a number and its kind (headline, title or name), and
            // the labels come from the credits sheet.
            Assert.Contains("text=\"Roadside Assistance\"", screen);
            Assert.Contains("2000 headline [UILabel text=\"Publishing\"]", screen);
            Assert.Contains("1060 title [UILabel text=\"Programmers\"]", screen);
            Assert.Contains("1062 name [UILabel text=\"N. N.\"]", screen);
            Transform scroll = Player.FindPath(Menu + "Credits/Scroll").transform;
            // The scroll's y is sampled before a 2 second wait. The credits scroll upward, so y
            // grows.
            float y = scroll.localPosition.y;
            GameRun.Do("wait 2");
            Assert.True(scroll.localPosition.y > y);

            // Back returns to the main state and destroys the rows under the scroll, leaving it
            // with no children.
            GameRun.Do("click " + Menu + "Credits/Back", "frames 1");
            Assert.Equal(MenuManager.State.Main, MenuManager.MenuState);
            Assert.Equal(0, scroll.childCount);
        }

        [Fact]
        public void M11_Help_OpensByItsButtonPausesAndClosesByButtonOrEscape()
        {
            Start(true);
            // While help is open, key W does not leave the game state, and the timer is paused.
            GameRun.Do("click " + Menu + "Bar/Help", "key W");
            Assert.True(HelpScreen.IsOpen);
            Assert.True(Timer.Paused);
            Assert.Equal(MenuManager.State.Game, MenuManager.MenuState);
            Assert.Contains("Close", GameRun.Show("HelpScreen"));

            // The Close button hides help and resumes the timer. Afterwards the HelpScreen path
            // dumps as empty.
            GameRun.Do("click HelpScreen/Close");
            Assert.False(HelpScreen.IsOpen);
            Assert.False(Timer.Paused);
            Assert.Equal(string.Empty, GameRun.Show("HelpScreen"));
            // Escape closes help as well as its button does.
            GameRun.Do("click " + Menu + "Bar/Help", "key Escape");
            Assert.False(HelpScreen.IsOpen);
        }

        [Fact]
        public void M12_Tutorials_QueueOneAtATimeAndShowOnceForThePlayer()
        {
            Start(true, true);
            // Only the first tutorial is open; the second waits in the queue until the first is
            // closed.
            Assert.Contains("Headline [UILabel text=\"Welcome to the headquarters\"]", GameRun.Show("PromptHolder"));
            Assert.DoesNotContain("Members and budget", GameRun.Show("PromptHolder"));
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "wait 0.6");
            Assert.Contains("Headline [UILabel text=\"Members and budget\"]", GameRun.Show("PromptHolder"));
            // Key W while a tutorial prompt is open leaves the state at Game. Only after that
            // prompt is closed does W enter the overview and queue the managing tutorial.
            GameRun.Do("key W");
            Assert.Equal(MenuManager.State.Game, MenuManager.MenuState);
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "wait 0.6", "key W");
            Assert.Contains("Headline [UILabel text=\"Managing the headquarters\"]", GameRun.Show("PromptHolder"));
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "wait 0.6");

            Assert.True(PlayerData.Current.IsTutorialShown(Tutorial.Type.Manage));
            // The same player data is kept across the reload. The tutorials are now marked shown,
            // so the holder dumps as its own name alone.
            GameRun.Start("HQ_Menu");
            GameRun.Do("frames 2", "key W");
            Assert.Equal("PromptHolder\n", GameRun.Show("PromptHolder"));

            // Escape again on a prompt still fading out leaves the next one open and tracked.
            Tutorial.CreateTutorialPrompt(Tutorial.Type.NewGame1);
            // Three prompts are queued directly. The second Escape comes one frame after the
            // first, while that prompt is still closing.
            Tutorial.CreateTutorialPrompt(Tutorial.Type.NewGame2);
            Tutorial.CreateTutorialPrompt(Tutorial.Type.MapMission);
            GameRun.Do("key Escape", "frames 1", "key Escape", "wait 0.6");
            Assert.True(Prompt.PromptOpen);
            // The prompt left open shows its headline as the key text itself.
            Assert.Contains("Headline [UILabel text=\"FIRST_MISSION_TEXTBOX_TITLE\"]", GameRun.Show("PromptHolder"));
        }

        [Fact]
        public void M13_Sounds_MusicAndInterfaceSoundsFollowTheVolumeMuteAndPause()
        {
            Start(true);
            AudioSource music = Source("MusicSource");
            // In the game state the music source plays MapMusic.
            Assert.Equal("MapMusic", music.clip.name);
            Assert.True(music.isPlaying);
            GameRun.Do("click " + Menu + "Bar/Options", "wait 0.5");
            // Opening the options plays OpenPanel and holds the music at half the music level.
            Assert.Equal("OpenPanel", Source("UISource").clip.name);
            float level = AudioSettingsManager.GetAudioLevel(AudioSettingsManager.AudioChannel.Music);
            Assert.Equal(level * 0.5f, music.volume, 3);

            // Moving the level to 0.4 with mute on and applying it plays ClosePanel. The volume
            // becomes 0.4 and the source is muted; reopening and toggling mute again unmutes it.
            GameRun.Do("slide " + Options + "Panel/Audio/Music/Level 0.4", "click " + Options + "Panel/Audio/Music/Mute", "click " + Options + "ApplyOptions", "wait 0.5");
            Assert.Equal("ClosePanel", Source("UISource").clip.name);
            Assert.Equal(0.4f, music.volume, 3);
            Assert.True(music.mute);
            GameRun.Do("click " + Menu + "Bar/Options", "wait 0.6", "click " + Options + "Panel/Audio/Music/Mute", "click " + Options + "ApplyOptions", "wait 0.6");
            Assert.False(music.mute);
            // SetFadeTo(0.5f, 0f) is expected to reach its target at once. Half of 0.4 gives the
            // 0.2 asserted next.
            MusicManager.Instance.SetFadeTo(0.5f, 0f);
            Assert.Equal(0.2f, music.volume, 3);

            // A repair mission plays its music and its scenery's ambience; the menu its own music again.
            GameRun.Do("click HQ_Menu/World/Workshop", "click " + Menu + "Mission/Grid/MissionListItem(Clone)[0]", "click " + Menu + "Mission/Info/Enter", "frames 2");
            Assert.Equal("MissionMusic", music.clip.name);
            Assert.Equal("AmbientCountryside", Source("AmbientSource ").clip.name);
            Assert.True(Source("AmbientSource ").isPlaying);
            // Loading the menu scene directly swaps back to MapMusic and stops the ambience
            // source.
            LoadingController.LoadScene(LoadingController.Scene.Menu, true);
            GameRun.Do("frames 2");
            Assert.Equal("MapMusic", music.clip.name);
            Assert.False(Source("AmbientSource ").isPlaying);
        }

        [Fact]
        public void M14_CampaignEnd_AwardOpensOnceEveryMissionIsDoneWithFireworks()
        {
            Start(true);
            // Before the campaign is done the award only shows as Regular, and clicking it keeps
            // the overview state.
            GameRun.Do("key W", "click HQ_Menu/World/Buildings/Award");
            Assert.Equal(MenuManager.State.Overview, MenuManager.MenuState);
            Assert.Contains("Regular", GameRun.Show("HQ_Menu/World/Buildings/Award"));

            // After the missions are completed, S and W leave and re-enter the overview before the
            // award is read again.
            GameRun.Do("key F9", "guiclick Complete all 11 missions.", "guiclick Close menu", "key S", "key W");
            Assert.Contains("Available", GameRun.Show("HQ_Menu/World/Buildings/Award"));
            GameRun.Do("click HQ_Menu/World/Buildings/Award");
            Assert.Equal(MenuManager.State.End, MenuManager.MenuState);
            // The end state starts the award's fireworks particles and the AmbientFireworks clip.
            // Its Back button stops both and returns to the overview.
            Assert.Contains("Back", GameRun.Show(Menu + "End"));
            Assert.True(Player.FindPath("HQ_Menu/World/Buildings/Award/Fireworks").GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal("AmbientFireworks", Source("AmbientSource ").clip.name);
            Assert.True(Source("AmbientSource ").isPlaying);

            GameRun.Do("click " + Menu + "End/Back");
            Assert.Equal(MenuManager.State.Overview, MenuManager.MenuState);
            Assert.False(Player.FindPath("HQ_Menu/World/Buildings/Award/Fireworks").GetComponent<ParticleSystem>().isPlaying);
            Assert.False(Source("AmbientSource ").isPlaying);
        }

        [Fact]
        public void M15_Quit_ByTheMainMenuTheOptionsAfterConfirmingOrTheEndScreenAndOpenAWebPage()
        {
            Start(false);
            // The host writes a bracketed line for each Application call it catches, and the
            // command output is searched for it.
            Assert.Contains("[Application.OpenURL] http://www.example.com/", GameRun.Do("click " + Menu + "MainMenu/Website"));
            Assert.Contains("[Application.Quit]", GameRun.Do("click " + Menu + "MainMenu/Grid/Quit"));

            Start(false);
            // Quit in the options is not immediate: it raises a dialogue headed Quit, and only OK
            // there quits.
            GameRun.Do("click " + Menu + "MainMenu/Grid/Options", "wait 0.6", "click " + Options + "QuitGame", "wait 0.6");
            Assert.Contains("Headline [UILabel text=\"Quit\"]", GameRun.Show("PromptHolder"));
            Assert.Contains("[Application.Quit]", GameRun.Do("click PromptHolder/Dialogue(Clone)/OK"));

            Start(true);
            // With every mission complete, the award's end screen has an Exit button that quits.
            GameRun.Do("key F9", "guiclick Complete all 11 missions.", "guiclick Close menu", "key W", "click HQ_Menu/World/Buildings/Award");
            Assert.Contains("[Application.Quit]", GameRun.Do("click " + Menu + "End/Exit"));
        }
    }
}
