/*
 * Shows whether one wheel's tie rod end is broken and whether it was reported, with inspect and
 * report actions. Tie rod and wheel changes both re-read the flags. The view closes while the tire
 * is attached. It works like the suspension adapter, with the tie rod in place of the shock
 * absorber.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class TieRodAdapter : VehicleObjectAdapter, IReportable
    {
        private readonly WheelSystem _wheelSystem;
        private readonly TieRodEnd _tieRod;

        private BooleanProperty _broken;
        private BooleanProperty _reported;

        public TieRodAdapter(int id)
        {
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            // The tie rod is taken from the wheel system found by index, so it belongs to that
            // same wheel.
            _tieRod = _wheelSystem.TieRod;
                
            // The wheel system is observed too, so the tire check below runs when the tire goes
            // back on.
            AddObservedObject(_tieRod);
            AddObservedObject(_wheelSystem);
        }

        public override String PartName
        {
            get { return "TIE_ROD"; }
        }

        protected override void CreateProperties()
        {
            _broken = new BooleanProperty(PartName + "_STATUS", _tieRod.IsBroken)
                          {
                              TrueText = PartName + "_STATUS_BROKEN",
                              FalseText = PartName + "_STATUS_NOT_BROKEN"
                          };

            // The reported line is hidden while false or unknown, so it only appears after Report
            // has taken effect.
            _reported = new BooleanProperty(PartName + "_STATUS_REPORTED", _tieRod.IsReported)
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
            // Both flags are refreshed before the tire check, so the display is current when
            // BecameInaccessible fires.
            _broken.Value = _tieRod.IsBroken;
            _reported.Value = _tieRod.IsReported;

            if (_wheelSystem.TireAttached)
                OnBecameInaccessible();
        }

        protected override void CreateActions()
        {
            // UnfixableIdentified captures IsBroken at creation time; later changes to the rod do
            // not update it.
            AddAction(new InspectAction(PartName, this) { UnfixableIdentified = _tieRod.IsBroken });
            AddAction(new ReportAction(PartName, this));
        }

        public bool CanBeReported
        {
            // Reporting needs a prior inspection, a broken rod and no earlier report; once
            // reported this turns false, so it cannot be reported twice.
            get { return _tieRod.IsInspected && _tieRod.IsBroken && !_tieRod.IsReported; }
        }

        public void Report()
        {
            // The rod records the report; the property updates through the rod's StatusChanged, if
            // raised.
            _tieRod.Report();
        }
    }
}
