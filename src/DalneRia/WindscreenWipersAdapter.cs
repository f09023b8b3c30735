/*
 * Shows the windscreen wipers' status and offers inspect, repair and replace actions. Repair and
 * replace each go through a small private wrapper that gives the wipers the IFixable or
 * IReplaceable interface, so the adapter itself needs neither. Repair needs stuck wipers and
 * replace needs worn ones, both only after inspection.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class WindscreenWipersAdapter : VehicleObjectAdapter
    {
        private readonly WindscreenWipers _windscreenWipers;

        private EnumProperty<WindscreenWipers.WiperStatus> _status;

        public WindscreenWipersAdapter()
        {
            _windscreenWipers = AccidentVehicle.Current.GetFirstObjectOfType<WindscreenWipers>();
            AddObservedObject(_windscreenWipers);
        }

        public override String PartName
        {
            get { return "WIPERS"; }
        }

        protected override void CreateProperties()
        {
            // Status is hidden while unknown, so it appears only after inspection reveals it.
            _status = new EnumProperty<WindscreenWipers.WiperStatus>(PartName + "_STATUS", _windscreenWipers.Status)
                          {
                              ShowIfUnknown = false
                          };

            // OK maps to the not-worn text key, Stuck and Worn to their own keys.
            _status.SetValueString(WindscreenWipers.WiperStatus.OK, PartName + "_STATUS_NOT_WORN");
            _status.SetValueString(WindscreenWipers.WiperStatus.Stuck, PartName + "_STATUS_STUCK");
            _status.SetValueString(WindscreenWipers.WiperStatus.Worn, PartName + "_STATUS_WORN");

            AddProperty(_status);
        }

        protected override void UpdateProperties()
        {
            _status.Value = _windscreenWipers.Status;
        }

        protected override void CreateActions()
        {
            AddAction(new InspectAction(PartName, this));
            // Each action gets a new wrapper around the same wipers object, so both act on one
            // shared state.
            AddAction(new RepairAction(PartName, new WindscreenWipersFixable(_windscreenWipers)));
            AddAction(new ReplaceAction(PartName, new WindscreenWipersReplacer(_windscreenWipers)));
        }

        private class WindscreenWipersReplacer : IReplaceable
        {
            private readonly WindscreenWipers _wipers;

            public WindscreenWipersReplacer(WindscreenWipers wipers)
            {
                _wipers = wipers;
            }

            public bool CanBeReplaced
            {
                // Replacement needs worn wipers that have been inspected; stuck wipers go through
                // the repair wrapper instead.
                get { return _wipers.IsWorn && _wipers.IsInspected; }
            }

            public void Replace()
            {
                _wipers.Replace();
            }
        }

        /// <summary>
        /// Lets the repair action treat stuck wipers as fixable; Fix unsticks them.
        /// </summary>
        private class WindscreenWipersFixable : IFixable
        {
            private readonly WindscreenWipers _wipers;

            public WindscreenWipersFixable(WindscreenWipers wipers)
            {
                _wipers = wipers;
            }

            public bool CanBeFixed
            {
                // Repair needs stuck wipers that have been inspected; worn wipers are handled by
                // replacement instead.
                get { return _wipers.IsStuck && _wipers.IsInspected; }
            }

            public void Fix()
            {
                _wipers.Unstuck();
            }
        }
    }
}
