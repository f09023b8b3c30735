/*
 * Major road breakdown that drains the engine's coolant, reached through its cooling system, and
 * is fixed once any coolant is back.
 */
using UnityEngine;
using SaveGameSystem;

namespace DalneRia.Core
{
    [BreakdownInfo("Overheating Engine")]
    [SaveInstanceFields(Visibilities.None)]
    public class OverheatEngineBreakdown : Breakdown<Engine>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get { return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "COOLANT_LOW"; }}
        public override string DialogueKey { get { return "OVERHEAT"; } }

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                return (Target.CoolingSystem.CoolantFluidContainer.FluidLevel > 0);
            }
        }

        public override bool IsRevealed
        {
            // Revealed when the engine has overheated or once the coolant is refilled, so a fix
            // counts as revealing it even if no overheating occurred.
            get { return Target.IsOverheated || IsFixed; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Only the coolant level changes here; Apply does not set IsOverheated itself.
            Target.CoolingSystem.CoolantFluidContainer.FluidLevel = 0;
            return true;
        }
    }
}
