/*
 * Presents the power steering pump's broken flag as a faulty or not faulty status and offers
 * inspect and replace actions, with the adapter as the target. The status property is built in a
 * helper called from CreateProperties, and CanBeReplaced needs that property. Replacement becomes
 * possible only when the pump is broken and the status is revealed. Replace clears the pump's
 * broken flag, which is also what the steering wheel adapter shows as locked.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
    public class PowerSteeringPumpAdapter : VehicleObjectAdapter, IReplaceable
    {
        private readonly PowerSteeringPump _powerSteeringPump;
        private BooleanProperty _broken;

        public PowerSteeringPumpAdapter()
        {
            _powerSteeringPump = AccidentVehicle.Current.GetFirstObjectOfType<PowerSteeringPump>();
            AddObservedObject(_powerSteeringPump);
        }

        public override string PartName { get { return "STEERING_PUMP"; } }

        protected override void CreateProperties()
        {
            CreateStatusProperty();
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _powerSteeringPump.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            AddAction(new ReplaceAction(PartName, this));
        }

        private void CreateStatusProperty()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _powerSteeringPump.IsBroken)
            {
                FalseText = PartName + "_STATUS_NOT_FAULTY",
                TrueText = PartName + "_STATUS_FAULTY"
            };
            AddProperty(_broken);
        }

        public bool CanBeReplaced
        {
            get
            {
                // Revealing the status is required even when the pump is broken.
                return _powerSteeringPump.IsBroken && _broken.IsRevealed;
            }
        }

        public void Replace()
        {
            _powerSteeringPump.IsBroken = false;
        }
    }
}
