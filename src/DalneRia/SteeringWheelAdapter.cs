/*
 * Represents the steering wheel, but its status follows the power steering pump's broken flag,
 * shown as locked or not locked. It observes both the wheel and the steering system. It offers
 * only an inspect action, so the status clears only when the pump's broken flag does.
 */
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class SteeringWheelAdapter : VehicleObjectAdapter
    {
        private readonly SteeringSystem _steeringSystem;
        private readonly SteeringWheel _steeringWheel;
        private BooleanProperty _broken;

        public SteeringWheelAdapter()
        {
            _steeringSystem = AccidentVehicle.Current.GetFirstObjectOfType<SteeringSystem>();
            _steeringWheel = _steeringSystem.SteeringWheel;
            AddObservedObject(_steeringWheel);
            AddObservedObject(_steeringSystem);
        }

        public override string PartName { get { return "STEERING_WHEEL"; } }

        protected override void CreateProperties()
        {
            // Read through the steering system each time, not cached, so the pump is looked up on
            // every update.
            _broken = new BooleanProperty(PartName + "_STATUS", _steeringSystem.PowerSteeringPump.IsBroken)
            {
                TrueText = PartName + "_STATUS_LOCKED", FalseText = PartName + "_STATUS_NOT_LOCKED"
            };
            AddProperty(_broken);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _steeringSystem.PowerSteeringPump.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
        }
    }
}
