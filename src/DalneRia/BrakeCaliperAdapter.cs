/*
 * Resolves the wheel system, caliper and disc for one brake position from the current vehicle. The
 * unstick action is built from the caliper and disc together. Caliper and wheel changes both route
 * to UpdateProperties, and there the only step is the tire check.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    /// <summary>
    /// Has no properties and offers only the unstick action. Observing the wheel system lets
    /// UpdateProperties fire once the tire is back on.
    /// </summary>
    public class BrakeCaliperAdapter : VehicleObjectAdapter
    {
        private readonly WheelSystem _wheelSystem;
        private readonly BrakeCaliper _brakeCaliper;
        private readonly BrakeDisc _brakeDisc;

        public BrakeCaliperAdapter(BrakeSystem.BrakePosition position)
        {
            // The brake position is cast straight to a wheel index, whereas BrakeDrumAdapter adds
            // two to the same cast.
            _wheelSystem = AccidentVehicle.Current.GetWheelSystem((int)position);
            var brakeSystem = AccidentVehicle.Current.GetFirstObjectOfType<BrakeSystem>();
            
            _brakeCaliper = brakeSystem.GetBrakeCaliper(position);
            _brakeDisc = brakeSystem.GetBrakeDisc(position);

            AddObservedObject(_wheelSystem);
            // The disc is passed to the action but not observed, so disc status changes alone do
            // not run UpdateProperties here.
            AddObservedObject(_brakeCaliper);
        }

        public override String PartName
        {
            get { return "BRAKE_CALIPER"; }
        }

        protected override void CreateProperties()
        {
            // do nothing
        }

        protected override void UpdateProperties()
        {
            if (_wheelSystem.TireAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            AddAction(new UnstickBrakeAction(_brakeCaliper, _brakeDisc));
        }
    }
}
