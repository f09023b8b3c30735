/*
 * Major road breakdown that breaks the distributor. IsFixed is true once the distributor's broken
 * flag is cleared, or when there is no distributor.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Faulty Distributor Cap")]
    public class FaultyDistributorCapBreakdown : Breakdown<Distributor>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "DISTRIBUTOR_CAP_FAULTY"; }}
        public override string DialogueKey {get {return "DISTRIBUTOR_CAP"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                return !Target.IsBroken;
            }
        }

        public override bool IsRevealed
        {
            // Depends only on whether the distributor has been inspected, not on whether it is
            // fixed.
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            // Apply always succeeds and does not look at the distributor's previous state.
            SetContainer(target);
            Target.IsBroken = true;
            return true;
        }
    }
}
