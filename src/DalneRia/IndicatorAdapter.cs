/*
 * Binds one indicator light, chosen by front/back position and side location, to a UI lamp and a
 * broken or not broken status. Each property update copies the light's on state to the UI lamp.
 * When the light has power, the update also marks the light inspected and reveals its status.
 * Replacement goes through a private wrapper that needs the light to be both broken and inspected,
 * so powering a broken light makes it replaceable.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class IndicatorAdapter : VehicleObjectAdapter
    {
        private readonly VehicleLight _light;
        private BooleanProperty _lightBroken;
        private readonly UIIndicatorLight _uiLights;

        public IndicatorAdapter(UIIndicatorLight.IndicatorPosition position, ElectricalSystem.LightPosition location,
            UIIndicatorLight uiLights)
        {
            var electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            // Front picks the front indicator for the location; any other position value picks the
            // back one.
            _light = position == UIIndicatorLight.IndicatorPosition.Front
                ? electricalSystem.GetFrontIndicatorLight(location)
                : electricalSystem.GetBackIndicatorLight(location);
            _uiLights = uiLights;
            // _uiLights must be assigned before this call; it syncs the UI lamp before any
            // property exists.
            SetUIObjectStatus();
            AddObservedObject(electricalSystem);
        }

        public override string PartName { get { return "INDICATOR_LIGHT"; } }

        protected override void CreateProperties()
        {
            _lightBroken = new BooleanProperty("INDICATOR_STATUS", _light.IsBroken)
            {
                TrueText = "INDICATOR_STATUS_BROKEN",
                FalseText = "INDICATOR_STATUS_NOT_BROKEN",
                ShowName = false,
                ShowIfUnknown = false
            };
            AddProperty(_lightBroken);
        }

        protected override void UpdateProperties()
        {
            _lightBroken.Value = _light.IsBroken;
            SetUIObjectStatus();
            if (_light.HasPower)
            {
                _light.IsInspected = true;
                _lightBroken.Reveal();
            }
        }

        protected override void CreateActions()
        {
            AddAction(new ReplaceAction("INDICATOR", new LightReplacer(_light)));
        }

        private void SetUIObjectStatus()
        {
            _uiLights.LightOn = _light.IsOn;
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
