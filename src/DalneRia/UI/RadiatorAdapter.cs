/*
 * Presents the radiator's broken flag as a leaks or no leaks status and offers inspect and repair
 * actions, with the adapter as the repair target. Repair is offered only while the radiator is
 * broken and the status has been revealed, and it clears the broken flag.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
    public class RadiatorAdapter : VehicleObjectAdapter, IFixable
    {
        private readonly Radiator _radiator;
        private BooleanProperty _broken;

        public RadiatorAdapter()
        {
            _radiator = AccidentVehicle.Current.GetFirstObjectOfType<Radiator>();
            AddObservedObject(_radiator);
        }

        public override string PartName { get { return "RADIATOR"; } }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _radiator.IsBroken)
            {
                FalseText = PartName + "_STATUS_NO_LEAKS",
                TrueText = PartName + "_STATUS_LEAKS"
            };
            AddProperty(_broken);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _radiator.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new RepairAction(PartName, this));
        }

        public bool CanBeFixed
        {
            get
            {
                // Uses _broken, which is created in CreateProperties, so this check depends on the
                // properties existing. For example, a broken but unrevealed radiator gives false.
                return _radiator.IsBroken && _broken.IsRevealed;
            }
        }

        public void Fix()
        {
            _radiator.IsBroken = false;
        }
    }
}
