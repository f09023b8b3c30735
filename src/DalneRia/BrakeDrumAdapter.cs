/*
 * Shows the locked state for one drum brake and offers inspection, hitting the drum and tire
 * attachment. Status comes from the whole brake system rather than the drum, and changes on the
 * wheel, drum or brake system all refresh it. It raises BecameInaccessible once the tire is
 * attached.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class BrakeDrumAdapter : VehicleObjectAdapter
    {
        private readonly WheelSystem _wheelSystem;
        private readonly BrakeDrum _brakeDrum;
        private readonly BrakeSystem _brakeSystem;

        private BooleanProperty _locked;

        public BrakeDrumAdapter(BrakeSystem.BrakePosition position)
        {
            // The wheel index is the position plus two; for example, a position whose int value is
            // 0 reads wheel system 2. The disc and caliper adapters use the position unchanged.
            _wheelSystem = AccidentVehicle.Current.GetWheelSystem(2 + (int) position);
            _brakeSystem = AccidentVehicle.Current.GetFirstObjectOfType<BrakeSystem>();
            _brakeDrum = _brakeSystem.GetBrakeDrum(position);

            AddObservedObject(_wheelSystem);
            AddObservedObject(_brakeDrum);
            AddObservedObject(_brakeSystem);
        }

        public override String PartName
        {
            get { return "BRAKE_DRUM"; }
        }

        protected override void CreateProperties()
        {
            // WheelsLocked is a flag of the brake system, not of this drum, so every drum adapter
            // shows the same value.
            _locked = new BooleanProperty("BRAKES_STATUS", _brakeSystem.WheelsLocked)
                          {
                              TrueText = "BRAKES_STATUS_STUCK",
                              FalseText = "BRAKES_STATUS_NOT_STUCK"
                          };

            AddProperty(_locked);
        }

        protected override void UpdateProperties()
        {
            _locked.Value = _brakeSystem.WheelsLocked;

            if (_wheelSystem.TireAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction("BRAKES", this));
            // The action receives the brake system, matching where the locked flag is read.
            AddAction(new HitDrumBrakeAction(_brakeSystem));
            AddAction(new AttachTireAction(_wheelSystem));
        }
    }
}
