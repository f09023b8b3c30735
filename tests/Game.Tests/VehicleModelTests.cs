/*
 * Checks the repair mission's vehicle model through its part adapters, which hand out the actions
 * a player could take on each part. Each test gets a fresh mission and AccidentVehicle from the
 * constructor, and Dispose tears down the action manager. A table lists every breakdown type with
 * a factory for the adapters that reach its target, the actions that inspect it and the actions
 * that fix it. Do replays those action names by asking every adapter what it offers at that
 * moment. A separate test assembles a tooltip by hand and follows it through inspect, fix and
 * close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalneRia;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The repair mission's vehicle model: every breakdown applies to the vehicle, is revealed by
    /// the inspection it needs and is fixed by the actions the part adapters offer.
    /// </summary>
    public class VehicleModelTests : IDisposable
    {
        /// <summary>
        /// xUnit runs this before every test, so each test begins with the first mission current
        /// and a vehicle that has no breakdowns yet.
        /// </summary>
        public VehicleModelTests()
        {
            DalneRia.Mission.Init();
            DalneRia.Mission.CurrentMission = DalneRia.Mission.Missions[0];
            AccidentVehicle.Current = new AccidentVehicle();
        }

        /// <summary>
        /// Called by xUnit after each test and also at the start of each table row. Destroying the
        /// manager's GameObject keeps flags such as UnfixableIdentified from carrying over into the
        /// next run.
        /// </summary>
        public void Dispose()
        {
            UnityEngine.Object.DestroyImmediate(MissionActionManager.Instance.gameObject);
            AccidentVehicle.Current = null;
        }

        /// <summary>
        /// Takes the actions an adapter offers, as the tooltip's action menu does.
        /// </summary>
        private class Offered : IActionSelector
        {
            /// <summary>
            /// Actions are gathered in the order the adapter offers them. The event and
            /// RemoveAction do nothing, since only the offered list is read.
            /// </summary>
            public readonly List<VehicleAction> Actions = new List<VehicleAction>();
            public event Action ActionTriggered { add { } remove { } }
            public bool IsEmpty { get { return Actions.Count == 0; } }
            public void AddAction(VehicleAction action) { Actions.Add(action); }
            public void RemoveAction(string name) { }
            public void ClearActions() { Actions.Clear(); }
        }

        /// <summary>
        /// A vehicle part of the scene (rendered, so clickable), its fields set before it wakes.
        /// </summary>
        internal static T Part<T>() where T : UIVehiclePart
        {
            // The GameObject stays inactive while the components are added and the rim's
            // references are set, so the part wakes with its fields already in place. The
            // MeshRenderer makes it rendered.
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.AddComponent<MeshRenderer>();
            T part = go.AddComponent<T>();
            UIRim rim = part as UIRim;
            if (rim != null)
            {
                rim.tireObject = new GameObject("tire");
                rim.removedTransform = new GameObject("removed").transform;
            }
            go.SetActive(true);
            return part;
        }

        /// <summary>
        /// Initializes every adapter in place and returns the same array, so a table row can build
        /// and prepare its set in one expression.
        /// </summary>
        internal static VehicleObjectAdapter[] Adapters(params VehicleObjectAdapter[] adapters)
        {
            foreach (VehicleObjectAdapter adapter in adapters)
                adapter.Initialize();
            return adapters;
        }

        /// <summary>
        /// Invokes the named actions in turn; each must be on offer from one of the adapters then.
        /// </summary>
        internal static void Do(VehicleObjectAdapter[] adapters, string actions)
        {
            // Names are separated by spaces and empty entries are dropped, so an empty string runs
            // no actions. The offer is read again for every name because an earlier action, such
            // as an inspection, changes what is on offer.
            foreach (string name in actions.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                VehicleAction action = null;
                foreach (VehicleObjectAdapter adapter in adapters)
                {
                    // Setting ActionSelector makes the adapter fill the selector with its current
                    // actions. The first adapter that has the name wins, through the ??, and the
                    // selector is cleared again so no adapter keeps a reference to it.
                    Offered offered = new Offered();
                    adapter.ActionSelector = offered;
                    action = action ?? offered.Actions.FirstOrDefault(a => a.Name == name);
                    adapter.ActionSelector = null;
                }
                Assert.True(action != null, name + " is not offered");
                action.Invoke();
            }
        }

        private static int Index<T>(IVehicleObject part) where T : class, IVehicleObject
        {
            // This is the part's position among the vehicle's objects of type T, or -1 if it is
            // not among them. The cast throws if the part is not a T.
            return AccidentVehicle.Current.GetObjectsOfType<T>().ToList().IndexOf((T)part);
        }

        private static int Wheel(IVehicleObject part)
        {
            // This is the index of the wheel system that holds the part, or -1 if no wheel holds
            // it. Wheel-bound adapters take this index.
            return AccidentVehicle.Current.GetObjectsOfType<WheelSystem>().ToList()
                .FindIndex(wheel => wheel.GetObjectsOfType<IVehicleObject>().Contains(part));
        }

        private static BrakeSystem.BrakePosition Brake(IVehicleObject caliper)
        {
            BrakeSystem brakes = AccidentVehicle.Current.GetFirstObjectOfType<BrakeSystem>();
            // Any part other than the left caliper maps to Right.
            return brakes.GetBrakeCaliper(BrakeSystem.BrakePosition.Left) == caliper ? BrakeSystem.BrakePosition.Left : BrakeSystem.BrakePosition.Right;
        }

        private static VehicleObjectAdapter[] Lights()
        {
            List<VehicleObjectAdapter> adapters = new List<VehicleObjectAdapter>
            {
                new IgnitionAdapter(),
                new HeadlightSwitchAdapter(Part<UIHeadlightSwitch>()),
                new RearLightSwitchAdapter(Part<UIRearLightSwitch>()),
                new IndicatorSwitchAdapter(Part<UIIndicatorControls>())
            };
            // Every side gets a headlight, brake light, reverse light, and front and back
            // indicator, each on its own new scene part. Together with the ignition and the three
            // switches, this lets the light rows find whichever lamp is broken.
            foreach (ElectricalSystem.LightPosition side in Enum.GetValues(typeof(ElectricalSystem.LightPosition)))
            {
                adapters.Add(new HeadlightAdapter(side, Part<UIHeadlight>()));
                adapters.Add(new BrakeLightAdapter(side, Part<UIBrakeLight>()));
                adapters.Add(new ReverseLightAdapter(side, Part<UIReverseLight>()));
                adapters.Add(new IndicatorAdapter(UIIndicatorLight.IndicatorPosition.Front, side, Part<UIIndicatorLight>()));
                adapters.Add(new IndicatorAdapter(UIIndicatorLight.IndicatorPosition.Back, side, Part<UIIndicatorLight>()));
            }
            return Adapters(adapters.ToArray());
        }

        /// <summary>
        /// Swapping a wheel's tire takes these four steps in order: the nuts come off before the
        /// tire, and go back on after the new one.
        /// </summary>
        private const string NewTire = "ACTION_REMOVE_NUTS ACTION_REMOVE_TIRE ACTION_REPLACE_TIRE ACTION_REPLACE_NUTS";

        private class Row
        {
            public Type Breakdown;
            /// <summary>
            /// Takes the breakdown's target and builds the adapters that reach it. Rows that depend
            /// on a wheel, a side or an index use the target to choose it.
            /// </summary>
            public Func<IVehicleObject, VehicleObjectAdapter[]> Adapters;
            public string Inspect;
            public string Fix;

            public Row(Type breakdown, Func<IVehicleObject, VehicleObjectAdapter[]> adapters, string inspect, string fix)
            {
                Breakdown = breakdown;
                Adapters = adapters;
                Inspect = inspect;
                Fix = fix;
            }
        }

        /// <summary>
        /// A lambda runs only when its row is tested, after that row's vehicle and breakdown exist,
        /// so the Part objects and wheel lookups belong to that run.
        /// </summary>
        private static readonly Row[] Table =
        {
            new Row(typeof(BrokenAlternatorBreakdown), t => Adapters(new AlternatorAdapter(), new SerpentineBeltAdapter(Part<UISerpentineBelt>()), new BatteryAdapter()),
                "ACTION_INSPECT_ALTERNATOR", "ACTION_REMOVE_SERPENTINE_BELT ACTION_REPLACE_ALTERNATOR ACTION_ATTACH_SERPENTINE_BELT ACTION_INSPECT_BATTERY ACTION_FILL_BATTERY"),
            new Row(typeof(BrokenStarterBreakdown), t => Adapters(new StarterMotorAdapter()), "ACTION_INSPECT_STARTER", "ACTION_REPLACE_STARTER"),
            new Row(typeof(BrokenSuspensionBreakdown), t => Adapters(new SuspensionAdapter(Wheel(t))), "ACTION_INSPECT_SUSPENSION", "ACTION_REPORT_SUSPENSION"),
            new Row(typeof(BrokenTieRodEndBreakdown), t => Adapters(new TieRodAdapter(Wheel(t))), "ACTION_INSPECT_TIE_ROD", "ACTION_REPORT_TIE_ROD"),
            new Row(typeof(EmptyBatteryBreakdown), t => Adapters(new BatteryAdapter()), "ACTION_INSPECT_BATTERY", "ACTION_FILL_BATTERY"),
            new Row(typeof(FaultyDistributorCapBreakdown), t => Adapters(new DistributorAdapter()), "ACTION_INSPECT_DISTRIBUTOR_CAP", "ACTION_REPLACE_DISTRIBUTOR_CAP"),
            new Row(typeof(FaultyIgnitionCoilBreakdown), t => Adapters(new IgnitionCoilAdapter()), "ACTION_INSPECT_IGNITION_COIL", "ACTION_REPLACE_IGNITION_COIL"),
            new Row(typeof(FaultyTransmissionBreakdown), t => Adapters(new TransmissionFluidContainerAdapter()), "ACTION_INSPECT_TRANSMISSION_FLUID_TANK", "ACTION_FILL_TRANSMISSION_FLUID_TANK"),
            new Row(typeof(FlatTireBreakdown), t => Adapters(new TireAdapter(Wheel(t)), new TireRimAdapter(Part<UIRim>(), Wheel(t))), "ACTION_INSPECT_TIRE", NewTire),
            new Row(typeof(LockedDoorBreakdown), t => Adapters(new DoorAdapter()), "ACTION_INSPECT_DOOR", "ACTION_UNLOCK_DOOR"),
            new Row(typeof(LockedSteeringWheelBreakdown), t => Adapters(new SteeringWheelAdapter(), new PowerSteeringPumpAdapter()),
                "ACTION_INSPECT_STEERING_WHEEL", "ACTION_INSPECT_STEERING_PUMP ACTION_REPLACE_STEERING_PUMP"),
            new Row(typeof(OutOfFuelBreakdown), t => Adapters(new FuelTankAdapter()), "ACTION_INSPECT_FUEL_TANK", "ACTION_FILL_FUEL_TANK"),
            new Row(typeof(OverheatEngineBreakdown), t => Adapters(new IgnitionAdapter(), new CoolantFluidContainerAdapter()),
                "ACTION_START_ENGINE", "ACTION_INSPECT_COOLANT_TANK ACTION_FILL_COOLANT_TANK"),
            new Row(typeof(StuckBrakeCaliperBreakdown), t => Adapters(new BrakeDiscAdapter(Brake(t)), new BrakeCaliperAdapter(Brake(t))), "ACTION_INSPECT_BRAKES", "ACTION_TRY_UNSTICK_BRAKES"),
            new Row(typeof(StuckHandbrakeBreakdown), t => Adapters(new HandbrakeAdapter(), new BrakeDrumAdapter(BrakeSystem.BrakePosition.Left)), "ACTION_INSPECT_HAND_BRAKE", "ACTION_SHARP_HIT"),
            new Row(typeof(BrakeFluidLowBreakdown), t => Adapters(new BrakeFluidContainerAdapter()), "ACTION_INSPECT_BRAKE_FLUID_TANK", "ACTION_FILL_BRAKE_FLUID_TANK"),
            new Row(typeof(BrokenBrakeLightBreadown), t => Lights(), "ACTION_TOGGLE_ON_MAIN_POWER ACTION_TOGGLE_ON_REAR_LIGHTS", "ACTION_REPLACE_LIGHT"),
            new Row(typeof(BrokenHeadlightBreakdown), t => Lights(), "ACTION_TOGGLE_ON_MAIN_POWER ACTION_TOGGLE_ON_LIGHTS", "ACTION_REPLACE_LIGHT"),
            new Row(typeof(BrokenIndicatorLight), t => Lights(), "ACTION_TOGGLE_ON_MAIN_POWER ACTION_SET_INDICATORS_BOTH", "ACTION_REPLACE_INDICATOR"),
            new Row(typeof(BrokenReverseLightBreakdown), t => Lights(), "ACTION_TOGGLE_ON_MAIN_POWER ACTION_TOGGLE_ON_REAR_LIGHTS", "ACTION_REPLACE_LIGHT"),
            new Row(typeof(BrokenMirrorBreakdown), t => Adapters(new SideMirrorAdapter(Index<SideMirror>(t))), "ACTION_INSPECT_MIRROR", "ACTION_REPAIR_MIRROR"),
            new Row(typeof(BrokenRadiatorBreakdown), t => Adapters(new RadiatorAdapter()), "ACTION_INSPECT_RADIATOR", "ACTION_REPAIR_RADIATOR"),
            new Row(typeof(CoolantFluidLowBreakdown), t => Adapters(new CoolantFluidContainerAdapter()), "ACTION_INSPECT_COOLANT_TANK", "ACTION_FILL_COOLANT_TANK"),
            new Row(typeof(OilLowBreakdown), t => Adapters(new OilTankAdapter()), "ACTION_INSPECT_OIL_TANK", "ACTION_FILL_OIL_TANK"),
            new Row(typeof(TirePressureBreakdown), t => Adapters(new TireAdapter(Wheel(t))), "ACTION_INSPECT_TIRE", "ACTION_FILL_TIRE"),
            new Row(typeof(TireWornBreakdown), t => Adapters(new TireAdapter(Wheel(t)), new TireRimAdapter(Part<UIRim>(), Wheel(t))), "ACTION_INSPECT_TIRE", NewTire),
            new Row(typeof(WindscreenWipersStuckBreakdown), t => Adapters(new WindscreenWipersAdapter()), "ACTION_INSPECT_WIPERS", "ACTION_REPAIR_WIPERS"),
            new Row(typeof(WindscreenWipersWornBreakdown), t => Adapters(new WindscreenWipersAdapter()), "ACTION_INSPECT_WIPERS", "ACTION_REPLACE_WIPERS"),
            new Row(typeof(WiperscreenWiperFluidBreakdown), t => Adapters(new WindscreenWiperFluidContainerAdapter()), "ACTION_INSPECT_WIPER_FLUID_TANK", "ACTION_FILL_WIPER_FLUID_TANK"),
        };

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        private static void Click(ActionMenu menu, string action)
        {
            // Runs the onClick delegates of the first menu label whose text matches, just as a
            // click on that button would. First throws if no such label exists.
            EventDelegate.Execute(menu.GetComponentsInChildren<UILabel>().First(label => label.text == action).GetComponent<UIButton>().onClick);
        }

        private static string Value(VehicleObjectTooltip tooltip)
        {
            // The name and value labels share one prefab, so labels alternate; index 1 is taken to
            // be the first property's value.
            return tooltip.propertyTable.GetComponentsInChildren<UILabel>()[1].text;
        }

        [Fact]
        public void Tooltip_ShowsThePartKeepsItsActionsOpenRenewsThemAfterOneAndClosesOutOfReach()
        {
            // The door starts locked, so inspecting it has something to reveal.
            AccidentVehicle.Current.AddBreakdown(new LockedDoorBreakdown());
            GameObject go = new GameObject("Tooltip");
            // The tooltip is built inactive so its labels, table, menu and prefabs are all wired
            // before it activates.
            go.SetActive(false);
            VehicleObjectTooltip tooltip = go.AddComponent<VehicleObjectTooltip>();
            tooltip.nameLabel = Child(go, "Name").AddComponent<LocalizedLabel>();
            tooltip.nameLabel.localizationSheet = LocalizationSheets.Sheet.Parts;
            tooltip.propertyTable = Child(go, "Properties").AddComponent<PropertyTable>();
            tooltip.propertyTable.propertyNameLabelPrefab = tooltip.propertyTable.propertyValueLabelPrefab = new GameObject("Label").AddComponent<UILabel>();
            GameObject actions = Child(go, "Actions");
            actions.AddComponent<UIGrid>();
            tooltip.actionMenu = actions.AddComponent<ActionMenu>();
            tooltip.actionMenu.actionButtonPrefab = new GameObject("Button").AddComponent<UILabel>();
            tooltip.actionMenu.actionButtonPrefab.gameObject.AddComponent<UIButton>();
            go.SetActive(true);

            tooltip.Adapter = Adapters(new DoorAdapter())[0];
            Assert.Equal("Door", tooltip.nameLabel.Label.text);
            // Before the door is inspected, its value shows "<?>" and no actions are listed until
            // OpenActions is called.
            Assert.Equal("<?>", Value(tooltip));
            Assert.True(tooltip.actionMenu.IsEmpty);
            tooltip.OpenActions();
            // Once the actions are open, Hide leaves the tooltip visible, with both door actions
            // listed.
            tooltip.Hide();
            Assert.True(tooltip.IsVisible);
            Assert.Equal(2, tooltip.actionMenu.ActionCount);

            Click(tooltip.actionMenu, "Inspect the door");
            Assert.Equal("Locked", Value(tooltip));
            // Each click rebuilds the menu from what is then on offer; after the inspection only
            // the unlock action is left.
            Assert.Equal(1, tooltip.actionMenu.ActionCount);
            Click(tooltip.actionMenu, "Unlock the door");
            Assert.Equal("Unlocked", Value(tooltip));

            tooltip.Adapter = Adapters(new SuspensionAdapter(0))[0];
            Assert.Equal(2, tooltip.propertyTable.PropertyCount);
            tooltip.OpenActions();
            Assert.Equal(1, tooltip.actionMenu.ActionCount);
            // Breaking the shock absorber while the suspension tooltip is open makes it close and
            // empties its menu.
            AccidentVehicle.Current.GetWheelSystem(0).ShockAbsorber.IsBroken = true;
            Assert.False(tooltip.IsVisible);
            Assert.True(tooltip.actionMenu.IsEmpty);
        }

        [Fact]
        public void EveryBreakdown_AppliesIsRevealedByItsInspectionAndFixedByTheActionsOffered()
        {
            // There are 29 rows with 29 distinct types, so no breakdown type is listed twice.
            Assert.Equal(29, Table.Select(row => row.Breakdown).Distinct().Count());
            foreach (Row row in Table)
            {
                string name = row.Breakdown.Name;
                // Dispose is called here as well, so every row starts with a new vehicle and a new
                // action manager. xUnit still calls Dispose once after the loop.
                Dispose();
                AccidentVehicle vehicle = AccidentVehicle.Current = new AccidentVehicle();
                Breakdown breakdown = (Breakdown)Activator.CreateInstance(row.Breakdown);
                vehicle.AddBreakdown(breakdown);
                Assert.Contains(breakdown, vehicle.AllBreakdowns);
                // Every breakdown type is expected to expose a public Target property. Reading it
                // by reflection gives the part that the row's adapter factory needs.
                IVehicleObject target = (IVehicleObject)row.Breakdown.GetProperty("Target").GetValue(breakdown);
                VehicleObjectAdapter[] adapters = row.Adapters(target);
                Assert.False(breakdown.IsFixed, name + " fixed once applied");
                Assert.False(breakdown.IsRevealed, name + " revealed before inspection");

                Do(adapters, row.Inspect);
                Assert.True(breakdown.IsRevealed, name + " not revealed by its inspection");
                Assert.False(breakdown.IsFixed, name + " fixed by inspection");
                // An inspection marks UnfixableIdentified exactly when the revealed breakdown's
                // severity is Unfixable, and never otherwise.
                Assert.Equal(breakdown.Severity == Breakdown.SeverityLevel.Unfixable, MissionActionManager.Instance.UnfixableIdentified);

                Do(adapters, row.Fix);
                Assert.True(breakdown.IsFixed, name + " not fixed by its actions");
            }
        }
    }
}
