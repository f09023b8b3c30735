using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The map's own model: the budget's refusal and buildings opening by reputation, call-outs
    /// spawned and ticked by the MissionController, districts captured at the month's end.
    /// </summary>
    public class MapModelTests
    {
        /// <summary>
        /// A new game's state without the menu: reputation, regions, budget, units, the repair
        /// missions and the upgrades from their asset.
        /// </summary>
        private static void NewGame()
        {
            Reputation.Init();
            Region.Init();
            Budget.Init();
            Unit.Init();
            DalneRia.Mission.Init();
            Timer.MonthTicksElapsed = 0;
            Upgrade.Upgrades = new List<Upgrade>();
            foreach (UpgradeContainer.UpgradeEntry entry in UpgradeContainer.Instance.upgrades)
            {
                Upgrade.Upgrades.Add(new Upgrade(entry));
            }
        }

        /// <summary>
        /// The current region with a chain of square districts D1-D2-D3 (required reputation 0,
        /// 100, 0), D1 captured, as RegionGraph builds them.
        /// </summary>
        private static District[] Districts(int[] missionWeights)
        {
            Region region = new Region("Region1", missionWeights[0], missionWeights[1], missionWeights[2], missionWeights[3]);
            Vector3[] square = { new Vector3(-10, 0, -10), new Vector3(10, 0, -10), new Vector3(10, 0, 10), new Vector3(-10, 0, 10) };
            int[] required = { 0, 100, 0 };
            District[] districts = new District[3];
            for (int i = 0; i < 3; i++)
            {
                Transform transform = new GameObject("D" + (i + 1)).transform;
                transform.position = new Vector3(100 * i, 0, 0);
                districts[i] = new District(region, i + 1, required[i], i, square, transform, new int[] { 1, 1, 1, 1 });
                districts[i].Stations = new List<Station>();
            }
            districts[0].Neighbours = new District[] { districts[1] };
            districts[1].Neighbours = new District[] { districts[0], districts[2] };
            districts[2].Neighbours = new District[] { districts[1] };
            region.SetDistricts(districts);
            Region.Current = region;
            districts[0].Capture();
            return districts;
        }

        /// <summary>
        /// The region scene's controllers on one object; their Start runs on the next frame and
        /// pauses the month.
        /// </summary>
        private static void RegionScene()
        {
            GameObject controllers = new GameObject("Controllers");
            controllers.AddComponent<RegionController>();
            controllers.AddComponent<MissionController>();
            GameRun.Do("frames 1");
        }

        /// <summary>
        /// Runs frames until the ticker has ticked the count more times.
        /// </summary>
        private static void Ticks(int count)
        {
            int ticks = 0;
            System.Action onTick = delegate { ticks++; };
            Ticker.OnTick += onTick;
            for (int frame = 0; frame < 40 * count && ticks < count; frame++)
            {
                GameRun.Do("frames 1");
            }
            Ticker.OnTick -= onTick;
            Assert.Equal(count, ticks);
        }

        [Fact]
        public void M4_M6_Budget_RefusesWhatMembersDoNotCover_AndBuildingsOpenByReputation()
        {
            GameRun.Start("HQ_Menu");
            NewGame();
            int changes = 0;
            System.Action changed = delegate { changes++; };
            Budget.Changed += changed;
            Region.Regions[0].CurrentReputation = 260;
            Assert.False(Budget.ReserveBudget(6));
            Assert.Equal(5, Budget.Available);
            Assert.Equal(0, changes);
            Budget.Changed -= changed;

            Building.Buildings = new List<Building>();
            foreach (BuildingContainer.BuildingEntry entry in BuildingContainer.Instance.buildings)
            {
                Building.Buildings.Add(new Building(entry));
            }
            Building.CheckAvailableBuildings();
            Assert.Equal(Building.State.Available, Building.GetBuildingOfType(Building.Type.TrainingCentre).BuildingState);
            Assert.Equal(Building.State.Available, Building.GetBuildingOfType(Building.Type.CommunicationCentre).BuildingState);
            Assert.Equal(Building.State.Locked, Building.GetBuildingOfType(Building.Type.HelicopterHangar).BuildingState);
        }

        [Fact]
        public void R2_MissionController_SpawnsCallOutsInControlledDistricts_AndTicksThem()
        {
            GameRun.Start("HQ_Menu");
            NewGame();
            District[] districts = Districts(new int[] { 1, 0, 0, 0 });
            List<AObject> created = new List<AObject>();
            List<AObject> removed = new List<AObject>();
            System.Action<AObject> onCreated = created.Add;
            System.Action<AObject> onRemoved = removed.Add;
            AObject.Created += onCreated;
            AObject.Removed += onRemoved;
            try
            {
                RegionScene();
                MissionController.Instance.minSpawnTicks = 3;
                MissionController.Instance.maxSpawnTicks = 3;
                Assert.Empty(Region.Current.Missions);

                // The month starts paused: no call-out until it runs; then one on the first tick
                // and one every 3 ticks, breakdowns only, all in the controlled district.
                GameRun.Do("wait 3");
                Assert.Empty(Region.Current.Missions);
                Timer.Resume();
                Ticks(10);
                Assert.Equal(4, Region.Current.Missions.Count);
                Assert.Equal(Region.Current.Missions, districts[0].Missions);
                Assert.Empty(districts[1].Missions);
                foreach (Mission mission in Region.Current.Missions)
                {
                    Assert.IsType<BreakdownMission>(mission);
                    Assert.Contains(mission, created);
                    Assert.True(Vector3.Distance(mission.Position, districts[0].Position) <= 10 * Mathf.Sqrt(2) + 0.01f);
                }
                Assert.Equal("NewBreakdownMission", Player.FindPath("MusicManager/UISource").GetComponent<AudioSource>().clip.name);

                // Every open call-out counts down once a tick: the first one has seen 9 ticks, the last
                // none.
                Assert.Equal(21, Region.Current.Missions[0].RemainingTicks);
                Assert.Equal(30, Region.Current.Missions[3].RemainingTicks);

                // Fewer than 11 ticks left in the month: no new call-outs, the open ones go on.
                Timer.MonthTicksElapsed = Timer.MonthTicksTotal - 10;
                Ticks(3);
                Assert.Equal(4, Region.Current.Missions.Count);
                Assert.Equal(18, Region.Current.Missions[0].RemainingTicks);

                // A medical call-out nobody answers fails after 20 ticks and leaves the map.
                MissionController.Instance.CreateDebugMission(Region.MissionType.Medical);
                Mission medical = Region.Current.Missions[4];
                Assert.IsType<MedicalMission>(medical);
                Assert.Same(districts[0], medical.MyDistrict);
                Timer.MonthTicksElapsed = 0;
                Ticks(19);
                Assert.Contains(medical, Region.Current.Missions);
                Ticks(1);
                Assert.DoesNotContain(medical, Region.Current.Missions);
                Assert.DoesNotContain(medical, districts[0].Missions);
                Assert.Contains(medical, removed);
                Assert.Equal(1, RegionController.Instance.GetRatingAmount(Mission.Rating.Fail));
            }
            finally
            {
                AObject.Created -= onCreated;
                AObject.Removed -= onRemoved;
            }
        }

        [Fact]
        public void R11_MonthEnd_FailsOpenCallOuts_AndCapturesAtMostOneBorderingDistrict()
        {
            GameRun.Start("HQ_Menu");
            NewGame();
            District[] districts = Districts(new int[] { 1, 0, 0, 0 });
            Region region = Region.Current;
            RegionScene();
            region.CurrentReputation = 150;

            // D3 needs no reputation but borders no controlled district.
            Assert.False(region.CaptureDistrict(districts[2]));
            Assert.False(region.CaptureDistrict(districts[0]));
            Assert.Equal(1, region.GetControlledDistrictAmount());

            List<District> opened = new List<District>();
            System.Action<RegionController.MonthEndInfo> onEnded = delegate(RegionController.MonthEndInfo info) { opened.Add(info.opened); };
            RegionController.MonthEnded += onEnded;
            try
            {
                // The unanswered call-outs (one with exactly half its 30 ticks left) are closed as
                // failed: the month rates -0.5 and the region loses half its reputation per rating
                // point (50).
                MissionController.Instance.CreateMission(districts[0].Position, districts[0], Region.MissionType.Breakdown);
                MissionController.Instance.CreateMission(districts[0].Position, districts[0], Region.MissionType.Breakdown);
                for (int i = 0; i < 15; i++)
                {
                    region.Missions[1].OnTick();
                }
                RegionController.Instance.EndMonth(false);
                Assert.Empty(region.Missions);
                Assert.Equal(-0.5f, RegionController.Instance.Rating);
                Assert.Equal(125f, region.CurrentReputation);

                // D2 opens; D3, now bordering it, waits for the next month.
                Assert.Equal(new[] { districts[1] }, opened);
                Assert.Equal("Riverside district 2", opened[0].Name);
                Assert.True(districts[1].Controlled);
                Assert.False(districts[2].Controlled);
                RegionController.Instance.EndMonth(false);
                Assert.Equal(new[] { districts[1], districts[2] }, opened);
                Assert.Equal(3, region.GetControlledDistrictAmount());
                RegionController.Instance.EndMonth(false);
                Assert.Null(opened[2]);
            }
            finally
            {
                RegionController.MonthEnded -= onEnded;
            }
        }
    }
}
