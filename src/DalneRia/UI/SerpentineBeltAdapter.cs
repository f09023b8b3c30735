/*
 * Shows the serpentine belt's status as an enum property with strings for OK, Worn and Snapped,
 * hidden while unknown. It keeps a UI belt attached or removed to match the model. Each update
 * copies the status and then calls UpdateUIObject. Inspect targets the adapter, while the remove
 * action is built on the belt model itself.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
    public class SerpentineBeltAdapter : VehicleObjectAdapter
    {
        private readonly UISerpentineBelt _uiObject;
        private readonly SerpentineBelt _serpentineBelt;
        private EnumProperty<SerpentineBelt.BeltStatus> _status;

        public SerpentineBeltAdapter(UISerpentineBelt uiObject)
        {
            _uiObject = uiObject;
            _serpentineBelt = AccidentVehicle.Current.GetFirstObjectOfType<SerpentineBelt>();
            AddObservedObject(_serpentineBelt);
        }

        public override string PartName { get { return "SERPENTINE_BELT"; } }

        protected override void CreateProperties()
        {
            _status = new EnumProperty<SerpentineBelt.BeltStatus>(PartName + "_STATUS", _serpentineBelt.Status)
            {
                ShowIfUnknown = false
            };
            _status.SetValueString(SerpentineBelt.BeltStatus.OK, PartName + "_STATUS_NOT_SNAPPED");
            _status.SetValueString(SerpentineBelt.BeltStatus.Worn, PartName + "_STATUS_WORN");
            _status.SetValueString(SerpentineBelt.BeltStatus.Snapped, PartName + "_STATUS_SNAPPED");
            AddProperty(_status);
        }

        protected override void UpdateProperties()
        {
            _status.Value = _serpentineBelt.Status;
            // Runs on every update, so the UI follows the IsRemoved flag whichever action changed
            // it.
            UpdateUIObject();
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new RemoveSerpentineBeltAction(_serpentineBelt));
        }

        private void UpdateUIObject()
        {
            // Calls Remove or Attach each time, even when the UI is already in that state.
            if (_serpentineBelt.IsRemoved)
                _uiObject.Remove();
            else
                _uiObject.Attach();
        }
    }
}
