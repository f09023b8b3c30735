/*
 * Exposes the electrical system's main power as an ignition key part. A revealed on/off property
 * mirrors MainPowerOn. Two actions let the user toggle main power or the engine. The power toggle
 * goes through a private wrapper that reads and writes MainPowerOn on the electrical control, so
 * the toggle action never touches the adapter's own fields.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class IgnitionAdapter : VehicleObjectAdapter
    {
        private readonly ElectricalSystem _electricalSystem;
        private BooleanProperty _powerOn;

        public IgnitionAdapter()
        {
            _electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            AddObservedObject(_electricalSystem);
        }

        public override string PartName { get { return "IGNITION_KEY"; } }

        protected override void CreateProperties()
        {
            // Revealed from creation, so the power state shows without any inspect step; this
            // adapter adds no InspectAction.
            _powerOn = new BooleanProperty("MAIN_POWER", _electricalSystem.MainPowerOn, "POWER_ON", "POWER_OFF")
            {IsRevealed = true};
            AddProperty(_powerOn);
        }

        protected override void UpdateProperties()
        {
            _powerOn.Value = _electricalSystem.MainPowerOn;
        }

        protected override void CreateActions()
        {
            AddAction(new ToggleAction("MAIN_POWER", new MainPowerToggler(_electricalSystem)));
            AddAction(new ToggleEngineAction());
        }

        private class MainPowerToggler : IToggleable
        {
            private readonly IElectricControl _electricControl;

            public MainPowerToggler(IElectricControl electricControl)
            {
                _electricControl = electricControl;
            }

            public bool IsOn
            {
                get { return _electricControl.MainPowerOn; }
                set { _electricControl.MainPowerOn = value; }
            }
        }
    }
}
