/*
 * Shows whether the caliper at one brake position is stuck and offers inspection and tire
 * attachment. The adapter observes the wheel system, disc and caliper, and any of them changing
 * re-reads the caliper's stuck flag. Once a tire is attached, BecameInaccessible is raised.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class BrakeDiscAdapter : VehicleObjectAdapter
    {
        private readonly WheelSystem _wheelSystem;
        private readonly BrakeDisc _brakeDisc;
        private readonly BrakeCaliper _brakeCaliper;

        private BooleanProperty _locked;

        public BrakeDiscAdapter(BrakeSystem.BrakePosition position)
        {
            _wheelSystem = AccidentVehicle.Current.GetWheelSystem((int)position);
            var brakeSystem = AccidentVehicle.Current.GetFirstObjectOfType<BrakeSystem>();
            
            _brakeCaliper = brakeSystem.GetBrakeCaliper(position);
            _brakeDisc = brakeSystem.GetBrakeDisc(position);

            AddObservedObject(_wheelSystem);
            AddObservedObject(_brakeDisc);
            AddObservedObject(_brakeCaliper);
        }

        public override String PartName
        {
            get { return "BRAKE_DISC"; }
        }

        protected override void CreateProperties()
        {
            // The stuck flag comes from the caliper, not the disc, so the disc view reports the
            // same state the caliper adapter's unstick action changes.
            _locked = new BooleanProperty("BRAKES_STATUS", _brakeCaliper.IsStuck)
                          {
                              TrueText = "BRAKES_STATUS_STUCK",
                              FalseText = "BRAKES_STATUS_NOT_STUCK"
                          };
            AddProperty(_locked);
        }

        protected override void UpdateProperties()
        {
            // The value is refreshed before the tire check, so the property is current even on the
            // change that closes the view.
            _locked.Value = _brakeCaliper.IsStuck;

            if (_wheelSystem.TireAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction("BRAKES", this));
            // This adapter offers reattachment; if attaching makes the wheel system raise
            // StatusChanged, UpdateProperties sees TireAttached and raises BecameInaccessible.
            AddAction(new AttachTireAction(_wheelSystem));
        }
    }
}
