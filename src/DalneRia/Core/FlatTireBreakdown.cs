/*
 * Major breakdown that marks a tire broken and deflates it; it is fixed only when the tire is no
 * longer broken and holds some pressure.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Flat Tire")]
    public class FlatTireBreakdown : Breakdown<Tire>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override int ActionPar {get {return 2; }}
        public override string StringId {get {return "TIRE_FLAT"; }}
        public override string DialogueKey {get {return "TIRE"; }}

        public override bool IsFixed
        {
            get { return !Target.IsBroken && Target.Pressure > 0;}
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // A pressure of 0 alone already fails IsFixed. The tire must also stop reporting
            // IsBroken, so restoring only the pressure leaves the breakdown unfixed.
            Target.Status = Tire.TireStatus.Broken;
            Target.Pressure = 0;
            return true;
        }
    }
}
