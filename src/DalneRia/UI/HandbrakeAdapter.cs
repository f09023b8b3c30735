/*
 * Shows whether the handbrake is stuck, based on its broken flag, and offers only an inspect
 * action. Nothing in this adapter frees the handbrake.
 */
using DalneRia.Actions;
using DalneRia.Core;

namespace DalneRia.UI
{
	public class HandbrakeAdapter : VehicleObjectAdapter
	{
		readonly Handbrake _handbrake;
		private BooleanProperty _broken;

        public HandbrakeAdapter()
        {
            var brakeSystem = AccidentVehicle.Current.GetFirstObjectOfType<BrakeSystem>();
            _handbrake = AccidentVehicle.Current.GetFirstObjectOfType<Handbrake>();
            AddObservedObject(_handbrake);
            // The brake system is observed alongside the handbrake, but only the handbrake's
            // broken flag is read into the property.
            AddObservedObject(brakeSystem);
        }

        public override string PartName
		{
            get { return "HAND_BRAKE"; }
		}

        protected override void CreateProperties()
        {
            CreateStatusProperty();
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _handbrake.IsBroken;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
        }

        private void CreateStatusProperty()
        {
			_broken = new BooleanProperty(PartName + "_STATUS", _handbrake.IsBroken)
			{
				FalseText = PartName + "_STATUS_NOT_STUCK", 
				TrueText = PartName + "_STATUS_STUCK"
			};
			AddProperty(_broken);
        }
	}
}
