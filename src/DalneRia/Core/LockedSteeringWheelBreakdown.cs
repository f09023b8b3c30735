/*
 * Major road breakdown on the steering system. Apply marks its power steering pump broken, and
 * IsFixed is true once the steering system itself no longer reports IsBroken.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Locked Steering Wheel")]
    [SaveInstanceFields(Visibilities.None)]
    public class LockedSteeringWheelBreakdown : Breakdown<SteeringSystem>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "STEERING_WHEEL_LOCKED"; }}
        public override string DialogueKey {get {return "STEERING"; }}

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
            // The pump is reached through the steering system held in Target, and Apply always
            // returns true.
            Target.PowerSteeringPump.IsBroken = true;
            return true;
        }
    }
}
