/*
 * Tests the vehicle built for the repair mission through its public surface. The first test covers
 * finding parts by type and wheel location, which breakdowns the vehicle keeps, and how a wheel
 * reports whether its tire is attached. The second covers the composite part tree: searches over
 * all parts or a branch, change events that reach the vehicle, and Broken and Inspected flags
 * taken from the parts inside. The third maps each breakdown to the starter feedback and engine
 * status it causes. Every test and every Check call builds a new vehicle, so no state carries over
 * from one to the next.
 */
using System.Linq;
using DalneRia.Core;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The vehicle the repair mission builds: its lookups, how it keeps the breakdowns applied to
    /// it and how its engine starts.
    /// </summary>
    public class AccidentVehicleTests
    {
        [Fact]
        public void Vehicle_FindsBrakeHandbrakeAndWheelsInOrderAndKeepsAppliedBreakdowns()
        {
            AccidentVehicle vehicle = new AccidentVehicle();
            // The handbrake reached through the brake system must be the same object that the type
            // search over the whole vehicle finds first.
            Assert.Same(vehicle.GetFirstObjectOfType<BrakeSystem>().Handbrake, vehicle.GetFirstObjectOfType<Handbrake>());
            // Only the front-right wheel is expected to have a tie rod; the rear-left one must
            // give null.
            Assert.NotNull(vehicle.GetWheelSystem(AccidentVehicle.WheelLocation.FrontRight).TieRod);
            Assert.Null(vehicle.GetWheelSystem(AccidentVehicle.WheelLocation.RearLeft).TieRod);
            Assert.True(vehicle.TiresAttached && vehicle.SerpentineBeltAttached && !vehicle.DoorOpen);

            BrokenSuspensionBreakdown main = new BrokenSuspensionBreakdown();
            OilLowBreakdown minor = new OilLowBreakdown();
            BrokenHeadlightBreakdown headlight = new BrokenHeadlightBreakdown();
            // The first breakdown passed becomes MainBreakdown and the others become minor
            // breakdowns, in the order they were passed.
            vehicle.AddBreakdowns(main, minor, headlight);
            // With every headlight already broken, a second headlight breakdown must not be added,
            // so MinorBreakdowns stays at exactly the two set earlier.
            foreach (Headlight light in vehicle.GetObjectsOfType<Headlight>())
                light.IsBroken = true;
            vehicle.AddBreakdown(new BrokenHeadlightBreakdown());
            Assert.Same(main, vehicle.MainBreakdown);
            Assert.Equal(new Breakdown[] { minor, headlight }, vehicle.MinorBreakdowns);

            // GetWheelSystem also accepts an int for a wheel location. A tire only counts as
            // attached once the tire is back on and its rim nuts are in place, so the check stays
            // false after AttachTire until ReplaceNuts is called.
            WheelSystem wheel = vehicle.GetWheelSystem(0);
            wheel.Rim.RemoveNuts();
            wheel.RemoveTire();
            Assert.False(vehicle.TiresAttached);
            wheel.AttachTire();
            Assert.False(vehicle.TiresAttached);
            wheel.Rim.ReplaceNuts();
            Assert.True(vehicle.TiresAttached);
        }

        [Fact]
        public void Composite_SearchesDepthFirstRaisesChildChangesAndDerivesBrokenNotInspected()
        {
            AccidentVehicle vehicle = new AccidentVehicle();
            ElectricalSystem electrical = vehicle.GetFirstObjectOfType<ElectricalSystem>();
            BrakeSystem brakes = vehicle.GetFirstObjectOfType<BrakeSystem>();
            SteeringSystem steering = vehicle.GetFirstObjectOfType<SteeringSystem>();
            Assert.Same(electrical.Battery, vehicle.GetFirstObjectOfType(typeof(Battery)));
            // An index past the last wheel gives null instead of throwing.
            Assert.Null(vehicle.GetObjectByIndex<WheelSystem>(4));
            // A search started from a branch (the fuel system) looks only inside that branch, so
            // it can't reach the battery in the electrical system.
            Assert.Null(vehicle.GetFirstObjectOfType<FuelSystem>().GetFirstObjectOfType<Battery>());
            Assert.Equal(10, vehicle.GetObjectsOfType<VehicleLight>().Count());
            Assert.Contains(vehicle.GetRandomObjectOfType<Tire>(), vehicle.GetObjectsOfType<Tire>());

            // Setting the same fluid level twice raises the event only once, so the count of 2 is
            // that change plus the headlight switch. Each event, even one raised deep in the tree,
            // must reach the vehicle's handler with the vehicle as its argument.
            int raised = 0;
            vehicle.StatusChanged += delegate(IVehicleObject changed) { Assert.Same(vehicle, changed); raised++; };
            brakes.BrakeFluidContainer.FluidLevel = 0.9f;
            brakes.BrakeFluidContainer.FluidLevel = 0.9f;
            electrical.HeadlightsOn = true;
            Assert.Equal(2, raised);

            // Broken is taken from the parts inside: one broken pump makes the steering system and
            // the whole vehicle broken.
            Assert.False(steering.IsBroken);
            steering.PowerSteeringPump.IsBroken = true;
            Assert.True(steering.IsBroken && vehicle.IsBroken);

            // Marking a wheel system inspected does not pass down to its tire, while inspecting
            // only the alternator is enough for the electrical system to count as inspected.
            vehicle.GetWheelSystem(0).IsInspected = true;
            Assert.False(vehicle.GetWheelSystem(0).Tire.IsInspected);
            Assert.False(electrical.IsInspected);
            electrical.Alternator.IsInspected = true;
            Assert.True(electrical.IsInspected);
        }

        [Fact]
        public void EngineStart_FollowsPowerBatteryStarterFuelIgnitionAndCooling()
        {
            AccidentVehicle vehicle = new AccidentVehicle();
            // Without main power the starter makes no sound. Once power is on, the engine starts
            // and runs properly, and KillEngine returns it to not running.
            Assert.Equal(StarterMotor.Feedback.NoSound, vehicle.StartEngine());
            vehicle.ElectricControls.MainPowerOn = true;
            Assert.Equal(StarterMotor.Feedback.StartOK, vehicle.StartEngine());
            Assert.Equal(Engine.EngineStatus.RunningOK, vehicle.EngineStatus);
            vehicle.KillEngine();
            Assert.Equal(Engine.EngineStatus.NotRunning, vehicle.EngineStatus);

            // Each breakdown on its own, with power on, gives one result: a broken starter or
            // alternator leaves the starter silent, an empty battery gives a slow crank, and no
            // fuel or a faulty coil lets the starter turn without the engine running. A faulty
            // distributor cap lets the engine run, but poorly.
            Check(new BrokenStarterBreakdown(), StarterMotor.Feedback.NoSound, Engine.EngineStatus.NotRunning);
            Check(new BrokenAlternatorBreakdown(), StarterMotor.Feedback.NoSound, Engine.EngineStatus.NotRunning);
            Check(new EmptyBatteryBreakdown(), StarterMotor.Feedback.SlowCrank, Engine.EngineStatus.NotRunning);
            Check(new OutOfFuelBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.NotRunning);
            Check(new FaultyIgnitionCoilBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.NotRunning);
            Check(new FaultyDistributorCapBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.RunningPoorly);

            // With the overheat breakdown, starting the engine overheats it, and filling the
            // coolant to level 1 clears that. Across the start and the refill, the engine must
            // raise exactly two status events.
            vehicle = new AccidentVehicle();
            vehicle.AddBreakdown(new OverheatEngineBreakdown());
            Engine engine = vehicle.GetFirstObjectOfType<Engine>();
            int engineEvents = 0;
            engine.StatusChanged += delegate { engineEvents++; };
            vehicle.ElectricControls.MainPowerOn = true;
            vehicle.StartEngine();
            Assert.True(engine.IsOverheated);
            vehicle.GetFirstObjectOfType<CoolantFluidContainer>().FluidLevel = 1;
            Assert.False(engine.IsOverheated);
            Assert.Equal(2, engineEvents);
        }

        /// <summary>
        /// Builds a new vehicle for each breakdown so that no two breakdowns combine, turns main
        /// power on, and also requires that none of these breakdowns overheats the engine.
        /// </summary>
        private static void Check(Breakdown breakdown, StarterMotor.Feedback feedback, Engine.EngineStatus status)
        {
            AccidentVehicle vehicle = new AccidentVehicle();
            vehicle.AddBreakdown(breakdown);
            vehicle.ElectricControls.MainPowerOn = true;
            Assert.Equal(feedback, vehicle.StartEngine());
            Assert.Equal(status, vehicle.EngineStatus);
            Assert.False(vehicle.GetFirstObjectOfType<Engine>().IsOverheated);
        }
    }
}
