/*
 * Major parked breakdown that drains the battery to at most half charge; it is fixed once the
 * charge rises above 0.5.
 */
using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Empty Battery")]
    public class EmptyBatteryBreakdown : Breakdown<Battery>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Parked; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "BATTERY_EMPTY"; }}
        public override string DialogueKey {get {return "BATTERY"; }}

        public override bool IsFixed
        {
            get { return Target.Charge > 0.5f; }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // The int 0 and float 0.5f select the float overload of Random.Range, which includes
            // both ends. Even a draw of exactly 0.5 fails the strict check in IsFixed.
            Target.Charge = Random.Range(0, 0.5f);

            return true;
        }
    }
}
