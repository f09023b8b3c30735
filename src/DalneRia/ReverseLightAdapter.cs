/*
 * Binds the reverse light at one location to a UI light and a broken or not broken status. The
 * status shows no name and stays hidden while unknown. Every update copies the light's on state to
 * the UI. When the light has power, the update marks it inspected and reveals the status. The
 * replace wrapper is usable only when the light is both broken and inspected.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class ReverseLightAdapter : VehicleObjectAdapter
    {
        private readonly VehicleLight _light;
        private BooleanProperty _lightBroken;
        private readonly UIReverseLight _uiLight;

        public ReverseLightAdapter(ElectricalSystem.LightPosition location, UIReverseLight uiLight)
        {
            var electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            _light = electricalSystem.GetReverseLight(location);
            _uiLight = uiLight;
            // Needs _uiLight assigned first; it syncs the UI before any properties are created.
            SetUIObjectStatus();
            AddObservedObject(electricalSystem);
        }

        public override string PartName { get { return "BACKUP_LIGHT"; } }

        protected override void CreateProperties()
        {
            _lightBroken = new BooleanProperty("LIGHT_STATUS", _light.IsBroken)
            {
                TrueText = "LIGHT_STATUS_BROKEN",
                FalseText = "LIGHT_STATUS_NOT_BROKEN",
                ShowName = false,
                ShowIfUnknown = false
            };
            AddProperty(_lightBroken);
        }

        protected override void UpdateProperties()
        {
            _lightBroken.Value = _light.IsBroken;
            SetUIObjectStatus();
            // Power alone triggers the reveal here; this part has no InspectAction, so this code
            // leaves an unpowered light's status hidden.
            if (_light.HasPower)
            {
                _light.IsInspected = true;
                _lightBroken.Reveal();
            }
        }

        protected override void CreateActions()
        {
            AddAction(new ReplaceAction("LIGHT", new LightReplacer(_light)));
        }

        private void SetUIObjectStatus()
        {
            _uiLight.LightOn = _light.IsOn;
        }

        private class LightReplacer : IReplaceable
        {
            private readonly VehicleLight _light;

            public LightReplacer(VehicleLight light)
            {
                _light = light;
            }

            public bool CanBeReplaced { get { return _light.IsBroken && _light.IsInspected; } }

            public void Replace()
            {
                _light.IsBroken = false;
            }
        }
    }
}
