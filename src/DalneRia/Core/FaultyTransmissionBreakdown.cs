/*
 * Major road breakdown that empties the transmission fluid container; any fluid level above zero
 * counts as fixed.
 */
using SaveGameSystem;

namespace DalneRia.Core
{
    [SaveInstanceFields(Visibilities.None)]
    [BreakdownInfo("Faulty Transmission")]
    public class FaultyTransmissionBreakdown : Breakdown<TransmissionFluidContainer>
    {
        public override SeverityLevel Severity {get {return SeverityLevel.Major; }}
        public override SpawnLocation AllowedSpawnLocations {get { return SpawnLocation.Road; }}
        public override int ActionPar {get {return 1; }}
        public override string StringId {get {return "TRANSMISSION_FAULTY"; }}
        public override string DialogueKey {get {return "TRANSMISSION"; }}

        public override bool IsFixed
        {
            get {
                if (Target == null) return true;
                // Strictly greater than zero, so the empty level set by Apply is not fixed, while
                // even a small refill is.
                return Target.FluidLevel > 0;
            }
        }

        public override bool IsRevealed
        {
            get { return Target.IsInspected; }
        }

        public override bool Apply(IVehicleObjectContainer target)
        {
            SetContainer(target);
            // Drains the container to exactly 0 whatever its level was, and always reports
            // success.
            Target.FluidLevel = 0;
            return true;
        }
    }
}
