/*
 * Shows one wheel's tire status, pressure and tread wear, and offers inspect, fill and puncture
 * repair. Only the tire is observed, so wheel-system changes do not refresh it and it never raises
 * BecameInaccessible. Fix and fill become possible only after the status property is revealed. A
 * puncture must be fixed, returning status to OK, before the tire can be filled.
 */
using System;
using DalneRia.Actions;
using DalneRia.Core;
using DalneRia.UI;

namespace DalneRia
{
    public class TireAdapter : VehicleObjectAdapter, IFillable, IFixable
    {
        private readonly Tire _tire;
        private readonly WheelSystem _wheelSystem;

        private PercentageProperty _pressure;
        private BooleanProperty _worn;
        private EnumProperty<Tire.TireStatus> _status;

        public TireAdapter(int id)
        {
            // The id indexes the vehicle's WheelSystem objects; the wheel itself is kept only to
            // reach its tire.
            _wheelSystem = AccidentVehicle.Current.GetObjectByIndex<WheelSystem>(id);
            _tire = _wheelSystem.Tire;
            AddObservedObject(_tire);
        }

        public override String PartName
        {
            get { return "TIRE"; }
        }

        protected override void CreateProperties()
        {
            // Status is hidden while unknown, so it appears only after inspection reveals it.
            _status = new EnumProperty<Tire.TireStatus>("TIRE_STATUS", _tire.Status)
                          {
                              ShowIfUnknown = false
                          };
            // Each status value maps to its own text key; a status without a mapping here has no
            // key set.
            _status.SetValueString(Tire.TireStatus.OK, "TIRE_STATUS_NOT_BROKEN");
            _status.SetValueString(Tire.TireStatus.Punctured, "TIRE_STATUS_PUNCTURED");
            _status.SetValueString(Tire.TireStatus.Broken, "TIRE_STATUS_BROKEN");

            _worn = new BooleanProperty("TREAD_STATUS", _tire.TreadsWorn)
                        {
                            TrueText = "TREAD_STATUS_WORN",
                            FalseText = "TREAD_STATUS_NOT_WORN",
                            ShowIfUnknown = false
                        };

            // Pressure has no ShowIfUnknown override, unlike the status and tread properties.
            _pressure = new PercentageProperty("TIRE_PRESSURE", _tire.Pressure);

            // Add order sets the display order and the order PropertyStatus joins them: status,
            // pressure, tread.
            AddProperty(_status);
            AddProperty(_pressure);
            AddProperty(_worn);
        }

        protected override void UpdateProperties()
        {
            // All three values are copied from the tire on every tire status change.
            _status.Value = _tire.Status;
            _pressure.Value = _tire.Pressure;
            _worn.Value = _tire.TreadsWorn;
        }

        protected override void CreateActions()
        {
			AddAction(new InspectAction("TIRE", this));
            AddAction(new FillAction("TIRE", this));
            // The repair action uses this adapter as its IFixable, so CanBeFixed and Fix below
            // drive it.
            AddAction(new RepairAction("PUNCTURE", this));
        }

        public bool CanBeFixed
        {
            // Both conditions are needed: a punctured tire whose status has not been revealed yet
            // cannot be fixed.
            get { return _tire.Status == Tire.TireStatus.Punctured && _status.IsRevealed; }
        }

        public void Fix()
        {
            // Only the status is set; pressure is left as it was, so a refilled tire may still
            // need CanBeFilled.
            _tire.Status = Tire.TireStatus.OK;
        }

        public bool CanBeFilled
        {
            get
            {
                // Filling needs a revealed status, an OK tire and wrong pressure; for example, a
                // punctured tire returns false until Fix sets it to OK.
                return _status.IsRevealed && _tire.Status == Tire.TireStatus.OK && !_tire.HasCorrectPressure;
            }
        }

        public void Fill()
        {
            _tire.Fill();
        }
    }
}
