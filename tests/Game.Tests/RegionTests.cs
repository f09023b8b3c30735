/*
 * Plays months on the region maps through the host's region scenes. NewGame and StartWithCar
 * prepare shared static state: player data, the month's ticks, completed repair missions, members,
 * units and upgrades. Most tests then load a scene, close the map tutorial so the month runs, and
 * call NoCallOuts so only the call-outs they create exist. Input goes through GameRun commands:
 * clicks and right clicks on marker paths, clickat on screen points from At, keys and waits. Until
 * steps single frames until the game reaches a state. Timer, Region, Unit and RegionController are
 * static or singleton state shared by all of them.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// R1 to R12: a month on a region map, through the region scenes of the host's scene table.
    /// </summary>
    public class RegionTests
    {
        /// <summary>
        /// Path prefix of the map markers, which are clones placed under one container.
        /// </summary>
        private const string Items = "Region/UI/FloatingItems/";
        /// <summary>
        /// Path prefix of the station panel's content: the assign buttons, the tabs and the unit
        /// cards.
        /// </summary>
        private const string Panel = "StationPanel/Content/";

        /// <summary>
        /// A game as a new one starts it (a new game keeps the month's ticks, which an earlier
        /// test may have left), with the repair missions done that open the region and the
        /// members given; the region is the one the region list picks.
        /// </summary>
        private static void NewGame(int region, float members)
        {
            // New player data does not reset the month's ticks, so they are zeroed here. The
            // region argument counts from 1, while Regions is indexed from 0.
            PlayerData.CreateNewData();
            Timer.MonthTicksElapsed = 0;
            // Completes exactly as many campaign missions as the region requires, all rated Good,
            // so the region is open and nothing more.
            for (int i = 0; i < Region.Regions[region - 1].RequiredMissions; i++)
            {
                DalneRia.Mission.Missions[i].Complete(DalneRia.Mission.Rating.Good);
            }
            Reputation.AddReputation(members);
            Region.Current = Region.Regions[region - 1];
        }

        /// <summary>
        /// The region's scene with the upgrades and a car bought, the car assigned to the first
        /// station; the map tutorial is closed, which starts the month.
        /// </summary>
        private static Car StartWithCar(int region, float members, params Upgrade.Type[] upgrades)
        {
            NewGame(region, members);
            foreach (Upgrade.Type upgrade in upgrades)
            {
                // Each upgrade must be bought successfully, or the test stops here, before the
                // scene is loaded.
                Assert.True(Upgrade.PurchaseUpgrade(upgrade));
            }
            PlayerData.Current.PurchaseUnit<Car>(1);
            GameRun.Start("Region" + region);
            // The car is bought before the scene loads. The clicks open the first station's panel
            // and assign the car, then close the map tutorial, which starts the month.
            GameRun.Do("frames 2", "click " + Items + "VehicleStationItem(Clone)", "click " + Panel + "AssignCar", "click PromptHolder/Prompt(Clone)/OK");
            // The car is the only unit bought, so it is the first in the list.
            return (Car)Unit.Units[0];
        }

        /// <summary>
        /// No call-outs come by themselves this month: the test places its own.
        /// </summary>
        private static void NoCallOuts()
        {
            // Zeroes the four call-out weights of the current region. CreateMission still works,
            // but no call-out comes on its own.
            for (int i = 0; i < 4; i++)
            {
                Region.Current.MissionWeights[i] = 0;
            }
        }

        /// <summary>
        /// The screen point over a point of the map, for clickat.
        /// </summary>
        private static string At(Vector3 world)
        {
            // Casting the converted screen point to int truncates it, and the result is the x y
            // text that clickat expects.
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            return ((int)screen.x).ToString() + " " + ((int)screen.y).ToString();
        }

        private static void Until(Func<bool> condition, int frames)
        {
            // The condition is checked before each frame, so no frame runs if it already holds.
            // After at most the given number of single frames, it must hold or the test fails.
            for (int i = 0; i < frames && !condition(); i++)
            {
                GameRun.Do("frames 1");
            }
            Assert.True(condition());
        }

        [Fact]
        public void R1_RegionStart_BuildsDistrictsAndStations_PausesTheMonth_ShowsTheTutorialOnce()
        {
            // Region 3 needs no members. The screen is dumped two frames after the load so the
            // stations and markers exist.
            NewGame(3, 0);
            GameRun.Start("Region3");
            string screen = GameRun.Do("frames 2", "show");

            District[] districts = Region.Current.Districts;
            // Four districts. Only the first is controlled, and it has a vehicle station, a
            // helicopter station and a service station, in that order.
            Assert.Equal(4, districts.Length);
            Assert.True(districts[0].Controlled);
            Assert.False(districts[1].Controlled);
            Assert.Equal(new[] { districts[1], districts[2] }, districts[0].Neighbours);
            Assert.Equal(new Vector3(-50, 0, -50), districts[0].Position);
            Assert.Equal(new[] { typeof(VehicleStation), typeof(HelicopterStation), typeof(ServiceStation) },
                Array.ConvertAll(districts[0].Stations.ToArray(), delegate(Station s) { return s.GetType(); }));
            Assert.Equal(new Vector3(-40, 0, -40), districts[0].Stations[0].Position);
            Assert.Equal("Highlands district 2", districts[1].Name);

            // Markers: the first district's stations are on, the others grey; the graph is gone.
            Assert.Contains("VehicleStationItem(Clone) [UISprite spriteName=\"gen_icon_station\"]", screen);
            Assert.Contains("HelicopterStationItem(Clone) [UISprite spriteName=\"gen_icon_helicopterstation\"]", screen);
            Assert.Contains("VehicleStationItem(Clone) [UISprite spriteName=\"gen_icon_station_grey\"]", screen);
            Assert.DoesNotContain("RegionGraph", screen);

            // The month starts paused under the map tutorial; closing it lets the month run.
            Assert.Contains("Headline [UILabel text=\"The region map\"]", screen);
            Assert.True(Timer.Paused);
            Assert.True(Ticker.IsTicking);
            // With the tutorial open, 1.5 seconds add no tick; after it closes, the same wait adds
            // exactly one.
            GameRun.Do("wait 1.5");
            Assert.Equal(0, Timer.MonthTicksElapsed);
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "wait 1.5");
            Assert.Equal(1, Timer.MonthTicksElapsed);

            // The scene again: the same districts, no tutorial.
            GameRun.Start("Region3");
            screen = GameRun.Do("frames 2", "show");
            Assert.Same(districts, Region.Current.Districts);
            Assert.DoesNotContain("Prompt(Clone)", screen);
            Assert.True(Timer.Paused);
        }

        [Fact]
        public void R2_CallOuts_AppearInControlledDistricts_CountDown_WithRingAndTooltip()
        {
            NewGame(2, 0);
            // The weather is set before the scene starts, so the month's call-out weights are
            // built with it.
            Weather.CurrentWeather = Weather.Condition.Rainy;
            GameRun.Start("Region2");
            GameRun.Do("frames 2");
            // Rain makes tows four times as likely this month.
            Assert.Equal(new[] { 3, 4, 0, 0 }, Region.Current.MissionWeights);

            // After the tutorial closes, 1.2 seconds are enough for one call-out in the first
            // district. It is either a breakdown or a tow, and the HUD counts 1.
            GameRun.Do("click PromptHolder/Prompt(Clone)/OK", "wait 1.2");
            Mission mission = Region.Current.Missions[0];
            Assert.Same(Region.Current.Districts[0], mission.MyDistrict);
            Assert.True(mission is BreakdownMission || mission is TowMission);
            Assert.Equal("1", GameRun.Show("Region/UI/InfoControl/Missions/Value").Split('"')[1]);

            // The marker's clone name and its tooltip key prefix follow the call-out's type.
            GameObject item = Player.FindPath(Items + (mission is TowMission ? "TowMissionItem(Clone)" : "BreakdownMissionItem(Clone)"));
            Assert.StartsWith(mission is TowMission ? "TOW_MISSION_" : "BREAKDOWN_MISSION_", item.GetComponent<DalneRia.UI.ShowTooltipText>().key);
            if (mission is BreakdownMission)
            {
                // Only breakdowns are checked to count down: 3 seconds take 3 ticks off, and the
                // ring's fill is remaining over maximum ticks.
                int remaining = mission.RemainingTicks;
                GameRun.Do("wait 3");
                Assert.Equal(remaining - 3, mission.RemainingTicks);
                Assert.Equal((float)mission.RemainingTicks / mission.MaxTicks, item.transform.Find("Status").GetComponent<UISprite>().fillAmount, 3);
            }

            // Hovering the marker shows its description as the tooltip.
            GameRun.Do("hover " + Items + item.name, "wait 1");
            Assert.Contains(Language.Get(mission.DescriptionKey, "BreakdownDescriptions"), GameRun.Show("TooltipManager"));
        }

        [Fact]
        public void R3_Assign_UnitsOntoStations_OnlyAssignedUnitsCanBeSent()
        {
            // A car is bought but not assigned to any station.
            NewGame(1, 200);
            PlayerData.Current.PurchaseUnit<Car>(1);
            Car car = (Car)Unit.Units[0];
            GameRun.Start("Region1");
            GameRun.Do("frames 2", "click PromptHolder/Prompt(Clone)/OK");
            // The call-out is placed by hand at a point in the first district.
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), Region.Current.Districts[0], Region.MissionType.Breakdown);

            // An unassigned unit stays home when sent to a call-out.
            RegionController.Instance.SelectedUnit = car;
            // A right click on the call-out with an unassigned unit selected does not send it: the
            // car stays Unassigned, and the HUD still counts 1/1.
            GameRun.Do("rclick " + Items + "BreakdownMissionItem(Clone)", "frames 2");
            Assert.Equal(Unit.State.Unassigned, car.CurrentState);
            Assert.Equal("1/1", GameRun.Show("Region/UI/InfoControl/Units/Value").Split('"')[1]);

            // Assigning through the panel puts the car OnStation. The station then reads 1/1 and
            // lists the car's name and state.
            string screen = GameRun.Do("click " + Items + "VehicleStationItem(Clone)", "click " + Panel + "AssignCar", "frames 1", "show");
            Assert.Equal(Unit.State.OnStation, car.CurrentState);
            Assert.Contains("Status [UILabel text=\"1/1\"]", screen);
            Assert.Contains("Name [UILabel text=\"" + car.Name + "\"]", screen);
            Assert.Contains("State [UILabel text=\"On station\"]", screen);

            // Clicking the car's card selects it, so the same right click now sends it, and the
            // panel shows it on route.
            GameRun.Do("click " + Panel + "Unit1", "rclick " + Items + "BreakdownMissionItem(Clone)", "frames 2");
            Assert.Equal(Unit.State.OnRoute, car.CurrentState);
            Assert.Contains("State [UILabel text=\"On route\"]", GameRun.Show("StationPanel"));

            // Out on a job it cannot be taken off; back home it can.
            GameRun.Do("click " + Panel + "Unit1/Remove", "frames 1");
            Assert.Same(car, Region.Current.Districts[0].Stations[0].Units[0]);
            GameRun.Do("rclick " + Items + "VehicleStationItem(Clone)");
            // A right click on its own station sends the car home. Up to 300 frames are allowed
            // for the drive, after which Remove empties the station to 0/1.
            Until(delegate { return car.CurrentState == Unit.State.OnStation; }, 300);
            GameRun.Do("click " + Panel + "Unit1/Remove", "frames 1");
            Assert.Equal(Unit.State.Unassigned, car.CurrentState);
            Assert.Contains("Status [UILabel text=\"0/1\"]", GameRun.Show(Items + "VehicleStationItem(Clone)"));

            // A garage takes no helicopter; the helipad's tab selects it, it takes one, whose card selects it.
            NewGame(3, 2000);
            PlayerData.Current.PurchaseUnit<Helicopter>(1);
            Unit helicopter = Unit.GetUnits<Helicopter>()[0];
            GameRun.Start("Region3");
            GameRun.Do("frames 2", "click PromptHolder/Prompt(Clone)/OK", "click " + Items + "VehicleStationItem(Clone)", "frames 1");
            // The garage's panel offers no helicopter button; Tab2 switches to the helicopter
            // station's tab.
            Assert.DoesNotContain("AssignHelicopter", GameRun.Show(Panel));
            GameRun.Do("click " + Panel + "Tab2", "frames 1", "click " + Panel + "AssignHelicopter", "frames 1", "click " + Panel + "Unit1");
            Assert.IsType<HelicopterStation>(helicopter.MyStation);
            Assert.Same(helicopter, RegionController.Instance.SelectedUnit);
        }

        [Fact]
        public void R4_Selection_ByClickAndKeys_WithIndicatorAndRoute()
        {
            NewGame(4, 2000);
            PlayerData.Current.PurchaseUnit<Car>(1);
            PlayerData.Current.PurchaseUnit<TowTruck>(2);
            PlayerData.Current.PurchaseUnit<Truck>(6);
            // VehicleSlots is bought before the scene loads, alongside the three units.
            Upgrade.PurchaseUpgrade(Upgrade.Type.VehicleSlots);
            GameRun.Start("Region4");
            GameRun.Do("frames 2", "click PromptHolder/Prompt(Clone)/OK");
            NoCallOuts();
            Station[] stations = Region.Current.Districts[0].Stations.ToArray();
            // The car and the tow truck both go to the first station, and the truck goes to the
            // second. Unit order follows purchase order.
            stations[0].Assign<Car>();
            stations[0].Assign<TowTruck>();
            stations[1].Assign<Truck>();
            Unit car = Unit.Units[0];
            Unit towTruck = Unit.Units[1];
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), Region.Current.Districts[0], Region.MissionType.Breakdown);

            // F1: the first district's first station and its first unit, under the indicator.
            GameRun.Do("key F1", "frames 1");
            Assert.Same(stations[0], RegionController.Instance.SelectedStation);
            Assert.Same(car, RegionController.Instance.SelectedUnit);
            // The indicator's Selected sprite is fully visible while a unit is selected, and it
            // goes to 0 on Escape.
            Assert.Equal(1f, Player.FindPath(Items + "UnitIndicator(Clone)/Selected").GetComponent<UISprite>().alpha);

            // Hovering a call-out draws the route from the selected unit.
            GameRun.Do("hover " + Items + "BreakdownMissionItem(Clone)", "frames 1");
            LineRenderer line = Player.FindPath("Route").GetComponent<LineRenderer>();
            Assert.True(line.enabled);
            // The route line is only enabled while a call-out is hovered with a unit selected, and
            // it uses the LineRoute material.
            Assert.Equal("LineRoute", line.material.name);

            // Tab walks the station's units round, 1 to 5 pick a slot, Shift+1 to 5 a station of
            // the district.
            GameRun.Do("key Tab", "frames 1");
            // With two units on the station, Tab goes car, tow truck, car. Alpha2 picks the second
            // slot, and Shift with Alpha2 picks the second station and its first unit, the truck.
            Assert.Same(towTruck, RegionController.Instance.SelectedUnit);
            GameRun.Do("key Tab", "frames 1");
            Assert.Same(car, RegionController.Instance.SelectedUnit);
            GameRun.Do("key Alpha2", "frames 1");
            Assert.Same(towTruck, RegionController.Instance.SelectedUnit);
            GameRun.Do("key LeftShift+Alpha2", "frames 1");
            Assert.Same(stations[1], RegionController.Instance.SelectedStation);
            Assert.Same(Unit.Units[2], RegionController.Instance.SelectedUnit);

            // Esc clears; a click on a station's marker selects it; F2 picks nothing in a district
            // not controlled yet.
            GameRun.Do("key Escape", "frames 1");
            Assert.Null(RegionController.Instance.SelectedStation);
            Assert.Null(RegionController.Instance.SelectedUnit);
            Assert.Equal(0f, Player.FindPath(Items + "UnitIndicator(Clone)/Selected").GetComponent<UISprite>().alpha);
            // After the marker click selects the first station, F2 leaves both selections as they
            // were, because the second district is not controlled.
            GameRun.Do("click " + Items + "VehicleStationItem(Clone)", "key F2", "frames 1");
            Assert.Same(stations[0], RegionController.Instance.SelectedStation);
            Assert.Same(car, RegionController.Instance.SelectedUnit);
        }

        [Fact]
        public void R5_Dispatch_ToCallOutGroundAndStation_UnitGoesHomeWhenIdle()
        {
            Car car = StartWithCar(1, 100);
            // The month is paused before the call-out is made, so nothing moves until Play.
            GameRun.Do("click Region/UI/RegionControl/Timer/Pause");
            NoCallOuts();
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), Region.Current.Districts[0], Region.MissionType.Breakdown);
            Mission mission = Region.Current.Missions[0];

            // Right click on the call-out: the car leaves its station with a marker and a log line.
            string screen = GameRun.Do("click " + Panel + "Unit1", "rclick " + Items + "BreakdownMissionItem(Clone)", "frames 1", "show Region/UI");
            Assert.Same(mission, car.ActiveTarget);
            Assert.Contains("VehicleUnitItem(Clone)", screen);
            Assert.Contains("Name [UILabel text=\"" + car.Name + "\"]", screen);
            Assert.Contains(car.Name + " is on its way.", screen);
            Assert.Equal("CarDispatch", Player.FindPath("MusicManager/UISource").GetComponent<AudioSource>().clip.name);

            // Paused, it does not move; running, it drives there and works on the call-out.
            GameRun.Do("wait 1");
            // While paused the car is still at the first station's position.
            Assert.Equal(new Vector3(-40, 0, -40), car.Position);
            GameRun.Do("click Region/UI/RegionControl/Timer/Play");
            // Up to 200 frames are allowed to arrive. On site the car stands within 0.5 of the
            // call-out, and the log reports its arrival.
            Until(delegate { return car.CurrentState == Unit.State.OnMission; }, 200);
            Assert.True(Vector3.Distance(mission.Position, car.Position) < 0.5f);
            Assert.Contains(car.Name + " has arrived on site.", GameRun.Show("Region/UI/EventLog"));

            // Right click on the ground: it leaves the call-out, which counts down again.
            Vector3 point = new Vector3(-20, 0, -70);
            // A right click on the ground gives a way point within 1 of the clicked point, and the
            // abandoned call-out goes back to counting down.
            GameRun.Do("rclickat " + At(point));
            Assert.Equal(Mission.State.Decrease, mission.MyState);
            Assert.IsType<WayPoint>(car.ActiveTarget);
            Assert.True(Vector3.Distance(point, car.ActiveTarget.Position) < 1f);
            // A way point has no marker view: announced, it makes none.
            AObject.Create(car.ActiveTarget);

            // Idle there for three ticks, it drives home and its marker goes.
            Until(delegate { return car.CurrentState == Unit.State.OnStation; }, 400);
            screen = GameRun.Show("Region/UI");
            Assert.Contains(car.Name + " is back at its station.", screen);
            Assert.DoesNotContain("VehicleUnitItem(Clone)", screen);
            Assert.Equal(new Vector3(-40, 0, -40), car.Position);
        }

        [Fact]
        public void R5_UnitSentOutOnTheFrameOfATick_TheMonthGoesOnTicking_ShiftChainsTargets()
        {
            Car car = StartWithCar(1, 100);
            NoCallOuts();
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), Region.Current.Districts[0], Region.MissionType.Breakdown);
            GameRun.Do("click " + Panel + "Unit1");

            // The click goes up (and the car's object is made) on the frame of the next tick.
            bool ticked = false;
            Action onTick = delegate { ticked = true; };
            Ticker.OnTick += onTick;
            Until(delegate { return ticked; }, 40);
            Ticker.OnTick -= onTick;
            int elapsed = Timer.MonthTicksElapsed;
            // 28 frames after a tick the right click lands on the next tick's frame. Exactly one
            // tick has passed, and the car's behaviour object exists.
            GameRun.Do("frames 28", "rclick " + Items + "BreakdownMissionItem(Clone)");
            Assert.Equal(elapsed + 1, Timer.MonthTicksElapsed);
            Assert.NotNull(car.MyBehaviour);
            GameRun.Do("wait 2");
            // Two more seconds bring the count to three ticks past the sample, so ticking went on
            // through that frame.
            Assert.Equal(elapsed + 3, Timer.MonthTicksElapsed);

            // Shift chains a second target behind the first; a plain right click replaces them.
            GameRun.Do("rclickat LeftShift+" + At(new Vector3(-20, 0, -70)));
            Assert.Equal(2, car.Targets.Count);
            GameRun.Do("rclickat " + At(new Vector3(-20, 0, -70)));
            Assert.Single(car.Targets);
        }

        [Fact]
        public void R6_Resolve_EachCallOutTypeByItsUnit_RatedOverTheMapAndInTheLog()
        {
            NewGame(4, 2000);
            PlayerData.Current.PurchaseUnit<Car>(1);
            PlayerData.Current.PurchaseUnit<TowTruck>(2);
            PlayerData.Current.PurchaseUnit<Truck>(6);
            PlayerData.Current.PurchaseUnit<Helicopter>(7);
            // Region 4 with 2000 members, four unit kinds and the extra vehicle slot.
            Upgrade.PurchaseUpgrade(Upgrade.Type.VehicleSlots);
            GameRun.Start("Region4");
            GameRun.Do("frames 2", "click PromptHolder/Prompt(Clone)/OK", "click Region/UI/RegionControl/Timer/Pause");
            NoCallOuts();
            // F1 selects the first station. The car and the tow truck go there, Shift+2 picks the
            // second station for the truck, and Shift+3 picks the third for the helicopter.
            GameRun.Do("key F1", "click " + Panel + "AssignCar", "click " + Panel + "AssignTowTruck", "key LeftShift+Alpha2", "click " + Panel + "AssignTruck",
                "key LeftShift+Alpha3", "click " + Panel + "AssignHelicopter");
            Unit[] units = Unit.Units.ToArray();
            Assert.All(units, delegate(Unit unit) { Assert.Equal(Unit.State.OnStation, unit.CurrentState); });

            District district = Region.Current.Districts[0];
            // One call-out of each type is placed at a fixed point in the first district, in the
            // same order as the units and the item names below.
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), district, Region.MissionType.Breakdown);
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -45), district, Region.MissionType.Tow);
            MissionController.Instance.CreateMission(new Vector3(-40, 0, -70), district, Region.MissionType.Truck);
            MissionController.Instance.CreateMission(new Vector3(-30, 0, -30), district, Region.MissionType.Medical);
            Mission[] missions = Region.Current.Missions.ToArray();
            string[] items = { "BreakdownMissionItem", "TowMissionItem", "TruckMissionItem", "MedicalMissionItem" };
            for (int i = 0; i < 4; i++)
            {
                // Each unit is selected in turn and sent to the call-out at the same index.
                RegionController.Instance.SelectedUnit = units[i];
                GameRun.Do("rclick " + Items + items[i] + "(Clone)");
            }

            // Each unit works its call-out until it is closed, rated over the map and logged.
            GameRun.Do("click Region/UI/RegionControl/Timer/Faster");
            System.Text.StringBuilder seen = new System.Text.StringBuilder();
            int parts = 0;
            int towed = 0;
            int flown = 0;
            // The dump of each frame is collected because the floating feedback and the log lines
            // do not stay. The largest load seen on each unit is kept, and the loop stops once no
            // call-out is left or after 400 frames.
            for (int frame = 0; frame < 400 && Region.Current.Missions.Count > 0; frame++)
            {
                seen.Append(GameRun.Do("frames 1", "show Region/UI"));
                parts = Math.Max(parts, units[2].PartsAmount);
                towed = Math.Max(towed, units[1].Contained);
                flown = Math.Max(flown, units[3].Contained);
            }
            Assert.Empty(Region.Current.Missions);
            // The truck carried one part, the tow truck one car, and the helicopter one patient.
            Assert.Equal(1, parts);
            Assert.Equal(1, towed);
            Assert.Equal(1, flown);
            string screen = seen.ToString();
            foreach (string text in new[] { "A breakdown was fixed by the roadside.", "A car was towed away.", "A truck was repaired.", "A patient was flown to hospital.",
                "FloatingFeedback(Clone) [UILabel text=\"Towing\"]" })
            {
                Assert.Contains(text, screen);
            }
            Assert.Contains("FloatingFeedback(Clone) [UILabel text=\"" + missions[0].GetLocalizedRating(missions[0].GetRating()) + "\"]", screen);
            int rated = 0;
            foreach (Mission.Rating rating in Enum.GetValues(typeof(Mission.Rating)))
            {
                // Summing over every rating value gives the number of call-outs rated this month:
                // all four, none of them failed.
                rated += RegionController.Instance.GetRatingAmount(rating);
            }
            Assert.Equal(4, rated);
            Assert.Equal(0, RegionController.Instance.GetRatingAmount(Mission.Rating.Fail));
        }

        [Fact]
        public void R7_Patrol_CarWandersItsCircle_AndTakesABreakdownInRange()
        {
            // The patrol upgrade must be bought, or the floating menu offers no patrol.
            Car car = StartWithCar(1, 500, Upgrade.Type.VehiclePatrol);
            NoCallOuts();

            // A right click on the ground offers Move and Patrol.
            Vector3 point = new Vector3(-50, 0, -60);
            GameRun.Do("click " + Panel + "Unit1", "rclickat " + At(point));
            Assert.Contains("PatrolButton", GameRun.Show(Items + "FloatingMenu(Clone)"));
            // Choosing Patrol closes the floating menu and gives the car a Patrol target.
            GameRun.Do("click " + Items + "FloatingMenu(Clone)/PatrolButton", "frames 1");
            Assert.Null(Player.FindPath(Items + "FloatingMenu(Clone)"));
            Assert.IsType<Patrol>(car.ActiveTarget);

            GameRun.Do("click Region/UI/RegionControl/Timer/Faster");
            Until(delegate { return car.SubState == Unit.Sub.Patrol && Player.FindPath("Indicator(Clone)") != null; }, 300);
            // The patrol circle's indicator has a scale of 50 on each axis.
            Assert.Equal(new Vector3(50, 50, 50), Player.FindPath("Indicator(Clone)").transform.localScale);
            Assert.Contains(car.Name + " starts a patrol.", GameRun.Show("Region/UI/EventLog"));

            // A breakdown within 50 of the patrol's centre draws the car.
            MissionController.Instance.CreateMission(new Vector3(-20, 0, -30), Region.Current.Districts[0], Region.MissionType.Breakdown);
            Mission mission = Region.Current.Missions[0];
            // The car takes the breakdown as its target, and the call-out then moves to Increase
            // while it is worked.
            Until(delegate { return car.ActiveTarget == mission; }, 100);
            Until(delegate { return mission.MyState == Mission.State.Increase; }, 300);
        }

        [Fact]
        public void R8_Fuel_EmptyUnitIsSentHome_StationsRefuel()
        {
            // The refuelling deal gives the region a service station with the gas station icon.
            Car car = StartWithCar(1, 500, Upgrade.Type.RefuellingDeal);
            NoCallOuts();
            Assert.Contains("ServiceStationItem(Clone) [UISprite spriteName=\"gen_icon_gasstation\"]", GameRun.Show("Region/UI/FloatingItems"));

            // Fuel burns on the road; an empty car is disabled and heads home, where it refuels.
            GameRun.Do("click " + Panel + "Unit1", "rclickat " + At(new Vector3(-95, 0, 40)), "click Region/UI/RegionControl/Timer/Faster");
            // Fuel is set to 6 so it runs out on the drive. The car ends disabled with zero fuel
            // and a log line, then drives home.
            car.Fuel = 6f;
            Until(delegate { return car.SubState == Unit.Sub.Disabled; }, 100);
            Assert.Equal(0f, car.Fuel);
            Assert.Contains(car.Name + " has run out of fuel.", GameRun.Show("Region/UI/EventLog"));
            Until(delegate { return car.CurrentState == Unit.State.OnStation; }, 300);
            // Back at its station the car's tank is full again.
            Assert.Equal(car.MaxFuel, car.Fuel);

            // The service station fills the tank on the way.
            car.Fuel = 50f;
            GameRun.Do("rclick " + Items + "ServiceStationItem(Clone)");
            // From 50, a trip to the service station leaves the car above 95 once it has no target
            // left.
            Until(delegate { return car.ActiveTarget == null; }, 200);
            Assert.True(car.Fuel > 95f);
        }

        [Fact]
        public void R9_GameSpeed_ButtonsAndSpace_ChangeTheTickRate_CountdownBar()
        {
            StartWithCar(1, 100);
            string timer = "Region/UI/RegionControl/Timer/";
            // At the start of the month the clock shows 31 days left.
            Assert.Equal("31", GameRun.Show(timer + "Time").Split('"')[1]);

            GameRun.Do("click " + timer + "Pause", "wait 2");
            int elapsed = Timer.MonthTicksElapsed;
            Assert.True(Timer.Paused);
            // Pausing sets the colour grading blend to 0.3 and tints the Pause button, and the
            // month count stays still.
            Assert.Equal(0.3f, UnityEngine.Object.FindObjectOfType<Color3Grading>().BlendAmount, 3);
            Assert.Equal(new Color(1, 0.8f, 0, 1), Player.FindPath(timer + "Pause").GetComponent<UISprite>().color);
            Assert.Equal(elapsed, Timer.MonthTicksElapsed);

            GameRun.Do("click " + timer + "Play", "wait 4");
            // Over 4 seconds, Play adds about 4 ticks, Fast about 8 and Faster about 16. Each
            // range allows one tick either way, for where the wait starts.
            Assert.InRange(Timer.MonthTicksElapsed - elapsed, 3, 5);
            elapsed = Timer.MonthTicksElapsed;
            GameRun.Do("click " + timer + "Fast", "wait 4");
            Assert.InRange(Timer.MonthTicksElapsed - elapsed, 7, 9);
            elapsed = Timer.MonthTicksElapsed;
            GameRun.Do("click " + timer + "Faster", "wait 4");
            Assert.InRange(Timer.MonthTicksElapsed - elapsed, 15, 17);
            Assert.Equal(new Color(1, 0.8f, 0, 1), Player.FindPath(timer + "Faster").GetComponent<UISprite>().color);
            // Only the active speed's button takes the tint, so Play is white again.
            Assert.Equal(Color.white, Player.FindPath(timer + "Play").GetComponent<UISprite>().color);

            // Space pauses and resumes at the speed before.
            GameRun.Do("key Space", "wait 1");
            Assert.True(Timer.Paused);
            GameRun.Do("key Space", "wait 1");
            Assert.False(Timer.Paused);
            // Space resumes at the speed used before the pause, which for Faster is a time scale
            // of 4.
            Assert.Equal(4f, Time.timeScale);

            float progress = (float)Timer.MonthTicksElapsed / Timer.MonthTicksTotal;
            Assert.Equal(1 - progress, Player.FindPath(timer + "Bar").GetComponent<UISprite>().fillAmount, 2);
            // The bar's fill is the share of the month left, and the clock shows that share of 31,
            // truncated. At a progress of 0.5, for example, it shows 15.
            Assert.Equal(((int)((1 - progress) * 31)).ToString(), GameRun.Show(timer + "Time").Split('"')[1]);
        }

        [Fact]
        public void R10_MapCameraAndControls_ZoomPanRotate_CompassAndInfo()
        {
            StartWithCar(1, 100);
            Camera camera = Camera.main;
            string controls = "Region/UI/GameControl/MapControls/";
            // The map camera starts with an orthographic size of 100. Plus brings it to 90, and
            // three Minus clicks to 112.5.
            Assert.Equal(100f, camera.orthographicSize);

            GameRun.Do("click " + controls + "Plus", "frames 1");
            Assert.Equal(90f, camera.orthographicSize);
            Vector3 position = camera.transform.position;
            GameRun.Do("key LeftArrow", "frames 1");
            Assert.True(camera.transform.position.x < position.x);
            GameRun.Do("click " + controls + "Minus", "click " + controls + "Minus", "click " + controls + "Minus", "frames 1");
            Assert.Equal(112.5f, camera.orthographicSize);

            // Right turns the camera to 90 degrees about y, and two Q presses to 270. The compass
            // pointer then matches the camera's rotation.
            GameRun.Do("click " + controls + "Right", "wait 1");
            Assert.Equal(90f, camera.transform.rotation.eulerAngles.y, 1);
            GameRun.Do("key Q", "key Q", "wait 1");
            Assert.Equal(270f, camera.transform.rotation.eulerAngles.y, 1);
            Assert.True(Quaternion.Angle(camera.transform.localRotation, Player.FindPath("Region/UI/GameControl/Compass/Pointer").transform.localRotation) < 0.5f);

            // The compass's button turns its background instead.
            GameRun.Do("click Region/UI/GameControl/Compass/Button", "frames 1");
            // In the compass's other mode the pointer stays still, and the background takes the
            // inverse of the camera's rotation.
            Assert.True(Quaternion.Angle(Quaternion.identity, Player.FindPath("Region/UI/GameControl/Compass/Pointer").transform.localRotation) < 0.5f);
            Assert.True(Quaternion.Angle(Quaternion.Inverse(camera.transform.localRotation), Player.FindPath("Region/UI/GameControl/Compass/Background").transform.localRotation) < 0.5f);

            // The info toggle shows every marker's info.
            MissionController.Instance.CreateDebugMission(Region.MissionType.Breakdown);
            // Markers have no Info child until the toggle sets Region.ShowInfo. The second click
            // switches it off again for the rest of the test.
            Assert.DoesNotContain("Info", GameRun.Do("frames 1", "show " + Items + "BreakdownMissionItem(Clone)"));
            GameRun.Do("click " + controls + "Info", "frames 1");
            Assert.True(Region.ShowInfo);
            Assert.Contains("Info", GameRun.Show(Items + "BreakdownMissionItem(Clone)"));
            GameRun.Do("click " + controls + "Info", "frames 1");

            // Facing west, screen up is world -x: a drag up with the middle button (key code 325)
            // moves the camera to +x.
            float x = camera.transform.position.x;
            GameRun.Do("clickat 640 300", "clickat 325+640 400", "frames 10");
            Assert.True(camera.transform.position.x > x + 10);
        }

        [Fact]
        public void M9_M11_InAMonth_EscapeOpensTheOptions_TheHUDOpensTheHelp_TheClockAndCameraStop()
        {
            StartWithCar(1, 100);
            // Escape opens the options. While they are open, neither the month's ticks nor the
            // camera move, not even under an arrow key.
            GameRun.Do("wait 1", "key Escape", "wait 0.6");
            int elapsed = Timer.MonthTicksElapsed;
            Vector3 position = Camera.main.transform.position;
            GameRun.Do("key LeftArrow", "wait 2");
            Assert.True(OptionsMenu.OptionsOpen);
            Assert.Equal(elapsed, Timer.MonthTicksElapsed);
            Assert.Equal(position, Camera.main.transform.position);

            // Help from the HUD also stops the ticks, and closing it lets them go on.
            GameRun.Do("key Escape", "wait 2", "click Region/UI/GameControl/Help");
            Assert.True(HelpScreen.IsOpen);
            elapsed = Timer.MonthTicksElapsed;
            GameRun.Do("wait 2");
            Assert.Equal(elapsed, Timer.MonthTicksElapsed);
            GameRun.Do("click HelpScreen/Close", "wait 2");
            Assert.True(Timer.MonthTicksElapsed > elapsed);
        }

        [Fact]
        public void R11_MonthEnd_ClosesTheMonth_ShowsTheScreen_BackToTheMenu_AndASecondMonthStartsClean()
        {
            // Mechanics is bought and 190 members given before the two breakdowns are placed.
            Car car = StartWithCar(1, 190, Upgrade.Type.Mechanics);
            NoCallOuts();
            District district = Region.Current.Districts[0];
            MissionController.Instance.CreateMission(new Vector3(-45, 0, -45), district, Region.MissionType.Breakdown);
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -30), district, Region.MissionType.Breakdown);
            Mission first = Region.Current.Missions[0];
            GameRun.Do("click " + Panel + "Unit1", "rclick " + Items + "BreakdownMissionItem(Clone)", "click Region/UI/RegionControl/Timer/Faster");
            // The car closes the first breakdown, rated Good. Reputation and budget are sampled
            // afterwards, so the month-end gains can be compared with them.
            Until(delegate { return !Region.Current.Missions.Contains(first); }, 300);
            Assert.Equal(Mission.Rating.Good, first.GetRating());
            float reputation = Reputation.GetTotalReputation();
            int budget = Budget.Available;
            // A weight of 1 on the first type lets the next month bring one call-out by itself.
            Region.Current.MissionWeights[0] = 1;

            // While the month runs the screen's Close can't be reached.
            Assert.DoesNotContain("Close", GameRun.Show("Region/UI/MonthEndScreen"));
            // Neither Close responds while the month runs, so the scene stays Region1.
            GameRun.Do("click Region/UI/MonthEndScreen/Slide/Close", "click Region/UI/MonthEndScreen/Close", "frames 1");
            Assert.Equal("Region1\n", GameRun.Do("scene"));

            // The car is out again when the month runs out on its own.
            GameRun.Do("rclick " + Items + "BreakdownMissionItem(Clone)", "frames 1");
            // Two ticks before the end, with the car sent to the second breakdown. One second
            // closes the month: the car is home, the call-outs are gone and the count is zeroed.
            // The month is now February, with one call-out rated Good and the unresolved one
            // counted as Failed.
            Timer.MonthTicksElapsed = Timer.MonthTicksTotal - 2;
            GameRun.Do("wait 1");
            Assert.Equal(Unit.State.OnStation, car.CurrentState);
            Assert.Empty(Region.Current.Missions);
            Assert.Equal(0, Timer.MonthTicksElapsed);
            Assert.Equal(Timer.Month.February, Timer.CurrentMonth);
            Assert.Equal(1, RegionController.Instance.GetRatingAmount(Mission.Rating.Good));
            Assert.Equal(1, RegionController.Instance.GetRatingAmount(Mission.Rating.Fail));

            // (3 - 2) / 2 = 0.5 a call-out: Riverside gains 12.5 members, the budget their share.
            string screen = GameRun.Do("wait 3", "show");
            Assert.Equal(reputation + 12.5f, Reputation.GetTotalReputation());
            Assert.Equal(budget + 1, Budget.Available);
            Assert.Contains("Month [UILabel text=\"Month: January\"]", screen);
            Assert.Contains("Region [UILabel text=\"Region: Riverside\"]", screen);
            Assert.Contains("Good [UILabel text=\"Good: 1\"]", screen);
            Assert.Contains("Fail [UILabel text=\"Failed: 1\"]", screen);
            Assert.Contains("Members [UILabel text=\"New members: 12\"]", screen);
            Assert.Contains("Budget [UILabel text=\"Budget gained: 1\"]", screen);
            Assert.Contains("Opened [UILabel text=\"No new district this month.\"]", screen);
            Assert.Contains("Performance [UILabel text=\"One star\"]", screen);
            // The month-end screen replaces the map markers and the HUD in the dump.
            Assert.DoesNotContain("FloatingItems", screen);
            Assert.DoesNotContain("InfoControl", screen);

            // Close: the menu, then the region list's way into the region again.
            GameRun.Do("click Region/UI/MonthEndScreen/Slide/Close", "frames 1");
            Assert.Equal("HQ_Menu\n", GameRun.Do("scene"));
            // Closing goes to the menu scene, clears the current region and removes the region
            // objects.
            Assert.Null(Region.Current);
            Assert.Null(Player.FindPath("Region"));
            Region.Current = Region.Regions[0];
            // Setting the current region and the game state loads the region scene again. The
            // month waits paused, the car is still assigned, and no call-out is left from January.
            GameManager.Instance.GameState = GameManager.State.Region;
            screen = GameRun.Do("frames 2", "show");
            Assert.Equal("Region1\n", GameRun.Do("scene"));
            Assert.True(Timer.Paused);
            Assert.True(Ticker.IsTicking);
            Assert.Contains("Value [UILabel text=\"February\"]", screen);
            Assert.Contains("Status [UILabel text=\"1/1\"]", screen);
            Assert.DoesNotContain("MissionItem", screen);
            GameRun.Do("click Region/UI/RegionControl/Timer/Play", "wait 1.5");
            // Once the month plays, one tick brings the single call-out that the weight of 1
            // allows.
            Assert.Equal(1, Timer.MonthTicksElapsed);
            Assert.Single(Region.Current.Missions);
        }

        [Fact]
        public void R12_HUD_ShowsBudgetReputationMonthCallOutsUnitsWeather_LogAndToasts()
        {
            NewGame(1, 150);
            Weather.CurrentWeather = Weather.Condition.Foggy;
            Timer.CurrentMonth = Timer.Month.May;
            PlayerData.Current.PurchaseUnit<Car>(1);
            // Two cars are bought but only one is assigned, so the HUD counts 1/2 units.
            PlayerData.Current.PurchaseUnit<Car>(1);
            GameRun.Start("Region1");
            GameRun.Do("frames 2", "click " + Items + "VehicleStationItem(Clone)", "click " + Panel + "AssignCar", "click PromptHolder/Prompt(Clone)/OK", "click Region/UI/RegionControl/Timer/Pause");
            NoCallOuts();
            string info = "Region/UI/InfoControl/";
            Assert.Contains("text=\"1\"", GameRun.Show(info + "Budget"));
            Assert.Contains("text=\"150\"", GameRun.Show(info + "Reputation"));
            Assert.Contains("text=\"May\"", GameRun.Show(info + "Month"));
            Assert.Contains("text=\"0\"", GameRun.Show(info + "Missions"));
            Assert.Contains("text=\"1/2\"", GameRun.Show(info + "Units"));
            Assert.Contains("spriteName=\"icon_weather_foggy\"", GameRun.Show(info + "Weather"));

            // A call-out comes with a toast of its description and counts; sent out, the car is
            // logged, and the log line and the toast go after a while.
            MissionController.Instance.CreateMission(new Vector3(-60, 0, -60), Region.Current.Districts[0], Region.MissionType.Breakdown);
            // The expected toast is the call-out's localised description, built before it is sent
            // so it can be looked for in the dump.
            string toast = "label [UILabel text=\"" + Language.Get(Region.Current.Missions[0].DescriptionKey, "BreakdownDescriptions") + "\"]";
            string screen = GameRun.Do("click " + Panel + "Unit1", "rclick " + Items + "BreakdownMissionItem(Clone)", "show Region/UI");
            Assert.Contains(toast, screen);
            Assert.Contains("icon [UISprite spriteName=\"icon_toast_mission\"]", screen);
            Assert.Contains("text=\"1\"", GameRun.Show(info + "Missions"));
            Assert.Contains("text=\"1/2\"", GameRun.Show(info + "Units"));
            Assert.Contains(Unit.Units[0].Name + " is on its way.", screen);
            // After about 5 seconds of play the toast and the dispatch log line are gone. Hovering
            // the weather icon shows what fog does this month.
            GameRun.Do("click Region/UI/RegionControl/Timer/Play", "hover " + info + "Weather", "wait 5.1");
            Assert.Contains("Fog: more accidents need the helicopter this month.", GameRun.Show("TooltipManager"));
            screen = GameRun.Show("Region/UI");
            Assert.DoesNotContain(toast, screen);
            Assert.DoesNotContain("is on its way.", screen);
        }
    }
}
