/*
 * Major breakdown, limited to parked spawns, that breaks the starter motor and reports fixed once
 * the motor is no longer broken.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Broken Starter")]
    public class BrokenStarterBreakdown : Breakdown<StarterMotor>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Parked; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get { return "STARTER_BROKEN"; }}
        public override string DialogueKey {get {return "STARTER"; }}

        public override bool IsFixed
        {
            get {
                // With no starter motor assigned, the breakdown counts as fixed.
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
            // Apply ignores the motor's current state: it sets the broken flag and returns true
            // even if the motor was already broken.
            SetContainer(target);
            Target.IsBroken = true;
            return true;
        }
    }
}
