/*
 * Covers the repair missions without loading a scene: campaign missions and their vehicles, random
 * missions and mission ratings. Each test gets a new instance, so the constructor re-initialises
 * reputation, regions and missions. Dispose removes the mission action manager and clears the
 * static current mission and vehicle. The rating test drives repairs through the adapter helpers
 * of VehicleModelTests, so it depends on those helpers.
 */
using System;
using System.Linq;
using DalneRia;
using DalneRia.Core;
using DalneRia.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using Mission = DalneRia.Mission;

    /// <summary>
    /// The repair missions: the campaign from its asset, random missions from the breakdown pools,
    /// and the rating and par a mission ends with.
    /// </summary>
    public class MissionTests : IDisposable
    {
        /// <summary>
        /// Reputation, regions and missions are initialised in this order for every test; mission
        /// availability is read against reputation.
        /// </summary>
        public MissionTests()
        {
            Reputation.Init();
            Region.Init();
            Mission.Init();
        }

        /// <summary>
        /// The action manager is a scene object that survives between tests, so it is destroyed
        /// here. The static current mission and vehicle are cleared so that no test sees another
        /// test's values.
        /// </summary>
        public void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(MissionActionManager.Instance.gameObject);
            Mission.CurrentMission = null;
            AccidentVehicle.Current = null;
        }

        [Fact]
        public void Campaign_GivesEachMissionANewVehicleWithItsBreakdownsAndCountsCompletedMissions()
        {
            // The campaign has 11 missions, and together they use every value of the scenery enum.
            Assert.Equal(11, Mission.MissionAmount());
            Assert.Equal(Enum.GetValues(typeof(Mission.Scenery)).Length, Mission.Missions.Select(mission => mission.MissionScenery).Distinct().Count());
            foreach (Mission mission in Mission.Missions)
            {
                Mission.CurrentMission = mission;
                // The object is kept inactive until its models are set, because the component
                // reads them when the object becomes active. Only the model whose index equals the
                // mission's model is left active.
                GameObject scene = new GameObject("vehicle");
                scene.SetActive(false);
                BreakdownVehicle shown = scene.AddComponent<BreakdownVehicle>();
                shown.models = new[] { new GameObject("hatchback"), new GameObject("sedan"), new GameObject("van") };
                scene.SetActive(true);
                Assert.Equal(new[] { (int)mission.Model }, Enumerable.Range(0, 3).Where(i => shown.models[i].activeSelf));

                // Activating the vehicle sets AccidentVehicle.Current to a vehicle with the
                // mission's own breakdowns, none of them fixed.
                AccidentVehicle vehicle = AccidentVehicle.Current;
                Assert.Same(mission.MainBreakdown, vehicle.MainBreakdown);
                Assert.Equal(mission.MinorBreakdowns, vehicle.MinorBreakdowns);
                Assert.DoesNotContain(vehicle.AllBreakdowns, breakdown => breakdown.IsFixed);
                UnityEngine.Object.DestroyImmediate(scene);
            }

            // Only the first two campaign missions are open at the start.
            Assert.Equal(new[] { true, true, false }, Mission.Missions.Take(3).Select(mission => mission.Available));
            // Completing a mission again keeps its better rating, so TwoStar stays after OneStar.
            // A Fail still counts as completed, which gives 2 completed missions.
            Mission.Missions[0].Complete(Mission.Rating.TwoStar);
            Mission.Missions[0].Complete(Mission.Rating.OneStar);
            Mission.Missions[1].Complete(Mission.Rating.Fail);
            Assert.Equal(Mission.Rating.TwoStar, Mission.Missions[0].MissionRating);
            Assert.Equal(2, Mission.CompletedMissions());
            Assert.False(Mission.HasNewMissions());
            // HasNewMissions turns true only once reputation reaches the third mission's member
            // requirement.
            Reputation.AddReputation(Mission.Missions[2].RequiredMembers);
            Assert.True(Mission.HasNewMissions());
        }

        [Fact]
        public void RandomMission_DrawsBreakdownsThatCanHappenInItsScenery()
        {
            for (int i = 0; i < 40; i++)
            {
                // Alternates between scenery values 0 and 1. City breakdowns must be able to
                // appear on Parked cars, and other scenery's breakdowns on the Road.
                Mission.Scenery scenery = (Mission.Scenery)(i % 2);
                Breakdown.SpawnLocation where = scenery == Mission.Scenery.City ? Breakdown.SpawnLocation.Parked : Breakdown.SpawnLocation.Road;
                Mission mission = new Mission(scenery);
                Assert.NotEqual(Breakdown.SeverityLevel.Minor, mission.MainBreakdown.Severity);
                Assert.All(mission.MinorBreakdowns, breakdown => Assert.Equal(Breakdown.SeverityLevel.Minor, breakdown.Severity));
                Assert.All(mission.MinorBreakdowns.Concat(new[] { mission.MainBreakdown }), breakdown => Assert.NotEqual(0, (int)(breakdown.AllowedSpawnLocations & where)));
                // A random mission is always available, and it has at most three minor breakdowns
                // alongside a main breakdown that is not minor.
                Assert.True(mission.Available && mission.MinorBreakdowns.Length <= 3);
            }
        }

        [Fact]
        public void Rating_CountsTheMainFixTheMinorFixesAndParAndPaysOnlyAnImprovement()
        {
            Mission mission = Mission.CurrentMission = Mission.Missions[0];
            MissionActionManager manager = MissionActionManager.Instance;
            VehicleObjectAdapter[] adapters = VehicleModelTests.Adapters(new FuelTankAdapter(), new WindscreenWiperFluidContainerAdapter(), new TireRimAdapter(VehicleModelTests.Part<UIRim>(), 0));
            // The first mission's par is 2 actions, and with nothing fixed its rating is Fail.
            Assert.Equal(2, manager.ParAmount);
            Assert.Equal(Mission.Rating.Fail, manager.GetRating());

            // Each fix takes two actions. The fuel fix alone rates TwoStar, and the wiper fix as
            // well rates Good. Removing the nuts drops the rating to Fail, and putting them back
            // restores Good.
            VehicleModelTests.Do(adapters, "ACTION_INSPECT_FUEL_TANK ACTION_FILL_FUEL_TANK");
            Assert.Equal(Mission.Rating.TwoStar, manager.GetRating());
            VehicleModelTests.Do(adapters, "ACTION_INSPECT_WIPER_FLUID_TANK ACTION_FILL_WIPER_FLUID_TANK");
            Assert.Equal(Mission.Rating.Good, manager.GetRating());
            VehicleModelTests.Do(adapters, "ACTION_REMOVE_NUTS");
            Assert.Equal(Mission.Rating.Fail, manager.GetRating());
            VehicleModelTests.Do(adapters, "ACTION_REPLACE_NUTS");
            Assert.Equal(Mission.Rating.Good, manager.GetRating());
            // One logged action beyond par lowers Good to TwoStar.
            manager.LogAction("extra", 1);
            Assert.Equal(Mission.Rating.TwoStar, manager.GetRating());

            // The end info pays twice the reward in members for TwoStar, and reputation already
            // holds that amount.
            Assert.Equal(2 * mission.Reward, manager.GetMissionEndInfo().members);
            Assert.Equal(2 * mission.Reward, Reputation.GetReputation());
            mission.Complete(manager.GetRating());
            // Once the mission is completed at that rating, the same end info pays nothing,
            // because only an improvement on the recorded rating pays.
            Assert.Equal(0, manager.GetMissionEndInfo().members);
        }
    }
}
