/*
 * Presents the ignition coil's broken flag as a faulty or not faulty status and offers inspect and
 * replace actions, with the adapter itself as the replace target. Replacement is offered only once
 * the coil is broken and its status property has been revealed. Replacing just clears the coil's
 * broken flag.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class IgnitionCoilAdapter : VehicleObjectAdapter, IReplaceable
    {
        private readonly IgnitionCoil _ignitionCoil;
        private BooleanProperty _broken;

        public IgnitionCoilAdapter()
        {
            _ignitionCoil = AccidentVehicle.Current.GetFirstObjectOfType<IgnitionCoil>();
            AddObservedObject(_ignitionCoil);
        }

        public override string PartName { get { return "IGNITION_COIL"; } }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _ignitionCoil.IsBroken)
            {
                TrueText = PartName + "_STATUS_FAULTY",
                FalseText = PartName + "_STATUS_NOT_FAULTY"
            };
            AddProperty(_broken);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _ignitionCoil.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new ReplaceAction(PartName, this));
        }

        public bool CanBeReplaced
        {
            // Reads _broken, so this depends on CreateProperties having run first; a broken coil
            // whose status is still hidden cannot be replaced.
            get { return _ignitionCoil.IsBroken && _broken.IsRevealed; }
        }

        public void Replace()
        {
            _ignitionCoil.IsBroken = false;
        }
    }
}
