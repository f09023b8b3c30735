/*
 * Major road breakdown on a brake caliper. Apply marks the caliper stuck, and IsFixed reads the
 * caliper's IsBroken flag, treating a missing caliper as fixed.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Stuck brake caliper")]
    [SaveInstanceFields(Visibilities.None)]
    public class StuckBrakeCaliperBreakdown : Breakdown<BrakeCaliper>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 3; }}
        public override string StringId {get {return "CALIPER_STUCK"; }}
        public override string DialogueKey {get {return "CALIPER"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                return !Target.IsBroken;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Apply sets only the stuck flag and always returns true.
            Target.IsStuck = true;
            return true;
        }
    }
}
