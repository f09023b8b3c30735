/*
 * Unfixable road breakdown on a shock absorber. Here IsFixed means the broken absorber has been
 * reported: it must still be broken and also have IsReported set.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Broken Suspension")]
    [SaveInstanceFields(Visibilities.None)]
    public class BrokenSuspensionBreakdown : Breakdown<ShockAbsorber>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Unfixable; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 4; }}
        public override string StringId {get {return "SUSPENSION_BROKEN"; }}
        public override string DialogueKey {get {return "SUSPENSION"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                // Both flags are required, so an absorber whose IsBroken is false does not count
                // as fixed by this check.
                return (Target.IsBroken && Target.IsReported);
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            Target.IsBroken = true;

            return true;
        }
    }
}
