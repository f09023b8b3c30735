/*
 * Major road breakdown that empties the fuel tank; any fuel that brings the level above zero fixes
 * it.
 */
using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Out of fuel")]
    [SaveInstanceFields(Visibilities.None)]
    public class OutOfFuelBreakdown : Breakdown<FuelTank>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get { return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "OUT_OF_GAS"; }}

        public override bool IsFixed
        {
            get { return (Target.FluidLevel > 0); }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Apply always empties the tank and reports success, however much fuel was there.
            Target.FluidLevel = 0;
            return true;
        }
    }
}
