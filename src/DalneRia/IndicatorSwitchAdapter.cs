/*
 * Reflects the electrical system's indicator setting as a revealed, named enum property, with a
 * display string for each of Off, Left, Right and Both. It offers one set-indicators action per
 * IndicatorStatus value. Each action gets this adapter and the electrical system. StatusChanged
 * hands a status to the UI controls so they can play its sound.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class IndicatorSwitchAdapter : VehicleObjectAdapter
    {
        private readonly UIIndicatorControls _uiObject;
        private readonly ElectricalSystem _electricalSystem;
        private EnumProperty<IndicatorStatus>  _status;

        public IndicatorSwitchAdapter(UIIndicatorControls uiObject)
        {
            _uiObject = uiObject;
            _electricalSystem = AccidentVehicle.Current.GetFirstObjectOfType<ElectricalSystem>();
            AddObservedObject(_electricalSystem);
        }

        public override string PartName { get { return "INDICATOR_CONTROL"; } }

        protected override void CreateProperties()
        {
            _status = new EnumProperty<IndicatorStatus>("INDICATOR_STATUS", _electricalSystem.IndicatorStatus)
            {
                IsRevealed = true, ShowName = true
            };
            _status.SetValueString(IndicatorStatus.Off, "INDICATORS_OFF");
            _status.SetValueString(IndicatorStatus.Left, "INDICATORS_LEFT");
            _status.SetValueString(IndicatorStatus.Right, "INDICATORS_RIGHT");
            _status.SetValueString(IndicatorStatus.Both, "INDICATORS_BOTH");
            AddProperty(_status);
        }

        protected override void UpdateProperties()
        {
            _status.Value = _electricalSystem.IndicatorStatus;
        }

        protected override void CreateActions()
        {
            // Enum.GetValues enumerates every declared IndicatorStatus value, so a value added to
            // the enum also gets an action here. It gets no display string unless one is set
            // above.
            foreach (var statusValue in System.Enum.GetValues(typeof (IndicatorStatus)))
            {
                AddAction(new SetIndicatorsAction(this, _electricalSystem, (IndicatorStatus)statusValue));
            }
        }

        public void StatusChanged(IndicatorStatus status)
        {
            _uiObject.PlayStatusSound(status);
        }
    }
}
