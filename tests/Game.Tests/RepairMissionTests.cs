/*
 * Plays the campaign repair missions the way a player would. Each test enters a mission through
 * Enter, sends clicks, hovers and waits as command strings to GameRun.Do, and compares the
 * indented text dump of the scene tree that GameRun.Show returns. Enter, Act and Find share the
 * Car and Button path prefixes, so a test names only the part and the tooltip action. The mission
 * and the car live in statics such as Mission.CurrentMission and AccidentVehicle.Current. xUnit
 * builds a fresh instance for each test and then calls Dispose, which resets the player's scenes
 * and clears the mission so nothing carries over. A few tests build components by hand to reach
 * cases the scenes never set up.
 */
using System;
using System.Linq;
using DalneRia.Core;
using DalneRia.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using Mission = DalneRia.Mission;

    /// <summary>
    /// X1 to X10: campaign repair missions played in their scenes through the player.
    /// </summary>
    public class RepairMissionTests : IDisposable
    {
        /// <summary>
        /// Path prefix for the car's parts. It ends in a slash, so a part name or a nested path
        /// such as WheelFL/Rim can be appended directly.
        /// </summary>
        private const string Car = "Mission/Vehicle/";
        /// <summary>
        /// Path of the tooltip's action buttons. Act appends an index in brackets to pick one of
        /// several clones, while X4 clicks it bare when only one button is listed.
        /// </summary>
        private const string Button = "Mission/UI/Tooltip/Actions/ActionButton(Clone)";

        /// <summary>
        /// A new game, then the campaign mission entered as the menu enters it.
        /// </summary>
        private static void Enter(int mission)
        {
            // The menu scene gets one frame to come up before new player data is created, so the
            // mission starts from a fresh game rather than one left by an earlier test.
            GameRun.Start("HQ_Menu");
            GameRun.Do("frames 1");
            PlayerData.CreateNewData();
            // The index chooses the campaign mission: 0 opens Mission_Countryside with the
            // out-of-fuel car (X1), and 1 opens Mission_City (X7).
            Mission.CurrentMission = Mission.Missions[mission];
            GameManager.Instance.GameState = GameManager.State.Mission;
            // Setting the game state is what leads to the mission scene, and the two frames let it
            // load before any test reads it.
            GameRun.Do("frames 2");
        }

        /// <summary>
        /// Leaves no scene behind: the car and the mission go with it.
        /// </summary>
        public void Dispose()
        {
            // X1's second test assigns CurrentMission itself and starts the scene directly, so
            // clearing it here keeps that random mission from reaching the next test.
            Player.Init(SceneTable.Scenes);
            Mission.CurrentMission = null;
        }

        /// <summary>
        /// Clicks a part, then the N-th action its tooltip offers.
        /// </summary>
        private static string Act(string part, int action)
        {
            // Both clicks go in one Do call. For example, Act("Coolant", 0) clicks
            // Mission/Vehicle/Coolant and then ActionButton(Clone)[0] of the tooltip that click
            // opened.
            return GameRun.Do("click " + Car + part, "click " + Button + "[" + action + "]");
        }

        private static GameObject Find(string path)
        {
            // Tests treat a null result as "not in the scene". X10 polls on it, and S3 uses it to
            // detect a reloaded scene.
            return Player.FindPath(path);
        }

        [Fact]
        public void X1_MissionStart_BuildsTheMissionsCarAndListsItsBreakdownsHidden()
        {
            Enter(0);
            // The "scene" command prints the current scene's name followed by a newline, hence the
            // trailing \n in every scene comparison.
            Assert.Equal("Mission_Countryside\n", GameRun.Do("scene"));
            Assert.IsType<OutOfFuelBreakdown>(AccidentVehicle.Current.MainBreakdown);
            // Single() also fails unless there is exactly one minor breakdown.
            Assert.IsType<WiperscreenWiperFluidBreakdown>(AccidentVehicle.Current.MinorBreakdowns.Single());
            Assert.Equal(Timer.DayTime.Day, Timer.CurrentState);
            Assert.Equal(Weather.Condition.Clear, Weather.CurrentWeather);
            // Show prints each child two spaces deeper than its parent, with component states in
            // brackets after the name.
            Assert.Equal("Body\n  Hatchback\n", GameRun.Show(Car + "Body"));
            Assert.Equal("Actors\n  Customer\n    Female\n  Mechanic\n", GameRun.Show("Mission/Actors"));

            string control = GameRun.Show("Mission/UI/HUD/MissionControl");
            Assert.Contains("Name [UILabel text=\"Running on empty\"]", control);
            Assert.Contains("Status [UILabel text=\"The car is not fixed yet\"]", control);
            // Counting whole lines, rather than using Contains, checks that the objective appears
            // exactly twice: once for the main breakdown and once for the single minor one
            // asserted above.
            Assert.Equal(2, control.Split('\n').Count(line => line.Contains("Objective [UILabel text=\"Find out what is wrong\"]")));
            Assert.Contains("Headline [UILabel text=\"A repair mission\"]", GameRun.Show("PromptHolder"));
        }

        [Fact]
        public void X1_ARandomMissionWithAnOverheatDrawn_OpensNotFixed()
        {
            // This seed draws an overheating engine with a low coolant among the minor faults.
            UnityEngine.Random.seed = 48;
            // The seed is set before the mission is built and the scene started, so the breakdown
            // draw comes out the same on every run. The scene is started directly, so no player
            // data is created here.
            Mission.CurrentMission = new Mission(Mission.Scenery.Countryside);
            GameRun.Start("Mission_Countryside");
            GameRun.Do("frames 2");
            Assert.IsType<OverheatEngineBreakdown>(AccidentVehicle.Current.MainBreakdown);
            Assert.Contains("Status [UILabel text=\"The car is not fixed yet\"]", GameRun.Show("Mission/UI/HUD/MissionControl"));
        }

        [Fact]
        public void X2_CameraViews_OpenByTheirTriggerAndGoBackByBackButtonOrRightClick()
        {
            Enter(0);
            // One second of waiting lets the camera finish its move before its position is
            // compared with the Engine view's anchor.
            GameRun.Do("click " + Car + "Hood", "wait 1");
            Assert.Equal(Find("Mission/Views/Engine").transform.position, Camera.main.transform.position);
            string screen = GameRun.Show("Mission");
            // Tooltips follow the view: under the hood the washer fluid's is live and the fuel
            // tank's is disabled, and going back swaps them.
            Assert.Contains("WasherFluid [ShowTooltip text", screen);
            Assert.Contains("FuelTank [ShowTooltip disabled", screen);
            Assert.Contains("BackButton(Clone)\n      Label [UILabel text=\"Back\"]", screen);

            GameRun.Do("click Mission/UI/BackButton(Clone)", "wait 1");
            screen = GameRun.Show("Mission");
            Assert.Contains("FuelTank [ShowTooltip text", screen);
            Assert.Contains("WasherFluid [ShowTooltip disabled", screen);
            Assert.DoesNotContain("BackButton", screen);

            // Opening a wheel's view turns on the colliders of its reachable sub-parts (the rim,
            // not the drum behind it) so clicks reach them.
            GameRun.Do("click " + Car + "WheelRL", "wait 1");
            Assert.True(Find(Car + "WheelRL/Rim").collider.enabled);
            Assert.False(Find(Car + "WheelRL/Drum").collider.enabled);
            // Right-clicking at the screen origin leaves the view just as the back button did. The
            // rim stops taking clicks and the wheel itself takes them again.
            GameRun.Do("rclickat 0 0", "wait 1");
            Assert.False(Find(Car + "WheelRL/Rim").collider.enabled);
            Assert.True(Find(Car + "WheelRL").collider.enabled);

            // A view merged into a top level whose GUI is not built yet: the top level's own GUI
            // comes up with it.
            GameObject other = new GameObject("Other");
            // The object stays inactive while its components are added and wired, so the start-up
            // code of UIView and DalneRiaUIManager runs only on SetActive(true), with topLevelView
            // already set.
            other.SetActive(false);
            UIView top = other.AddComponent<UIView>();
            UIView merged = other.AddComponent<UIView>();
            top.cameraMode = merged.cameraMode = UIView.CameraMode.Orbit;
            top.guiPrefabs.Add(Resources.Load("Prefabs/GUI/BackButton") as GameObject);
            DalneRiaUIManager manager = other.AddComponent<DalneRiaUIManager>();
            manager.topLevelView = top;
            other.SetActive(true);
            // The merge happens after activation, so it reaches a top level whose GUI has not been
            // built yet.
            manager.AddToTopLevelView(merged);
            GameRun.Do("frames 1");
            // The GUI root is named after its owner plus " GUI", as Customer GUI is in X7, and it
            // holds the top level's own BackButton.
            Assert.Contains("Other GUI\n    BackButton(Clone)", GameRun.Show("Mission/UI"));
        }

        [Fact]
        public void X3_HoverAPart_HighlightsItAndShowsItsNameAndUnknownProperties()
        {
            Enter(0);
            // The fuel value reads <?> until the tank is inspected; X4 shows the value that
            // replaces it.
            GameRun.Do("hover " + Car + "FuelTank", "wait 0.6");
            Assert.Equal("Tooltip\n  Name [UILabel text=\"Fuel tank\"]\n  Properties\n    0000 name [UILabel text=\"Fuel\"]\n    0001 value [UILabel text=\"<?>\"]\n  Actions\n",
                GameRun.Show("Mission/UI/Tooltip"));
            Assert.True(Find(Car + "FuelTank").GetComponent<HighlightableObject>().constantlyOn);

            GameRun.Do("hover " + Car + "Hood", "wait 0.6");
            // An empty dump means no tooltip is shown once the pointer is over the hood, and the
            // tank's constant highlight goes off with it.
            Assert.Equal(string.Empty, GameRun.Show("Mission/UI/Tooltip"));
            Assert.False(Find(Car + "FuelTank").GetComponent<HighlightableObject>().constantlyOn);

            // Entering a second mission within the same test starts a new game, so the door
            // tooltip comes from mission 1's car.
            Enter(1);
            GameRun.Do("hover " + Car + "Door", "wait 0.6");
            Assert.Equal("Tooltip\n  Name [UILabel text=\"Door\"]\n  Properties\n    0000 name [UILabel text=\"Door\"]\n    0001 value [UILabel text=\"<?>\"]\n  Actions\n",
                GameRun.Show("Mission/UI/Tooltip"));

            // In a table that lays its labels out by name, each name stays before its value, past
            // ten rows and after a row is removed.
            PropertyTable table = Find("Mission/UI/Tooltip/Properties").GetComponent<PropertyTable>();
            // With sorted on, the table orders its labels by name, so this checks that the
            // row-number prefixes keep each name next to its value.
            table.Table.sorted = true;
            // Eleven added rows plus the door row already shown make twelve, which pushes the
            // numbering past ten.
            BooleanProperty[] rows = Enumerable.Range(0, 11).Select(row => new BooleanProperty("DOOR", true)).ToArray();
            Array.ForEach(rows, table.AddProperty);
            // Removing the first added row and adding it again puts it back at the end with new
            // labels, covering the remove case.
            table.RemoveProperty(rows[0]);
            table.AddProperty(rows[0]);
            GameRun.Do("frames 1");
            // Labels ordered by x and joined must read "Door<?>" twelve times, meaning every name
            // sits left of its value.
            Assert.Equal(string.Concat(Enumerable.Repeat("Door<?>", 12)),
                string.Concat(table.GetComponentsInChildren<UILabel>().OrderBy(label => label.transform.localPosition.x).Select(label => label.text)));
        }

        [Fact]
        public void X4_ClickAPart_ListsItsDoableActionsAndOneChangesTheCarIsLoggedAndCounted()
        {
            Enter(0);
            // Only actions that can be done now are offered. While the fuel is unknown, that is
            // just the inspection.
            Assert.Equal("Actions\n  ActionButton(Clone) [UILabel text=\"Inspect the fuel tank\"]\n",
                GameRun.Do("click " + Car + "FuelTank", "show Mission/UI/Tooltip/Actions"));

            GameRun.Do("click " + Button);
            string screen = GameRun.Show("Mission/UI");
            // "01 value" matches the "0001 value" row, which now shows the inspected level.
            Assert.Contains("01 value [UILabel text=\"0 %\"]", screen);
            Assert.Contains("ActionLogItem(Clone) [UILabel text=\"Inspected the fuel tank: Fuel: 0 % \"]", screen);
            // After the inspection the only action offered is the top-up.
            Assert.Contains("    Actions\n      ActionButton(Clone) [UILabel text=\"Top up the fuel tank (1)\"]\n", screen);

            GameRun.Do("click " + Button);
            screen = GameRun.Show("Mission/UI");
            Assert.Contains("01 value [UILabel text=\"25 %\"]", screen);
            Assert.Contains("ActionLogItem(Clone) [UILabel text=\"Topped up the fuel tank\"]", screen);
            // "Actions" followed directly by ActionLog means the list is empty right after the
            // top-up.
            Assert.Contains("    Actions\n  ActionLog", screen);
            // The count is 1: the inspection changed nothing and was not counted, while the top-up
            // was.
            Assert.Contains("Actions [UILabel text=\"1\"]", screen);
        }

        [Fact]
        public void X5_ThePartsInTheSceneFollowTheCar_LightsSmokeJackTireAndAccessBehindTheWheel()
        {
            Enter(4);
            GameRun.Do("click " + Car + "Cabin", "wait 1");
            Act("Ignition", 1);
            Act("LightSwitch", 0);
            Act("IndicatorSwitch", 0);
            string car = GameRun.Show("Mission/Vehicle");
            // The Engine's tooltip is disabled, and a Smoke child now hangs under it.
            Assert.Contains("Engine [ShowTooltip disabled text=\"\"]\n    Smoke\n", car);
            Assert.Contains("HeadlightL [ShowTooltip", car);
            Assert.Contains("IndicatorFL [ShowTooltip", car);
            // The right front indicator and the brake light stay off while the switched-on lamps
            // keep their tooltips.
            Assert.Contains("IndicatorFR [Light disabled]", car);
            Assert.Contains("BrakeLightL [Light disabled]", car);

            // Leaves the cabin view and opens the front-left wheel, where the caliper is still
            // unreachable with the tire on.
            GameRun.Do("rclickat 0 0", "wait 1", "click " + Car + "WheelFL", "wait 1");
            Assert.False(Find(Car + "WheelFL/Caliper").collider.enabled);
            Act("WheelFL/Rim", 0);
            Act("WheelFL/Rim", 0);
            // After two rim actions the tire sits at its TireOff anchor, the jack is shown and
            // labelled attached, and the caliper behind the tire takes clicks.
            Assert.Equal(Find(Car + "WheelFL/TireOff").transform.position, Find(Car + "WheelFL/Tire").transform.position);
            Assert.Contains("JackPoint [UILabel text=\"Jack attached\"]", GameRun.Show(Car + "WheelFL"));
            Assert.True(Find(Car + "WheelFL/Jack").activeSelf);
            Assert.True(Find(Car + "WheelFL/Caliper").collider.enabled);

            // Refitting the tire closes the tooltip of a part behind it.
            WheelSystem wheel = AccidentVehicle.Current.GetWheelSystem(0);
            foreach (string part in new[] { "TieRod", "Caliper" })
            {
                GameRun.Do("click " + Car + "WheelFL/" + part);
                Assert.NotEqual(string.Empty, GameRun.Show("Mission/UI/Tooltip"));
                // AttachTire is called directly, not through a click, so the test proves that the
                // wheel itself closes the open tooltip.
                wheel.AttachTire();
                Assert.Equal(string.Empty, GameRun.Show("Mission/UI/Tooltip"));
                // Taking the tire off again makes the next part in the loop reachable.
                wheel.RemoveTire();
            }
        }

        [Fact]
        public void X6_DashboardWarningLights_FollowTheCar()
        {
            Enter(4);
            // Mission 4 opens with only the coolant and brake lights lit.
            Assert.Equal("WarningLights\n  Battery [UISprite disabled]\n  Oil [UISprite disabled]\n  Lights [UISprite disabled]\n  Coolant\n"
                + "  Handbrake [UISprite disabled]\n  Brakes\n  Temperature [UISprite disabled]\n  Fuel [UISprite disabled]\n",
                GameRun.Show("Mission/UI/HUD/WarningLights"));
            GameRun.Do("click " + Car + "Hood", "wait 1");
            Act("Coolant", 0);
            // An inspection and then the repair are needed before the coolant light goes off, and
            // the brake fluid follows the same pattern.
            Act("Coolant", 0);
            Assert.Contains("Coolant [UISprite disabled]", GameRun.Show("Mission/UI/HUD/WarningLights"));
            Act("BrakeFluid", 0);
            Act("BrakeFluid", 0);
            Assert.Contains("Brakes [UISprite disabled]", GameRun.Show("Mission/UI/HUD/WarningLights"));

            // Each other light follows its part; the temperature only while the engine runs hot.
            AccidentVehicle vehicle = AccidentVehicle.Current;
            ElectricalSystem electrical = vehicle.GetFirstObjectOfType<ElectricalSystem>();
            // Each value set here lights its own lamp. The oil level lives on the cooling system's
            // OilTank.
            electrical.Battery.Charge = 0.3f;
            vehicle.GetFirstObjectOfType<FuelTank>().FluidLevel = 0.05f;
            vehicle.GetFirstObjectOfType<BrakeSystem>().Handbrake.IsOn = true;
            electrical.GetHeadlight(ElectricalSystem.LightPosition.Right).IsBroken = true;
            vehicle.GetFirstObjectOfType<CoolingSystem>().OilTank.FluidLevel = 0.5f;
            Assert.Equal("WarningLights\n  Battery\n  Oil\n  Lights\n  Coolant [UISprite disabled]\n"
                + "  Handbrake\n  Brakes [UISprite disabled]\n  Temperature [UISprite disabled]\n  Fuel\n",
                GameRun.Show("Mission/UI/HUD/WarningLights"));
            // Coolant and fuel are raised before the engine is started. Once it runs, the
            // temperature light comes on, and killing the engine turns it off again.
            vehicle.GetFirstObjectOfType<CoolingSystem>().CoolantFluidContainer.FluidLevel = 0.5f;
            vehicle.GetFirstObjectOfType<FuelTank>().FluidLevel = 0.5f;
            vehicle.GetFirstObjectOfType<Engine>().Start();
            Assert.Contains("  Temperature\n", GameRun.Show("Mission/UI/HUD/WarningLights"));
            vehicle.KillEngine();
            Assert.Contains("Temperature [UISprite disabled]", GameRun.Show("Mission/UI/HUD/WarningLights"));
        }

        [Fact]
        public void X7_TalkToTheCustomer_MainLineMoreInfoAndClose()
        {
            Enter(1);
            // Mission 1 plays in the city scene.
            Assert.Equal("Mission_City\n", GameRun.Do("scene"));
            GameRun.Do("click Mission/Actors/Customer", "wait 1");
            string window = GameRun.Show("Mission/UI/Customer GUI");
            Assert.Contains("Line [UILabel text=\"My keys are inside and the doors are locked.\"]", window);
            Assert.Contains("MoreInfo\n      Label [UILabel text=\"Anything else?\"]", window);
            Assert.Contains("Close\n      Label [UILabel text=\"Close\"]", window);
            string name = Find("Mission/UI/Customer GUI/DialogueWindow(Clone)/Name").GetComponent<UILabel>().text;
            Assert.Equal(name, DalneRia.MissionActorManager.Instance.Customer.Name);
            // The first word of the customer's name must be one of the five entries in the
            // MaleNames table, and it must match the name MissionActorManager holds.
            Assert.Contains(name.Split(' ')[0], new[] { "NAME_1", "NAME_2", "NAME_3", "NAME_4", "NAME_5" }.Select(key => Language.Get(key, "MaleNames")));

            GameRun.Do("click Mission/UI/Customer GUI/DialogueWindow(Clone)/MoreInfo");
            string line = Find("Mission/UI/Customer GUI/DialogueWindow(Clone)/Line").GetComponent<UILabel>().text;
            // The extra line is either one of the RANDOM_ lines or the secondary tire-pressure
            // line.
            Assert.Contains(line, Language.GetKeysBeginningWith("RANDOM_", "RandomDialogue").Select(key => Language.Get(key, "RandomDialogue"))
                .Concat(new[] { Language.Get("CUSTOMER_TIRE_PRESSURE", "SecondaryDialogue") }));

            GameRun.Do("click Mission/UI/Customer GUI/DialogueWindow(Clone)/Close", "wait 1");
            Assert.Equal(string.Empty, GameRun.Show("Mission/UI/Customer GUI"));
            // After the window closes, the customer's collider is on again, so the customer can be
            // spoken to once more.
            Assert.True(Find("Mission/Actors/Customer").collider.enabled);
        }

        [Fact]
        public void X8_ObjectivesAndActionCount_FollowTheBreakdownsAsTheyAreFoundAndFixed()
        {
            Enter(3);
            GameRun.Do("click " + Car + "Hood", "wait 1");
            // The first battery action reveals the main fault as an objective. The other two
            // objectives stay unfound, and the inspection leaves the count at 0.
            Act("Battery", 0);
            string control = GameRun.Show("Mission/UI/HUD/MissionControl");
            Assert.Contains("Objective [UILabel text=\"Charge the flat battery\"]", control);
            Assert.Equal(2, control.Split('\n').Count(line => line.Contains("Objective [UILabel text=\"Find out what is wrong\"]")));
            Assert.Contains("Actions [UILabel text=\"0\"]", control);
            // The Done tick of the first objective starts transparent and reaches full alpha once
            // the battery is charged.
            UISprite done = Find("Mission/UI/HUD/MissionControl/Objectives/MissionLogItem(Clone)[0]/Done").GetComponent<UISprite>();
            Assert.Equal(0f, done.alpha);

            Act("Battery", 0);
            control = GameRun.Show("Mission/UI/HUD/MissionControl");
            Assert.Equal(1f, done.alpha);
            Assert.Contains("Status [UILabel text=\"The car is fixed\"]", control);
            // Only the second battery action, the repair, is counted.
            Assert.Contains("Actions [UILabel text=\"1\"]", control);
        }

        [Fact]
        public void X9_EndTheMission_WarnsWhenNotDoneOrPartsAreOffThenRatesItAndKeepsTheBestRating()
        {
            Enter(0);
            // The end screen has no Close button yet, so clicking that path leaves the mission
            // scene where it is.
            Assert.DoesNotContain("Close", GameRun.Show("Mission/UI/EndScreen"));
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "click Mission/UI/EndScreen/Slide/Close", "frames 1");
            Assert.Equal("Mission_Countryside\n", GameRun.Do("scene"));
            // Exiting with the car not fixed asks for confirmation, and Cancel keeps the mission
            // going.
            GameRun.Do("click Mission/UI/HUD/MissionControl/Exit");
            Assert.Contains("Headline [UILabel text=\"Leave the car?\"]", GameRun.Show("PromptHolder"));
            GameRun.Do("click PromptHolder/Dialogue(Clone)/Cancel");
            Act("FuelTank", 0);
            Act("FuelTank", 0);
            GameRun.Do("click " + Car + "Hood", "wait 1");
            Act("WasherFluid", 0);
            Act("WasherFluid", 0);
            // After this belt action, exiting warns that parts are missing until the alternator
            // action below.
            Act("Belt", 1);
            GameRun.Do("click Mission/UI/HUD/MissionControl/Exit");
            Assert.Contains("Headline [UILabel text=\"Parts missing\"]", GameRun.Show("PromptHolder"));
            GameRun.Do("click PromptHolder/Dialogue(Clone)/Cancel");
            Act("Alternator", 1);

            // A click skips the end sequence, with an empty slot among its widgets too.
            Find("Mission/UI/EndScreen").GetComponent<MissionEndScreen>().tweenWidgets = new HOTweenWidget[1];
            // Two frames let the end sequence start, and clicking the headline skips it, leaving
            // the panel fully shown. The one empty slot in tweenWidgets must not stop the skip.
            GameRun.Do("click Mission/UI/HUD/MissionControl/Exit", "frames 2", "click Mission/UI/EndScreen/Headline");
            Assert.Equal(1f, Find("Mission/UI/EndScreen").GetComponent<UIPanel>().alpha);
            string end = GameRun.Show("Mission/UI/EndScreen");
            Assert.Contains("Headline [UILabel text=\"Mission accomplished\"]", end);
            Assert.Contains("ActionsPerformed [UILabel text=\"Actions taken: 3\"]", end);
            Assert.Contains("ActionsRequired [UILabel text=\"Actions needed: 2\"]", end);
            Assert.Contains("BonusActions [UILabel text=\"Extra faults fixed: 1/1\"]", end);
            Assert.Contains("Members [UILabel text=\"New members: 40\"]", end);
            Assert.Contains("Performance [UILabel text=\"Two stars\"]", end);
            // The HUD is gone while the end screen shows.
            Assert.Equal(string.Empty, GameRun.Show("Mission/UI/HUD"));

            // Closing the end screen returns to the menu, stores the rating on mission 0, and
            // counts it as completed.
            GameRun.Do("click Mission/UI/EndScreen/Slide/Close", "frames 1");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
            Assert.Equal(Mission.Rating.TwoStar, Mission.Missions[0].MissionRating);
            Assert.Equal(1, Mission.CompletedMissions());
        }

        [Fact]
        public void X10_TheMechanicIdlesTheCustomerTalksWhenSpokenToAndTheMissionMenuHeaderDimsWithNothingNew()
        {
            Enter(0);
            Animator mechanic = Find("Mission/Actors/Mechanic").GetComponent<Animator>();
            // Waits at most thirty one-second steps for the mechanic's idle animator to draw a
            // nonzero Random.
            for (int second = 0; second < 30 && mechanic.GetInteger("Random") == 0; second++)
            {
                GameRun.Do("wait 1");
            }
            Assert.NotEqual(0, mechanic.GetInteger("Random"));

            Animator customer = Find("Mission/Actors/Customer/Female").GetComponent<Animator>();
            GameRun.Do("click Mission/Actors/Customer");
            // Polls frame by frame, with no limit, until the customer window exists.
            while (Find("Mission/UI/Customer GUI") == null)
            {
                GameRun.Do("frames 1");
            }
            // Talk is set in the frame the window appears and cleared one frame later.
            Assert.True(customer.GetBool("Talk"));
            GameRun.Do("frames 1");
            Assert.False(customer.GetBool("Talk"));

            GameRun.Start("HQ_Menu");
            GameObject header = new GameObject("MissionsHeader");
            // Built inactive so that DalneRiaHeader starts only after worldObject is assigned.
            header.SetActive(false);
            header.AddComponent<UILabel>();
            header.AddComponent<DalneRiaHeader>().worldObject = new GameObject("Missions");
            header.SetActive(true);
            // With no mission completed the header stays at full alpha.
            Assert.Equal(1f, header.GetComponent<UILabel>().alpha);
            Mission.Missions[0].Complete(Mission.Rating.OneStar);
            Mission.Missions[1].Complete(Mission.Rating.Fail);
            // Toggling the object off and on makes the header re-evaluate the completed missions,
            // which dims it.
            header.SetActive(false);
            header.SetActive(true);
            Assert.Equal(0.2f, header.GetComponent<UILabel>().alpha);
        }
    }
}
