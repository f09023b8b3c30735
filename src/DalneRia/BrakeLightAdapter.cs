/*
 * Adapts one brake light, picked by position from the vehicle's electrical system, into a part
 * with a broken-or-not status and a replace action. It also copies the light's on state to its UI
 * object. It observes the whole electrical system rather than the single light. A powered light
 * reveals its status and counts as inspected.
 */
using DalneRia.Actions;
using DalneRia.UI;
using DalneRia.Core;

namespace DalneRia
{
    public class BrakeLightAdapter : VehicleObjectAdapter
    {
        private readonly BrakeLight _light;
        private BooleanProperty _lightBroken;
        private readonly UIBrakeLight _uiLight;

        /// <summary>
        /// Replacement is allowed only for a light that is broken and has been inspected. Replacing
        /// only clears the broken flag.
        /// </summary>
        private class LightReplacer : IReplaceable
        {
            readonly VehicleLight _light;

            public LightReplacer(VehicleLight light)
            {
                _light = light;
            }

            public bool CanBeReplaced
            {
                get { return _light.IsBroken && _light.IsInspected; }
            }

            public void Replace()
            {
                _light.IsBroken = false;
            }
        }

        public BrakeLightAdapter(ElectricalSystem.LightPosition location, UIBrakeLight uiLight)
        {
            var electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            _light = electricalSystem.GetBrakeLight(location);
            _uiLight = uiLight;
            // The UI light is synced once at construction so it shows the correct state before the
            // first property update.
            SetUIObjectStatus();
            AddObservedObject(electricalSystem);
        }

        public override string PartName
        {
            get { return "BRAKE_LIGHT"; }
        }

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
            // A light can only be judged when it has power. Power therefore marks it inspected and
            // reveals its status, and this is what later lets LightReplacer allow replacement.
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
    }
}
