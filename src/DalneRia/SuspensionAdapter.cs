/*
 * Shows whether one wheel's shock absorber is broken and whether that was reported, with inspect
 * and report actions. Both the absorber and its wheel system are observed. Any change re-reads
 * both flags and raises BecameInaccessible while the tire is attached. Reporting goes through
 * IReportable and is gated on inspection.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class SuspensionAdapter : VehicleObjectAdapter, IReportable
    {
        private readonly WheelSystem _wheelSystem;
        private readonly ShockAbsorber _shockAbsorber;

        private BooleanProperty _broken;
        private BooleanProperty _reported;

        public SuspensionAdapter(int id)
        {
            // The id indexes the vehicle's WheelSystem objects; the absorber is taken from that
            // wheel.
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            _shockAbsorber = _wheelSystem.ShockAbsorber;
            
            AddObservedObject(_shockAbsorber);
            AddObservedObject(_wheelSystem);
        }

        public override String PartName
        {
            get { return "SUSPENSION"; }
        }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _shockAbsorber.IsBroken)
                          {
                              TrueText = PartName + "_STATUS_BROKEN",
                              FalseText = PartName + "_STATUS_NOT_BROKEN"
                          };

            // With ShowIfFalse and ShowIfUnknown off, the reported line stays hidden until the
            // report has been made.
            _reported = new BooleanProperty(PartName + "_STATUS_REPORTED", _shockAbsorber.IsReported)
                            {
                                TrueText = PartName + "_STATUS_REPORTED_YES",
                                FalseText = PartName + "_STATUS_REPORTED_NO",
                                ShowIfUnknown = false,
                                ShowIfFalse = false
                            };

            AddProperty(_broken);
            AddProperty(_reported);
        }

        protected override void UpdateProperties()
        {
            _broken.Value = _shockAbsorber.IsBroken;
            _reported.Value = _shockAbsorber.IsReported;

            // The flags are refreshed first so the last change before closing is still shown.
            if (_wheelSystem.TireAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            // UnfixableIdentified is read once here at action creation, not updated later when
            // IsBroken changes.
            AddAction(new InspectAction(PartName, this) { UnfixableIdentified = _shockAbsorber.IsBroken });
            AddAction(new ReportAction(PartName, this));
        }

        public bool CanBeReported
        {
            // All three must hold: inspected, broken and not yet reported. For example, a broken
            // absorber that was never inspected returns false.
            get { return _shockAbsorber.IsInspected && _shockAbsorber.IsBroken && !_shockAbsorber.IsReported; }
        }

        public void Report()
        {
            // The absorber's own state changes; the reported property follows only if it raises
            // StatusChanged.
            _shockAbsorber.Report();
        }
    }
}
