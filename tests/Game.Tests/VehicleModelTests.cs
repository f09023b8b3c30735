using System;
using System.Collections.Generic;
using System.Linq;
using DalneRia.Core;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The repair mission's vehicle model: every breakdown applies, is revealed by the inspection
    /// its adapter offers and is fixed by the model calls of the adapter's action.
    /// </summary>
    public class VehicleModelTests
    {
        /// <summary>
        /// The vehicle tree as AccidentVehicle builds it, children in the same order.
        /// </summary>
        private class Car : VehicleObjectComposite
        {
            public readonly ElectricalSystem Electrical = new ElectricalSystem();
            public readonly FuelSystem Fuel = new FuelSystem();
            public readonly IgnitionSystem Ignition = new IgnitionSystem();
            public readonly SteeringSystem Steering = new SteeringSystem();
            public readonly CoolingSystem Cooling = new CoolingSystem();
            public readonly BrakeSystem Brakes = new BrakeSystem();
            public readonly Engine Engine;
            public readonly List<WheelSystem> Wheels = new List<WheelSystem>();

            public Car()
            {
                Engine = new Engine(Fuel, Ignition, Cooling);
                AddChild(Engine);
                AddChild(Electrical);
                AddChild(Fuel);
                AddChild(Ignition);
                AddChild(Steering);
                AddChild(Cooling);
                AddChild(Brakes);
                for (int i = 0; i < 4; i++)
                {
                    Wheels.Add(new WheelSystem(i < 2));
                    AddChild(Wheels[i]);
                }
                AddChild(new SideMirror());
                AddChild(new SideMirror());
                AddChild(new WindscreenWipers());
                AddChild(new WiperscreenWiperFluidContainer());
                AddChild(new TransmissionFluidContainer());
                AddChild(new Transmission());
                AddChild(new Door());
                AddChild(new Handbrake());
            }

            public WheelSystem WheelOf(Tire tire)
            {
                return Wheels.First(wheel => wheel.Tire == tire);
            }

            /// <summary>
            /// What the remove/replace tire actions do with a new tire, nuts included.
            /// </summary>
            public void FitNewTire(Tire tire)
            {
                WheelSystem wheel = WheelOf(tire);
                wheel.Rim.RemoveNuts();
                Assert.True(wheel.CanWheelBeRemoved);
                wheel.RemoveTire();
                Assert.True(wheel.JackAttached);
                wheel.ReplaceTire();
                wheel.Rim.ReplaceNuts();
                Assert.True(wheel.TireAttached && !wheel.JackAttached && !wheel.Rim.HasMissingNuts);
            }

            /// <summary>
            /// What the ignition key does: power on, crank, and start the engine when the starter
            /// turns it over.
            /// </summary>
            public StarterMotor.Feedback StartEngine()
            {
                Electrical.MainPowerOn = true;
                StarterMotor.Feedback feedback = Electrical.StarterMotor.GetFeedback();
                if (feedback == StarterMotor.Feedback.StartOK)
                    Engine.Start();
                return feedback;
            }
        }

        /// <summary>
        /// A light adapter marks its light inspected once the light has power.
        /// </summary>
        private static void Power(Car car, VehicleLight light)
        {
            car.Electrical.MainPowerOn = true;
            Assert.False(light.HasPower);
            car.Electrical.HeadlightsOn = light is Headlight;
            car.Electrical.RearLightsOn = light is BrakeLight || light is ReverseLight;
            car.Electrical.IndicatorStatus = light is IndicatorLight ? IndicatorStatus.Both : IndicatorStatus.Off;
            Assert.True(light.HasPower);
            Assert.False(light.IsOn);
            light.IsInspected = true;
        }

        private static void Inspect(Car car, IVehicleObject target)
        {
            target.IsInspected = true;
        }

        private class Row
        {
            public Type Breakdown;
            public Action<Car, IVehicleObject> Inspect;
            public Action<Car, IVehicleObject> Fix;

            public Row(Type breakdown, Action<Car, IVehicleObject> inspect, Action<Car, IVehicleObject> fix)
            {
                Breakdown = breakdown;
                Inspect = inspect;
                Fix = fix;
            }
        }

        private static readonly Row[] Table =
        {
            new Row(typeof(BrokenAlternatorBreakdown), (car, t) => car.Electrical.Alternator.IsInspected = true, (car, t) =>
            {
                car.Electrical.SerpentineBelt.Remove();
                car.Electrical.Alternator.IsBroken = false;
                car.Electrical.SerpentineBelt.Attach();
                car.Electrical.Battery.Fill();
            }),
            new Row(typeof(BrokenStarterBreakdown), Inspect, (car, t) => ((StarterMotor)t).IsBroken = false),
            new Row(typeof(BrokenSuspensionBreakdown), Inspect, (car, t) => ((ShockAbsorber)t).Report()),
            new Row(typeof(BrokenTieRodEndBreakdown), Inspect, (car, t) => ((TieRodEnd)t).Report()),
            new Row(typeof(EmptyBatteryBreakdown), Inspect, (car, t) => ((Battery)t).Fill()),
            new Row(typeof(FaultyDistributorCapBreakdown), Inspect, (car, t) => ((Distributor)t).IsBroken = false),
            new Row(typeof(FaultyIgnitionCoilBreakdown), Inspect, (car, t) => ((IgnitionCoil)t).IsBroken = false),
            new Row(typeof(FaultyTransmissionBreakdown), Inspect, (car, t) => ((TransmissionFluidContainer)t).FluidLevel = 1),
            new Row(typeof(FlatTireBreakdown), Inspect, (car, t) => car.FitNewTire((Tire)t)),
            new Row(typeof(LockedDoorBreakdown), Inspect, (car, t) => ((Door)t).IsLocked = false),
            new Row(typeof(LockedSteeringWheelBreakdown), Inspect, (car, t) => car.Steering.PowerSteeringPump.IsBroken = false),
            new Row(typeof(OutOfFuelBreakdown), Inspect, (car, t) => ((FuelTank)t).FluidLevel += 0.25f),
            new Row(typeof(OverheatEngineBreakdown), (car, t) => car.StartEngine(), (car, t) => car.Cooling.CoolantFluidContainer.FluidLevel = 1),
            new Row(typeof(StuckBrakeCaliperBreakdown), Inspect, (car, t) => ((BrakeCaliper)t).UnstickBrake()),
            new Row(typeof(StuckHandbrakeBreakdown), Inspect, (car, t) => car.Brakes.FixStuckHandbrake()),
            new Row(typeof(BrakeFluidLowBreakdown), Inspect, (car, t) => ((BrakeFluidContainer)t).FluidLevel = 1),
            new Row(typeof(BrokenBrakeLightBreadown), (car, t) => Power(car, (VehicleLight)t), (car, t) => ((VehicleLight)t).IsBroken = false),
            new Row(typeof(BrokenHeadlightBreakdown), (car, t) => Power(car, (VehicleLight)t), (car, t) => ((VehicleLight)t).IsBroken = false),
            new Row(typeof(BrokenIndicatorLight), (car, t) => Power(car, (VehicleLight)t), (car, t) => ((VehicleLight)t).IsBroken = false),
            new Row(typeof(BrokenReverseLightBreakdown), (car, t) => Power(car, (VehicleLight)t), (car, t) => ((VehicleLight)t).IsBroken = false),
            new Row(typeof(BrokenMirrorBreakdown), Inspect, (car, t) => ((SideMirror)t).IsBroken = false),
            new Row(typeof(BrokenRadiatorBreakdown), Inspect, (car, t) => ((Radiator)t).IsBroken = false),
            new Row(typeof(CoolantFluidLowBreakdown), Inspect, (car, t) => ((CoolantFluidContainer)t).FluidLevel = 1),
            new Row(typeof(OilLowBreakdown), Inspect, (car, t) => ((OilTank)t).FluidLevel = 1),
            new Row(typeof(TirePressureBreakdown), Inspect, (car, t) => ((Tire)t).Fill()),
            new Row(typeof(TireWornBreakdown), Inspect, (car, t) => car.FitNewTire((Tire)t)),
            new Row(typeof(WindscreenWipersStuckBreakdown), Inspect, (car, t) => ((WindscreenWipers)t).Unstuck()),
            new Row(typeof(WindscreenWipersWornBreakdown), Inspect, (car, t) => ((WindscreenWipers)t).Replace()),
            new Row(typeof(WiperscreenWiperFluidBreakdown), Inspect, (car, t) => ((WiperscreenWiperFluidContainer)t).FluidLevel = 1),
        };

        [Fact]
        public void EveryBreakdown_AppliesIsRevealedByItsInspectionAndFixedByItsAction()
        {
            Assert.Equal(29, Table.Select(row => row.Breakdown).Distinct().Count());
            foreach (Row row in Table)
            {
                string name = row.Breakdown.Name;
                Car car = new Car();
                Breakdown breakdown = (Breakdown)Activator.CreateInstance(row.Breakdown);
                Assert.True(breakdown.Apply(car), name);
                IVehicleObject target = (IVehicleObject)row.Breakdown.GetProperty("Target").GetValue(breakdown);
                Assert.NotNull(target);
                Assert.False(breakdown.IsFixed, name + " fixed once applied");
                Assert.False(breakdown.IsRevealed, name + " revealed before inspection");

                row.Inspect(car, target);
                Assert.True(breakdown.IsRevealed, name + " not revealed by its inspection");
                Assert.False(breakdown.IsFixed, name + " fixed by inspection");

                row.Fix(car, target);
                Assert.True(breakdown.IsFixed, name + " not fixed by its action");
            }
        }

        [Fact]
        public void Composite_SearchesDepthFirstInOrderRaisesChildChangesAndDerivesBrokenNotInspected()
        {
            Car car = new Car();
            Assert.Same(car.Brakes.Handbrake, car.GetFirstObjectOfType<Handbrake>());
            Assert.Same(car.Electrical, car.GetFirstObjectOfType<ElectricalSystem>());
            Assert.Same(car.Electrical.Battery, car.GetFirstObjectOfType(typeof(Battery)));
            for (int i = 0; i < 4; i++)
            {
                Assert.Same(car.Wheels[i], car.GetObjectByIndex<WheelSystem>(i));
                Assert.Equal(i < 2, car.Wheels[i].TieRod != null);
            }
            Assert.Null(car.GetObjectByIndex<WheelSystem>(4));
            Assert.Null(car.Fuel.GetFirstObjectOfType<Battery>());
            Assert.Equal(10, car.GetObjectsOfType<VehicleLight>().Count());
            Assert.Contains(car.GetRandomObjectOfType<Tire>(), car.Wheels.Select(wheel => wheel.Tire));

            List<IVehicleObject> raised = new List<IVehicleObject>();
            car.StatusChanged += raised.Add;
            car.Brakes.BrakeFluidContainer.FluidLevel = 0.5f;
            car.Brakes.BrakeFluidContainer.FluidLevel = 0.5f;
            car.Electrical.HeadlightsOn = true;
            Assert.Equal(new IVehicleObject[] { car, car }, raised);

            Assert.False(car.Steering.IsBroken);
            car.Steering.PowerSteeringPump.IsBroken = true;
            Assert.True(car.Steering.IsBroken && car.IsBroken);

            car.Wheels[0].IsInspected = true;
            Assert.False(car.Wheels[0].Tire.IsInspected);
            Assert.False(car.Electrical.IsInspected);
            car.Electrical.Alternator.IsInspected = true;
            Assert.True(car.Electrical.IsInspected);
        }

        [Fact]
        public void EngineStart_FollowsPowerBatteryStarterFuelIgnitionAndCooling()
        {
            Car car = new Car();
            Assert.Equal(StarterMotor.Feedback.NoSound, car.Electrical.StarterMotor.GetFeedback());
            Assert.Equal(StarterMotor.Feedback.StartOK, car.StartEngine());
            Assert.Equal(Engine.EngineStatus.RunningOK, car.Engine.Status);
            car.Engine.Stop();
            Assert.Equal(Engine.EngineStatus.NotRunning, car.Engine.Status);

            Check(new BrokenStarterBreakdown(), StarterMotor.Feedback.NoSound, Engine.EngineStatus.NotRunning);
            Check(new BrokenAlternatorBreakdown(), StarterMotor.Feedback.NoSound, Engine.EngineStatus.NotRunning);
            Check(new EmptyBatteryBreakdown(), StarterMotor.Feedback.SlowCrank, Engine.EngineStatus.NotRunning);
            Check(new OutOfFuelBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.NotRunning);
            Check(new FaultyIgnitionCoilBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.NotRunning);
            Check(new FaultyDistributorCapBreakdown(), StarterMotor.Feedback.StartOK, Engine.EngineStatus.RunningPoorly);

            car = new Car();
            new OverheatEngineBreakdown().Apply(car);
            int engineEvents = 0;
            car.Engine.StatusChanged += delegate { engineEvents++; };
            car.StartEngine();
            Assert.True(car.Engine.IsOverheated);
            car.Cooling.CoolantFluidContainer.FluidLevel = 1;
            Assert.False(car.Engine.IsOverheated);
            Assert.Equal(2, engineEvents);
        }

        private static void Check(Breakdown breakdown, StarterMotor.Feedback feedback, Engine.EngineStatus status)
        {
            Car car = new Car();
            breakdown.Apply(car);
            Assert.Equal(feedback, car.StartEngine());
            Assert.Equal(status, car.Engine.Status);
            Assert.False(car.Engine.IsOverheated);
        }
    }
}
