/*
 * Makes the rear light control toggleable: the adapter itself is the target of a toggle action and
 * reads and writes the electrical system's RearLightsOn. A revealed on/off property, shown without
 * a name, mirrors that flag on each update.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
    public class RearLightSwitchAdapter : VehicleObjectAdapter, IToggleable
    {
        private readonly UIRearLightSwitch _uiObject;
        private BooleanProperty _status;
        private readonly ElectricalSystem _electricalSystem;

        public RearLightSwitchAdapter(UIRearLightSwitch uiObject)
        {
            _uiObject = uiObject;
            _electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            AddObservedObject(_electricalSystem);
        }

        public override string PartName { get { return "REAR_LIGHT_CONTROL"; } }

        protected override void CreateProperties()
        {
            _status = new BooleanProperty("LIGHT_STATUS", _electricalSystem.RearLightsOn, "LIGHTS_ON", "LIGHTS_OFF")
            {ShowName = false, IsRevealed = true};
            AddProperty(_status);
        }

        protected override void UpdateProperties()
        {
            _status.Value = _electricalSystem.RearLightsOn;
        }

        protected override void CreateActions()
        {
            AddAction(new ToggleAction("REAR_LIGHTS", this));
        }

        public bool IsOn
        {
            get { return _electricalSystem.RearLightsOn; }
            // The sound plays with the requested value before the electrical system changes, and
            // it plays even when that value equals the current state.
            set
            {
                _uiObject.PlayToggleSound(value);
                _electricalSystem.RearLightsOn = value;
            }
        }
    }
}
