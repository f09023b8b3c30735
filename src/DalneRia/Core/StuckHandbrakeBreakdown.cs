/*
 * Major parked breakdown that engages the handbrake, breaks it and locks the wheels, all through
 * the brake system.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Stuck handbrake")]
    [SaveInstanceFields(Visibilities.None)]
    public class StuckHandbrakeBreakdown : Breakdown<BrakeSystem>
    {
        public override SeverityLevel Severity { get { return SeverityLevel.Major; } }
        public override SpawnLocation AllowedSpawnLocations {get { return SpawnLocation.Parked; }}
        public override int ActionPar {get {return 3; }}
        public override string StringId {get {return "HAND_BRAKE_STUCK"; }}
        public override string DialogueKey {get {return "HAND_BRAKE"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                // Only the handbrake's broken flag decides IsFixed; whether it is still on or the
                // wheels are still locked is not checked.
                return !Target.Handbrake.IsBroken;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // All three flags are set in one call, and Apply always returns true.
            Target.Handbrake.IsOn = true;
            Target.Handbrake.IsBroken = true;
            Target.WheelsLocked = true;
            return true;
        }
    }
}
