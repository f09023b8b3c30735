/*
 * Major parked breakdown that locks a door; unlocking it fixes the breakdown, and a missing door
 * counts as fixed.
 */
using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Locked Door")]
    public class LockedDoorBreakdown : Breakdown<Door>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get { return SpawnLocation.Parked; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "DOOR_LOCKED"; }}
        public override string DialogueKey {get {return "LOCKED_OUT"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                return !Target.IsLocked;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // The lock is set without checking whether the door was already locked, and Apply
            // always returns true.
            Target.IsLocked = true;

            // Logs the lock state read back from the door after setting it.
            Debug.Log("Locking Door: " + Target.IsLocked);

            return true;
        }
    }
}
