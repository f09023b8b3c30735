/*
 * Major road breakdown that marks the ignition coil broken; clearing that flag fixes it, and a
 * missing coil counts as fixed.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Faulty Ignition Coil")]
    public class FaultyIgnitionCoilBreakdown : Breakdown<IgnitionCoil>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get {return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "IGNITION_COIL_FAULTY"; }}
        public override string DialogueKey {get {return "IGNITION_COIL"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                return !Target.IsBroken;
            }
        }

        public override bool IsRevealed
        {
            // Revealed once the coil has been inspected, whether or not it is fixed.
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);

            // Set unconditionally, so Apply never returns false.
            Target.IsBroken = true;
            return true;
        }
    }
}
