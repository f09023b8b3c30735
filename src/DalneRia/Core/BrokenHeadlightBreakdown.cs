/*
 * Minor breakdown that marks a headlight broken and is fixed once the headlight's broken flag is
 * cleared.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Broken Headlight", IsMinor = true)]
    public class BrokenHeadlightBreakdown : Breakdown<Headlight>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Minor; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "DRIVING_LIGHT_OUT"; }}
        public override string DialogueKey {get {return "FRONT_LIGHT"; }}

        public override bool IsFixed
        {
            get { return !Target.IsBroken; }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // Apply refuses a headlight that is already broken, returning false without changing
            // it; the flag is set only on a working one.
            if (Target.IsBroken) return false;

            Target.IsBroken = true;
            return true;
        }
    }
}
